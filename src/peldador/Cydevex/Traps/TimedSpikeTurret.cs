/*
 * Turret that fires spike projectiles on the timer of its base class and plays the spike shot
 * sound.
 */
using peldador.Cydevex.AreaManagement;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public class TimedSpikeTurret : AbstractTimedShootingTrap
	{
		/// <summary>
		/// The slider is bounded by the spike speed limits on SpikeTurret, 600 to 800, with a
		/// default of 700.
		/// </summary>
		[SerializeField, Range(SpikeTurret.MIN_SPIKE_SPEED, SpikeTurret.MAX_SPIKE_SPEED)]
		private float ProjectileSpeed = 700;

		protected override AbstractProjectile GetProjectile(Facing facing, float projectileVelocity, Area currentArea, GameObject creatorGameObject)
		{
			return AbstractProjectile.Create<SpikeProjectile>(facing, projectileVelocity, currentArea, creatorGameObject);
		}

		protected override float GetProjectileSpeed()
		{
			return ProjectileSpeed;
		}

		protected override void PlayShot(Vector3 position)
		{
			SoundManager.PlaySpikeTurretShot(position);
		}
	}
}
