/*
 * A lever that the main character's weapon or hook presses. Pressing switches it on and raises
 * LeverPressed; a timed lever (a time above 0) switches off again after that time and can be
 * pressed anew.
 */
using System;
using UnityEngine;

namespace peldador.Cydevex.Objects
{
	public class LeverSwitch : Switch
	{
		private const string PRESSED_ANIMATION = "Pressed";
		private const string RELEASED_ANIMATION = "Released";

		[SerializeField]
		private float _timeOn;

		private float mElapsedOn;

		public event EventHandler<EventArgs> LeverPressed;

		public void Press()
		{
			if (Value)
			{
				return;
			}

			mElapsedOn = 0;
			PlayAnimation(PRESSED_ANIMATION);
			SetValue(true);

			if (LeverPressed != null)
			{
				LeverPressed(this, EventArgs.Empty);
			}
		}

		private void Update()
		{
			if (Value && _timeOn > 0)
			{
				mElapsedOn += Time.deltaTime;
				if (mElapsedOn >= _timeOn)
				{
					PlayAnimation(RELEASED_ANIMATION);
					SetValue(false);
				}
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			int lLayer = other.gameObject.layer;
			if (lLayer == Constants.LayerNumbers.ALLIED_WEAPON || lLayer == Constants.LayerNumbers.HOOK)
			{
				Press();
			}
		}

		private void PlayAnimation(string animationName)
		{
			Animator lAnimator = GetComponentInChildren<Animator>();
			if (lAnimator != null)
			{
				lAnimator.Play(animationName);
			}
		}
	}
}
