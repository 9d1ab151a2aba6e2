/*
 * The primary fishing rod: the one the player starts with (beating a boss with the primary
 * equipment is an achievement of its own).
 */
namespace peldador.Cydevex.Inventory
{
	public static class EquippedItem
	{
		public static FishingRodSkins FishingRod
		{
			get { return FishingRodSkins.Default; }
		}
	}
}
