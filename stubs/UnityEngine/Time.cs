// Stand-in for the Unity engine: Time, advanced by the host's frame loop (EngineLoop.Frame) by the
// frame's duration; game time is scaled by timeScale, unscaled time is not.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		private static readonly Stopwatch sClock = Stopwatch.StartNew();
		private static float sTime;
		private static float sDeltaTime;
		private static float sUnscaledTime;
		private static float sTimeScale = 1f;
		private static int sFrameCount;
		internal static bool sInFixedUpdate;

		public static float time
		{
			get { return sTime; }
		}

		/// <summary>The last frame's scaled duration; fixedDeltaTime inside FixedUpdate.</summary>
		public static float deltaTime
		{
			get { return sInFixedUpdate ? fixedDeltaTime : sDeltaTime; }
		}

		public static float unscaledTime
		{
			get { return sUnscaledTime; }
		}

		public static float timeScale
		{
			get { return sTimeScale; }
			set { sTimeScale = value < 0f ? 0f : value; }
		}

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float maximumDeltaTime
		{
			get { return 1f / 3f; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)sClock.Elapsed.TotalSeconds; }
		}

		public static int frameCount
		{
			get { return sFrameCount; }
		}

		internal static void Advance(float unscaledDeltaTime)
		{
			sDeltaTime = unscaledDeltaTime * sTimeScale;
			sUnscaledTime += unscaledDeltaTime;
			sTime += sDeltaTime;
			sFrameCount++;
		}

		internal static void Reset()
		{
			sTime = sDeltaTime = sUnscaledTime = 0f;
			sTimeScale = 1f;
			sFrameCount = 0;
		}
	}
}
