/*
 * Holds the global stat modifiers as one replaceable instance. Reset creates a new instance with
 * every float multiplier at 1, the collider multiplier at (1,1) and the life increment at 0.
 * Configuration getters read Instance each time they run, and Instance stays null until Reset is
 * first called.
 */
namespace peldador.Cydevex.Configurations {
	using UnityEngine;

	public class StatChanger  {

		private static StatChanger _sInstance;

		private float _mMainCharVelocityMultiplier = 1;
		private float _mEnemyRangeMultiplier = 1;
		private float _mHookDistanceMultiplier = 1;
		private float _mHookTravelTimeMultiplier = 1;
		private Vector2 _mHookColliderSizeMultiplier = Vector2.one;


		public int MainCharLifeIncrement { get; set; }

		public float MainCharVelocityMultiplier { 
			get {
				return _mMainCharVelocityMultiplier;
			} 
			set {
				_mMainCharVelocityMultiplier = value;
			}
		}

		public float EnemyRangeMultiplier { 
			get {
				return _mEnemyRangeMultiplier;
			} 
			set {
				_mEnemyRangeMultiplier = value;
			}
		}

		public float HookDistanceMultiplier { 
			get {
				return _mHookDistanceMultiplier;
			} 
			set {
				_mHookDistanceMultiplier = value;
			}
		}

		public float HookTravelTimeMultiplier { 
			get {
				return _mHookTravelTimeMultiplier;
			} 
			set {
				_mHookTravelTimeMultiplier = value;
			}
		}

		public Vector2 HookColliderSizeMultiplier { 
			get {
				return _mHookColliderSizeMultiplier;
			} 
			set {
				_mHookColliderSizeMultiplier = value;
			}
		}

		public static StatChanger Instance {
			get {
				return _sInstance;
			}
		}

		/// <summary>
		/// Replaces the instance rather than clearing it, so any code that kept the old reference
		/// keeps reading the old values.
		/// </summary>
		public static void Reset(){
			_sInstance = new StatChanger ();
		}
	}
}
