/*
 * What this game adds to the LoadingManager: the Cinematics scene is loaded behind the white
 * loading view, and once the intro cutscene's scene is loaded the intro counts as seen, so the
 * next start goes to the main menu.
 */
namespace peldador.Cydevex
{
	public static class LoadingManagerAdditions
	{
		private const string WHITE_LOADING_VIEW_ALIAS = "WhiteLoadingView";

		private static bool sIsInitialized;

		public static void Initialize()
		{
			LoadingManager.SetLoadingViewAlias(Constants.SceneNames.CINEMATICS, WHITE_LOADING_VIEW_ALIAS);
			if (!sIsInitialized)
			{
				sIsInitialized = true;
				LoadingManager.SceneLoaded += OnSceneLoaded;
			}
		}

		private static void OnSceneLoaded(string sceneName, CutsceneType? cutsceneType)
		{
			if (cutsceneType == CutsceneType.Intro)
			{
				SaveManager.SetHasAlreadySeenIntroCinematic();
			}
		}
	}
}
