// Stand-in for the Unity engine: Input, whose state the host sets (keys, mouse buttons, mouse position,
// touches). A press or release shows in GetKeyDown/GetKeyUp (GetMouseButtonDown/Up) until the end of the
// frame; a touch that began or moved is stationary in the next frame and an ended one is gone.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only these keys exist here; Unity's KeyCode has many more, and these keys carry the same
	/// numbers there.
	/// </summary>
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97,
		C = 99,
		D = 100,
		E = 101,
		O = 111,
		P = 112,
		Q = 113,
		S = 115,
		W = 119,
		X = 120,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		LeftShift = 304
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> sKeysHeld = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sKeysUp = new HashSet<KeyCode>();
		private static readonly HashSet<int> sButtonsHeld = new HashSet<int>();
		private static readonly HashSet<int> sButtonsDown = new HashSet<int>();
		private static readonly HashSet<int> sButtonsUp = new HashSet<int>();
		private static Touch[] sTouches = new Touch[0];

		/// <summary>
		/// Settable here so that the host can move the mouse; in Unity this property is read-only.
		/// </summary>
		public static Vector3 mousePosition { get; set; }

		public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }

		public static bool GetKey(KeyCode key) { return sKeysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sKeysUp.Contains(key); }
		public static bool GetMouseButton(int button) { return sButtonsHeld.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return sButtonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return sButtonsUp.Contains(button); }

		// Host API.
		public static void SetKey(KeyCode key, bool pressed)
		{
			Press(sKeysHeld, sKeysDown, sKeysUp, key, pressed);
		}

		// Host API.
		public static void SetMouseButton(int button, bool pressed)
		{
			Press(sButtonsHeld, sButtonsDown, sButtonsUp, button, pressed);
		}

		// Host API: the touches of the coming frame.
		public static void SetTouches(params Touch[] touches)
		{
			sTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
		}

		internal static void EndFrame()
		{
			sKeysDown.Clear();
			sKeysUp.Clear();
			sButtonsDown.Clear();
			sButtonsUp.Clear();
			List<Touch> lRemaining = new List<Touch>();
			foreach (Touch lTouch in sTouches)
			{
				if (lTouch.phase == TouchPhase.Ended || lTouch.phase == TouchPhase.Canceled)
				{
					continue;
				}
				Touch lNext = lTouch;
				lNext.phase = TouchPhase.Stationary;
				lNext.deltaPosition = Vector2.zero;
				lRemaining.Add(lNext);
			}
			sTouches = lRemaining.ToArray();
		}

		internal static void Clear()
		{
			sKeysHeld.Clear();
			sButtonsHeld.Clear();
			EndFrame();
			sTouches = new Touch[0];
			mousePosition = Vector3.zero;
		}

		private static void Press<T>(HashSet<T> held, HashSet<T> down, HashSet<T> up, T what, bool pressed)
		{
			if (pressed && held.Add(what))
			{
				down.Add(what);
			}
			else if (!pressed && held.Remove(what))
			{
				up.Add(what);
			}
		}
	}
}
