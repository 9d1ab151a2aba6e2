/*
 * Pushes its character away from a hit: along the given direction, for its own distance or the
 * hitter's override, at the speed that covers it in the knockback time, to a destination kept inside
 * the current area. When the push ends the character is stunned if asked, and the callback runs when
 * the stun is over (at once without a stun).
 */
using System;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.VelocityProviders;
using UnityEngine;

namespace peldador.Cydevex.Characters
{
	public class KnockbackReceiver : MonoBehaviour
	{
		[SerializeField]
		private float _distance = 100.0f;
		[SerializeField]
		private float _duration = 0.2f;
		[SerializeField]
		private float _stunDuration = 0.5f;

		public void MakeKnockback(Vector3 normalizedDirection, float? distanceOverride, bool applyStun, Area currentArea, Action onKnockbackEnd)
		{
			Character lCharacter = GetComponent<Character>();

			Action lOnPushEnd = () =>
			{
				if (applyStun)
				{
					lCharacter.Stun(_stunDuration, character =>
					{
						if (onKnockbackEnd != null)
						{
							onKnockbackEnd();
						}
					});
				}
				else if (onKnockbackEnd != null)
				{
					onKnockbackEnd();
				}
			};

			float lDistance = distanceOverride.HasValue ? distanceOverride.Value : _distance;
			if (lDistance <= 0 || _duration <= 0)
			{
				lOnPushEnd();
				return;
			}

			Vector3 lStart = lCharacter.Position;
			Vector3 lDestination = lStart + normalizedDirection * lDistance;

			if (currentArea != null)
			{
				Bounds lAreaBounds = currentArea.Bounds;
				Bounds lColliderBounds = lCharacter.SceneColliderContainer.Collider.bounds;

				lDestination.x = Mathf.Clamp(lDestination.x, lAreaBounds.min.x + lColliderBounds.extents.x,
					lAreaBounds.max.x - lColliderBounds.extents.x);
				lDestination.z = Mathf.Clamp(lDestination.z, lAreaBounds.min.z + lColliderBounds.extents.z,
					lAreaBounds.max.z - lColliderBounds.extents.z);
			}

			lCharacter.Stop();
			lCharacter.MoveToPosition(new ConstantVelocityProvider(lStart, lDestination, lDistance / _duration), lOnPushEnd, false);
		}
	}
}
