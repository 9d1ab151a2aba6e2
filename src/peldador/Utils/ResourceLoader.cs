/*
 * Loads an asset by folder and name from the Resources folders. Resources paths carry no file
 * extension, so the extension only tells which kind of file the asset was saved as.
 */
using UnityEngine;

namespace peldador.Utils {
	public static class ResourceLoader {

		public enum ResourceExtension {
			// A Unity asset file (.asset).
			Asset,
			// A text file (.txt), loaded as a TextAsset.
			Txt
		}

		/// <summary>The asset at folder/name, or null when there is none.</summary>
		public static T Load<T> ( string folder, string name, ResourceExtension extension ) where T : Object {
			return Resources.Load<T>( folder + "/" + name );
		}
	}
}
