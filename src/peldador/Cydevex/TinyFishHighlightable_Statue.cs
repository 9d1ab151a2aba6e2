/*
 * Highlights a pushable statue. The objective completes once the player has pushed for a total of
 * TIME_NEEDED_TO_PUSH seconds, and only time between StartedPushing and StoppedPushing counts.
 */
using System;
using peldador.Cydevex.PushableObject;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_Statue : AbstractTinyFishHighlightable
	{
		private const float TIME_NEEDED_TO_PUSH = 0.75f;

		private bool mIsPushing;

		private bool mAlreadyPushedEnough;

		private float mElapsedPushing;

		protected override void OnDidAwake()
		{
			AbstractPushableObject pushableObject = base.GetComponentInChildren<AbstractPushableObject>();
			pushableObject.StartedPushing += this.HandleStartedPushing;
			pushableObject.StoppedPushing += this.HandleStoppedPushing;
		}

		private void HandleStoppedPushing(object sender, EventArgs e)
		{
			this.mIsPushing = false;
		}

		private void HandleStartedPushing(object sender, EventArgs e)
		{
			this.mIsPushing = true;
		}

		protected override void OnDidUpdate(float deltaTime)
		{
			// Time adds up across separate pushes and isn't reset on stop: 0.5 s, a pause, then
			// 0.25 s reaches 0.75 and completes. The flag then stops further counting, so
			// completion happens once.
			if (!this.mAlreadyPushedEnough && this.mIsPushing)
			{
				this.mElapsedPushing += deltaTime;
				if (this.mElapsedPushing >= TIME_NEEDED_TO_PUSH)
				{
					this.mAlreadyPushedEnough = true;
					this.OnHighlightableObjectiveCompleted();
				}
			}
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(0f, 340f, -10f);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.BoxPush;
		}
	}
}
