/*
 * Builds icon sprite names and localization keys for one item category from the category string
 * and each item's ToString text. Icon names join the raw item text with the category with its
 * underscores removed. Keys upper-case both parts and join them with underscores and a suffix.
 */
namespace peldador.Cydevex.Inventory
{
    public class CategoryItemDataRetriever<T>
    {
        private const string ICON_SPRITE_NAME_FORMAT = "{0}{1}Icon";
        private const string LOCALIZED_NAME_KEY_FORMAT = "{0}_{1}_TITLE";
        private const string LOCALIZED_DESCRIPTION_KEY_FORMAT = "{0}_{1}_DESCRIPTION";
        private const string CATEGORY_LOCALIZED_NAME_KEY_FORMAT = "{0}_TITLE";

        private string mCategory;

        public CategoryItemDataRetriever(string category)
        {
            mCategory = category;
        }

        private string GetUppercasedCategory()
        {
            return mCategory.ToUpperInvariant();
        }

        private string GetUppercasedItemValue(T itemValue)
        {
            // Invariant upper-casing keeps keys the same regardless of the device culture.
            return itemValue.ToString().ToUpperInvariant();
        }

        public string GetCategoryLocalizedNameKey()
        {
            // Example: category Fishing_Rod gives FISHING_ROD_TITLE.
            return string.Format(CATEGORY_LOCALIZED_NAME_KEY_FORMAT, GetUppercasedCategory());
        }

        public string GetIconSpriteName(T itemValue)
        {
            // Item text stays unchanged here. Example: an item whose text is Red in category
            // Fishing_Rod gives RedFishingRodIcon.
            return string.Format(ICON_SPRITE_NAME_FORMAT, itemValue, mCategory.Replace("_", string.Empty));
        }

        public string GetLocalizedNameKey(T itemValue)
        {
            // Example: item Red in category Fishing_Rod gives RED_FISHING_ROD_TITLE; the
            // description key ends in _DESCRIPTION instead.
            return string.Format(LOCALIZED_NAME_KEY_FORMAT, GetUppercasedItemValue(itemValue), GetUppercasedCategory());
        }

        public string GetLocalizedDescriptionKey(T itemValue)
        {
            return string.Format(LOCALIZED_DESCRIPTION_KEY_FORMAT, GetUppercasedItemValue(itemValue), GetUppercasedCategory());
        }
    }

}
