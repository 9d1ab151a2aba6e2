namespace peldador.Cydevex.Configurations {
	/// <summary>
	/// Marks the configuration of a character that fishes with a rod.
	/// </summary>
	public interface IFishingRodOwnerConfiguration {
	}
}
