/*
 * Settings for a ranged enemy with a shield, adding activation and deactivation ranges to
 * RangedEnemyConfiguration. Each range setter also caches the range's square, so distance checks
 * can compare squared lengths without taking a square root.
 */
namespace peldador.Cydevex.Configurations {
	using UnityEngine;

	public class RangedShieldedConfiguration : RangedEnemyConfiguration {

		private float _mShieldActivationRange;
		private float _mSquaredShieldActivationRange;
		private float _mShieldDeactivationRange;
		private float _mSquaredShieldDeactivationRange;

		/// <summary>
		/// Example: 4 caches 16; both squared properties are read-only and are updated only through
		/// these setters.
		/// </summary>
		public float ShieldActivationRange {
			get {
				return _mShieldActivationRange;
			}
			set {
				_mShieldActivationRange = value;
				_mSquaredShieldActivationRange = Mathf.Pow (_mShieldActivationRange, 2);
			}
		}

		public float SquaredShieldActivationRange {
			get {
				return _mSquaredShieldActivationRange;
			}
		}

		public float ShieldDeactivationRange {
			get {
				return _mShieldDeactivationRange;
			}
			set {
				_mShieldDeactivationRange = value;
				_mSquaredShieldDeactivationRange = Mathf.Pow (_mShieldDeactivationRange, 2);
			}
		}

		public float SquaredShieldDeactivationRange {
			get {
				return _mSquaredShieldDeactivationRange;
			}
		}

	}
}
