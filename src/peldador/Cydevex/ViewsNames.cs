/*
 * The views that ViewLoader loads; each name is also the name of the view's prefab under
 * Resources/Prefabs/Views/.
 */
namespace peldador.Cydevex
{
	public enum ViewsNames
	{
		PauseView,
		SettingsView,
		QuitView,
		PleaseWaitView,
		WatchVideoView,
		LevelSelectHUDView
	}
}
