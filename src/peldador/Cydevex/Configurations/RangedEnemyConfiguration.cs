/*
 * Ranged enemy settings, adding only the speed of the shots it fires.
 */
namespace peldador.Cydevex.Configurations {
	using UnityEngine;

	public class RangedEnemyConfiguration : EnemyConfiguration {

		public float ShotVelocity { get; set; }

	}
}
