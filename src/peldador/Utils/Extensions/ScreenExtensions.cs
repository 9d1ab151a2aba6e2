/*
 * Screen helpers. The game is played in landscape, but a device may still report its screen upright
 * while it starts; GetFixedDimensions gives the screen size with the longer side as the width.
 */
using UnityEngine;

namespace peldador.Utils.Extensions
{
	public static class ScreenExtensions
	{
		public static void GetFixedDimensions(ref int width, ref int height)
		{
			width = Mathf.Max(Screen.width, Screen.height);
			height = Mathf.Min(Screen.width, Screen.height);
		}
	}
}
