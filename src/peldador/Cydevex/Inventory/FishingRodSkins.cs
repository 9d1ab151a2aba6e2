/*
 * The fishing rods ("Fishing_Rod" items; their names make the localization keys, e.g.
 * STUNNER_FISHING_ROD_TITLE). Default is the one used at first.
 */
namespace peldador.Cydevex.Inventory
{
	public enum FishingRodSkins
	{
		Default,
		BetterShockwave,
		Stunner,
		Poisoner
	}
}
