/*
 * Highlights an armorfish enemy. When the fish calls out, the attack tutorial is shown; the
 * enemy's death completes the objective and hides that tutorial again.
 */
using peldador.Cydevex.Characters;
using peldador.Cydevex.Characters.Enemies;
using peldador.Cydevex.Views;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_Armorfish : AbstractTinyFishHighlightable
	{
		protected override void OnDidAwake()
		{
			// Needs a SimpleFishEnemy among this object's children.
			base.GetComponentInChildren<SimpleFishEnemy>().Death += this.HandleArmorfishDied;
		}

		/// <summary>
		/// TinyFishHighlightable_PullableArmorfish overrides this to complete the objective without
		/// hiding the attack tutorial.
		/// </summary>
		protected virtual void HandleArmorfishDied(Character character)
		{
			this.OnHighlightableObjectiveCompleted();
			OnScreenController.SetAttackTutorialActivation(false);
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(0f, 275f, 0f);
		}

		public override void OnTinyFishActivatedHeyListen()
		{
			OnScreenController.SetAttackTutorialActivation(true);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Sword;
		}
	}
}
