/*
 * Keeps one particle system for each alias and hands it out for reuse: the first request, or the
 * first after a scene change destroyed it, creates it from Resources/Prefabs/Particles/<alias>, or
 * as an empty particle object when there is no such prefab.
 */
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Cydevex.Particles
{
	public static class ParticleRetriever
	{
		private const string PARTICLES_FOLDER = "Prefabs/Particles/";

		private static Dictionary<ParticleAlias, ParticleSystem> sParticles = new Dictionary<ParticleAlias, ParticleSystem>();

		public static ParticleSystem GetParticle(ParticleAlias alias)
		{
			ParticleSystem particle;
			if (!sParticles.TryGetValue(alias, out particle) || particle == null)
			{
				particle = CreateParticle(alias);
				sParticles[alias] = particle;
			}

			return particle;
		}

		private static ParticleSystem CreateParticle(ParticleAlias alias)
		{
			var prefab = Resources.Load<GameObject>(PARTICLES_FOLDER + alias);
			if (prefab != null)
			{
				var particleObject = Object.Instantiate(prefab);
				particleObject.name = alias.ToString();
				return particleObject.GetComponentInChildren<ParticleSystem>();
			}

			return new GameObject(alias.ToString()).AddComponent<ParticleSystem>();
		}
	}
}
