/*
 * One keyframe for LayerSliceEffectScale: a time, a scale, and whether it applies when showing,
 * when removing or in both directions. The fields are serialized so they can be set in the Unity
 * inspector.
 */
using UnityEngine;
using peldador.Utils.Animations;
using System;

namespace peldador.Utils.LayerSystem {
	[Serializable]
	public struct TimeAndScaleWithMarker {
		[SerializeField]
		private float _time;
		[SerializeField]
		private Vector3 _scale;
		[SerializeField]
		private UseModes _useMode;
		public enum UseModes { Showing, Removing, Both };
		public TimeAndScaleWithMarker( float time, Vector3 scale, UseModes useMode ) {
			_time = time;
			_scale = scale;
			_useMode = useMode;
		}

		public float Time {
			get { return _time; }
		}

		public Vector3 Scale {
			get { return _scale; }
		}

		public UseModes UseMode {
			get { return _useMode; }
		}


	}
}
