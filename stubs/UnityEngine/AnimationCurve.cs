// Stand-in for the Unity engine: Keyframe and AnimationCurve (Hermite interpolation between keys,
// clamped before the first and after the last key, like Unity's default wrap mode).
using System;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		// Slopes entering and leaving the key (0 = flat); an infinite slope holds the value (a step).
		public float inTangent { get; set; }
		public float outTangent { get; set; }
	}

	[Serializable]
	public class AnimationCurve
	{
		private Keyframe[] mKeys = new Keyframe[0];

		public Keyframe[] keys
		{
			get { return (Keyframe[])mKeys.Clone(); }
			set
			{
				mKeys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
				Array.Sort(mKeys, (a, b) => a.time.CompareTo(b.time));
			}
		}

		public int length { get { return mKeys.Length; } }

		public float Evaluate(float time)
		{
			if (mKeys.Length == 0)
			{
				return 0f;
			}
			if (time <= mKeys[0].time)
			{
				return mKeys[0].value;
			}
			int lLast = mKeys.Length - 1;
			if (time >= mKeys[lLast].time)
			{
				return mKeys[lLast].value;
			}
			int i = 0;
			while (mKeys[i + 1].time < time)
			{
				i++;
			}
			Keyframe lFrom = mKeys[i];
			Keyframe lTo = mKeys[i + 1];
			if (float.IsInfinity(lFrom.outTangent) || float.IsInfinity(lTo.inTangent))
			{
				return lFrom.value;
			}
			float lSpan = lTo.time - lFrom.time;
			float t = (time - lFrom.time) / lSpan;
			float t2 = t * t;
			float t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * lFrom.value
				+ (t3 - 2f * t2 + t) * lSpan * lFrom.outTangent
				+ (-2f * t3 + 3f * t2) * lTo.value
				+ (t3 - t2) * lSpan * lTo.inTangent;
		}
	}
}
