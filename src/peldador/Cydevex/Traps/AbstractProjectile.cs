/*
 * A projectile shot by a trap. Create takes a T from its prefab, Resources/Prefabs/Traps/<type name>,
 * and launches it from its creator along the facing at the given speed. It flies on every frame that
 * is not paused, hurts the character it touches through the trap rules (damage from
 * TrapsConfigurations, trap-kill count), and is removed when it hits something other than its
 * creator or leaves the area it was shot in. Removed is raised once, before the object is destroyed.
 */
using System;
using System.Collections.Generic;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Characters;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	[RequireComponent(typeof(PausableBehaviour))]
	public abstract class AbstractProjectile : Trap
	{
		private const string PREFABS_FOLDER = "Prefabs/Traps/";

		private static readonly Dictionary<Facing, Vector3> DIRECTIONS = new Dictionary<Facing, Vector3>
			{
				{ Facing.North, new Vector3(0, 0, 1) },
				{ Facing.South, new Vector3(0, 0, -1) },
				{ Facing.West, new Vector3(-1, 0, 0) },
				{ Facing.East, new Vector3(1, 0, 0) }
			};

		/// <summary>
		/// Yaw of the projectile's art for each facing, the same as the turret's smoke.
		/// </summary>
		private static readonly Dictionary<Facing, float> YAWS = new Dictionary<Facing, float>
			{
				{ Facing.North, 0 },
				{ Facing.South, -180 },
				{ Facing.West, -90 },
				{ Facing.East, 90 }
			};

		private PausableBehaviour mPausableBehaviour;
		private Vector3 mVelocity;
		private Area mArea;
		private GameObject mCreator;
		private bool mRemoved;

		public event Action<AbstractProjectile> Removed;

		public override Vector3 AnchorPoint
		{
			get { return transform.position; }
		}

		public static AbstractProjectile Create<T>(Facing facing, float velocity, Area currentArea, GameObject creator) where T : AbstractProjectile
		{
			T projectile = Instantiate(Resources.Load<GameObject>(PREFABS_FOLDER + typeof(T).Name)).GetComponent<T>();
			projectile.Launch(facing, velocity, currentArea, creator);
			return projectile;
		}

		private void Awake()
		{
			mPausableBehaviour = GetComponent<PausableBehaviour>();
		}

		private void Launch(Facing facing, float velocity, Area currentArea, GameObject creator)
		{
			mVelocity = DIRECTIONS[facing] * velocity;
			mArea = currentArea;
			mCreator = creator;
			// Starts at the creator; the turret then moves it to its muzzle.
			transform.position = creator.transform.position;
			var angles = transform.localEulerAngles;
			transform.localEulerAngles = new Vector3(angles.x, YAWS[facing], angles.z);
		}

		private void Update()
		{
			if (!mPausableBehaviour.IsPaused && !mRemoved)
			{
				transform.position += mVelocity * Time.deltaTime;

				if (!mArea.Bounds.ContainsXAndZOnly(transform.position))
				{
					Remove();
				}
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			var colliderContainer = other.GetComponent<ColliderContainer>();
			if (!mRemoved && colliderContainer != null && !colliderContainer.Owner.IsDead)
			{
				HurtCharacter(colliderContainer.Owner, other);
				Remove();
			}
		}

		private void OnCollisionEnter(Collision collision)
		{
			if (collision.gameObject != mCreator)
			{
				Remove();
			}
		}

		private void Remove()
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
