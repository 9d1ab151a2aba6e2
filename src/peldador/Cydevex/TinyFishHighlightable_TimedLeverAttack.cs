/*
 * Highlights a lever switch with the Sword icon and completes the objective on each LeverPressed
 * event.
 */
using System;
using peldador.Cydevex.Objects;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_TimedLeverAttack : AbstractTinyFishHighlightable
	{
		protected override void OnDidAwake()
		{
			// Needs a LeverSwitch among this object's children.
			base.GetComponentInChildren<LeverSwitch>().LeverPressed += this.HandleLeverPressed;
		}

		private void HandleLeverPressed(object sender, EventArgs e)
		{
			this.OnHighlightableObjectiveCompleted();
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(0f, 150f, 0f);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Sword;
		}
	}
}
