/*
 * Adds a Recovering state name to the inherited enemy states.
 */
namespace peldador.Cydevex.Characters.Bosses
{
	public class CydevexStates : EnemyStates
	{
		public const string RECOVERING_STATE = "Recovering";
	}
}
