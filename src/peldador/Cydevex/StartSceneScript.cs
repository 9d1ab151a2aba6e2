using UnityEngine;

namespace peldador.Cydevex
{
	public class StartSceneScript : MonoBehaviour
	{
		private void OnLoadingFinished()
		{
			SoundManager.LoadBank(SoundManager.eBankIDs.LevelSelect);
			if (!SaveManager.GetHasAlreadySeenIntroCinematic())
			{
				LoadingManager.LoadAnotherScene("Cinematics", delegate
				{
					SoundManager.LoadBank(SoundManager.eBankIDs.SharedGameplay);
				}, CutsceneType.Intro);
			}
			else
			{
				SoundManager.LoadBank(SoundManager.eBankIDs.SharedGameplay);
				LoadingManager.LoadAnotherScene("MainMenu", delegate
				{
					SoundManager.LoadBank(SoundManager.eBankIDs.Chapter1);
					SoundManager.LoadBank(SoundManager.eBankIDs.Chapter2);
					SoundManager.LoadBank(SoundManager.eBankIDs.Chapter3);
				});
			}
		}
	}
}
