/*
 * What the hook line is doing, which decides how HookLineRenderer draws it: thrown out, coming back
 * empty, or coming back with something caught.
 */
namespace peldador.Cydevex
{
	public enum HookMode
	{
		OutboundHook,
		ReturningEmpty,
		ReturningWithSomething
	}
}
