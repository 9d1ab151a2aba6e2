/*
 * Ties any behaviour to its lifetime controller and pause component, on the pattern of
 * TrapWithLifetime. Awake takes a snapshot through InternalAwake and subscribes to the
 * controller's awake, activate and sleep events; the awake event restores that snapshot.
 * Per-frame logic reaches InternalUpdate only while the object is activated and not paused.
 */
using peldador.Cydevex.Snapshots;
using peldador.Utils.Pause;
using UnityEngine;

namespace peldador.Cydevex
{
	[RequireComponent(typeof(BaseObjectLifetimeController), typeof(PausableBehaviour))]
	public abstract class MonoBehaviourWithLifetime : MonoBehaviour
	{
		private BaseObjectLifetimeController mLifetimeController;
		private PausableBehaviour mPausableBehaviour;

		private Snapshot _mSnapshot;

		public Snapshot Snapshot
		{
			get { return _mSnapshot; }
		}

		private void Awake()
		{
			// Runs before the controller events are wired, so subclasses cache components and
			// state before any callback can arrive.
			_mSnapshot = InternalAwake();

			mLifetimeController = GetComponent<BaseObjectLifetimeController>();
			mLifetimeController.OnAwake += OnAwake;
			mLifetimeController.OnActivate += OnActivate;
			mLifetimeController.OnSleep += OnSleep;
			mPausableBehaviour = GetComponent<PausableBehaviour>();
		}

		protected virtual Snapshot InternalAwake()
		{
			return new Snapshot();
		}

		private void OnAwake()
		{
			_mSnapshot.Recover();
		}

		private void Update()
		{
			if (CanUpdate())
			{
				InternalUpdate();
			}
		}

		protected virtual bool CanUpdate()
		{
			return (mLifetimeController.CurrentState == ObjectLifetimeState.Activated) && !mPausableBehaviour.IsPaused;
		}

		protected abstract void OnActivate();

		protected abstract void OnSleep();

		protected abstract void InternalUpdate();
	}
}
