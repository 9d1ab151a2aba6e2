/*
 * Marks a prop that emits particles when something collides with it; bosses and turrets look for it
 * on what they hit and then emit the prop's effect at the contact point.
 */
using UnityEngine;

namespace peldador.Cydevex.Particles
{
	public class PropParticleEmitter : MonoBehaviour
	{
	}
}
