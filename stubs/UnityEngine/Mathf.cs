// Stand-in for the Unity engine: Mathf (float math helpers) and Random (a shared generator).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Only these members are here; Unity's Mathf has many more, such as Sqrt, Exp and MoveTowards.
	/// </summary>
	public static class Mathf
	{
		public const float PI = 3.1415927f;
		public const float Deg2Rad = 0.017453292f;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		// Like Unity, halves round to the even neighbour.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min)
			{
				return min;
			}
			return value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Max(1E-06f * Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
		}
	}

	/// <summary>
	/// Only Range is here; Unity's Random also has value and seeding through InitState.
	/// </summary>
	public static class Random
	{
		private static readonly System.Random sGenerator = new System.Random();

		// min inclusive, max inclusive.
		public static float Range(float min, float max)
		{
			return min + (float)sGenerator.NextDouble() * (max - min);
		}

		// min inclusive, max exclusive (min when the range is empty).
		public static int Range(int min, int max)
		{
			return min < max ? sGenerator.Next(min, max) : min;
		}
	}
}
