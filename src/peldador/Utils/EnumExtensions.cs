/*
 * Reads the attributes written on an enum value.
 */
using System;
using System.Reflection;

namespace peldador.Utils {
	public static class EnumExtensions {

		/// <summary>The attribute of type T on the enum value's field, or null when it has none.</summary>
		public static T GetAttribute<T> ( this System.Enum value ) where T : Attribute {
			FieldInfo lField = value.GetType().GetField( value.ToString() );
			return lField == null ? null : (T) Attribute.GetCustomAttribute( lField, typeof( T ) );
		}
	}
}
