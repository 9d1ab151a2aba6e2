/*
 * Fireball turret on the remote timed base: it creates a FireballTrapProjectile and plays the
 * fireball shot sound when the base fires.
 */
using peldador.Cydevex.AreaManagement;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public class TimedFireballShootingTrap_Remote : AbstractTimedShootingTrap_Remote
	{
		#region Serialized fields

		/// <summary>
		/// Uses the same 100 to 300 fireball range as the other fireball turret, with a default of
		/// 200.
		/// </summary>
		[Range(SpikeTurret.MIN_FIREBALL_SPEED, SpikeTurret.MAX_FIREBALL_SPEED)]
		[SerializeField]
		private float ProjectileSpeed = 200;

		#endregion

		#region AbstractTimedShootingTrap_Remote methods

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

		#endregion
	}
}
