/*
 * An interval of floats between a minimum and a maximum.
 */
namespace peldador.Utils {
	public class Range {

		public float Minimum { get; set; }

		public float Maximum { get; set; }

		public bool ContainsExcludingMaximum ( float value ) {
			return value >= Minimum && value < Maximum;
		}
	}
}
