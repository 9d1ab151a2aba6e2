namespace peldador.Cydevex.Configurations {
	/// <summary>
	/// Settings of the main character's hook.
	/// </summary>
	public class HookConfiguration {
	}
}
