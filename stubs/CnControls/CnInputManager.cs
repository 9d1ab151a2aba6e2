// Stand-in for CnControls (on-screen touch joysticks and buttons): CnInputManager answers GetAxis and
// GetButtonDown from the virtual axes and buttons that the touch controls register and set (the host,
// playing the touch controls, does the same: RegisterVirtualAxis / RegisterVirtualButton, then sets
// VirtualAxis.Value or calls VirtualButton.Press / Release).
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
	public class VirtualAxis
	{
		public VirtualAxis(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public float Value { get; set; }
	}

	public class VirtualButton
	{
		private int mLastPressedFrame = -1;

		public VirtualButton(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public bool IsPressed { get; private set; }

		// Down in the frame it was pressed in.
		public bool GetButtonDown { get { return IsPressed && mLastPressedFrame == Time.frameCount; } }

		public void Press()
		{
			if (!IsPressed)
			{
				IsPressed = true;
				mLastPressedFrame = Time.frameCount;
			}
		}

		public void Release()
		{
			IsPressed = false;
		}
	}

	public static class CnInputManager
	{
		private static readonly List<VirtualAxis> sAxes = new List<VirtualAxis>();
		private static readonly List<VirtualButton> sButtons = new List<VirtualButton>();

		// The first non-zero value of the axes of that name (a touch control that is not held reads 0).
		public static float GetAxis(string axisName)
		{
			foreach (VirtualAxis axis in sAxes)
			{
				if (axis.Name == axisName && axis.Value != 0f)
				{
					return axis.Value;
				}
			}
			return 0f;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return sButtons.Exists(button => button.Name == buttonName && button.GetButtonDown);
		}

		public static void RegisterVirtualAxis(VirtualAxis axis)
		{
			sAxes.Add(axis);
		}

		public static void UnregisterVirtualAxis(VirtualAxis axis)
		{
			sAxes.Remove(axis);
		}

		public static void RegisterVirtualButton(VirtualButton button)
		{
			sButtons.Add(button);
		}

		public static void UnregisterVirtualButton(VirtualButton button)
		{
			sButtons.Remove(button);
		}
	}
}
