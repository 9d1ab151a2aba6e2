/*
 * The level-select screen of a campaign as its HUD sees it: the selected level, the level shortcuts,
 * and the moves to another campaign's screen or into a level.
 */
using System;

namespace peldador.Cydevex.Views.LevelSelect
{
	public interface ILevelSelectContainer
	{
		event Action SelectedLevelIndexChanged;

		event Action<int> WhaleArrivedOnLevel;

		int SelectedLevelIndex { get; }

		LevelShortcutDatabase LevelShortcutDatabase { get; }

		void OpenLevelSelect(int campaignId);

		void OpenLevel(int levelIndex);
	}
}
