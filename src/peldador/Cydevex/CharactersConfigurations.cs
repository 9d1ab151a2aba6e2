/*
 * Static table of per-type boss settings and the main character's settings, filled once when the
 * class is first used, on the pattern of TrapsConfigurations.
 */
using System;
using System.Collections.Generic;
using peldador.Cydevex.Characters.Bosses;
using peldador.Cydevex.Configurations;
using UnityEngine;

namespace peldador.Cydevex
{
	/// <summary>
	/// Every getter returns the stored instances themselves, not copies, so a change made to a
	/// returned configuration is seen by every later reader for the rest of the run.
	/// </summary>
	public static class CharactersConfigurations
	{
		/// <summary>
		/// Looked up by exact runtime type: only BlowfishBoss, ShamanBoss and CydevexBoss are
		/// found, and a type derived from one of them is a different key and is not found.
		/// </summary>
		private static Dictionary<Type, BossConfiguration> _sBossConfigurations;

		/// <summary>
		/// MainCharacter takes StartingLife as its life on Awake and as the ceiling for hearts, and
		/// StartingWalkVelocity as its speed with the walk stick fully pushed.
		/// </summary>
		public static MainCharacterConfiguration MainCharacterConfiguration { get; private set; }

		/// <summary>
		/// Runs once, before the first use of any member; if it throws, the type cannot be used
		/// again for the rest of the run.
		/// </summary>
		static CharactersConfigurations()
		{
			// With StartingLife 5, a heart taken at 4 life gives 5, and one taken at 5 gives
			// Min(6, 5) = 5.
			MainCharacterConfiguration = new MainCharacterConfiguration { StartingLife = 5, StartingWalkVelocity = 300 };
			// The blowfish gets only the base settings and an empty attack table, so asking its
			// configuration for any attack throws KeyNotFoundException.
			_sBossConfigurations = new Dictionary<Type, BossConfiguration>
				{
					{ typeof(BlowfishBoss), new BossConfiguration { Life = 8, CameraFocusOffset = new Vector3(0, 0, 100), AttackConfigurations = new Dictionary<object, AttackConfiguration>() } },
					{ typeof(ShamanBoss), CreateShamanBossConfiguration() },
					{ typeof(CydevexBoss), CreateCydevexBossConfiguration() }
				};
		}

		/// <summary>
		/// A type that is not registered throws KeyNotFoundException, and a stored entry that is not a T
		/// fails the cast.
		/// </summary>
		public static T GetBossConfiguration<T>(Type bossType) where T : BossConfiguration
		{
			// For example, asking for a ShamanBossConfiguration under typeof(ShamanBoss) succeeds,
			// while the same call under typeof(BlowfishBoss) fails the cast, since that entry is a
			// plain BossConfiguration.
			return (T) _sBossConfigurations[bossType];
		}

		/// <summary>
		/// RangedAttackChance, AreaAttackChance and MultiplicationChance add up to 50 + 30 + 20 =
		/// 100, and the quadrant-count chances add up to 50 + 30 + 15 + 5 = 100.
		/// </summary>
		private static ShamanBossConfiguration CreateShamanBossConfiguration()
		{
			return new ShamanBossConfiguration
				{
					Life = 10,
					CameraFocusOffset = new Vector3(0, 0, 50),
					RangedAttackChance = 50,
					AreaAttackChance = 30,
					MultiplicationChance = 20,
					TimeToClimbInMultiplication = 0.5f,
					TimeToDescendInMultiplication = 0.5f,
					TimeToGoToCenterInMultiplication = 0.75f,
					TimeToGoToClockPositionInMultiplication = 0.75f,
					MultiplicationYPosition = 150,
					MultiplicationPreDelay = 0.5f,
					MultiplicationPosDelay = 0.5f,
					// Four places, one in the middle of each quadrant; the boss makes a copy for each other place.
					PlacesInRadians = new float[] { 0.25f * Mathf.PI, 0.75f * Mathf.PI, 1.25f * Mathf.PI, 1.75f * Mathf.PI },
					Radius = 300,
					TimeToTravelAQuadrant = 1.5f,
					ChanceToChangeClockMovementWay = 0.3f,
					// One key for each number of quadrants, from 1 to the number of places.
					ChanceToMoveNQuadrants = new Dictionary<int, float> { { 1, 50 }, { 2, 30 }, { 3, 15 }, { 4, 5 } },
					MinAttacksBeforeMultiply = 1,
					MaxAttacksBeforeMultiply = 3,
					AttackConfigurations = new Dictionary<object, AttackConfiguration>
						{
							{ ShamanBossAttackType.Ranged, new ShamanBossConfiguration.RangedAttackConfiguration
								{
									Damage = 1,
									ProjectileVelocity = 250,
									// One key for each number of bosses in the arena, from 1 to the number of places.
									MaximumNumberOfProjectilesToShotPerNumberOfBosses = new Dictionary<int, int> { { 1, 3 }, { 2, 2 }, { 3, 1 }, { 4, 1 } }
								} },
							{ ShamanBossAttackType.AreaRanged, new ShamanBossConfiguration.AreaRangedAttackConfiguration { Damage = 1, PursuitVelocity = 150 } }
						}
				};
		}

