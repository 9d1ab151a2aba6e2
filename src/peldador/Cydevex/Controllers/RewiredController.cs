/*
 * Adapts Rewired's player 0 to BaseController, mapping command names to Rewired action ids and
 * exposing the walk and aim sticks. It also bridges touch input: a Rewired custom controller
 * tagged for touch is fed from CnInputManager on each input-source update. That controller is
 * added to or removed from the player on construction and whenever a controller connects or
 * disconnects. Touch is added on handheld devices, and elsewhere when the player has neither a
 * connected mouse nor any joystick. ReInput must be ready before construction, since the
 * constructor reads player 0 and subscribes to its events.
 */
namespace peldador.Cydevex.Controllers {
	using UnityEngine;
	using Rewired;
	using CnControls;
	using peldador.Utils;

	public class RewiredController : BaseController, IFishingJoystickOwner, IWalkJoystickOwner {
		
		private const int APPLE_TV_CONTROLLER_ID = 114;
		private const string APPLE_TV_IDENTIFIER = "Siri";
		private const string CUSTOM_CONTROLLER_TAG = "TouchController";

		/// <summary>
		/// Maps the generated RewiredActions ids, which the string cases in the command methods
		/// pick from.
		/// </summary>
		private static class Actions {
			public const int ATTACK = RewiredActions.Default_Attack;
			public const int AIM = RewiredActions.Default_Aim;
			public const int COMMIT = RewiredActions.UI_Commit;
			public const int BACK = RewiredActions.UI_Back;
			public const int PAUSE = RewiredActions.UI_Pause;
			public const int UP = RewiredActions.UI_Up;
			public const int DOWN = RewiredActions.UI_Down;
			public const int RIGHT = RewiredActions.UI_Right;
			public const int LEFT = RewiredActions.UI_Left;
			public const int TAB_BACK = RewiredActions.UI_TabBack;
			public const int TAB_NEXT = RewiredActions.UI_TabNext;
			public const int SETTINGS = RewiredActions.UI_Settings;
			public const int X_TO_PLAY = RewiredActions.UI_XToPlay;
			public const int ANY_GAMEPAD_BTN = RewiredActions.UI_AnyGamepadBtn;
			public const int CANCEL_CAST = RewiredActions.Default_CancelCast;
		}

		/// <summary>
		/// Rewired player 0, the only player this controller reads.
		/// </summary>
		private Player mPlayer;
		/// <summary>
		/// Touch-driven custom controller, fetched by tag once in the constructor and reused for
		/// every add, remove and update.
		/// </summary>
		private CustomController mCustomController;

		/// <summary>
		/// Ends with a touch evaluation so the devices present at start are handled without waiting
		/// for a connect event.
		/// </summary>
		public RewiredController (){
			mPlayer = ReInput.players.GetPlayer (0);

			ReInput.InputSourceUpdateEvent += OnInputSourceUpdateEvent;
			ReInput.ControllerConnectedEvent += OnControllerConnectedEvent;
			ReInput.ControllerDisconnectedEvent += OnControllerDisconnectedEvent;

			mCustomController = mPlayer.controllers.GetControllerWithTag<CustomController> (CUSTOM_CONTROLLER_TAG);

			EvaluateTouchNecessity ();
		}
			
		/// <summary>
		/// Reads the move axes from the player, so input from any controller assigned to it,
		/// including the touch custom controller, lands here.
		/// </summary>
		public Vector2 WalkJoystickOffset {
			get {
				float x = mPlayer.GetAxis (RewiredActions.Default_Move_Horizontal);
				float y = mPlayer.GetAxis (RewiredActions.Default_Move_Vertical); 
				return new Vector2 (x, y);
			}
		}

		public Vector2 FishingJoystickOffset {
			get {
				float x = mPlayer.GetAxis (RewiredActions.Default_Fishing_Aim_Horizontal); 
				float y = mPlayer.GetAxis (RewiredActions.Default_Fishing_Aim_Vertical);
				return new Vector2 (x, y);
			}
		}

		public bool HasJoystickAssigned {
			get {
				return mPlayer.controllers.joystickCount > 0;
			}
		}

		/// <summary>
		/// True only when exactly one joystick is assigned and its name contains the Apple TV
		/// identifier; zero or two joysticks give false.
		/// </summary>
		public bool HasOnlyAppleTVJoystickAssigned {
			get {
				return mPlayer.controllers.joystickCount == 1 && IsAppleTVJoystick (mPlayer.controllers.Joysticks.First ());
			}
		}

		public bool HasCustomControllerAssigned {
			get {
				return mPlayer.controllers.customControllerCount > 0;
			}
		}

		public bool HasMouseAssigned {
			get {
				return mPlayer.controllers.hasMouse && mPlayer.controllers.Mouse.isConnected;
			}
		}

		/// <summary>
		/// Matches by substring, so any joystick whose name contains the identifier counts.
		/// </summary>
		private bool IsAppleTVJoystick(Joystick joystick){
			return joystick.name.Contains (APPLE_TV_IDENTIFIER);
		}

		private void OnControllerConnectedEvent(ControllerStatusChangedEventArgs args) {
			EvaluateTouchNecessity ();
		}

		private void OnControllerDisconnectedEvent(ControllerStatusChangedEventArgs args) {
			EvaluateTouchNecessity ();
		}

