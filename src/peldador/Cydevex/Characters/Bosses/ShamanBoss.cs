/*
 * The shaman boss. ShamanBossAI places it on the clock around the arena's centre, moves it and asks
 * it for actions; each action ends on the animation events that ShamanBossAnimationBridge passes on
 * (or after the multiplication delays) and then raises ActionEnded:
 *  - ranged attack: each shot event fires a projectile at the main character, until all are fired;
 *  - area attack: the conjuring creates a pooled ShamanBossAreaAttack that pursues the main
 *    character, and the conjuration effect makes it explode;
 *  - multiplication: after a delay MultiplicationStarted lets the AI lift the boss to the centre; the
 *    end of the multiplying animation raises MultiplicationEnded and the copies join; each ends after
 *    the delay that follows its descent.
 * A copy is not hurt by a hit: it disappears. The animation events that only mark a sound are played
 * through the SoundManager.
 */
using System;
using System.Collections.Generic;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Configurations;
using peldador.Cydevex.GamingSocialNetwork;
using peldador.Cydevex.Projectiles;
using UnityEngine;

namespace peldador.Cydevex.Characters.Bosses
{
	public class ShamanBoss : BaseBoss
	{
		private const string IDLE_ANIMATION = "Idle";
		private const string MOVING_ANIMATION = "Moving";
		private const string MULTIPLYING_ANIMATION = "Multiplying";
		private const string CONJURING_ANIMATION = "Conjuring";
		private const string RANGED_ATTACK_ANIMATION = "RangedAttack";
		private const string DISAPPEARING_ANIMATION = "Disappearing";
		private const string DYING_ANIMATION = "Dying";
		private const string PROJECTILE_PREFAB = "Prefabs/Bosses/ShamanBossProjectile";

		[SerializeField]
		private GameObject _shadow = null;
		[SerializeField]
		private GameObject _multiplicationShadow = null;

		private ShamanBossConfiguration mConfiguration;
		private float mCurrentClockAngleInRadians;
		private bool mUseMultiplicationShadow;
		private bool mIsDoingAction;
		private bool mIsDisappearing;
		private int mProjectilesToFire;
		private ShamanBossAreaAttack mAreaAttack;
		private float mDelayLeft;
		private Action mAfterDelay;

		public event Action<ShamanBoss> ActionEnded;
		public event Action<ShamanBoss> MultiplicationStarted;
		public event Action<ShamanBoss> MultiplicationEnded;
		public event Action<ShamanBoss> DisappearanceStarted;
		public event Action<ShamanBoss> DisappearanceEnded;

		public bool IsCopy { get; set; }

		public Vector3 CentralPosition { get; set; }

		/// <summary>
		/// Setting the angle puts the boss on the clock: at the configured radius from the central
		/// position, along the angle counted from +X toward +Z, at its own height.
		/// </summary>
		public float CurrentClockAngleInRadians
		{
			get { return mCurrentClockAngleInRadians; }
			set
			{
				mCurrentClockAngleInRadians = value;
				Vector3 placePosition = CentralPosition + VectorExtensions.Build3DDirection(value) * ShamanConfiguration.Radius;
				Position = new Vector3(placePosition.x, Position.y, placePosition.z);
			}
		}

		/// <summary>
		/// Height of the boss's body (the object holding its Animator) over its own position, so the
		/// boss can rise while its colliders and shadow stay on the ground.
		/// </summary>
		public float YLocalPosition
		{
			get { return Animator.transform.localPosition.y; }
			set
			{
				Vector3 localPosition = Animator.transform.localPosition;
				Animator.transform.localPosition = new Vector3(localPosition.x, value, localPosition.z);
			}
		}

		public bool UseMultiplicationShadow
		{
			get { return mUseMultiplicationShadow; }
			set
			{
				mUseMultiplicationShadow = value;
				if (_shadow != null)
				{
					_shadow.SetActive(!value);
				}
				if (_multiplicationShadow != null)
				{
					_multiplicationShadow.SetActive(value);
				}
			}
		}

		protected override Achievements BeatAchievement
		{
			get { return Achievements.Achievement5; }
		}

