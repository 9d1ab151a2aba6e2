/*
 * A boss projectile. Create takes one from its prefab under Resources and launches it: it flies at
 * its velocity on every frame that is not paused, hits the main character it touches for its
 * damage (once reflected, any other character instead), and is removed when it hits or leaves the
 * area it was launched in. Removed is raised once, before the object is destroyed.
 */
using System;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Characters;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.Cydevex.Projectiles
{
	[RequireComponent(typeof(PausableBehaviour))]
	public class BaseProjectile : MonoBehaviour
	{
		private PausableBehaviour mPausableBehaviour;
		private Area mArea;
		private int mDamage;
		private bool mRemoved;

		public event Action<BaseProjectile> Removed;

		public Vector3 Velocity { get; set; }

		/// <summary>
		/// False while the projectile goes for the main character; true once it was sent back at the others.
		/// </summary>
		protected bool IsReflected { get; set; }

		protected virtual void Awake()
		{
			mPausableBehaviour = GetComponent<PausableBehaviour>();
		}

		public static T Create<T>(string prefabPath, Vector3 position, Vector3 velocity, int damage, Area area) where T : BaseProjectile
		{
			var projectile = Instantiate(Resources.Load<GameObject>(prefabPath)).GetComponent<T>();
			projectile.transform.position = position;
			projectile.Velocity = velocity;
			projectile.mDamage = damage;
			projectile.mArea = area;
			return projectile;
		}

		protected virtual void Update()
		{
			if (!mPausableBehaviour.IsPaused && !mRemoved)
			{
				transform.position += Velocity * Time.deltaTime;

				if (mArea != null && !mArea.Bounds.ContainsXAndZOnly(transform.position))
				{
					Remove();
				}
			}
		}

		protected virtual void OnTriggerEnter(Collider other)
		{
			var colliderContainer = other.GetComponent<ColliderContainer>();
			if (mRemoved || colliderContainer == null)
			{
				return;
			}

			Character character = colliderContainer.Owner;
			if (!character.IsDead && (character is MainCharacter) != IsReflected)
			{
				character.OnCharacterHit(transform, other, mDamage);
				Remove();
			}
		}

		public void Remove()
		{
			if (!mRemoved)
			{
				mRemoved = true;
				if (Removed != null)
				{
					Removed(this);
				}

				Destroy(gameObject);
			}
		}
	}
}
