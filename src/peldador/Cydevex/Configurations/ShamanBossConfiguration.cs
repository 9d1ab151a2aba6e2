namespace peldador.Cydevex.Configurations {
	using System.Collections.Generic;

	public class ShamanBossConfiguration : BossConfiguration {

		public class RangedAttackConfiguration : AttackConfiguration {

			public float ProjectileVelocity { get; set; }
			/// <summary>
			/// The key is the number of bosses in the arena and the value is the Maximum Number Of Projectiles To Shot in the arena.
			/// </summary>
			public Dictionary<int, int> MaximumNumberOfProjectilesToShotPerNumberOfBosses { get; set; }

		}

		public class AreaRangedAttackConfiguration : AttackConfiguration {

			public float PursuitVelocity{ get; set; }

		}

		public float RangedAttackChance { get; set; }
		public float AreaAttackChance { get; set; }
		public float MultiplicationChance { get; set; }
		public float TimeToClimbInMultiplication{ get; set; }
		public float TimeToDescendInMultiplication { get; set; }
		public float TimeToGoToCenterInMultiplication { get; set; }
		public float TimeToGoToClockPositionInMultiplication { get; set; }
		public float MultiplicationYPosition{ get; set; }
		public float MultiplicationPreDelay{ get; set; }
		public float MultiplicationPosDelay{ get; set; }
		public float[] PlacesInRadians { get; set; }
		public float Radius { get; set; }
		public float TimeToTravelAQuadrant { get; set; }
		public float ChanceToChangeClockMovementWay { get; set; }
		/// <summary>
		/// Key is the number of quadrants, and value is the chance this number will happen.
		/// The first number should be the chance to travel one quadrant.
		/// </summary>
		public Dictionary<int, float> ChanceToMoveNQuadrants { get; set; }

		public int MinAttacksBeforeMultiply { get; set; }
		public int MaxAttacksBeforeMultiply { get; set; }
	}
}
