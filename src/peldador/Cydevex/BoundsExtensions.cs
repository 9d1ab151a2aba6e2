/*
 * Bounds helpers for the ground plane. The camera looks down on X and Z, and a height (Y) shows on
 * screen as depth (Z), as VectorExtensions.GetMaskedZPosition does for a point.
 */
using UnityEngine;

namespace peldador.Cydevex
{
	public static class BoundsExtensions
	{
		/// <summary>
		/// The bounds as the camera frames them: X as it is, the height laid along Z from the depth
		/// <c>z</c> where the object stands, and Y flattened.
		/// </summary>
		public static Bounds ConvertYToZ(this Bounds bounds, float z)
		{
			Vector3 center = bounds.center;
			Vector3 size = bounds.size;

			return new Bounds(new Vector3(center.x, 0, z + center.y), new Vector3(size.x, 0, size.y));
		}

		public static bool IntersectsXAndZOnly(this Bounds bounds, Bounds other)
		{
			return bounds.min.x <= other.max.x && bounds.max.x >= other.min.x &&
				bounds.min.z <= other.max.z && bounds.max.z >= other.min.z;
		}

		public static bool ContainsXAndZOnly(this Bounds bounds, Vector3 point)
		{
			return point.x >= bounds.min.x && point.x <= bounds.max.x &&
				point.z >= bounds.min.z && point.z <= bounds.max.z;
		}
	}
}
