/*
 * Joins texts one per line.
 */
namespace peldador.Utils {
	public static class StringExtensions {

		public static string ConcatenateWithLineBreaks ( this string[] texts ) {
			return string.Join( "\n", texts );
		}
	}
}
