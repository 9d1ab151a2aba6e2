/*
 * The Cydevex boss. Once the fight starts it keeps choosing attacks by the chances of its
 * configuration and plays the animator state named as the chosen attack from its start; the
 * animation events that CydevexBossAnimationBridge passes on drive each attack, and its end chooses
 * the next one:
 *  - trap management: lowers the spikes of the active trap group and raises those of another;
 *  - explosive orbs: conjures a ring of orbs that fly outward from the boss;
 *  - death ray: the ray grows from the boss after the start-up and ends after the attacking time;
 *  - ping-pong: casts an orb at the main character; slashed back, it hits the boss, which falls.
 * The animation events that only mark a sound are played through the SoundManager.
 */
using System.Collections.Generic;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Configurations;
using peldador.Cydevex.GamingSocialNetwork;
using peldador.Cydevex.Projectiles;
using UnityEngine;

namespace peldador.Cydevex.Characters.Bosses
{
	public class CydevexBoss : BaseBoss
	{
		private const string DYING_ANIMATION = "Dying";
		private const string DEATH_RAY_RECOVERY_ANIMATION = "DeathRayRecovery";
		private const string PING_PONG_SUCCESS_ANIMATION = "PingPongSuccess";
		private const string PING_PONG_FAIL_ANIMATION = "PingPongFail";
		private const string ORB_PREFAB = "Prefabs/Bosses/CydevexBossExplosiveOrb";
		private const string PING_PONG_PREFAB = "Prefabs/Bosses/CydevexBossPingPongProjectile";

		[SerializeField]
		private CydevexTrapGroup _centralTrapGroup = null;
		[SerializeField]
		private CydevexTrapGroup[] _trapGroups = null;
		[SerializeField]
		private CydevexDeathRay _deathRay = null;
		[SerializeField]
		private CydevexShadow _shadow = null;

		private CydevexBossConfiguration mConfiguration;
		private CydevexBossAttackType mCurrentAttack;
		private bool mIsAttacking;
		private int mActiveTrapGroupIndex = -1;
		private float mDeathRayTimeLeft;
		private bool mIsShootingDeathRay;
		private bool mPingPongReflected;

		protected override Achievements BeatAchievement
		{
			get { return Achievements.Achievement6; }
		}

		protected override Achievements BeatPrimaryEquipmentAchievement
		{
			get { return Achievements.Achievement9; }
		}

		private CydevexBossConfiguration CydevexConfiguration
		{
			get
			{
				if (mConfiguration == null)
				{
					mConfiguration = CharactersConfigurations.GetBossConfiguration<CydevexBossConfiguration>(typeof(CydevexBoss));
				}

				return mConfiguration;
			}
		}

		#region Character methods

		protected override void StartFightInternally()
		{
			ChooseNextAttack();
		}

		protected override IEnumerable<string> GetAnimationTriggers()
		{
			return new string[0];
		}

		protected override void InternalOnStateChanged(StateMachineManager stateMachine)
		{
			// The attacks keep their animations through hits; only death changes them.
			if (stateMachine.CurrentState.Equals(CharacterStates.DEAD_STATE))
			{
				Animator.Play(DYING_ANIMATION);
			}
		}

		protected override void InternalUpdate()
		{
			if (mIsShootingDeathRay)
			{
				mDeathRayTimeLeft -= Time.deltaTime;
				if (mDeathRayTimeLeft <= 0)
				{
					mIsShootingDeathRay = false;
					_deathRay.End();
					Animator.Play(DEATH_RAY_RECOVERY_ANIMATION);
				}
			}
		}

		protected override void OnDeath()
		{
			mIsAttacking = false;
			if (mIsShootingDeathRay)
			{
				mIsShootingDeathRay = false;
				_deathRay.End();
			}

			base.OnDeath();
		}

		#endregion

		#region Private methods

		private void ChooseNextAttack()
		{
			var attackChances = CydevexConfiguration.AttackChances;
			int totalChance = 0;
			foreach (int chance in attackChances.Values)
			{
				totalChance += chance;
			}

			int randomNumber = Random.Range(0, totalChance);
			foreach (CydevexBossAttackType attack in attackChances.Keys)
			{
				mCurrentAttack = attack;
				if (randomNumber < attackChances[attack])
				{
					break;
				}
				randomNumber -= attackChances[attack];
			}

			mIsAttacking = true;
			Animator.Play(mCurrentAttack.ToString(), 0, 0);
		}

		/// <summary>
		/// Only the end of the attack being made counts, so a second end event of one animation is ignored.
		/// </summary>
		private void EndAttack(CydevexBossAttackType attack)
		{
			if (mIsAttacking && mCurrentAttack == attack && !IsDead)
			{
				mIsAttacking = false;
				ChooseNextAttack();
			}
		}

		private void PlaySoundCue(string cue)
		{
			SoundManager.PlayBossSoundCue(cue, Position);
		}

		#endregion

		#region Animation callbacks

		private void OnIntroActivateCentralTrapGroup()
		{
			_centralTrapGroup.SetActivated(true);
		}

		private void OnDeactivateTrapGroup()
		{
			if (mActiveTrapGroupIndex >= 0)
			{
				_trapGroups[mActiveTrapGroupIndex].SetActivated(false);
			}
		}

