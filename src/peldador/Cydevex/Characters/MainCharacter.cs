/*
 * The player's character; Instance is the one in the scene. Its starting life and walk velocity come
 * from its configuration, with the equipped items' stats. It walks with the walk stick of the
 * Rewired controller (at half speed while poisoned) and plays the animation named by its state. A
 * collected heart gives back one life, up to its starting life. It keeps the secret-area triggers
 * it stands in, and the tiny-fish highlightable it last came to, whose hint it starts, until that
 * one's objective is completed.
 */
using System;
using System.Collections.Generic;
using peldador.Cydevex.Configurations;
using peldador.Cydevex.Controllers;
using UnityEngine;

namespace peldador.Cydevex.Characters
{
	public class MainCharacter : Character
	{
		private MainCharacterConfiguration mConfiguration;

		private readonly List<SecretAreaTrigger> mSecretAreaTriggers = new List<SecretAreaTrigger>();

		public static MainCharacter Instance { get; private set; }

		public AbstractTinyFishHighlightable CurrentHighlightable { get; private set; }

		public bool IsInSecretArea
		{
			get { return mSecretAreaTriggers.Count > 0; }
		}

		protected override void Awake()
		{
			base.Awake();

			Instance = this;
			mConfiguration = CharactersConfigurations.MainCharacterConfiguration;
			CurrentLife = mConfiguration.StartingLife;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			if (Instance == this)
			{
				Instance = null;
			}
		}

		#region Character methods

		protected override IEnumerable<string> GetAnimationTriggers()
		{
			// Every state is played by name; the animator has no triggers to reset.
			return new string[0];
		}

		protected override void InternalOnStateChanged(StateMachineManager stateMachine)
		{
			// Only an idle character moves on its own: hurt, stunned or dead, it stops.
			if (!CharacterStates.IDLE_STATE.Equals(stateMachine.CurrentState))
			{
				Stop();
			}

			if (Animator != null)
			{
				Animator.Play((string)stateMachine.CurrentState);
			}
		}

		protected override void InternalUpdate()
		{
			if (IsMovingToPosition || IsTravellingWithHook)
			{
				return;
			}

			RewiredController lController = ControllerManager.GetController<RewiredController>();
			Vector2 lAxis = lController != null ? lController.WalkJoystickOffset : Vector2.zero;

			if (lAxis.IsAxisEmpty())
			{
				Stop();
				return;
			}

			Vector3 lDirection = new Vector3(lAxis.x, 0, lAxis.y).NormalizedIgnoringY();
			SetAbsoluteVelocity(LimitToPoisonedVelocity(mConfiguration.StartingWalkVelocity * Mathf.Min(1.0f, lAxis.magnitude)), lDirection);
			CurrentLookingDirection = lDirection.GetDirectionFromOffset();
		}

		#endregion

		public void OnCollidedWithTinyFishHighlightable(AbstractTinyFishHighlightable highlightable)
		{
			if (CurrentHighlightable == highlightable)
			{
				return;
			}

			if (CurrentHighlightable != null)
			{
				CurrentHighlightable.HighlightableObjectiveCompleted -= OnHighlightableObjectiveCompleted;
			}

			CurrentHighlightable = highlightable;
			highlightable.HighlightableObjectiveCompleted += OnHighlightableObjectiveCompleted;
			highlightable.OnTinyFishActivatedHeyListen();
		}

		public void OnHeartCollected()
		{
			CurrentLife = Mathf.Min(CurrentLife + 1, mConfiguration.StartingLife);
		}

		public void AddSecretAreaTrigger(SecretAreaTrigger trigger)
		{
			if (!mSecretAreaTriggers.Contains(trigger))
			{
				mSecretAreaTriggers.Add(trigger);
			}
		}

		public void RemoveSecretAreaTrigger(SecretAreaTrigger trigger)
		{
			mSecretAreaTriggers.Remove(trigger);
		}

		private void OnHighlightableObjectiveCompleted(object sender, EventArgs e)
		{
			AbstractTinyFishHighlightable lHighlightable = (AbstractTinyFishHighlightable)sender;
			lHighlightable.HighlightableObjectiveCompleted -= OnHighlightableObjectiveCompleted;

			if (CurrentHighlightable == lHighlightable)
			{
				CurrentHighlightable = null;
			}
		}
	}
}
