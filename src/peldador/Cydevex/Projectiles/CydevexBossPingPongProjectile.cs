/*
 * The orb of the Cydevex boss's ping-pong attack: it flies at the main character like any boss
 * projectile, and a slash sends it straight back, now hurting the others (the boss) instead.
 */
using System;
using UnityEngine;

namespace peldador.Cydevex.Projectiles
{
	public class CydevexBossPingPongProjectile : BaseProjectile
	{
		public event Action<CydevexBossPingPongProjectile, Collider> SlashReceived;

		/// <summary>
		/// Called by the attack that slashes the orb, with the collider of that slash.
		/// </summary>
		public void ReceiveSlash(Collider slashCollider)
		{
			if (!IsReflected)
			{
				IsReflected = true;
				Velocity = Velocity * -1;

				if (SlashReceived != null)
				{
					SlashReceived(this, slashCollider);
				}
			}
		}
	}
}