		protected override Achievements BeatPrimaryEquipmentAchievement
		{
			get { return Achievements.Achievement8; }
		}

		private ShamanBossConfiguration ShamanConfiguration
		{
			get
			{
				if (mConfiguration == null)
				{
					mConfiguration = CharactersConfigurations.GetBossConfiguration<ShamanBossConfiguration>(typeof(ShamanBoss));
				}

				return mConfiguration;
			}
		}

		protected override void Awake()
		{
			base.Awake();

			StateMachine.AddState(ShamanBossStates.WALKING_AROUND);
			StateMachine.AddState(ShamanBossStates.MULTIPLYING);
		}

		#region Actions

		public void PlayIdleAnimation()
		{
			Animator.Play(IDLE_ANIMATION);
		}

		public void PlayMovingAnimation()
		{
			Animator.Play(MOVING_ANIMATION);
		}

		public void PlayMultiplicationAnimation()
		{
			Animator.Play(MULTIPLYING_ANIMATION);
		}

		public void FireProjectiles(int numberOfProjectiles)
		{
			mIsDoingAction = true;
			mProjectilesToFire = numberOfProjectiles;
			Animator.Play(RANGED_ATTACK_ANIMATION, 0, 0);
		}

		public void MakeAreaAttack()
		{
			mIsDoingAction = true;
			Animator.Play(CONJURING_ANIMATION);
		}

		public void StartMultiplication()
		{
			mIsDoingAction = true;
			StateMachine.SetState(ShamanBossStates.MULTIPLYING);
			Delay(ShamanConfiguration.MultiplicationPreDelay, () =>
			{
				if (MultiplicationStarted != null)
				{
					MultiplicationStarted(this);
				}
			});
		}

		/// <summary>
		/// Brings a copy into the multiplication that its original started.
		/// </summary>
		public void SetMultiplicationState()
		{
			enabled = true;
			mIsDisappearing = false;
			mIsDoingAction = true;
			StateMachine.SetState(ShamanBossStates.MULTIPLYING);
		}

		public void ApplyMultiplicationPosDelay()
		{
			Delay(ShamanConfiguration.MultiplicationPosDelay, EndAction);
		}

		public void Disappear()
		{
			if (mIsDisappearing)
			{
				return;
			}

			mIsDisappearing = true;
			bool wasDoingAction = mIsDoingAction;
			mIsDoingAction = false;
			mAfterDelay = null;
			RemoveAreaAttack();
			SetCollisions(false);

			if (DisappearanceStarted != null)
			{
				DisappearanceStarted(this);
			}

			Animator.Play(DISAPPEARING_ANIMATION);

			// The others may be waiting for this one's action before they move on.
			if (wasDoingAction && ActionEnded != null)
			{
				ActionEnded(this);
			}
		}

		#endregion

		#region Character methods

		public override bool OnCharacterHit(Transform referenceTransform, Collider referenceCollider, int damage,
			float? knockbackDistanceOverride = null, bool applyStun = true, Action<Character> afterKnockbackAction = null)
		{
			if (IsCopy)
			{
				Disappear();
				return true;
			}

			return base.OnCharacterHit(referenceTransform, referenceCollider, damage, knockbackDistanceOverride, applyStun, afterKnockbackAction);
		}

		protected override void StartFightInternally()
		{
			mIsDoingAction = false;
			StateMachine.SetState(CharacterStates.IDLE_STATE, true);
		}

		protected override IEnumerable<string> GetAnimationTriggers()
		{
			return new string[0];
		}

		protected override void InternalOnStateChanged(StateMachineManager stateMachine)
		{
			object state = stateMachine.CurrentState;
			if (state.Equals(CharacterStates.DEAD_STATE))
			{
				Animator.Play(DYING_ANIMATION);
			}
			else if (!mIsDoingAction && state.Equals(CharacterStates.IDLE_STATE))
			{
				// An action keeps its animation: its end events are what end the action.
				PlayIdleAnimation();
			}
			else if (!mIsDoingAction && state.Equals(ShamanBossStates.WALKING_AROUND))
			{
				PlayMovingAnimation();
			}
		}

