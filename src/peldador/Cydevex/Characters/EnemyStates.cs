/*
 * State names of the enemies: the character states, to which each enemy kind adds its own (see
 * CydevexStates, ShamanBossStates).
 */
namespace peldador.Cydevex.Characters
{
	public class EnemyStates : CharacterStates
	{
		protected EnemyStates()
		{
		}
	}
}
