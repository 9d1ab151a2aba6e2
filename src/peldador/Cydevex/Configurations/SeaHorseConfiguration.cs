/*
 * Sea horse enemy settings, adding only the velocity of its shots.
 */
namespace peldador.Cydevex.Configurations {
	using UnityEngine;

	public class SeaHorseConfiguration : EnemyConfiguration {

		public float ShotVelocity { get; set; }

	}
}
