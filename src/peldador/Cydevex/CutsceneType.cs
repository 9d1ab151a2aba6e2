/*
 * The cutscenes that the Cinematics scene plays; given to LoadingManager.LoadAnotherScene with the
 * scene that shows it.
 */
namespace peldador.Cydevex
{
	public enum CutsceneType
	{
		Intro
	}
}
