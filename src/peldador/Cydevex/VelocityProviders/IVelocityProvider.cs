/*
 * A move that goes toward its destination at a speed (the character sets its velocity from it).
 */
namespace peldador.Cydevex.VelocityProviders
{
	public interface IVelocityProvider : IMoveToProvider
	{
		float AbsoluteVelocity { get; }
	}
}
