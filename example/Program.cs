/*
 * The start: plays the Unity host's part for the game's start scene, and no more. It makes the start scene's
 * object (StartScript and StartSceneScript, as the scene holds them), runs frames at 60 a second of game time,
 * and passes the engine's log to the console, with the scenes loaded and the root objects that come and go.
 * Usage: dotnet run --project example -- [frames, default 600] [preferences folder]
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using peldador.Cydevex;

public static class Program
{
	public static int Main(string[] args)
	{
		int lFrames = args.Length > 0 ? int.Parse(args[0]) : 600;
		Application.persistentDataPath = args.Length > 1 ? args[1]
			: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "program-example");
		Console.WriteLine("[Host] preferences in " + Application.persistentDataPath);

		SceneManager.LoadScene("StartScene");
		var lStartScene = new GameObject("StartScene");
		lStartScene.SetActive(false);
		lStartScene.AddComponent<StartScript>();
		lStartScene.AddComponent<StartSceneScript>();
		lStartScene.SetActive(true);

		string lScene = null;
		var lShown = new HashSet<string>();
		for (int i = 0; i < lFrames && !Application.QuitRequested; i++)
		{
			EngineLoop.Frame(1f / 60f);
			var lNow = new HashSet<string>();
			foreach (GameObject lObject in UnityEngine.Object.FindObjectsOfType<GameObject>())
			{
				if (lObject.transform.parent == null)
				{
					lNow.Add(lObject.name);
				}
			}
			foreach (string lName in lNow)
			{
				if (!lShown.Contains(lName))
				{
					Console.WriteLine($"[Host] {Time.time:0.00}s + {lName}");
				}
			}
			foreach (string lName in lShown)
			{
				if (!lNow.Contains(lName))
				{
					Console.WriteLine($"[Host] {Time.time:0.00}s - {lName}");
				}
			}
			lShown = lNow;
			if (SceneManager.GetActiveScene().name != lScene)
			{
				lScene = SceneManager.GetActiveScene().name;
				Console.WriteLine($"[Host] {Time.time:0.00}s active scene: {lScene}");
			}
		}
		PlayerPrefs.Save();
		return 0;
	}
}
