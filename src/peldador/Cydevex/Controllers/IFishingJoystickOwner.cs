/*
 * A controller with a fishing joystick: its offset from the centre, -1 to 1 on each axis.
 */
using UnityEngine;

namespace peldador.Cydevex.Controllers
{
	public interface IFishingJoystickOwner
	{
		Vector2 FishingJoystickOffset { get; }
	}
}
