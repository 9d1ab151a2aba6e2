/*
 * A move that tells where the character must be at each step (the character is placed there).
 */
using UnityEngine;

namespace peldador.Cydevex.VelocityProviders
{
	public interface ICurrentPositionProvider : IMoveToProvider
	{
		Vector3 CurrentPosition { get; }
	}
}
