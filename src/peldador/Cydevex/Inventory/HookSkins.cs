/*
 * The hooks ("Hook" items; their names make the localization keys, e.g. RANGE_HOOK_TITLE).
 * Default is the one used at first.
 */
namespace peldador.Cydevex.Inventory
{
	public enum HookSkins
	{
		Default,
		Range,
		Speed,
		Area
	}
}
