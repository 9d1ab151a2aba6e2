/*
 * Marks an instance made by the PoolManager. When the instance has done its job,
 * OnPoolElementActionFinished gives it back to its pool, which deactivates it for reuse.
 */
using System;
using UnityEngine;

namespace peldador.Utils {
	public class PoolElement : MonoBehaviour {

		// The type whose pool this instance belongs to.
		internal Type PoolType;

		public void OnPoolElementActionFinished () {
			PoolManager.Instance.GiveBack( this );
		}
	}
}
