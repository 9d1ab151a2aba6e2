/*
 * A spiked trap that a character sets off by stepping on it: the spikes rise after a short delay,
 * stay up for a while and go down again, ready for the next step.
 */
using peldador.Cydevex.Characters;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public class SensitiveSpikedTrap : SpikedTrap
	{
		[SerializeField]
		private float _timeToRise = 0.5f;
		[SerializeField]
		private float _activatedTime = 1;

		private float mElapsed;
		private bool mTriggered;

		protected override void OnTriggerEnter(Collider other)
		{
			if (!mTriggered && other.GetComponent<ColliderContainer>() != null)
			{
				mTriggered = true;
				mElapsed = 0;
			}

			base.OnTriggerEnter(other);
		}

		protected override void OnActivate()
		{
			mTriggered = false;
			mElapsed = 0;
		}

		protected override void OnSleep()
		{
			mTriggered = false;
			base.OnSleep();
		}

		protected override void InternalUpdate()
		{
			if (mTriggered)
			{
				mElapsed += Time.deltaTime;
				if (!IsSpiked && mElapsed >= _timeToRise)
				{
					mElapsed -= _timeToRise;
					IsSpiked = true;
				}
				else if (IsSpiked && mElapsed >= _activatedTime)
				{
					mTriggered = false;
					IsSpiked = false;
				}
			}
		}

		protected override void OnPauseStateChanged(PausableBehaviour pausableBehaviour)
		{
		}
	}
}
