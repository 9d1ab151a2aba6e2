/*
 * Plays a particle system again from its start.
 */
using UnityEngine;

namespace peldador.Utils {
	public static class ParticleSystemExtensions {

		public static void Restart ( this ParticleSystem particleSystem ) {
			particleSystem.Stop();
			particleSystem.Play();
		}
	}
}