		private void OnActivateTrapGroup()
		{
			// Another group than the one that was up, when there is more than one.
			int index = Random.Range(0, _trapGroups.Length);
			if (index == mActiveTrapGroupIndex && _trapGroups.Length > 1)
			{
				index = (index + 1) % _trapGroups.Length;
			}

			mActiveTrapGroupIndex = index;
			_trapGroups[index].SetActivated(true);
		}

		private void OnTrapManagementEnd()
		{
			EndAttack(CydevexBossAttackType.TrapManagement);
		}

		private void OnExplosiveOrbsConjuration()
		{
			var configuration = GetAttackConfiguration<CydevexBossConfiguration.ExplosiveOrbAttack>(CydevexBossAttackType.ExplosiveOrb);
			for (int orb = 0; orb < configuration.NumberOfOrbs; orb++)
			{
				Vector3 direction = VectorExtensions.Build3DDirection(2 * Mathf.PI * orb / configuration.NumberOfOrbs);
				BaseProjectile.Create<BaseProjectile>(ORB_PREFAB, Position + direction * configuration.BarrelRadius,
					direction * configuration.ProjectileVelocity, configuration.Damage, AreaManager.Instance.CurrentArea);
			}
		}

		private void OnExplosiveOrbsAttackEnd()
		{
			EndAttack(CydevexBossAttackType.ExplosiveOrb);
		}

		private void OnSuperRayStartupEnd()
		{
			var configuration = GetAttackConfiguration<CydevexBossConfiguration.DeathRayAttack>(CydevexBossAttackType.DeathRay);
			_deathRay.Configure(configuration.RayVelocityScalePerSecond, configuration.HideAnimationTime, configuration.Damage);
			_deathRay.Begin();
			mDeathRayTimeLeft = configuration.AttackingTime;
			mIsShootingDeathRay = true;
		}

		private void OnSuperRayRecoveryEnd()
		{
			EndAttack(CydevexBossAttackType.DeathRay);
		}

		private void OnPingPongProjectileCast()
		{
			var configuration = GetAttackConfiguration<CydevexBossConfiguration.PingPongAttack>(CydevexBossAttackType.PingPong);
			Vector3 direction = GetDifferenceVectorToMainCharacter().NormalizedIgnoringY();
			var orb = BaseProjectile.Create<CydevexBossPingPongProjectile>(PING_PONG_PREFAB, Position,
				direction * configuration.ProjectileVelocity, configuration.Damage, AreaManager.Instance.CurrentArea);

			mPingPongReflected = false;
			orb.SlashReceived += (projectile, slashCollider) => mPingPongReflected = true;
			orb.Removed += projectile =>
			{
				if (!IsDead)
				{
					Animator.Play(mPingPongReflected ? PING_PONG_FAIL_ANIMATION : PING_PONG_SUCCESS_ANIMATION);
				}
			};
		}

		private void OnPingPongSuccessEnd()
		{
			EndAttack(CydevexBossAttackType.PingPong);
		}

		private void OnPingPongAttackEnd()
		{
			EndAttack(CydevexBossAttackType.PingPong);
		}

		private void OnPingPongFallStart()
		{
			_shadow.PlayAnimation(CydevexShadow.Animations.Fall);
		}

		private void OnPingPongRiseStart()
		{
			_shadow.PlayAnimation(CydevexShadow.Animations.Rising);
		}

		private void OnPingPongRiseEnd()
		{
			_shadow.PlayAnimation(CydevexShadow.Animations.Idle);
			EndAttack(CydevexBossAttackType.PingPong);
		}

		private void OnWingFlap()
		{
			SoundManager.SkyWingFlap(Position);
		}

		private void OnIntroRoar() { PlaySoundCue("IntroRoar"); }
		private void OnIntro01() { PlaySoundCue("Intro01"); }
		private void OnPingPongPing() { PlaySoundCue("PingPongPing"); }
		private void OnPingPongFailStart() { PlaySoundCue("PingPongFailStart"); }
		private void OnPingPongStunnedStart() { PlaySoundCue("PingPongStunnedStart"); }
		private void OnDeathRiseStart() { PlaySoundCue("DeathRiseStart"); }
		private void OnSkyPongCast() { PlaySoundCue("SkyPongCast"); }
		private void OnSkyPongBallHit() { PlaySoundCue("SkyPongBallHit"); }
		private void OnSkyPongReflected() { PlaySoundCue("SkyPongReflected"); }
		private void OnSkyPongDmgPlayerLaugh() { PlaySoundCue("SkyPongDmgPlayerLaugh"); }
		private void OnSkyPongBossDmgTaken() { PlaySoundCue("SkyPongBossDmgTaken"); }
		private void OnSkyPongBossFall() { PlaySoundCue("SkyPongBossFall"); }
		private void OnSkyPongStunned() { PlaySoundCue("SkyPongStunned"); }
		private void OnSkyPongRise() { PlaySoundCue("SkyPongRise"); }
		private void OnSkySpikeChange() { PlaySoundCue("SkySpikeChange"); }
		private void OnSkyRayCharge() { PlaySoundCue("SkyRayCharge"); }
		private void OnSkyRayFire() { PlaySoundCue("SkyRayFire"); }
		private void OnSkyIdle() { PlaySoundCue("SkyIdle"); }
		private void OnSkyShotCast() { PlaySoundCue("SkyShotCast"); }
		private void OnSkyShotFire() { PlaySoundCue("SkyShotFire"); }
		private void OnSkyShotImpact() { PlaySoundCue("SkyShotImpact"); }

		#endregion
	}
}
