/*
 * Gives a GameObject the Rigidbody that moves it: the one it has, or a new one.
 */
using UnityEngine;

namespace peldador.Utils {
	public static class RigidbodyFabric {

		public static Rigidbody Create ( GameObject gameObject ) {
			Rigidbody lRigidbody = gameObject.GetComponent<Rigidbody>();
			if ( lRigidbody == null ) {
				lRigidbody = gameObject.AddComponent<Rigidbody>();
			}
			return lRigidbody;
		}
	}
}
