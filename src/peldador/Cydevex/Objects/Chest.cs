/*
 * A chest that opens when the main character's weapon strikes it: it plays Open, once, and raises
 * ChestOpened.
 */
using System;
using UnityEngine;

namespace peldador.Cydevex.Objects
{
	public class Chest : MonoBehaviour
	{
		private const string OPEN_ANIMATION = "Open";

		public event Action<Chest> ChestOpened;

		public bool IsOpen { get; private set; }

		public void Open()
		{
			if (IsOpen)
			{
				return;
			}

			IsOpen = true;

			Animator lAnimator = GetComponentInChildren<Animator>();
			if (lAnimator != null)
			{
				lAnimator.Play(OPEN_ANIMATION);
			}

			if (ChestOpened != null)
			{
				ChestOpened(this);
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer == Constants.LayerNumbers.ALLIED_WEAPON)
			{
				Open();
			}
		}
	}
}