		/// <summary>
		/// The four attack chances add up to 4 × 25 = 100, and each attack type that has a chance
		/// also has an entry in AttackConfigurations.
		/// </summary>
		private static CydevexBossConfiguration CreateCydevexBossConfiguration()
		{
			// Attack tables are keyed by boxed enum values, and a boxed enum equals only a value
			// of the same enum type with the same value, so a lookup with a plain int such as 0
			// finds nothing.
			return new CydevexBossConfiguration
				{
					Life = 15,
					CameraFocusOffset = new Vector3(0, 0, 150),
					FlyingYPosition = 200,
					GroundYPosition = 0,
					HitZOffset = 40,
					FinalAnimationExitTime = 2,
					FinalAnimationFinalZPosition = 600,
					FinalAnimationScaleMultiplier = 0.5f,
					AttackChances = new Dictionary<CydevexBossAttackType, int>
						{
							{ CydevexBossAttackType.TrapManagement, 25 },
							{ CydevexBossAttackType.ExplosiveOrb, 25 },
							{ CydevexBossAttackType.DeathRay, 25 },
							{ CydevexBossAttackType.PingPong, 25 }
						},
					AttackConfigurations = new Dictionary<object, AttackConfiguration>
						{
							{ CydevexBossAttackType.TrapManagement, new CydevexBossConfiguration.TrapManagementAttack { Damage = 1 } },
							{ CydevexBossAttackType.ExplosiveOrb, new CydevexBossConfiguration.ExplosiveOrbAttack
								{
									Damage = 1, NumberOfOrbs = 8, BarrelRadius = 120, TimeToGoToClockPosition = 0.5f, TimeToShootAfterFormation = 0.5f,
									TimeToShootAfterShot = 0.2f, TimeToRotateAQuadrant = 1, ProjectileVelocity = 300, ExplosionRadius = 60
								} },
							{ CydevexBossAttackType.DeathRay, new CydevexBossConfiguration.DeathRayAttack
								{
									Damage = 2, InitialOrbScale = 0.2f, FinalOrbScale = 1, OrbScaleTime = 1, RayVelocityScalePerSecond = 2, HideAnimationTime = 0.3f,
									MinimumZDistance = 200, MaximumZDistance = 400, ZEscapeVelocity = 150, XMaximumDifferenceToBeginAttack = 50,
									XInitialPursueVelocity = 200, XChargingPursueVelocity = 100, XAttackingPursueVelocity = 50,
									ChargingTime = 1, AttackingTime = 2, ReturnVelocity = 300
								} },
							{ CydevexBossAttackType.PingPong, new CydevexBossConfiguration.PingPongAttack
								{
									Damage = 1, MaximumDistanceToFail = 40, MaximumDistanceToReflect = 80, ProjectileVelocity = 350,
									StartingChanceToReflect = 1, MinimumChanceToReflect = 0.25f, DecayChanceToReflect = 0.25f,
									PercentageTimeToFall = 0.3f, PercentageTimeToRise = 0.3f, ScaleDownFactor = 0.8f
								} }
						}
				};
		}
	}
}
