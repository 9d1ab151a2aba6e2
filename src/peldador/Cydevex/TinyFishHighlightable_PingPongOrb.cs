/*
 * Highlights a boss ping-pong projectile that has no trigger of its own. A slash on the orb and
 * the orb's removal each complete the objective, so both can fire for one orb.
 */
using peldador.Cydevex.Projectiles;
using TinyFlyingFish;
using UnityEngine;

namespace peldador.Cydevex
{
	public class TinyFishHighlightable_PingPongOrb : AbstractTinyFishHighlightable
	{
		protected override void OnDidAwake()
		{
			base.GetComponentInChildren<CydevexBossPingPongProjectile>().Removed += this.HandlePingPongOrbRemoved;
			base.GetComponentInChildren<CydevexBossPingPongProjectile>().SlashReceived += this.HandlePingPongOrbReceivedSlash;
		}

		private void HandlePingPongOrbReceivedSlash(CydevexBossPingPongProjectile projectile, Collider collider)
		{
			this.OnHighlightableObjectiveCompleted();
		}

		private void HandlePingPongOrbRemoved(BaseProjectile projectile)
		{
			this.OnHighlightableObjectiveCompleted();
		}

		protected override Vector3 GetFishPositioningOffset()
		{
			return new Vector3(0f, 120f, 0f);
		}

		protected override eBalloonIconTypes GetBalloonIconType()
		{
			return eBalloonIconTypes.Sword;
		}

		/// <summary>
		/// Returning false makes Awake skip the trigger lookup. _highlightTriggerObject then needs
		/// no collider, and HandleTriggerEnter is never wired.
		/// </summary>
		protected override bool GetNeedsATrigger()
		{
			return false;
		}
	}
}
