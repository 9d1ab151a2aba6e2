// Stand-in for the Unity engine: Animator and ParticleSystem keep the state the game sets (the state
// last played, its start time and its starts, speed, pending triggers; playing or not). Nothing is
// animated or emitted.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private readonly HashSet<string> mTriggers = new HashSet<string>();

		public float speed { get; set; } = 1f;

		// Host API: the state last started with Play ("" before any), the normalized time it started at,
		// and how many times a state started.
		public string CurrentState { get; private set; } = "";
		public float NormalizedTime { get; private set; }
		public int Starts { get; private set; }

		// As Unity's default time: the state already playing goes on, another one starts.
		public void Play(string stateName)
		{
			if (stateName != CurrentState)
			{
				Play(stateName, 0, 0f);
			}
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			CurrentState = stateName;
			NormalizedTime = normalizedTime;
			Starts++;
		}

		public void SetTrigger(string name)
		{
			mTriggers.Add(name);
		}

		public void ResetTrigger(string name)
		{
			mTriggers.Remove(name);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
