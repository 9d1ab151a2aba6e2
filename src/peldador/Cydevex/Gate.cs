/*
 * A gate worked by a switch: switched on it opens (plays Open and stops blocking the way), switched
 * off it closes again (plays Close and blocks). With ForceNoGateAnimationOnPC on a PC or the editor,
 * it jumps to the end of Open or Close.
 */
using peldador.Cydevex.Objects;
using UnityEngine;

namespace peldador.Cydevex
{
	public class Gate : MonoBehaviour, ISwitchListener
	{
		private const string OPEN_ANIMATION = "Open";
		private const string CLOSE_ANIMATION = "Close";
		private static readonly RuntimePlatform[] PC_PLATFORMS = { RuntimePlatform.WindowsPlayer, RuntimePlatform.WindowsEditor,
			RuntimePlatform.OSXPlayer, RuntimePlatform.OSXEditor, RuntimePlatform.LinuxPlayer, RuntimePlatform.LinuxEditor };

		public bool IsOpen { get; private set; }

		public void OnSwitchValueChanged(Switch switchBehaviour, bool value)
		{
			if (IsOpen == value)
			{
				return;
			}

			IsOpen = value;

			Animator lAnimator = GetComponentInChildren<Animator>();
			if (lAnimator != null)
			{
				bool lNoAnimation = GetComponent<ForceNoGateAnimationOnPC>() != null && System.Array.IndexOf(PC_PLATFORMS, Application.platform) >= 0;
				lAnimator.Play(value ? OPEN_ANIMATION : CLOSE_ANIMATION, 0, lNoAnimation ? 1 : 0);
			}

			Collider lCollider = GetComponent<Collider>();
			if (lCollider != null)
			{
				lCollider.enabled = !value;
			}
		}
	}
}
