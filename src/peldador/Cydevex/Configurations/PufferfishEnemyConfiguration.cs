/*
 * Pufferfish enemy settings in which each range setter also caches the range's square, so distance
 * checks can compare squared lengths and skip a square root.
 */
namespace peldador.Cydevex.Configurations {
	using UnityEngine;

	public class PufferfishEnemyConfiguration : EnemyConfiguration {

		private float _mInflatingRange;
		private float _mSquaredInflatingRange;
		private float _mEmptyingRange;
		private float _mSquaredEmptyingRange;

		/// <summary>
		/// Example: setting 3 stores 3 and caches 9; the squared value has no setter and changes
		/// only here.
		/// </summary>
		public float InflatingRange {
			get {
				return _mInflatingRange;
			}
			set {
				_mInflatingRange = value;
				_mSquaredInflatingRange = Mathf.Pow (_mInflatingRange, 2);
			}
		}

		public float SquaredInflatingRange {
			get {
				return _mSquaredInflatingRange;
			}
		}

		public float EmptyingRange {
			get {
				return _mEmptyingRange;
			}
			set {
				_mEmptyingRange = value;
				_mSquaredEmptyingRange = Mathf.Pow (_mEmptyingRange, 2);
			}
		}

		public float SquaredEmptyingRange {
			get {
				return _mSquaredEmptyingRange;
			}
		}

		public float InflatedSpeedMovement { get; set; }

	}
}
