/*
 * Keeps which items (outfits, hooks, fishing rods) the player owns, through the PersistenceManager
 * (PlayerPrefs). At the start the first item of each kind is owned, and so is every item equipped
 * in the loaded inventory.
 */
using peldador.Cydevex.Persistence.PersistenceBridge;

namespace peldador.Cydevex.Inventory
{
	public static class ItemUnlockCentral
	{
		private const string ITEM_UNLOCKED_KEY_FORMAT = "IsItemUnlocked_{0}_{1}";

		public static void Initialize()
		{
			Unlock(MainCharacterSkins.Default);
			Unlock(HookSkins.Default);
			Unlock(FishingRodSkins.Default);

			IInventoryDatasource datasource = InventoryManager.Datasource;
			if (datasource != null)
			{
				Unlock(datasource.SelectedMainCharacterSkin);
				Unlock(datasource.SelectedHookSkin);
				Unlock(datasource.SelectedFishingRodSkin);
			}
		}

		public static void Unlock(System.Enum item)
		{
			PersistenceManager.SetInt32(GetKey(item), 1);
		}

		private static string GetKey(System.Enum item)
		{
			return string.Format(ITEM_UNLOCKED_KEY_FORMAT, item.GetType().Name, item);
		}
	}
}
