namespace peldador.Cydevex.Configurations {
	/// <summary>
	/// Base of the enemies' configurations.
	/// </summary>
	public class EnemyConfiguration : CharacterConfiguration {
	}
}
