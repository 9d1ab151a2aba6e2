/*
 * Registers the main character with this secret area while its collider is inside the trigger, and
 * unregisters it on exit or when this object is destroyed. Only one character is remembered at a
 * time.
 */
using peldador.Cydevex.Characters;
using UnityEngine;

namespace peldador.Cydevex
{
	public class SecretAreaTrigger : MonoBehaviour
	{
		private MainCharacter mCurrentlyCollidingChar;

		private void OnTriggerEnter(Collider collider)
		{
			ColliderContainer colliderContainer = collider.GetComponent<ColliderContainer>();
			if (colliderContainer != null && colliderContainer.Owner is MainCharacter)
			{
				this.mCurrentlyCollidingChar = (colliderContainer.Owner as MainCharacter);
				this.mCurrentlyCollidingChar.AddSecretAreaTrigger(this);
			}
		}

		private void OnTriggerExit(Collider collider)
		{
			ColliderContainer colliderContainer = collider.GetComponent<ColliderContainer>();
			// Only the character recorded on entry is unregistered; an exit by any other main
			// character is ignored.
			if (colliderContainer != null && colliderContainer.Owner is MainCharacter && colliderContainer.Owner as MainCharacter == this.mCurrentlyCollidingChar)
			{
				this.mCurrentlyCollidingChar.RemoveSecretAreaTrigger(this);
				this.mCurrentlyCollidingChar = null;
			}
		}

		/// <summary>
		/// Unregistering here keeps the character from holding a trigger that no longer exists, for
		/// example after TinyFishHighlightable_Chest destroys trigger objects.
		/// </summary>
		private void OnDestroy()
		{
			if (this.mCurrentlyCollidingChar != null)
			{
				this.mCurrentlyCollidingChar.RemoveSecretAreaTrigger(this);
				this.mCurrentlyCollidingChar = null;
			}
		}
	}
}
