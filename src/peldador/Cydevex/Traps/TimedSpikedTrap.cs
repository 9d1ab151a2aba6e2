/*
 * Cycles a spike trap between up and down on fixed durations, after an optional start delay.
 * OnActivate either raises the spikes at once or enters a waiting phase. Each unpaused frame adds
 * delta time and flips the state when the current phase length is reached. OnSleep clears all
 * timing before the base lowers the spikes quietly.
 */
using peldador.Utils;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public class TimedSpikedTrap : SpikedTrap
	{
		[SerializeField]
		private float _deactivatedTime;
		[SerializeField]
		private float _activatedTime;
		[SerializeField]
		private float _timeToBegin;

		private float mElapsed;
		private bool mWorking;
		private bool mBeginning;

		/// <summary>
		/// Overwrites the Inspector values; it takes effect at the next activation, or at the next
		/// phase boundary if the trap is already running.
		/// </summary>
		public void SetConfigs(float deactivatedTime, float activatedTime, float timeToBegin)
		{
			_deactivatedTime = deactivatedTime;
			_activatedTime = activatedTime;
			_timeToBegin = timeToBegin;
		}

		#region BaseObjectLifetimeController callbacks

		protected override void OnActivate()
		{
			// A delay within 0.001 of zero counts as none, so the trap starts spiked right away.
			if (_timeToBegin.Compare(0, 0.001f) == 0)
			{
				IsSpiked = true;
				mElapsed = 0;
				mWorking = true;
			}
			else
			{
				mBeginning = true;
			}
		}

		protected override void OnSleep()
		{
			mWorking = mBeginning = false;
			mElapsed = 0;
			base.OnSleep();
		}

		#endregion

		#region Override methods

		protected override void OnPauseStateChanged(PausableBehaviour pausableBehaviour)
		{
		}

		protected override void InternalUpdate()
		{
			if (!PausableBehaviour.IsPaused)
			{
				if (mWorking)
				{
					mElapsed += Time.deltaTime;
					// The phase just finished decides the limit: the up time while spiked, the
					// down time otherwise.
					if (mElapsed.Compare(IsSpiked ? _activatedTime : _deactivatedTime, 0.001f) >= 0)
					{
						// Subtracts the limit instead of resetting, so overshoot carries over:
						// with an up time of 1 and elapsed 1.02, the down phase starts at 0.02.
						mElapsed -= (IsSpiked ? _activatedTime : _deactivatedTime);
						IsSpiked = !IsSpiked;
					}
				}
				else if (mBeginning)
				{
					mElapsed += Time.deltaTime;
					if (mElapsed.Compare(_timeToBegin, 0.001f) >= 0)
					{
						mBeginning = false;
						mWorking = true;
						mElapsed -= _timeToBegin;
						IsSpiked = true;
					}
				}
			}
		}

		#endregion

		#region MonoBehaviour callbacks

		private void OnDestroy()
		{
			mWorking = mBeginning = false;
		}

		#endregion
	}
}
