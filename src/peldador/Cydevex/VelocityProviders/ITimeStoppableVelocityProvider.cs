/*
 * A move at a speed that also ends after a time, arrived or not.
 */
namespace peldador.Cydevex.VelocityProviders
{
	public interface ITimeStoppableVelocityProvider : IVelocityProvider
	{
		float Time { get; }
	}
}
