/*
 * Names the prefab (a Resources path) that a pooled component's instances are made from, and how
 * many instances PoolInitializer prepares at the start.
 */
using System;

namespace peldador.Utils {
	[AttributeUsage( AttributeTargets.Class, Inherited = false )]
	public class PoolElementDescriptorAttribute : Attribute {

		public PoolElementDescriptorAttribute ( string prefabPath, int initialQuantity ) {
			PrefabPath = prefabPath;
			InitialQuantity = initialQuantity;
		}

		public string PrefabPath { get; private set; }

		public int InitialQuantity { get; private set; }
	}
}
