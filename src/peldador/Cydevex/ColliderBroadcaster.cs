/*
 * Passes the trigger events of the collider on its own object to whoever listens, so a component
 * elsewhere in the tree can react to that collider.
 */
using System;
using UnityEngine;

namespace peldador.Cydevex
{
	public class ColliderBroadcaster : MonoBehaviour
	{
		public event Action<Collider> TriggerEnter;

		private void OnTriggerEnter(Collider other)
		{
			if (TriggerEnter != null)
			{
				TriggerEnter(other);
			}
		}
	}
}
