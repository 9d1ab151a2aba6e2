/*
 * The short slow motion of a hit: Apply slows the game time down for a moment of real time, then
 * puts the time scale back and calls onEnd. A hit during the slow motion lengthens it; every onEnd
 * is called when it ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Cydevex
{
	public static class SlowDownManager
	{
		private const float SLOW_DOWN_TIME_SCALE = 0.2f;
		private const float SLOW_DOWN_DURATION = 0.1f;

		private static readonly List<Action> sOnEndActions = new List<Action>();
		private static SlowDown sSlowDown;
		private static float sTimeScaleBefore;
		private static float sEndTime;

		public static void Apply(Action onEnd)
		{
			if (sSlowDown == null)
			{
				var gameObject = new GameObject(typeof(SlowDownManager).Name);
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
				sSlowDown = gameObject.AddComponent<SlowDown>();
				sSlowDown.enabled = false;
				sOnEndActions.Clear();
			}
			if (!sSlowDown.enabled)
			{
				sTimeScaleBefore = Time.timeScale;
				Time.timeScale = SLOW_DOWN_TIME_SCALE;
				sSlowDown.enabled = true;
			}
			sEndTime = Time.unscaledTime + SLOW_DOWN_DURATION;
			if (onEnd != null)
			{
				sOnEndActions.Add(onEnd);
			}
		}

		// Ends the slow motion once its real time is over.
		private class SlowDown : MonoBehaviour
		{
			private void Update()
			{
				if (Time.unscaledTime < sEndTime)
				{
					return;
				}
				enabled = false;
				Time.timeScale = sTimeScaleBefore;
				Action[] onEndActions = sOnEndActions.ToArray();
				sOnEndActions.Clear();
				foreach (Action onEnd in onEndActions)
				{
					onEnd();
				}
			}
		}
	}
}
