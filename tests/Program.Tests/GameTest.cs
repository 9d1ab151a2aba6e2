// The host's part for a test: a fresh, empty engine with preferences of its own, frames at 60 a second,
// and touches. The engine is static, so tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
	public abstract class GameTest
	{
		protected GameTest()
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
			EngineLoop.Reset();
		}

		/// <summary>Runs frames of 1/60 s until that much game time has passed.</summary>
		protected static void Run(float seconds)
		{
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60f)); i++)
			{
				EngineLoop.Frame(1f / 60f);
			}
		}

		/// <summary>A finger down in one frame and up in the next, at a screen point.</summary>
		protected static void Tap(float x, float y)
		{
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(x, y), phase = TouchPhase.Began });
			EngineLoop.Frame(1f / 60f);
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(x, y), phase = TouchPhase.Ended });
			EngineLoop.Frame(1f / 60f);
		}

		/// <summary>A key pressed for one frame, then released.</summary>
		protected static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			EngineLoop.Frame(1f / 60f);
			Input.SetKey(key, false);
			EngineLoop.Frame(1f / 60f);
		}
	}
}
