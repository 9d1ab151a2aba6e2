/*
 * Drives Character.MoveToPosition: where the move ends. Update is called each fixed step with the
 * step's time, so a provider may change as the move goes on.
 */
using UnityEngine;

namespace peldador.Cydevex.VelocityProviders
{
	public interface IMoveToProvider
	{
		Vector3 DestinationPosition { get; }

		void Update(float deltaTime);
	}
}
