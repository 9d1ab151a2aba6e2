/*
 * The player's equipped items, kept through the PersistenceManager (PlayerPrefs) so that a later
 * start equips them again. Before anything is saved, the items are those of the DummyInventory
 * asset (or the first of each kind without it).
 */
using peldador.Cydevex.Persistence.PersistenceBridge;

namespace peldador.Cydevex.Inventory
{
	public class SavedInventory : IInventoryDatasource
	{
		private const string SELECTED_MAIN_CHARACTER_SKIN_KEY = "SelectedMainCharacterSkin";
		private const string SELECTED_HOOK_SKIN_KEY = "SelectedHookSkin";
		private const string SELECTED_FISHING_ROD_SKIN_KEY = "SelectedFishingRodSkin";

		private static SavedInventory _sInstance;

		public static SavedInventory Instance
		{
			get
			{
				if (_sInstance == null)
				{
					_sInstance = new SavedInventory();
				}
				return _sInstance;
			}
		}

		public MainCharacterSkins SelectedMainCharacterSkin
		{
			get { return (MainCharacterSkins)PersistenceManager.GetInt32(SELECTED_MAIN_CHARACTER_SKIN_KEY, InitialInventory == null ? 0 : (int)InitialInventory.SelectedMainCharacterSkin); }
			set { PersistenceManager.SetInt32(SELECTED_MAIN_CHARACTER_SKIN_KEY, (int)value); }
		}

		public HookSkins SelectedHookSkin
		{
			get { return (HookSkins)PersistenceManager.GetInt32(SELECTED_HOOK_SKIN_KEY, InitialInventory == null ? 0 : (int)InitialInventory.SelectedHookSkin); }
			set { PersistenceManager.SetInt32(SELECTED_HOOK_SKIN_KEY, (int)value); }
		}

		public FishingRodSkins SelectedFishingRodSkin
		{
			get { return (FishingRodSkins)PersistenceManager.GetInt32(SELECTED_FISHING_ROD_SKIN_KEY, InitialInventory == null ? 0 : (int)InitialInventory.SelectedFishingRodSkin); }
			set { PersistenceManager.SetInt32(SELECTED_FISHING_ROD_SKIN_KEY, (int)value); }
		}

		private static DummyInventory InitialInventory
		{
			get { return DummyInventory.Instance; }
		}
	}
}