		/// <summary>
		/// Copies CnInputManager's attack button and both stick axes into the custom controller,
		/// but only while it is connected. The element names must match the custom controller's
		/// definition in Rewired.
		/// </summary>
		private void OnInputSourceUpdateEvent() {
			if (mCustomController.isConnected) {
				mCustomController.SetButtonValue ("DefaultButton", CnInputManager.GetButtonDown ("Attack"));
				mCustomController.SetAxisValue ("LeftAxisX", CnInputManager.GetAxis ("Horizontal"));
				mCustomController.SetAxisValue ("LeftAxisY", CnInputManager.GetAxis ("Vertical"));
				mCustomController.SetAxisValue ("RightAxisX", CnInputManager.GetAxis ("HorizontalFishing"));
				mCustomController.SetAxisValue ("RightAxisY", CnInputManager.GetAxis ("VerticalFishing"));
			}
		}

		/// <summary>
		/// Example: a handheld with a gamepad still adds touch, because the device-type check comes
		/// first; a desktop with a connected mouse removes it; a desktop with neither a mouse nor a
		/// joystick adds it.
		/// </summary>
		private void EvaluateTouchNecessity() {
			bool useTouch = SystemInfo.deviceType == DeviceType.Handheld || (!HasMouseAssigned && !HasJoystickAssigned);

			if (useTouch) {
				mPlayer.controllers.AddController (mCustomController, false);
			}
			else {
				mPlayer.controllers.RemoveController (mCustomController);
			}
		}

		/// <summary>
		/// Returns whether any button is held on the joystick found by name match, and false when
		/// that lookup gives null.
		/// </summary>
		public bool IsAppleTVAiming () {
			Joystick joystick = mPlayer.controllers.Joysticks.First (IsAppleTVJoystick);
			if (joystick != null) {
				return joystick.GetAnyButton ();
			}
			return false;
		}

		/// <summary>
		/// Held-state queries have no mapping here and always report false.
		/// </summary>
		public override bool IsMakingCommand(string commandName)
		{
			return false;
		}

		/// <summary>
		/// Each known name maps to one action id; an unknown name returns false rather than
		/// throwing.
		/// </summary>
		public override bool IsMakingCommandDown(string commandName)
		{
			switch (commandName) {
			case "ATTACK":
				return mPlayer.GetButtonDown (Actions.ATTACK);
			case "AIM":
				return mPlayer.GetButtonDown (Actions.AIM);
			case "PAUSE":
				return mPlayer.GetButtonDown (Actions.PAUSE);
			case "BACK":
				return mPlayer.GetButtonDown (Actions.BACK);
			case "COMMIT":
				return mPlayer.GetButtonDown (Actions.COMMIT);
			case "UP":
				return mPlayer.GetButtonDown (Actions.UP);
			case "DOWN":
				return mPlayer.GetButtonDown (Actions.DOWN);
			case "RIGHT":
				return mPlayer.GetButtonDown (Actions.RIGHT);
			case "LEFT":
				return mPlayer.GetButtonDown (Actions.LEFT);
			case "TAB_BACK":
				return mPlayer.GetButtonDown (Actions.TAB_BACK);
			case "TAB_NEXT":
				return mPlayer.GetButtonDown (Actions.TAB_NEXT);
			case "SETTINGS":
				return mPlayer.GetButtonDown (Actions.SETTINGS);
			case "X_TO_PLAY":
				return mPlayer.GetButtonDown (Actions.X_TO_PLAY);
			case "ANY_GAMEPAD_BTN":
				return mPlayer.GetButtonDown (Actions.ANY_GAMEPAD_BTN);
			case "CANCEL_CAST":
				return mPlayer.GetButtonDown (Actions.CANCEL_CAST);
			default:
				return false;
			}
		}

		/// <summary>
		/// "ATTACK" has no release mapping here, so its release reports false.
		/// </summary>
		public override bool IsMakingCommandUp(string commandName)
		{
			switch (commandName) {
			case "AIM":
				return mPlayer.GetButtonUp (Actions.AIM);
			case "PAUSE":
				return mPlayer.GetButtonUp (Actions.PAUSE);
			case "BACK":
				return mPlayer.GetButtonUp (Actions.BACK);
			case "COMMIT":
				return mPlayer.GetButtonUp (Actions.COMMIT);
			case "UP":
				return mPlayer.GetButtonUp (Actions.UP);
			case "DOWN":
				return mPlayer.GetButtonUp (Actions.DOWN);
			case "RIGHT":
				return mPlayer.GetButtonUp (Actions.RIGHT);
			case "LEFT":
				return mPlayer.GetButtonUp (Actions.LEFT);
			case "TAB_BACK":
				return mPlayer.GetButtonUp (Actions.TAB_BACK);
			case "TAB_NEXT":
				return mPlayer.GetButtonUp (Actions.TAB_NEXT);
			case "SETTINGS":
				return mPlayer.GetButtonUp (Actions.SETTINGS);
			case "X_TO_PLAY":
				return mPlayer.GetButtonUp (Actions.X_TO_PLAY);
			case "ANY_GAMEPAD_BTN":
				return mPlayer.GetButtonUp (Actions.ANY_GAMEPAD_BTN);
			case "CANCEL_CAST":
				return mPlayer.GetButtonUp (Actions.CANCEL_CAST);
			default:
				return false;
			}
		}

		/// <summary>
		/// With ignoreMouse, a button release is rejected if any of the three mouse buttons came up
		/// on the same frame, even when another button was also released.
		/// </summary>
		public override bool IsMakingAnyCommandUp(bool ignoreMouse)
		{
			if (ignoreMouse) {
				return mPlayer.GetAnyButtonUp () && !(Input.GetMouseButtonUp (0) || Input.GetMouseButtonUp (1) || Input.GetMouseButtonUp (2));
			} 
			return mPlayer.GetAnyButtonUp ();
		}
	}
}
