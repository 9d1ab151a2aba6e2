// Stand-in for the Unity engine: scenes. Scenes are not written here, so loading one switches the active
// scene's name, destroys every object not kept with DontDestroyOnLoad and raises sceneLoaded; the new
// scene starts empty.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		private readonly string mName;

		internal Scene(string name)
		{
			mName = name;
		}

		public string name
		{
			get { return mName ?? ""; }
		}
	}

	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		internal static string sActiveScene = "";

		/// <summary>Raised once a scene has been loaded (here as soon as it is switched to).</summary>
		public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return new Scene(sActiveScene);
		}

		/// <summary>Switches now; the objects of the old scene go at the end of the frame.</summary>
		public static void LoadScene(string sceneName)
		{
			sActiveScene = sceneName;
			foreach (GameObject lGameObject in EngineLoop.sObjects.ToArray())
			{
				if (lGameObject.transform.parent == null && !lGameObject.m_Kept)
				{
					Object.Destroy(lGameObject);
				}
			}
			sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
		}

		/// <summary>Switches at the start of the next frame; isDone from then on.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return new AsyncOperation(() => LoadScene(sceneName));
		}
	}
}
