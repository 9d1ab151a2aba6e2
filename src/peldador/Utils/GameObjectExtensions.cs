/*
 * Measures a GameObject by what it shows.
 */
using UnityEngine;

namespace peldador.Utils {
	public static class GameObjectExtensions {

		/// <summary>The world size of the box holding the renderers of the object and its active children (zero when none).</summary>
		public static Vector3 GetSize ( this GameObject gameObject ) {
			Renderer[] lRenderers = gameObject.GetComponentsInChildren<Renderer>();
			if ( lRenderers.Length == 0 ) {
				return Vector3.zero;
			}
			Bounds lBounds = lRenderers[0].bounds;
			foreach ( Renderer lRenderer in lRenderers ) {
				lBounds.Encapsulate( lRenderer.bounds );
			}
			return lBounds.size;
		}
	}
}
