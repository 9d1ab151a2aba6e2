/*
 * Pushable-box version of the statue highlight. The inherited timed push still completes the
 * objective, and the first pull switches the balloon icon from Hook to BoxPush.
 */
using System;
using peldador.Cydevex.HookPullable;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_Box : TinyFishHighlightable_Statue
	{
		private bool mAlreadyPulled;

		protected override void OnDidAwake()
		{
			// Keeps the statue's push listeners, so GetComponentInChildren must find an
			// AbstractPushableObject as well as a PushableBox.
			base.OnDidAwake();
			base.GetComponentInChildren<PushableBox>().BeganPulling += this.HandleBeganPulling;
		}

		private void HandleBeganPulling(object sender, EventArgs e)
		{
			this.mAlreadyPulled = true;
			this.OnIconChanged();
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(0f, 230f, -10f);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			// Awake reads this before any pull can happen, so the first icon is Hook.
			if (this.mAlreadyPulled)
			{
				return eBalloonIconTypes.BoxPush;
			}
			return eBalloonIconTypes.Hook;
		}
	}
}
