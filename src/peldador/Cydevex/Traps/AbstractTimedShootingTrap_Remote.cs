/*
 * A turret switched by a remote trigger: turning the switch on fires at once and then once every
 * interval until it is turned off. Nothing is fired while the turret's area sleeps.
 */
using peldador.Cydevex.Objects;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public abstract class AbstractTimedShootingTrap_Remote : SpikeTurret, ISwitchListener
	{
		[SerializeField]
		private float _timeBetweenShots = 2;

		private float mElapsed;
		private bool mActivated;
		private bool mSwitchedOn;

		public void OnSwitchValueChanged(Switch switchBehaviour, bool value)
		{
			mSwitchedOn = value;
			mElapsed = 0;

			if (value && mActivated)
			{
				Fire();
			}
		}

		protected override void OnActivate()
		{
			mActivated = true;
			mElapsed = 0;
		}

		protected override void OnSleep()
		{
			mActivated = false;
		}

		protected override void InternalUpdate()
		{
			if (mActivated && mSwitchedOn)
			{
				mElapsed += Time.deltaTime;
				if (mElapsed >= _timeBetweenShots)
				{
					mElapsed -= _timeBetweenShots;
					Fire();
				}
			}
		}
	}
}
