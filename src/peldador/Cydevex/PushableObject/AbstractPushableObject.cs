/*
 * Base of the objects the main character pushes by walking into them: the character's touch starts
 * a push and the end of that touch stops it, each raised as an event.
 */
using System;
using peldador.Cydevex.Characters;
using UnityEngine;

namespace peldador.Cydevex.PushableObject
{
	public abstract class AbstractPushableObject : MonoBehaviour
	{
		public event EventHandler<EventArgs> StartedPushing;

		public event EventHandler<EventArgs> StoppedPushing;

		public bool IsBeingPushed { get; private set; }

		private void OnCollisionEnter(Collision collision)
		{
			if (IsMainCharacter(collision) && !IsBeingPushed)
			{
				IsBeingPushed = true;

				if (StartedPushing != null)
				{
					StartedPushing(this, EventArgs.Empty);
				}
			}
		}

		private void OnCollisionExit(Collision collision)
		{
			if (IsMainCharacter(collision) && IsBeingPushed)
			{
				IsBeingPushed = false;

				if (StoppedPushing != null)
				{
					StoppedPushing(this, EventArgs.Empty);
				}
			}
		}

		private static bool IsMainCharacter(Collision collision)
		{
			ColliderContainer lColliderContainer = collision.collider.GetComponent<ColliderContainer>();
			return lColliderContainer != null && lColliderContainer.Owner is MainCharacter;
		}
	}
}
