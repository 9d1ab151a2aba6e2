namespace peldador.Cydevex.Configurations {
	/// <summary>
	/// Base of every character's configuration: the main character's, the enemies' and the bosses'.
	/// </summary>
	public class CharacterConfiguration {
	}
}