		protected override void InternalUpdate()
		{
			if (mAfterDelay != null)
			{
				mDelayLeft -= Time.deltaTime;
				if (mDelayLeft <= 0)
				{
					Action afterDelay = mAfterDelay;
					mAfterDelay = null;
					afterDelay();
				}
			}
		}

		protected override void OnDeath()
		{
			mAfterDelay = null;
			RemoveAreaAttack();

			base.OnDeath();
		}

		#endregion

		#region Private methods

		private void Delay(float seconds, Action afterDelay)
		{
			mDelayLeft = seconds;
			mAfterDelay = afterDelay;
		}

		private void EndAction()
		{
			if (mIsDoingAction)
			{
				mIsDoingAction = false;
				StateMachine.SetState(CharacterStates.IDLE_STATE);
				PlayIdleAnimation();

				if (ActionEnded != null)
				{
					ActionEnded(this);
				}
			}
		}

		private void RemoveAreaAttack()
		{
			if (mAreaAttack != null)
			{
				mAreaAttack.Remove();
				mAreaAttack = null;
			}
		}

		private void PlaySoundCue(string cue)
		{
			SoundManager.PlayBossSoundCue(cue, Position);
		}

		#endregion

		#region Animation callbacks

		private void OnFireProjectile()
		{
			if (mProjectilesToFire > 0)
			{
				mProjectilesToFire--;

				var configuration = GetAttackConfiguration<ShamanBossConfiguration.RangedAttackConfiguration>(ShamanBossAttackType.Ranged);
				Vector3 direction = GetDifferenceVectorToMainCharacter().NormalizedIgnoringY();
				BaseProjectile.Create<BaseProjectile>(PROJECTILE_PREFAB, Position, direction * configuration.ProjectileVelocity,
					configuration.Damage, AreaManager.Instance.CurrentArea);
			}
		}

		private void OnEndFiringProjectile()
		{
			if (mProjectilesToFire > 0)
			{
				Animator.Play(RANGED_ATTACK_ANIMATION, 0, 0);
			}
			else
			{
				EndAction();
			}
		}

		private void OnEndFiringAllProjectiles()
		{
			EndAction();
		}

		private void OnStartConjuring()
		{
			var configuration = GetAttackConfiguration<ShamanBossConfiguration.AreaRangedAttackConfiguration>(ShamanBossAttackType.AreaRanged);
			mAreaAttack = ShamanBossAreaAttack.Create(MainCharacter.Instance, configuration.PursuitVelocity, configuration.Damage);
		}

		private void OnConjurationEffect()
		{
			if (mAreaAttack != null)
			{
				ShamanBossAreaAttack areaAttack = mAreaAttack;
				mAreaAttack = null;
				areaAttack.Explode();
			}
		}

		private void OnEndConjuring()
		{
			EndAction();
		}

		private void OnEndMultiplying()
		{
			if (MultiplicationEnded != null)
			{
				MultiplicationEnded(this);
			}
		}

		private void OnEndDisappearing()
		{
			gameObject.SetActive(false);

			if (DisappearanceEnded != null)
			{
				DisappearanceEnded(this);
			}
		}

		private void OnMoveStart()
		{
			PlaySoundCue("MoveStart");
		}

		private void OnMoveEnd()
		{
			PlaySoundCue("MoveEnd");
		}

		private void OnIntroBegin() { PlaySoundCue("IntroBegin"); }
		private void OnConjurationBegin() { PlaySoundCue("ConjurationBegin"); }
		private void OnIdle() { PlaySoundCue("Idle"); }
		private void OnRanged1() { PlaySoundCue("Ranged1"); }
		private void OnRanged2() { PlaySoundCue("Ranged2"); }
		private void OnRanged3() { PlaySoundCue("Ranged3"); }
		private void OnMultiply() { PlaySoundCue("Multiply"); }
		private void OnDisapear() { PlaySoundCue("Disapear"); }
		private void OnDying() { PlaySoundCue("Dying"); }

		#endregion
	}
}
