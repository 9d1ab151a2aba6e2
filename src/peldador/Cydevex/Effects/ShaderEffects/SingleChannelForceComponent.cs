/*
 * The colour channel that a SingleChannelTintApplyEffect keeps, the others being washed out.
 */
namespace peldador.Cydevex.Effects.ShaderEffects
{
	public enum SingleChannelForceComponent
	{
		R,
		G,
		B
	}
}
