/*
 * A turret that fires on its own timer while its area is activated: the first shot after the start
 * delay, then one every interval. Sleeping stops the timer and the next activation starts it over.
 */
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public abstract class AbstractTimedShootingTrap : SpikeTurret
	{
		[SerializeField]
		private float _timeBetweenShots = 2;
		[SerializeField]
		private float _timeToBegin;

		private float mElapsed;
		private float mTimeToNextShot;
		private bool mWorking;

		protected override void OnActivate()
		{
			mElapsed = 0;
			mTimeToNextShot = _timeToBegin;
			mWorking = true;
		}

		protected override void OnSleep()
		{
			mWorking = false;
		}

		protected override void InternalUpdate()
		{
			if (mWorking)
			{
				mElapsed += Time.deltaTime;
				if (mElapsed >= mTimeToNextShot)
				{
					// Overshoot carries over into the next interval, as in TimedSpikedTrap.
					mElapsed -= mTimeToNextShot;
					mTimeToNextShot = _timeBetweenShots;
					Fire();
				}
			}
		}
	}
}
