/*
 * A controller with a walking joystick: its offset from the centre, -1 to 1 on each axis.
 */
using UnityEngine;

namespace peldador.Cydevex.Controllers
{
	public interface IWalkJoystickOwner
	{
		Vector2 WalkJoystickOffset { get; }
	}
}
