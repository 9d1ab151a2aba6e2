/*
 * The orb of the Cydevex boss's ping-pong attack: it flies at the main character like any boss
 * projectile, and a slash (a collider of the main character's weapon entering it) sends it straight
 * back, now hurting the others (the boss) instead.
 */
using System;
using UnityEngine;

namespace peldador.Cydevex.Projectiles
{
	public class CydevexBossPingPongProjectile : BaseProjectile
	{
		public event Action<CydevexBossPingPongProjectile, Collider> SlashReceived;

		protected override void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer != Constants.LayerNumbers.ALLIED_WEAPON)
			{
				base.OnTriggerEnter(other);
			}
			else if (!IsReflected)
			{
				IsReflected = true;
				Velocity = Velocity * -1;

				if (SlashReceived != null)
				{
					SlashReceived(this, other);
				}
			}
		}
	}
}
