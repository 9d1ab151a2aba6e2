/*
 * Adds an external lifetime to Character through a BaseObjectLifetimeController. The character
 * moves only while that controller is Activated, its moves are clamped to the area recorded on
 * activation, and sleeping cancels its movement, stun and poison timer. Awake captures a snapshot
 * of its initial state, and the snapshot is recovered each time the controller wakes the object.
 */
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Snapshots;
using UnityEngine;

namespace peldador.Cydevex.Characters
{
	[RequireComponent(typeof(BaseObjectLifetimeController))]
	public abstract class CharacterWithLifetime : Character
	{
		private BaseObjectLifetimeController mLifetimeController;
		private Area mCurrentArea;

		public Snapshot Snapshot
		{
			get { return _mSnapshot; }
		}

		protected override bool CanMove
		{
			get { return base.CanMove && mLifetimeController.CurrentState == ObjectLifetimeState.Activated; }
		}

		/// <summary>
		/// Sealed so the base Awake always runs first and Animator, state machine and direction
		/// exist before InternalAwake builds the snapshot.
		/// </summary>
		protected sealed override void Awake()
		{
			base.Awake();
			_mSnapshot = InternalAwake();

			mLifetimeController = GetComponent<BaseObjectLifetimeController>();
			mLifetimeController.OnAwake += OnAwake;
			mLifetimeController.OnActivate += OnActivate;
			mLifetimeController.OnSleep += OnSleep;
		}

		/// <summary>
		/// mCurrentArea is set in OnActivate. With area x from 0 to 10 and a collider half-width of
		/// 1, x is clamped to 1 through 9, keeping the whole collider inside.
		/// </summary>
		protected override void MoveRigidbodyPosition(Vector3 newPosition)
		{
			Bounds lAreaBounds = mCurrentArea.Bounds;
			Bounds lColliderBounds = SceneColliderContainer.Collider.bounds;

			newPosition.x = Mathf.Clamp(newPosition.x, lAreaBounds.min.x + lColliderBounds.extents.x,
				lAreaBounds.max.x - lColliderBounds.extents.x);
			newPosition.z = Mathf.Clamp(newPosition.z, lAreaBounds.min.z + lColliderBounds.extents.z,
				lAreaBounds.max.z - lColliderBounds.extents.z);

			base.MoveRigidbodyPosition(newPosition);
		}

		/// <summary>
		/// Cache modules record the values at Awake, so Recover brings back the starting direction
		/// and flags. It also ends poison silently, restores animator states, sets Idle and
		/// reactivates the object.
		/// </summary>
		protected virtual Snapshot InternalAwake()
		{
			ISnapshotModule[] lModules =
			{
				new GlobalPositionModule(transform),
				new GlobalScaleModule(transform),

				new ActionModule(() => {
					IsDead = false;
				}),

				new CacheModule<Direction>(CurrentLookingDirection, direction => CurrentLookingDirection = direction),
				new CacheModule<bool>(CanUpdateInternally, lCanUpdateInternally => CanUpdateInternally = lCanUpdateInternally),
				new CacheModule<bool>(DetectCollisions, lDetectCollisionsMoving => DetectCollisions = lDetectCollisionsMoving),
				new CacheModule<bool>(IsTravellingWithHook, lIsTravellingWithHook => IsTravellingWithHook = lIsTravellingWithHook),

				new ActionModule(() =>
				{
					TryEndPoisonEffect(false);
				}),

				new RestoreObjectStatesModule(Animator),
				new ActionModule(() => StateMachine.SetState(peldador.Cydevex.Characters.CharacterStates.IDLE_STATE, false)),

				new ActivateObjectModule(gameObject)
			};

			return new Snapshot(lModules);
		}

		protected virtual void OnActivate()
		{
			Animator.enabled = true;
			mCurrentArea = AreaManager.Instance.CurrentArea;
		}

		protected virtual void OnSleep()
		{
			Animator.enabled = false;

			CancelMoveToPosition();
			CancelStun();

			StopPoisonEndSchedule();
		}

		/// <summary>
		/// Deactivates the object first, then tells the controller it sleeps so OnSleep's cleanup
		/// runs.
		/// </summary>
		protected void Remove()
		{
			gameObject.SetActive(false);
			mLifetimeController.InvokeOnSleep();
		}

		protected virtual void OnEndDying()
		{
			Remove();
		}

		private void OnAwake()
		{
			_mSnapshot.Recover();
		}

		private Snapshot _mSnapshot;
	}
}
