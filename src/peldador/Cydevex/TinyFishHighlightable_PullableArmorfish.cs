/*
 * Hook version of the armorfish highlight. Either attaching the hook or killing the fish completes
 * the objective, and neither one shows or hides the attack tutorial.
 */
using System;
using peldador.Cydevex.Characters.Enemies;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_PullableArmorfish : TinyFishHighlightable_Armorfish
	{
		protected override void OnDidAwake()
		{
			// Adds the hook listener before the base subscribes to Death on the same
			// SimpleFishEnemy.
			base.GetComponentInChildren<SimpleFishEnemy>().HookAttached += HandleHookAttachedOnArmorfish;
			base.OnDidAwake();
		}

		protected override void HandleArmorfishDied(peldador.Cydevex.Characters.Character character)
		{
			base.OnHighlightableObjectiveCompleted();
		}

		private void HandleHookAttachedOnArmorfish(object sender, EventArgs e)
		{
			base.OnHighlightableObjectiveCompleted();
		}

		public override void OnTinyFishActivatedHeyListen()
		{
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Hook;
		}
	}
}
