
/*
 * State names for the shaman boss, added to those inherited from EnemyStates.
 */
namespace peldador.Cydevex.Characters.Bosses {
	public class ShamanBossStates : EnemyStates {
		#region Constants
		public const string WALKING_AROUND = "WalkingAround";
		public const string MULTIPLYING = "Multiplying";
		#endregion
	}
}
