/*
 * Vector helpers for the XZ ground plane used by traps and movement, plus stick deadzone checks.
 * Angles run from +X toward +Z, matching Build3DDirection. The distortion helpers scale Y and Z by
 * 1.414, and the angular-position builders use that to stretch unit directions. GetMaskedZPosition
 * moves height into Z for flat placement.
 */
using UnityEngine;

namespace peldador.Cydevex
{
	public static class VectorExtensions
	{
		#region 3D methods

		public static Vector2 GetDistortionVector(this Vector2 normalizedCoordinates)
		{
			// Only Y is stretched: (1, 1) becomes (1, 1.414).
			return new Vector2(normalizedCoordinates.x, normalizedCoordinates.y * Constants.CAMERA_Y_DISTORTION);
		}

		public static Vector3 GetDistortionVector(this Vector3 normalizedCoordinates)
		{
			return new Vector3(normalizedCoordinates.x, normalizedCoordinates.y * Constants.CAMERA_Y_DISTORTION, normalizedCoordinates.z * Constants.CAMERA_Y_DISTORTION);
		}

		public static float GetDistortionScale(this Vector2 normalizedCoordinates)
		{
			return GetDistortionVector(normalizedCoordinates).magnitude;
		}

		public static float GetDistortionScale(this Vector3 normalizedCoordinates)
		{
			return GetDistortionVector(normalizedCoordinates).magnitude;
		}

		public static Vector2 Build2DDirection(float angleInRadians)
		{
			var cos = Mathf.Cos(angleInRadians);
			var sin = Mathf.Sin(angleInRadians);
			return new Vector2(cos, sin);
		}

		public static Vector3 Build3DDirection(float angleInRadians)
		{
			var cos = Mathf.Cos(angleInRadians);
			var sin = Mathf.Sin(angleInRadians);
			return new Vector3(cos, 0, sin);
		}

		public static float AngleBetweenInRadians(this Vector3 origin, Vector3 other)
		{
			var vector = other - origin;
			var normalizedVector = vector.NormalizedIgnoringY();
			// Atan2 returns a value in -π to π; for identical points the normalized vector is
			// zero, and the result is 0.
			var angleInRadians = Mathf.Atan2(normalizedVector.z, normalizedVector.x);
			return angleInRadians;
		}

		public static float AngleBetweenInRadians(this Vector2 origin, Vector2 other)
		{
			var vector = other - origin;
			var normalizedVector = vector.normalized;
			var angleInRadians = Mathf.Atan2(normalizedVector.y, normalizedVector.x);
			return angleInRadians;
		}

		public static Vector2 Create2DAngularPosition(float angleInRadians)
		{
			var vector = Build2DDirection(angleInRadians);
			// The direction is multiplied by the length of its own stretched copy, so it keeps its
			// angle and only grows: angle 0 stays (1, 0), and π/2 gives (0, 1.414).
			vector *= vector.GetDistortionScale();
			return vector;
		}

		public static Vector3 Create3DAngularPosition(float angleInRadians)
		{
			var vector = Build3DDirection(angleInRadians);
			// Same rule on XZ: angle 0 gives (1, 0, 0), and π/2 gives (0, 0, 1.414), since Z is
			// stretched.
			vector *= vector.GetDistortionScale();
			return vector;
		}

		public static bool IsStoppedOnlyXAndZ(this Vector3 velocity)
		{
			return Mathf.Approximately(velocity.x, 0) && Mathf.Approximately(velocity.z, 0);
		}

		public static bool IsEmpty(this Vector3 vector)
		{
			return vector == Vector3.zero;
		}

		public static Vector3 RemoveY(this Vector3 vector)
		{
			vector.y = 0;
			return vector;
		}

		public static Vector3 NormalizedIgnoringY(this Vector3 vector)
		{
			var vector2D = new Vector2(vector.x, vector.z);
			var normalized = vector2D.normalized;
			return new Vector3(normalized.x, 0, normalized.y);
		}

		public static Vector3 ReflectIgnoringY(this Vector3 vector)
		{
			return Vector3.Scale(vector, new Vector3(-1, 1, -1));
		}

		#endregion

		#region 2D methods

		/// <summary>
		///   Corrects the specified <c>position</c> setting its Y value to a determinated <c>targetY</c> and moving
		///   its Z value by the previous distance.
		/// </summary>
		public static Vector3 GetMaskedZPosition(this Vector3 position, float targetY)
		{
			// Example: position (1, 5, 2) with targetY 3 gives a distance of 2, so the result is
			// (1, 3, 4).
			var distance = position.y - targetY;
			return new Vector3(position.x, targetY, position.z + distance);
		}

		public static Vector2 ClampDeadzone(this Vector2 axis, float deadzone = Constants.SQUARED_DEADZONE_VALUE)
		{
			if (IsAxisEmpty(axis, deadzone))
			{
				return Vector2.zero;
			}

			return axis;
		}
		
		public static bool IsAxisEmpty(this Vector2 axis, float deadzone = Constants.SQUARED_DEADZONE_VALUE)
		{
			// Compares the squared length, so the default 0.0225 equals a radius of 0.15; (0.1,
			// 0.1) has 0.02 and counts as empty.
			return axis.sqrMagnitude <= deadzone;
		}

		#endregion
	}
}
