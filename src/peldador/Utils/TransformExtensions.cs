/*
 * Walks the children of a Transform: by name, the direct ones, or all below it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils {
	public static class TransformExtensions {

		/// <summary>The first child of that name (searching depth first through every level when recursive), or null.</summary>
		public static Transform FindChild ( this Transform transform, string name, bool recursive ) {
			foreach ( Transform lChild in transform.GetChildren() ) {
				if ( lChild.name == name ) {
					return lChild;
				}
				Transform lFound = recursive ? lChild.FindChild( name, true ) : null;
				if ( lFound != null ) {
					return lFound;
				}
			}
			return null;
		}

		/// <summary>The direct children, as a list taken now.</summary>
		public static IEnumerable<Transform> GetChildren ( this Transform transform ) {
			List<Transform> lChildren = new List<Transform>();
			for ( int i = 0; i < transform.childCount; i++ ) {
				lChildren.Add( transform.GetChild( i ) );
			}
			return lChildren;
		}

		/// <summary>Every transform below this one (not itself), parents before their children.</summary>
		public static IEnumerable<Transform> GetChildrenRecursively ( this Transform transform ) {
			List<Transform> lDescendants = new List<Transform>();
			foreach ( Transform lChild in transform.GetChildren() ) {
				lDescendants.Add( lChild );
				lDescendants.AddRange( lChild.GetChildrenRecursively() );
			}
			return lDescendants;
		}
	}
}
