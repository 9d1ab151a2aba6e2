/*
 * Highlights a totem with the Sword icon and completes the objective when the totem is destroyed.
 */
using peldador.Cydevex.Objects;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_Totem : AbstractTinyFishHighlightable
	{
		protected override void OnDidAwake()
		{
			// Needs a Totem among this object's children.
			base.GetComponentInChildren<Totem>().Destroyed += this.HandleTotemDestroyed;
		}

		private void HandleTotemDestroyed(Totem totem)
		{
			this.OnHighlightableObjectiveCompleted();
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(-65f, 200f, -55f);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Sword;
		}
	}
}
