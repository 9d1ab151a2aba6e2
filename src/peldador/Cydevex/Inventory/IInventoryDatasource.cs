/*
 * Where the InventoryManager reads the equipped items from: the saved inventory in the game, the
 * DummyInventory asset for trying things out.
 */
namespace peldador.Cydevex.Inventory
{
	public interface IInventoryDatasource
	{
		MainCharacterSkins SelectedMainCharacterSkin { get; set; }
		HookSkins SelectedHookSkin { get; set; }
		FishingRodSkins SelectedFishingRodSkin { get; set; }
	}
}
