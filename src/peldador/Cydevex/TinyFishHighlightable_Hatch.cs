/*
 * Highlights a hatch anchor. When the fish calls out, the hook tutorial is shown; the first
 * arrival at the anchor completes the objective and hides that tutorial.
 */
using peldador.Cydevex.Characters;
using peldador.Cydevex.Objects;
using peldador.Cydevex.Views;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_Hatch : AbstractTinyFishHighlightable
	{
		protected override void OnDidAwake()
		{
			base.GetComponentInChildren<Anchor>().Arrived += this.HandlePlayerArrivedInHatch;
		}

		private void HandlePlayerArrivedInHatch(Anchor anchor, Character character)
		{
			// Unsubscribing first means later arrivals neither complete the objective again nor
			// touch the tutorial.
			base.GetComponentInChildren<Anchor>().Arrived -= this.HandlePlayerArrivedInHatch;
			this.OnHighlightableObjectiveCompleted();
			OnScreenController.SetHookTutorialActivation(false);
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(0f, 150f, 0f);
		}

		public override void OnTinyFishActivatedHeyListen()
		{
			OnScreenController.SetHookTutorialActivation(true);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Hook;
		}
	}
}
