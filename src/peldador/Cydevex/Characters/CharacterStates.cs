/*
 * Names of the four states every Character registers; the protected constructor blocks direct
 * instances.
 */
namespace peldador.Cydevex.Characters
{
	public class CharacterStates
	{
		public const string IDLE_STATE = "Idle";
		public const string STUNNED_STATE = "Stunned";
		public const string DAMAGED_STATE = "Damaged";
		public const string DEAD_STATE = "Dead";

		protected CharacterStates()
		{
		}
	}
}
