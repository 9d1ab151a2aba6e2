/*
 * Changes scenes behind a loading view. LoadAnotherScene puts up the loading view (the one of the
 * alias set for the scene, if any), keeps it at least the forced loading time given to Initialize
 * and until the release function allows, then loads the scene, takes the view down and calls back.
 * It also keeps the last checkpoint reached in the scene (CHECKPOINT<number> spawn points), which
 * is dropped when another scene is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Views.Loading;
using peldador.Utils.LayerSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace peldador.Cydevex
{
	public static class LoadingManager
	{
		private static Func<ILoadingView> sCreateLoadingView;
		private static Func<string, ILoadingView> sCreateLoadingViewByAlias;
		private static float sForcedLoadingTime;
		private static Func<bool> sCanRelease;
		private static readonly Dictionary<string, string> sLoadingViewAliases = new Dictionary<string, string>();

		private static Loader sLoader;
		private static bool sIsLoading;

		/// <summary>Raised once a scene is loaded, with its name and the cutscene it was loaded for.</summary>
		public static event Action<string, CutsceneType?> SceneLoaded;

		public static int? Checkpoint { get; set; }

		/// <summary>The scene loaded last: every scene is loaded here, so it is the active one.</summary>
		public static string LastLoadedScene
		{
			get { return SceneManager.GetActiveScene().name; }
		}

		public static void Initialize(Func<ILoadingView> createLoadingView, Func<string, ILoadingView> createLoadingViewByAlias, float forcedLoadingTime)
		{
			sCreateLoadingView = createLoadingView;
			sCreateLoadingViewByAlias = createLoadingViewByAlias;
			sForcedLoadingTime = forcedLoadingTime;
		}

		public static void SetCanReleaseLoadingFunc(Func<bool> canRelease)
		{
			sCanRelease = canRelease;
		}

		/// <summary>The scene is loaded behind the loading view of the alias instead of the usual one.</summary>
		public static void SetLoadingViewAlias(string sceneName, string alias)
		{
			sLoadingViewAliases[sceneName] = alias;
		}

		/// <summary>Does nothing while another scene is being loaded.</summary>
		public static void LoadAnotherScene(string sceneName, Action onLoaded = null, CutsceneType? cutsceneType = null)
		{
			if (sIsLoading && sLoader != null)
			{
				Debug.LogWarning("LoadingManager: already loading, " + sceneName + " not loaded");
				return;
			}
			if (sLoader == null)
			{
				var gameObject = new GameObject(typeof(LoadingManager).Name);
				UnityEngine.Object.DontDestroyOnLoad(gameObject);
				sLoader = gameObject.AddComponent<Loader>();
			}
			sIsLoading = true;
			sLoader.StartCoroutine(LoadSceneRoutine(sceneName, onLoaded, cutsceneType));
		}

		public static string GetCheckpointName(int? checkpoint)
		{
			if (checkpoint == null)
			{
				return null;
			}
			return Area.CHECKPOINT_SPAWN_POINT_ALIAS_PREFIX + checkpoint.Value.ToString(CultureInfo.InvariantCulture);
		}

		public static bool TryGetCheckpointNumber(string spawnPointAlias, out int number)
		{
			number = 0;
			string prefix = Area.CHECKPOINT_SPAWN_POINT_ALIAS_PREFIX;
			return spawnPointAlias != null && spawnPointAlias.StartsWith(prefix, StringComparison.Ordinal) &&
				int.TryParse(spawnPointAlias.Substring(prefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out number);
		}

		private static IEnumerator LoadSceneRoutine(string sceneName, Action onLoaded, CutsceneType? cutsceneType)
		{
			float startTime = Time.unscaledTime;
			ILoadingView loadingView = CreateLoadingView(sceneName);

			while (Time.unscaledTime - startTime < sForcedLoadingTime || (sCanRelease != null && !sCanRelease()))
			{
				yield return null;
			}

			if (sceneName != LastLoadedScene)
			{
				Checkpoint = null;
			}
			LayerManager.Instance.ClearAllLayers();
			yield return SceneManager.LoadSceneAsync(sceneName);

			if (loadingView != null)
			{
				loadingView.Hide();
			}
			sIsLoading = false;

			if (SceneLoaded != null)
			{
				SceneLoaded(sceneName, cutsceneType);
			}
			if (onLoaded != null)
			{
				onLoaded();
			}
		}

		private static ILoadingView CreateLoadingView(string sceneName)
		{
			ILoadingView loadingView = null;
			string alias;
			if (sLoadingViewAliases.TryGetValue(sceneName, out alias) && sCreateLoadingViewByAlias != null)
			{
				loadingView = sCreateLoadingViewByAlias(alias);
			}
			if (loadingView == null && sCreateLoadingView != null)
			{
				loadingView = sCreateLoadingView();
			}
			return loadingView;
		}

		// Runs the loadings; kept across the scenes it loads.
		private class Loader : MonoBehaviour
		{
		}
	}
}
