/*
 * Component lookups across the whole branch of the hierarchy a component sits in.
 */
using UnityEngine;

namespace peldador.Utils {
	public static class ComponentExtensions {

		/// <summary>The T on this object or one of its parents, else on one of its children; null when none.</summary>
		public static T GetComponentInAllLevels<T> ( this Component component ) where T : Component {
			T lFound = component.GetComponentInParent<T>();
			if ( lFound == null ) {
				lFound = component.GetComponentInChildren<T>();
			}
			return lFound;
		}
	}
}
