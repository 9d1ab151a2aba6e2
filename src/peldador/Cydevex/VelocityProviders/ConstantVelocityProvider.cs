/*
 * A straight move to a fixed destination at a fixed speed. Its time is what the way from the start
 * takes at that speed, so the move ends even if the character cannot arrive.
 */
using UnityEngine;

namespace peldador.Cydevex.VelocityProviders
{
	public class ConstantVelocityProvider : ITimeStoppableVelocityProvider
	{
		public ConstantVelocityProvider(Vector3 startPosition, Vector3 destinationPosition, float absoluteVelocity)
		{
			DestinationPosition = destinationPosition;
			AbsoluteVelocity = absoluteVelocity;

			Vector3 lOffset = destinationPosition - startPosition;
			lOffset.y = 0;

			Time = absoluteVelocity > 0 ? lOffset.magnitude / absoluteVelocity : 0;
		}

		public Vector3 DestinationPosition { get; private set; }

		public float AbsoluteVelocity { get; private set; }

		public float Time { get; private set; }

		public void Update(float deltaTime)
		{
			// Destination and speed are fixed: nothing changes from step to step.
		}
	}
}
