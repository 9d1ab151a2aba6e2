/*
 * Base of the enemies: characters that live in an area. Each plays the animation named by its
 * state, starts with its life, and gets that life back with the rest of its snapshot when its area
 * wakes it (after it died and was removed, or was left).
 */
using System.Collections.Generic;
using peldador.Cydevex.Snapshots;
using UnityEngine;

namespace peldador.Cydevex.Characters.Enemies
{
	public abstract class BaseEnemy : CharacterWithLifetime
	{
		[SerializeField]
		private int _life = 1;

		protected override Snapshot InternalAwake()
		{
			CurrentLife = _life;

			Snapshot lCharacterSnapshot = base.InternalAwake();

			return new Snapshot(
				new ActionModule(lCharacterSnapshot.Recover),
				new CacheModule<int>(CurrentLife, life => CurrentLife = life));
		}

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
	}
}
