/*
 * The blowfish boss: it stands idle, turned toward the main character once the fight has started,
 * and dies with its dying animation. The animation events that SoundBlowfishBossAnimationBridge
 * passes on only mark sounds, and they are played through the SoundManager.
 */
using System.Collections.Generic;
using peldador.Cydevex.GamingSocialNetwork;
using UnityEngine;

namespace peldador.Cydevex.Characters.Bosses
{
	/// <summary>
	/// Starting the fight sets the idle state; the state-change hook plays the idle or dying
	/// animation, and any other state leaves the current animation running. While the fight runs,
	/// each update turns the boss toward the main character. Each animation callback passes its own
	/// name as a cue to the SoundManager at the boss's position.
	/// </summary>
	public class BlowfishBoss : BaseBoss
	{
		private const string IDLE_ANIMATION = "Idle";
		private const string DYING_ANIMATION = "Dying";

		protected override Achievements BeatAchievement
		{
			get { return Achievements.Achievement4; }
		}

		protected override Achievements BeatPrimaryEquipmentAchievement
		{
			get { return Achievements.Achievement7; }
		}

		protected override void StartFightInternally()
		{
			StateMachine.SetState(CharacterStates.IDLE_STATE, true);
		}

		protected override IEnumerable<string> GetAnimationTriggers()
		{
			// There are no triggers to list, because InternalOnStateChanged starts each animation
			// by its name.
			return new string[0];
		}

		protected override void InternalOnStateChanged(StateMachineManager stateMachine)
		{
			object state = stateMachine.CurrentState;
			if (state.Equals(CharacterStates.IDLE_STATE))
			{
				Animator.Play(IDLE_ANIMATION);
			}
			else if (state.Equals(CharacterStates.DEAD_STATE))
			{
				Animator.Play(DYING_ANIMATION);
			}
		}

		protected override void InternalUpdate()
		{
			if (IsFightStarted)
			{
				Vector3 offset = GetDifferenceVectorToMainCharacter();
				// An empty offset gives no direction, so the boss keeps the direction it last
				// looked in.
				if (!offset.IsEmpty())
				{
					CurrentLookingDirection = offset.GetDirectionFromOffset();
				}
			}
		}

		private void PlaySoundCue(string cue)
		{
			SoundManager.PlayBossSoundCue(cue, Position);
		}

		#region Animation callbacks

		/// <summary>
		/// Each method passes its own name as the cue. These methods are private and are reached by
		/// name through the animation events, so renaming one stops its cue from playing.
		/// </summary>
		private void BlwIdle() { PlaySoundCue("BlwIdle"); }
		private void BlwDying() { PlaySoundCue("BlwDying"); }
		private void BlwDamage() { PlaySoundCue("BlwDamage"); }
		private void BlwAttack01() { PlaySoundCue("BlwAttack01"); }
		private void BlwAttack02Pre() { PlaySoundCue("BlwAttack02Pre"); }
		private void BlwAttack02Charge() { PlaySoundCue("BlwAttack02Charge"); }
		private void BlwAttack02Jump() { PlaySoundCue("BlwAttack02Jump"); }
		private void BlwAttack02Strike() { PlaySoundCue("BlwAttack02Strike"); }
		private void BlwAttack03Charge() { PlaySoundCue("BlwAttack03Charge"); }
		private void BlwAttack03Run() { PlaySoundCue("BlwAttack03Run"); }
		private void BlwAttack03End() { PlaySoundCue("BlwAttack03End"); }
		private void BlwAttack05() { PlaySoundCue("BlwAttack05"); }
		private void BlwIntro01() { PlaySoundCue("BlwIntro01"); }
		private void BlwIntro02() { PlaySoundCue("BlwIntro02"); }
		private void BlwWalk() { PlaySoundCue("BlwWalk"); }

		#endregion
	}
}
