/*
 * Provides one shared CategoryItemDataRetriever for each skin category: outfits, fishing rods and
 * hooks. Each is built once in the static constructor with the category name used in icon names
 * and localization keys, and the properties only hand out these instances.
 */
namespace peldador.Cydevex.Inventory
{
    public static class ItemMetadataRetriever
    {
        #region Constants

        /// <summary>
        /// Main character skins use Outfit as their category. Example: a title key ends in
        /// _OUTFIT_TITLE.
        /// </summary>
        private const string MAIN_CHARACTER_SKINS_CATEGORY_NAME = "Outfit";
        /// <summary>
        /// The underscore is dropped in icon names (FishingRod) but kept in keys (FISHING_ROD).
        /// </summary>
        private const string FISHING_ROD_SKINS_CATEGORY_NAME = "Fishing_Rod";
        private const string HOOK_SKINS_CATEGORY_NAME = "Hook";

        #endregion

        #region Variables

        private static CategoryItemDataRetriever<MainCharacterSkins> _sMainCharacterSkinsItemDataRetriever;
        private static CategoryItemDataRetriever<FishingRodSkins> _sFishingRodSkinsItemDataRetriever;
        private static CategoryItemDataRetriever<HookSkins> _sHookSkinsItemDataRetriever;

        #endregion

        #region Properties        

        public static CategoryItemDataRetriever<MainCharacterSkins> MainCharacterSkinsItemDataRetriever
        {
            get { return _sMainCharacterSkinsItemDataRetriever; }
        }

        public static CategoryItemDataRetriever<FishingRodSkins> FishingRodSkinsItemDataRetriever
        {
            get { return _sFishingRodSkinsItemDataRetriever; }
        }

        public static CategoryItemDataRetriever<HookSkins> HookSkinsItemDataRetriever
        {
            get { return _sHookSkinsItemDataRetriever; }
        }

        #endregion

        /// <summary>
        /// Runs before any member is first used, so the properties never return null.
        /// </summary>
        static ItemMetadataRetriever()
        {
            _sMainCharacterSkinsItemDataRetriever = new CategoryItemDataRetriever<MainCharacterSkins>(MAIN_CHARACTER_SKINS_CATEGORY_NAME);
            _sFishingRodSkinsItemDataRetriever = new CategoryItemDataRetriever<FishingRodSkins>(FISHING_ROD_SKINS_CATEGORY_NAME);
            _sHookSkinsItemDataRetriever = new CategoryItemDataRetriever<HookSkins>(HOOK_SKINS_CATEGORY_NAME);
        }
    }
}
