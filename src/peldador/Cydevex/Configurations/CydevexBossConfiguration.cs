/*
 * Holds the tuning data for the Cydevex boss fight as plain settable properties. The boss itself
 * carries shared flying and ground heights, a hit offset and final-animation values. Each attack
 * gets its own nested AttackConfiguration subclass with its timings, velocities, scales and radii,
 * and a table holds one integer chance per attack type. Nothing here computes anything; the code
 * that reads these values decides what each number means.
 */
namespace peldador.Cydevex.Configurations {
	using System.Collections.Generic;

	public class CydevexBossConfiguration : BossConfiguration {

		/// <summary>
		/// Adds no members of its own; the type alone tells this attack's configuration apart from
		/// the others.
		/// </summary>
		public class TrapManagementAttack : AttackConfiguration {

		}

		public class ExplosiveOrbAttack : AttackConfiguration {
			public int NumberOfOrbs { get; set; }
			public float BarrelRadius { get; set; }
			public float TimeToGoToClockPosition{ get; set; }
			public float TimeToShootAfterFormation { get; set; }
			public float TimeToShootAfterShot { get; set; }
			public float TimeToRotateAQuadrant { get; set; }
			public float ProjectileVelocity { get; set; }
			public float ExplosionRadius { get; set; }
		}

		public class DeathRayAttack : AttackConfiguration {
			public float InitialOrbScale { get; set; }
			public float FinalOrbScale { get; set; }
			public float OrbScaleTime { get; set; }
			public float RayVelocityScalePerSecond { get; set; }
			public float HideAnimationTime { get; set; }

			/// <summary>
			/// Z-axis bounds and escape speed for the boss during the death ray; the X values below
			/// set the pursuit speed for each phase (initial, charging, attacking).
			/// </summary>
			public float MinimumZDistance { get; set; }
			public float MaximumZDistance { get; set; }
			public float ZEscapeVelocity { get; set; }
			public float XMaximumDifferenceToBeginAttack { get; set; }
			public float XInitialPursueVelocity { get; set; }
			public float XChargingPursueVelocity { get; set; }
			public float XAttackingPursueVelocity { get; set; }
			public float ChargingTime { get; set; }
			public float AttackingTime { get; set; }
			public float ReturnVelocity { get; set; }
		}

		public class PingPongAttack : AttackConfiguration {
			public float MaximumDistanceToFail { get; set; }
			public float MaximumDistanceToReflect { get; set; }
			public float ProjectileVelocity { get; set; }
			public float StartingChanceToReflect { get; set; }
			public float MinimumChanceToReflect { get; set; }
			public float DecayChanceToReflect { get; set; }
			public float PercentageTimeToFall { get; set; }
			public float PercentageTimeToRise { get; set; }
			public float ScaleDownFactor { get; set; }
		}

		public float FlyingYPosition { get; set; }
		public float GroundYPosition { get; set; }
		public float HitZOffset { get; set; }
		public float FinalAnimationExitTime { get; set; }
		public float FinalAnimationFinalZPosition { get; set; }
		public float FinalAnimationScaleMultiplier { get; set; }

		/// <summary>
		/// One integer chance per attack type; the dictionary is null until assigned, and a type
		/// left out has no entry to look up.
		/// </summary>
		public Dictionary<CydevexBossAttackType, int> AttackChances { get; set; }
	}
}
