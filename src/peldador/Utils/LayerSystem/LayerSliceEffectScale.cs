/*
 * Scales either every direct child or the object itself, using a keyframe animation built from the
 * _timeAndScales list. OnLayerPositionSet records the starting scales that Reset later restores.
 * CustomInit picks the entries for the current direction and starts the animation, and
 * CustomUpdate forwards each frame's time to it and returns its result.
 */
using UnityEngine;
using System.Collections.Generic;
using peldador.Utils.Animations;

namespace peldador.Utils.LayerSystem {
	public class LayerSliceEffectScale : LayerSliceEffect {

		[SerializeField]
		private bool _scaleAll = true;
		[SerializeField]
		private TimeAndScaleWithMarker[] _timeAndScales;
		private GameobjectRelativeScaleAnimation mAnimation;
		private Dictionary<Transform, Vector3> mInitialChildrenScales = new Dictionary<Transform, Vector3>();
		private Vector3 mInitialRootScale;

		public override void OnLayerPositionSet () {
			base.OnLayerPositionSet();

			if ( _scaleAll ) {
				foreach ( Transform lTransform in transform.GetChildren() ) {
					mInitialChildrenScales.Add( lTransform, lTransform.localScale ); 
				}
			} else {
				mInitialRootScale = transform.localScale;
			}
		}

		protected override void CustomInit (bool removing) {
			// Both entries always apply; the others apply only in their own direction. Removing
			// reverses the scales but not the times: entries (0, A, Showing), (0.3, B, Both) and
			// (0.6, C, Removing) give times [0.3, 0.6] with scales [C, B]. If no entry matches,
			// lScales[0] throws IndexOutOfRangeException.
			IEnumerable<TimeAndScaleWithMarker> lTimeAndScales = _timeAndScales.Where( timeAndScale => timeAndScale.UseMode == TimeAndScaleWithMarker.UseModes.Both || ( removing && timeAndScale.UseMode == TimeAndScaleWithMarker.UseModes.Removing ) || ( ( !removing && timeAndScale.UseMode == TimeAndScaleWithMarker.UseModes.Showing ) ) );
			float[] lTimes = lTimeAndScales.Select( timeAndScale => timeAndScale.Time ).ToArray();
			System.ValueType[] lScales;
			if ( removing ) {
				lScales = lTimeAndScales.Select( timeAndScale => (System.ValueType) timeAndScale.Scale ).Reverse().ToArray();
			} else {
				lScales = lTimeAndScales.Select( timeAndScale => (System.ValueType) timeAndScale.Scale ).ToArray();
			}
			mAnimation = new GameobjectRelativeScaleAnimation( lTimes, lScales, lScales[0] );

			object[] lGameObjectsArray = null;
			if ( _scaleAll ) {
				lGameObjectsArray = transform.GetChildren().Select( lTransform => lTransform.gameObject ).ToArray();
			} else {
				lGameObjectsArray = new GameObject[] { gameObject };
			}
			mAnimation.ActivateAnimation( lGameObjectsArray, 1 );
		}

		public override void Reset () {
			if ( _scaleAll ) {
				foreach ( Transform lTransform in transform.GetChildren() ) {
					lTransform.localScale = mInitialChildrenScales[lTransform];
				}
			} else {
				transform.localScale = mInitialRootScale;
			}
		}

		protected override bool CustomUpdate ( float deltaTime ) {
			return mAnimation.Update( deltaTime );
		}
	}
}
