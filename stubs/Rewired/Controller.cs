// Stand-in for Rewired (input plug-in): controllers and their element values. A custom controller's
// values are set by the game (SetButtonValue / SetAxisValue, as in Rewired); the host sets a joystick's
// the same way. An element named in the action map is read as its axis value, or 1 for a held button.
using System;
using System.Collections.Generic;

namespace Rewired
{
	public abstract class Controller
	{
		private readonly Dictionary<string, float> mAxes = new Dictionary<string, float>();
		private readonly Dictionary<string, bool> mButtons = new Dictionary<string, bool>();

		protected Controller(string name)
		{
			this.name = name;
			isConnected = true;
		}

		public string name { get; private set; }

		public string tag { get; protected set; }

		public bool isConnected { get; internal set; }

		public bool GetAnyButton()
		{
			return mButtons.ContainsValue(true);
		}

		public void SetButtonValue(string buttonName, bool value)
		{
			mButtons[buttonName] = value;
		}

		public void SetAxisValue(string axisName, float value)
		{
			mAxes[axisName] = value;
		}

		internal float GetElementValue(string elementName)
		{
			float axis;
			if (mAxes.TryGetValue(elementName, out axis))
			{
				return axis;
			}
			bool button;
			return mButtons.TryGetValue(elementName, out button) && button ? 1f : 0f;
		}
	}

	public class Joystick : Controller
	{
		public Joystick(string name) : base(name)
		{
		}
	}

	public sealed class Mouse : Controller
	{
		internal Mouse() : base("Mouse")
		{
		}
	}

	public sealed class CustomController : Controller
	{
		internal CustomController(string tag) : base(tag)
		{
			this.tag = tag;
		}
	}

	public class ControllerStatusChangedEventArgs : EventArgs
	{
	}
}
