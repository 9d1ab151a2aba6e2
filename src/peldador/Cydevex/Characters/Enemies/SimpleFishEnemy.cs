/*
 * A fish that swims at the main character while it is in sight (slower while poisoned) and hurts it
 * when they touch.
 */
using UnityEngine;

namespace peldador.Cydevex.Characters.Enemies
{
	/// <summary>
	/// Each update, unless it is moving to a set position, the fish stops if the main character is
	/// missing, dead or out of sight. Otherwise it swims toward the main character and faces it.
	/// When it touches the main character's collider while alive, it deals its damage.
	/// </summary>
	public class SimpleFishEnemy : BaseEnemy
	{
		[SerializeField]
		private float _velocity = 150.0f;
		[SerializeField]
		private float _sightRange = 500.0f;
		[SerializeField]
		private int _damage = 1;

		protected override void InternalUpdate()
		{
			if (IsMovingToPosition)
			{
				return;
			}

			MainCharacter lTarget = MainCharacter.Instance;
			if (lTarget == null || lTarget.IsDead)
			{
				Stop();
				return;
			}

			Vector3 lOffset = lTarget.Position - Position;
			// Dropping the height measures sight on X and Z only. For example, an offset of (300,
			// 80, 400) has a length of 500, which is not over the 500 sight range, so the fish
			// keeps chasing.
			lOffset.y = 0;

			if (lOffset.magnitude > _sightRange)
			{
				Stop();
				return;
			}

			Vector3 lDirection = lOffset.NormalizedIgnoringY();
			SetAbsoluteVelocity(LimitToPoisonedVelocity(_velocity), lDirection);
			CurrentLookingDirection = lDirection.GetDirectionFromOffset();
		}

		private void OnCollisionEnter(Collision collision)
		{
			if (IsDead)
			{
				return;
			}

			ColliderContainer lColliderContainer = collision.collider.GetComponent<ColliderContainer>();
			if (lColliderContainer != null && lColliderContainer.Owner is MainCharacter)
			{
				lColliderContainer.Owner.OnCharacterHit(transform, lColliderContainer.Collider, _damage);
			}
		}
	}
}
