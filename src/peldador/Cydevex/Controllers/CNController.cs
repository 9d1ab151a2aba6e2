/*
 * Reads on-screen touch controls through CnInputManager. The two joystick offsets come from named
 * axes, and "ATTACK" is the only command mapped, to a button press. The held, released and
 * any-release checks all return false.
 */
namespace peldador.Cydevex.Controllers {
	using CnControls;
	using UnityEngine;

	public class CNController : BaseController, IFishingJoystickOwner, IWalkJoystickOwner {

		/// <summary>
		/// Each axis is read again on every get, so the vector always gives the current stick
		/// position.
		/// </summary>
		public Vector2 WalkJoystickOffset {
			get {
				float x = CnInputManager.GetAxis ("Horizontal");
				float y = CnInputManager.GetAxis ("Vertical");
				return new Vector2 (x, y);
			}
		}

		public Vector2 FishingJoystickOffset {
			get {
				float x = CnInputManager.GetAxis ("HorizontalFishing");
				float y = CnInputManager.GetAxis ("VerticalFishing");
				return new Vector2 (x, y);
			}
		}

		public override bool IsMakingCommand (string commandName)
		{
			return false;
		}

		public override bool IsMakingCommandUp (string commandName)
		{
			return false;
		}

		public override bool IsMakingCommandDown (string commandName)
		{
			switch(commandName){
				case "ATTACK":
					return CnInputManager.GetButtonDown ("Attack");
				default:
					return false;
			}
		}

		public override bool IsMakingAnyCommandUp (bool ignoreMouse)
		{
			return false;
		}
	}
}
