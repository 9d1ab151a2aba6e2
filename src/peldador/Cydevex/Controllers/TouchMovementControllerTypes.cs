/*
 * The kinds of on-screen movement joystick the player can choose in the settings (one sprite each
 * there): a joystick fixed in its place, or one that appears where the finger touches.
 */
namespace peldador.Cydevex.Controllers
{
	public enum TouchMovementControllerTypes
	{
		Fixed,
		Dynamic
	}
}
