namespace peldador.Cydevex.Configurations {
	/// <summary>
	/// Settings of one fishing rod skin of the main character.
	/// </summary>
	public class FishingRodConfiguration {
	}
}
