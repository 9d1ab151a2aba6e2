/*
 * Where an object stands in the lifetime its controller gives it: never told anything yet, woken
 * (its snapshot put back), activated (running), or sleeping.
 */
namespace peldador.Cydevex
{
	public enum ObjectLifetimeState
	{
		None,
		Awakened,
		Activated,
		Sleeping
	}
}
