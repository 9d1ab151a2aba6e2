/*
 * Fires projectiles out of a turret and reacts to things that hit its body. A subclass calls Fire,
 * which takes the exit point for the turret's facing and fires smoke there. It then asks the
 * subclass for a projectile and a speed, tracks that projectile until it reports Removed, and has
 * the subclass play the shot sound. The tracked list lets collisions tell the turret's own live
 * shots apart from other objects.
 */
using System.Collections.Generic;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Particles;
using peldador.Utils;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public abstract class SpikeTurret : MonoBehaviourWithLifetime
	{
		#region Consts

		public const float MIN_SPIKE_SPEED = 600;
		public const float MAX_SPIKE_SPEED = 800;
		public const float MIN_FIREBALL_SPEED = 100;
		public const float MAX_FIREBALL_SPEED = 300;

		/// <summary>
		/// Local offsets per facing, turned into world space through the turret transform so the
		/// muzzle follows its position, rotation and scale.
		/// </summary>
		private static readonly Dictionary<Facing, Vector3> PROJECTILE_EXITS;
		/// <summary>
		/// Facing angles on the XZ plane, counted from +X toward +Z, so North is +Z.
		/// </summary>
		private static readonly Dictionary<Facing, float> ANGLES_IN_RADIANS;

		static SpikeTurret()
		{
			PROJECTILE_EXITS = new Dictionary<Facing, Vector3>
			{
				{ Facing.North, new Vector3(     0, 58.7f, 60) },
				{ Facing.South, new Vector3(     0, 58.7f,  0) },
				{ Facing.West,  new Vector3(-31.0f, 58.7f, 20) },
				{ Facing.East,  new Vector3(31.0f, 58.7f, 20) }
			};

			ANGLES_IN_RADIANS = new Dictionary<Facing, float>
			{
				{ Facing.North, (float) (0.5 * Mathf.PI) },
				{ Facing.South, (float) (1.5 * Mathf.PI) },
				{ Facing.West, (float) (1.0 * Mathf.PI) },
				{ Facing.East, (float) (0.0 * Mathf.PI) }
			};
		}

		#endregion

		#region Serialized fields

		[SerializeField]
		private Facing _facing;
		[SerializeField]
		private Sprite _northSprite;
		[SerializeField]
		private Sprite _southSprite;
		[SerializeField]
		private Sprite _westSprite;

		#endregion

		/// <summary>
		/// Holds only the projectiles still alive: each one is added in Fire and dropped when its
		/// Removed event fires.
		/// </summary>
		private List<AbstractProjectile> mCreatedProjectiles = new List<AbstractProjectile>();

		#region Abstract members

		protected abstract void PlayShot(Vector3 position);

		protected abstract float GetProjectileSpeed();

		protected abstract AbstractProjectile GetProjectile(Facing facing, float projectileVelocity, Area currentArea, GameObject creatorGameObject);

		#endregion

		protected void Fire()
		{
			var anchorPosition = transform.TransformPoint(PROJECTILE_EXITS[_facing]);
			
			var particle = ParticleRetriever.GetParticle(ParticleAlias.TurretShotSmoke);
			particle.transform.position = anchorPosition;
			// Converts radians to degrees and turns the result into a yaw for the smoke: North 90°
			// gives 0, East 0° gives 90, West 180° gives -90 and South 270° gives -180.
			particle.transform.localEulerAngles = new Vector3(particle.transform.localEulerAngles.x, 90 - (ANGLES_IN_RADIANS[_facing] * (180 / Mathf.PI)), particle.transform.localEulerAngles.z);
			particle.Restart();

			var projectile = GetProjectile(_facing, GetProjectileSpeed(), AreaManager.Instance.CurrentArea, gameObject);
			mCreatedProjectiles.Add(projectile);
			// The handler unsubscribes itself, so each projectile is released from the list
			// exactly once.
			projectile.Removed += OnSpikeProjectileRemoved;
			projectile.transform.position = anchorPosition;

			// The sound plays at the turret's own position, not at the muzzle.
			PlayShot(transform.position);
		}

		private void OnSpikeProjectileRemoved(AbstractProjectile projectile)
		{
			projectile.Removed -= OnSpikeProjectileRemoved;
			mCreatedProjectiles.Remove(projectile);
		}

		private void OnCollisionEnter(Collision collision)
		{
			var projectile = collision.gameObject.GetComponent<AbstractProjectile>();
			// Only objects carrying a PropParticleEmitter get an impact effect; a projectile this
			// turret fired and that is still alive is skipped.
			if (collision.gameObject.GetComponent<PropParticleEmitter>() != null)
			{
				if ((projectile == null) || !mCreatedProjectiles.Contains(projectile))
				{
					var contactPoint = collision.contacts.First();
					PropParticleEffectMaker.Emit(PropEffectType.Stone, contactPoint.point, contactPoint.normal);

					// The stone hit sound plays only for colliders on one of these layers; the
					// particle effect above plays either way.
					if ((collision.collider.gameObject.layer == Constants.LayerNumbers.ALLIED_WEAPON) ||
						 (collision.collider.gameObject.layer == Constants.LayerNumbers.ALLIED_WEAPON_SCENE) ||
						 (collision.collider.gameObject.layer == Constants.LayerNumbers.TRAP_PROJECTILE) ||
						 (collision.collider.gameObject.layer == Constants.LayerNumbers.PROJECTILE_SCENE))
					{
						SoundManager.PlayStoneHit(transform.position);
					}
				}
			}
		}
	}
}
