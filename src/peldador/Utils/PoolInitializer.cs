/*
 * Prepares the pools at the start: for every type of the game marked with a
 * PoolElementDescriptor, the PoolManager makes the descriptor's initial quantity of free instances.
 */
using System;

namespace peldador.Utils {
	public static class PoolInitializer {

		public static void Initialize () {
			foreach ( Type lType in typeof( PoolInitializer ).Assembly.GetTypes() ) {
				PoolElementDescriptorAttribute lDescriptor = (PoolElementDescriptorAttribute) Attribute.GetCustomAttribute( lType, typeof( PoolElementDescriptorAttribute ) );
				if ( lDescriptor != null ) {
					PoolManager.Instance.Prepare( lType, lDescriptor.InitialQuantity );
				}
			}
		}
	}
}
