/*
 * The primary hook: the one the player starts with (beating a boss with the primary equipment is
 * an achievement of its own).
 */
namespace peldador.Cydevex.Inventory
{
	public static class EquippedHook
	{
		public static HookSkins Hook
		{
			get { return HookSkins.Default; }
		}
	}
}
