namespace peldador.Cydevex.Particles
{
	/// <summary>
	/// The material of a prop, which decides the particles that a hit on it emits.
	/// </summary>
	public enum PropEffectType
	{
		Stone
	}
}
