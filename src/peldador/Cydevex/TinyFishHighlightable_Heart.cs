/*
 * Highlights a collectable heart with the Hook icon and completes the objective the first time the
 * heart is pulled.
 */
using System;
using peldador.Cydevex.HookPullable;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_Heart : AbstractTinyFishHighlightable
	{
		protected override void OnDidAwake()
		{
			base.GetComponentInChildren<CollectableHeart>().HeartPulled += this.HandleHeartPulled;
		}

		private void HandleHeartPulled(object sender, EventArgs e)
		{
			// Unsubscribing before completing makes this handler raise the objective at most once,
			// even if HeartPulled fires again.
			base.GetComponentInChildren<CollectableHeart>().HeartPulled -= this.HandleHeartPulled;
			this.OnHighlightableObjectiveCompleted();
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(0f, 185f, 0f);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Hook;
		}
	}
}
