/*
 * The outfits of the main character ("Outfit" items; their names make the localization keys,
 * e.g. DISGUISE_OUTFIT_TITLE). Default is the one worn at first.
 */
namespace peldador.Cydevex.Inventory
{
	public enum MainCharacterSkins
	{
		Default,
		Disguise,
		Armor,
		Speed
	}
}
