/*
 * Plays the hit particles of a prop's material at a contact point, turned to face along the contact
 * normal on the ground plane.
 */
using System.Collections.Generic;
using peldador.Utils;
using UnityEngine;

namespace peldador.Cydevex.Particles
{
	public static class PropParticleEffectMaker
	{
		private static readonly Dictionary<PropEffectType, ParticleAlias> PARTICLES = new Dictionary<PropEffectType, ParticleAlias>
			{
				{ PropEffectType.Stone, ParticleAlias.StoneHit }
			};

		public static void Emit(PropEffectType type, Vector3 position, Vector3 normal)
		{
			var particle = ParticleRetriever.GetParticle(PARTICLES[type]);
			particle.transform.position = position;

			// The same yaw rule as the turret smoke: a normal along +Z gives 0 and one along +X gives 90.
			float normalAngleInDegrees = Mathf.Atan2(normal.z, normal.x) * (180 / Mathf.PI);
			var angles = particle.transform.localEulerAngles;
			particle.transform.localEulerAngles = new Vector3(angles.x, 90 - normalAngleInDegrees, angles.z);
			particle.Restart();
		}
	}
}
