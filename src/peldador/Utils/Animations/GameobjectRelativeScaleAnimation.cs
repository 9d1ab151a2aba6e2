/*
 * Scales GameObjects through key scales: from the initial scale at time 0 to scales[i] at times[i]
 * (times counted from the start, ascending), straight between keys. When relative, each scale
 * multiplies the local scale that the object had when the animation began; otherwise it is the
 * local scale itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils.Animations {
	public class GameobjectRelativeScaleAnimation : AbstractCodeAnimation {
		private readonly float[] mTimes;
		private readonly Vector3[] mScales;
		private readonly Vector3 mInitialScale;
		private readonly bool mRelative;
		private readonly Dictionary<GameObject, Vector3> mStartScales = new Dictionary<GameObject, Vector3>();

		public GameobjectRelativeScaleAnimation ( float[] times, ValueType[] scales, ValueType initialScale, bool relative = true ) {
			mTimes = times;
			mScales = Array.ConvertAll( scales, scale => (Vector3) scale );
			mInitialScale = (Vector3) initialScale;
			mRelative = relative;
		}

		protected override float Duration {
			get { return mTimes.Length > 0 ? mTimes[mTimes.Length - 1] : 0; }
		}

		protected override void Begin ( object target ) {
			GameObject lGameObject = (GameObject) target;
			mStartScales[lGameObject] = lGameObject.transform.localScale;
		}

		protected override void Apply ( object target, float time ) {
			GameObject lGameObject = (GameObject) target;
			Vector3 lScale = GetScale( time );
			lGameObject.transform.localScale = mRelative ? Vector3.Scale( mStartScales[lGameObject], lScale ) : lScale;
		}

		private Vector3 GetScale ( float time ) {
			float lPreviousTime = 0;
			Vector3 lPreviousScale = mInitialScale;
			for ( int i = 0; i < mTimes.Length; i++ ) {
				if ( time < mTimes[i] ) {
					return Vector3.Lerp( lPreviousScale, mScales[i], ( time - lPreviousTime ) / ( mTimes[i] - lPreviousTime ) );
				}
				lPreviousTime = mTimes[i];
				lPreviousScale = mScales[i];
			}
			return lPreviousScale;
		}
	}
}
