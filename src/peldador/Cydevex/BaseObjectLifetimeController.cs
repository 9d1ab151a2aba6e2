/*
 * Base of the lifetime controllers. It keeps the object's lifetime state and raises OnAwake,
 * OnActivate and OnSleep when a subclass or the object's Area invokes them. Each call is a change of
 * state, so it is ignored while the object already is in that state; waking is ignored while the
 * object runs, so an object shared by two areas keeps running when the second one wakes.
 */
using System;
using UnityEngine;

namespace peldador.Cydevex
{
	public abstract class BaseObjectLifetimeController : MonoBehaviour
	{
		private ObjectLifetimeState _mCurrentState = ObjectLifetimeState.None;

		public event Action OnAwake;

		public event Action OnActivate;

		public event Action OnSleep;

		public ObjectLifetimeState CurrentState
		{
			get { return _mCurrentState; }
		}

		public void InvokeOnAwake()
		{
			if (_mCurrentState == ObjectLifetimeState.Awakened || _mCurrentState == ObjectLifetimeState.Activated)
			{
				return;
			}

			_mCurrentState = ObjectLifetimeState.Awakened;

			if (OnAwake != null)
			{
				OnAwake();
			}
		}

		public void InvokeOnActivate()
		{
			if (_mCurrentState == ObjectLifetimeState.Activated)
			{
				return;
			}

			_mCurrentState = ObjectLifetimeState.Activated;

			if (OnActivate != null)
			{
				OnActivate();
			}
		}

		public void InvokeOnSleep()
		{
			if (_mCurrentState == ObjectLifetimeState.Sleeping)
			{
				return;
			}

			_mCurrentState = ObjectLifetimeState.Sleeping;

			if (OnSleep != null)
			{
				OnSleep();
			}
		}
	}
}
