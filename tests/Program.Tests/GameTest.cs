// The host's part for a test: a fresh, empty engine with preferences of its own, frames at 60 a second,
// and touches. The engine is static, so tests run one at a time.
using System;
using System.IO;
using System.Reflection;
using peldador.Cydevex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
	public abstract class GameTest
	{
		static GameTest()
		{
			// the mediator and input origin that their static constructors make go with the first reset
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(AdsMediator).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LastInputOrigin).TypeHandle);
		}

		protected GameTest()
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
			EngineLoop.Reset();
		}

		/// <summary>
		/// Sets the game up as the start scene does (StartScript, without StartSceneScript's scene load). The
		/// game's static singletons outlive a test's engine, so those made once per process are made anew,
		/// and the controllers of an earlier start (bound to a Rewired since shut down) are dropped.
		/// </summary>
		protected static GameObject Boot()
		{
			((System.Collections.IList)typeof(peldador.Cydevex.Controllers.ControllerManager).GetField("sControllers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			typeof(StartScript).GetField("sIsInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			Renew(typeof(AdsMediator));
			Renew(typeof(LastInputOrigin));
			SceneManager.LoadScene("StartScene");
			var lStart = new GameObject("StartScene");
			lStart.AddComponent<StartScript>();
			EngineLoop.Frame(1f / 60f);
			return lStart;
		}

		private static void Renew(Type singleton)
		{
			object lInstance = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(singleton).Invoke(new GameObject(singleton.Name), null);
			singleton.GetProperty("Instance").SetValue(null, lInstance);
		}

		/// <summary>Sets a field of the object's class or of a base class, as a scene or prefab does.</summary>
		protected static void Set(object target, string field, object value)
		{
			FieldInfo lField = null;
			for (Type lType = target.GetType(); lField == null; lType = lType.BaseType)
			{
				lField = lType.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			lField.SetValue(target, value);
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
