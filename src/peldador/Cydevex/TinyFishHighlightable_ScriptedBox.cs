/*
 * Highlights a scripted box with the Hook icon and completes the objective when pulling begins.
 */
using System;
using peldador.Cydevex.HookPullable;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_ScriptedBox : AbstractTinyFishHighlightable
	{
		protected override void OnDidAwake()
		{
			base.GetComponentInChildren<ScriptedBox>().BeganPulling += this.HandleBeganPulling;
		}

		/// <summary>
		/// Nothing unsubscribes here, so every pull raises HighlightableObjectiveCompleted again.
		/// </summary>
		private void HandleBeganPulling(object sender, EventArgs e)
		{
			this.OnHighlightableObjectiveCompleted();
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(0f, 230f, -10f);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Hook;
		}
	}
}
