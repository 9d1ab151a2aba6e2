/*
 * Slime enemy settings: spacing of its copies in degrees, time before an attack, damage range and
 * patrol offset.
 */
namespace peldador.Cydevex.Configurations {
	using UnityEngine;

	public class SlimeConfiguration : EnemyConfiguration {

		private float _mDamageRange;

		public float DistanceBetweenCopiesInDegrees { get; set; }
		public float PreAttackDuration { get; set; }

		/// <summary>
		/// A plain pass-through to the field, with no cached square.
		/// </summary>
		public float DamageRange { 
			get {
				return _mDamageRange;
			} 
			set {
				_mDamageRange = value;
			}
		}

		public float PatrolOffsetDistance { get; set; }

	}
}
