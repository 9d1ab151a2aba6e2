/*
 * Tracks a current state chosen from a set of registered keys and notifies listeners through
 * OnStateChanged whenever SetState accepts a state.
 */
using System;
using System.Collections.Generic;

namespace peldador.Cydevex
{
	public class StateMachineManager
	{
		public delegate void StateMachineStateChangedHandler(StateMachineManager stateMachine);

		private object _mCurrentState;

		private HashSet<object> mStates = new HashSet<object>();

		public event StateMachineManager.StateMachineStateChangedHandler OnStateChanged;

		public object CurrentState
		{
			get
			{
				return this._mCurrentState;
			}
		}

		public void AddState(object key)
		{
			this.mStates.Add(key);
		}

		/// <summary>
		/// Removing the current state leaves CurrentState unchanged.
		/// </summary>
		public void RemoveState(object key)
		{
			this.mStates.Remove(key);
		}

		/// <summary>
		/// A state is accepted only if it is registered and, unless shouldOverride is true, differs
		/// from the current one. With A current, SetState(A) does nothing, while SetState(A, true)
		/// fires OnStateChanged again. A null state throws when Equals is called on it.
		/// </summary>
		public void SetState(object state, bool shouldOverride = false)
		{
			if (shouldOverride || !state.Equals(this.CurrentState))
			{
				if (this.mStates.Contains(state))
				{
					this._mCurrentState = state;
					if (this.OnStateChanged != null)
					{
						this.OnStateChanged(this);
					}
				}
			}
		}
	}
}
