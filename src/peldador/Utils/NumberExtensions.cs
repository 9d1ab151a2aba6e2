/*
 * Float comparisons within a tolerance, and angle normalization.
 */
using UnityEngine;

namespace peldador.Utils {
	public static class NumberExtensions {

		/// <summary>0 when the two values are within the tolerance of each other, else -1 or 1 as value is below or above other.</summary>
		public static int Compare ( this float value, float other, float tolerance = 0.001f ) {
			if ( value.Aproximate( other, tolerance ) ) {
				return 0;
			}
			return value < other ? -1 : 1;
		}

		public static bool Aproximate ( this float value, float other, float tolerance ) {
			return Mathf.Abs( value - other ) <= tolerance;
		}

		/// <summary>The same angle within [0, 2π).</summary>
		public static float NormalizeAngleInRadians ( this float angleInRadians ) {
			float lFullTurn = 2 * Mathf.PI;
			float lAngle = angleInRadians % lFullTurn;
			if ( lAngle < 0 ) {
				lAngle += lFullTurn;
			}
			return lAngle >= lFullTurn ? 0 : lAngle;
		}
	}
}
