/*
 * Spike turret on the remote timed base: it creates a SpikeProjectile at the configured speed and
 * plays the spike shot sound.
 */
using peldador.Cydevex.AreaManagement;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public class TimedSpikeTurret_Remote : AbstractTimedShootingTrap_Remote
	{
		#region Serialized fields

		/// <summary>
		/// Shares the 600 to 800 spike range, so both spike turret variants accept the same speeds.
		/// </summary>
		[SerializeField, Range(SpikeTurret.MIN_SPIKE_SPEED, SpikeTurret.MAX_SPIKE_SPEED)]
		private float ProjectileSpeed = 700;

		#endregion

		#region AbstractTimedShootingTrap_Remote methods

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

		#endregion
	}
}
