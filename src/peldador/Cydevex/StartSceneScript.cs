/*
 * Handles the OnLoadingFinished message by loading the level-select sound bank, then either
 * opening the intro cinematic or going straight to the main menu.
 */
using UnityEngine;

namespace peldador.Cydevex
{
	public class StartSceneScript : MonoBehaviour
	{
		private void OnLoadingFinished()
		{
			SoundManager.LoadBank(SoundManager.eBankIDs.LevelSelect);
			// If the intro hasn't been seen, the shared gameplay bank is loaded in the cinematics
			// scene's callback. Otherwise it loads now, and the three chapter banks load in the
			// main menu's callback.
			if (!SaveManager.GetHasAlreadySeenIntroCinematic())
			{
				LoadingManager.LoadAnotherScene(Constants.SceneNames.CINEMATICS, delegate
				{
					SoundManager.LoadBank(SoundManager.eBankIDs.SharedGameplay);
				}, CutsceneType.Intro);
			}
			else
			{
				SoundManager.LoadBank(SoundManager.eBankIDs.SharedGameplay);
				LoadingManager.LoadAnotherScene(Constants.SceneNames.MAIN_MENU, delegate
				{
					SoundManager.LoadBank(SoundManager.eBankIDs.Chapter1);
					SoundManager.LoadBank(SoundManager.eBankIDs.Chapter2);
					SoundManager.LoadBank(SoundManager.eBankIDs.Chapter3);
				});
			}
		}
	}
}
