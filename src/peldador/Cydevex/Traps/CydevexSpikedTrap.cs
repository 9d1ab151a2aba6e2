/*
 * A spiked trap of the Cydevex boss's arena: its trap group raises and lowers it at a given animation
 * speed, and the spikes stay as last requested when its area sleeps and wakes. The animation stops
 * while the game is paused.
 */
using peldador.Cydevex.Snapshots;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public class CydevexSpikedTrap : SpikedTrap
	{
		private Animator mAnimator;
		private float mSpeed = 1;
		private bool mRequestedSpikes;

		public void SetSpikesActivation(bool value, float speed)
		{
			mSpeed = speed;
			mRequestedSpikes = value;
			IsSpiked = value;
		}

		protected override void SetSpikesActivation(bool value)
		{
			base.SetSpikesActivation(value);
			ApplyAnimatorSpeed();
		}

		protected override Snapshot InternalAwake()
		{
			mAnimator = GetComponentInChildren<Animator>();
			return base.InternalAwake();
		}

		protected override void OnActivate()
		{
			if (mRequestedSpikes && !IsSpiked)
			{
				IsSpiked = true;
			}
		}

		protected override void InternalUpdate()
		{
			// Nothing runs per frame: the trap group drives the spikes.
		}

		protected override void OnPauseStateChanged(PausableBehaviour pausableBehaviour)
		{
			ApplyAnimatorSpeed();
		}

		private void ApplyAnimatorSpeed()
		{
			mAnimator.speed = PausableBehaviour.IsPaused ? 0 : mSpeed;
		}
	}
}
