/*
 * A gate worked by a switch: switched on it opens (plays Open and stops blocking the way), switched
 * off it closes again (plays Close and blocks).
 */
using peldador.Cydevex.Objects;
using UnityEngine;

namespace peldador.Cydevex
{
	public class Gate : MonoBehaviour, ISwitchListener
	{
		private const string OPEN_ANIMATION = "Open";
		private const string CLOSE_ANIMATION = "Close";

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
				lAnimator.Play(value ? OPEN_ANIMATION : CLOSE_ANIMATION);
			}

			Collider lCollider = GetComponent<Collider>();
			if (lCollider != null)
			{
				lCollider.enabled = !value;
			}
		}
	}
}
