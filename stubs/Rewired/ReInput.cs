// Stand-in for Rewired (input plug-in): ReInput, its players and their controllers. Player 0 holds the
// action map of the Rewired Input Manager prefab and answers its actions from the engine stand-in's
// keyboard (Input.GetKey) and from the element values of its joysticks and custom controllers.
// Host API: ReInput.ConnectController / DisconnectController plug a controller in or out (joysticks and
// the mouse go to player 0, as Rewired's auto-assign does) and raise the connected/disconnected events;
// Controller.SetButtonValue / SetAxisValue set a joystick's buttons and sticks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		private static InputManager sManager;
		private static PlayerHelper sPlayers;

		public static bool isReady { get { return sManager != null; } }

		public static PlayerHelper players
		{
			get
			{
				if (!isReady)
				{
					Debug.LogError("Rewired: ReInput is not initialized; no Rewired Input Manager is in the scene.");
					return null;
				}
				return sPlayers;
			}
		}

		public static event Action InputSourceUpdateEvent;
		public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
		public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

		internal static void Initialize(InputManager manager)
		{
			sManager = manager;
			InputSourceUpdateEvent = null;
			ControllerConnectedEvent = null;
			ControllerDisconnectedEvent = null;
			Player player = new Player(manager.actions);
			if (manager.assignMouseOnStart)
			{
				player.controllers.AddController(new Mouse(), false);
			}
			foreach (string tag in manager.customControllerTags)
			{
				player.controllers.AddController(new CustomController(tag), false);
			}
			sPlayers = new PlayerHelper(player);
		}

		internal static void Shutdown(InputManager manager)
		{
			if (ReferenceEquals(sManager, manager))
			{
				sManager = null;
				sPlayers = null;
			}
		}

		internal static void RaiseInputSourceUpdate()
		{
			if (InputSourceUpdateEvent != null)
			{
				InputSourceUpdateEvent();
			}
		}

		// Host API: the controller is plugged in.
		public static void ConnectController(Controller controller)
		{
			controller.isConnected = true;
			if (isReady && !(controller is CustomController))
			{
				sPlayers.GetPlayer(0).controllers.AddController(controller, true);
			}
			if (ControllerConnectedEvent != null)
			{
				ControllerConnectedEvent(new ControllerStatusChangedEventArgs());
			}
		}

		// Host API: the controller is unplugged.
		public static void DisconnectController(Controller controller)
		{
			controller.isConnected = false;
			if (isReady)
			{
				sPlayers.GetPlayer(0).controllers.RemoveController(controller);
			}
			if (ControllerDisconnectedEvent != null)
			{
				ControllerDisconnectedEvent(new ControllerStatusChangedEventArgs());
			}
		}

		public sealed class PlayerHelper
		{
			private readonly List<Player> mPlayers = new List<Player>();

			internal PlayerHelper(Player player)
			{
				mPlayers.Add(player);
			}

			public Player GetPlayer(int playerId)
			{
				if (playerId < 0 || playerId >= mPlayers.Count)
				{
					Debug.LogError("Rewired: no player with id " + playerId);
					return null;
				}
				return mPlayers[playerId];
			}
		}
	}

	public class Player
	{
		// An action of the map, its keys parsed: the value of the action is the strongest of its keys
		// (1, or -1 for a negative key) and of its controller elements.
		private sealed class Binding
		{
			public int actionId;
			public List<KeyCode> keys = new List<KeyCode>();
			public List<KeyCode> negativeKeys = new List<KeyCode>();
			public string[] elements;
		}

		private readonly List<Binding> mBindings = new List<Binding>();
		private Dictionary<int, float> mValues = new Dictionary<int, float>();
		private Dictionary<int, float> mPreviousValues = new Dictionary<int, float>();
		private int mSampledFrame = -1;

		public ControllerHelper controllers { get; private set; }

		internal Player(InputManager.ActionElementMap[] actions)
		{
			controllers = new ControllerHelper();
			foreach (InputManager.ActionElementMap action in actions)
			{
				Binding binding = new Binding { actionId = action.actionId, elements = action.elements ?? new string[0] };
				ParseKeys(action.keys, binding.keys);
				ParseKeys(action.negativeKeys, binding.negativeKeys);
				mBindings.Add(binding);
			}
		}

		private static void ParseKeys(string[] names, List<KeyCode> keys)
		{
			foreach (string name in names ?? new string[0])
			{
				KeyCode key;
				if (Enum.TryParse(name, out key))
				{
					keys.Add(key);
				}
				else
				{
					Debug.LogError("Rewired: unknown key " + name + " in the action map");
				}
			}
		}

		public float GetAxis(int actionId)
		{
			Sample();
			return Value(mValues, actionId);
		}

		public bool GetButtonDown(int actionId)
		{
			Sample();
			return Value(mValues, actionId) != 0f && Value(mPreviousValues, actionId) == 0f;
		}

		public bool GetButtonUp(int actionId)
		{
			Sample();
			return IsUp(actionId);
		}

		public bool GetAnyButtonUp()
		{
			Sample();
			return mBindings.Exists(binding => IsUp(binding.actionId));
		}

		private bool IsUp(int actionId)
		{
			return Value(mValues, actionId) == 0f && Value(mPreviousValues, actionId) != 0f;
		}

		private static float Value(Dictionary<int, float> values, int actionId)
		{
			float value;
			return values.TryGetValue(actionId, out value) ? value : 0f;
		}

		// Reads the input sources: at the first question of a frame (or the Input Manager's Update) the
		// values read last become the previous frame's and custom controllers are fed, by the input
		// source update event; then the actions are read anew at each question.
		internal void Sample()
		{
			if (mSampledFrame != Time.frameCount)
			{
				mSampledFrame = Time.frameCount;
				mPreviousValues = mValues;
				ReInput.RaiseInputSourceUpdate();
			}
			mValues = new Dictionary<int, float>();
			foreach (Binding binding in mBindings)
			{
				float value = 0f;
				foreach (KeyCode key in binding.keys)
				{
					value = Strongest(value, Input.GetKey(key) || Input.GetKeyDown(key) ? 1f : 0f);
				}
				foreach (KeyCode key in binding.negativeKeys)
				{
					value = Strongest(value, Input.GetKey(key) || Input.GetKeyDown(key) ? -1f : 0f);
				}
				foreach (Controller controller in controllers.All)
				{
					foreach (string element in binding.elements)
					{
						value = Strongest(value, controller.GetElementValue(element));
					}
				}
				mValues[binding.actionId] = value;
			}
		}

		private static float Strongest(float a, float b)
		{
			return Math.Abs(b) > Math.Abs(a) ? b : a;
		}

		public sealed class ControllerHelper
		{
			internal readonly List<Controller> All = new List<Controller>();

			public int joystickCount { get { return Joysticks.Count; } }

			public int customControllerCount { get { return All.FindAll(controller => controller is CustomController).Count; } }

			public bool hasMouse { get { return Mouse != null; } }

			public Mouse Mouse { get { return All.Find(controller => controller is Mouse) as Mouse; } }

			public IList<Joystick> Joysticks
			{
				get { return All.FindAll(controller => controller is Joystick).ConvertAll(controller => (Joystick)controller); }
			}

			public T GetControllerWithTag<T>(string tag) where T : Controller
			{
				return All.Find(controller => controller is T && controller.tag == tag) as T;
			}

			public void AddController(Controller controller, bool removeFromOtherPlayers)
			{
				if (controller != null && !All.Contains(controller))
				{
					All.Add(controller);
				}
			}

			public void RemoveController(Controller controller)
			{
				All.Remove(controller);
			}
		}
	}
}
