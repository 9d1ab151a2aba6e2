/*
 * Pufferfish settings plus the speed and damage of the spikes this enemy fires.
 */
namespace peldador.Cydevex.Configurations {
	using UnityEngine;

	public class SpikerPufferfishEnemyConfiguration : PufferfishEnemyConfiguration {

		public float SpikeVelocity { get; set; }
		public int SpikeDamage { get; set; }

	}
}
