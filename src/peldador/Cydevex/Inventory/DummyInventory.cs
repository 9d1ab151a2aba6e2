/*
 * Inventory data source stored as a ScriptableObject, holding the selected outfit, hook and
 * fishing rod skins in inspector-set fields. The shared instance is loaded lazily from a Resources
 * asset named after the class, and the setters write straight into the loaded object's fields.
 */
using UnityEngine;

namespace peldador.Cydevex.Inventory
{
    public class DummyInventory : ScriptableObject, IInventoryDatasource
    {
        #region Variables

        private static DummyInventory _sInstance;

        [SerializeField] private MainCharacterSkins _currentMainCharacterSkin;
        [SerializeField] private HookSkins _currentHookSkin;
        [SerializeField] private FishingRodSkins _currentFishingRodSkin;

        #endregion

        public static DummyInventory Instance
        {
            get
            {
                if (_sInstance == null)
                {
                    // If no such asset exists, the result is null and the load is tried again on
                    // the next access.
                    _sInstance = Resources.Load<DummyInventory>(typeof(DummyInventory).Name);
                }
                return _sInstance;
            }
        }

        public MainCharacterSkins SelectedMainCharacterSkin
        {
            get { return _currentMainCharacterSkin; }
            set { _currentMainCharacterSkin = value; }
        }

        public HookSkins SelectedHookSkin
        {
            get { return _currentHookSkin; }
            set { _currentHookSkin = value; }
        }

        public FishingRodSkins SelectedFishingRodSkin
        {
            get { return _currentFishingRodSkin; }
            set { _currentFishingRodSkin = value; }
        }
    }
}
