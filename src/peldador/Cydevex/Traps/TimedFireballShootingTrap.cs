/*
 * Turret that fires fireballs on the timer of its base class and plays the fireball shot sound.
 */
using peldador.Cydevex.AreaManagement;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public class TimedFireballShootingTrap : AbstractTimedShootingTrap
	{
		/// <summary>
		/// The Inspector slider is bounded by the fireball speed limits declared on SpikeTurret,
		/// 100 to 300.
		/// </summary>
		[SerializeField, Range(SpikeTurret.MIN_FIREBALL_SPEED, SpikeTurret.MAX_FIREBALL_SPEED)]
		private float ProjectileSpeed = 200;

		protected override AbstractProjectile GetProjectile(Facing facing, float projectileVelocity, Area currentArea, GameObject creatorGameObject)
		{
			return AbstractProjectile.Create<FireballTrapProjectile>(facing, projectileVelocity, currentArea, creatorGameObject);
		}

		protected override float GetProjectileSpeed()
		{
			return ProjectileSpeed;
		}

		protected override void PlayShot(Vector3 position)
		{
			SoundManager.PlayFireballTurretShot(position);
		}
	}
}
