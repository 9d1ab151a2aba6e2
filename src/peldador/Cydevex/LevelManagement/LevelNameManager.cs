/*
 * Names of the scenes of the campaigns: a level is the scene "Level_<campaign>_<level>" and the
 * level select of a campaign the scene "LevelSelect_<campaign>".
 */
using System.Globalization;

namespace peldador.Cydevex.LevelManagement
{
	public static class LevelNameManager
	{
		private const string LEVEL_SCENE_NAME_PREFIX = "Level_";
		private const string LEVEL_SCENE_NAME_FORMAT = LEVEL_SCENE_NAME_PREFIX + "{0}_{1}";
		private const string LEVEL_SELECT_SCENE_NAME_FORMAT = "LevelSelect_{0}";

		public static string GetLevelSceneName(LevelIdentification levelIdentification)
		{
			return string.Format(CultureInfo.InvariantCulture, LEVEL_SCENE_NAME_FORMAT, levelIdentification.Campaign, levelIdentification.Level);
		}

		/// <summary>The level that the scene is, or null when the scene is not a level.</summary>
		public static LevelIdentification GetLevelIdentificationFromSceneName(string sceneName)
		{
			if (sceneName == null || !sceneName.StartsWith(LEVEL_SCENE_NAME_PREFIX, System.StringComparison.Ordinal))
			{
				return null;
			}

			string[] parts = sceneName.Substring(LEVEL_SCENE_NAME_PREFIX.Length).Split('_');
			int campaign;
			int level;
			if (parts.Length == 2 && int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out campaign) &&
				int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out level))
			{
				return new LevelIdentification(campaign, level);
			}
			return null;
		}

		/// <summary>The level select of the level's campaign; the main menu for no level.</summary>
		public static string GetLevelSelectSceneName(LevelIdentification levelIdentification)
		{
			if (levelIdentification == null)
			{
				return Constants.SceneNames.MAIN_MENU;
			}
			return GetLevelSelectSceneName(levelIdentification.Campaign);
		}

		public static string GetLevelSelectSceneName(int campaign)
		{
			return string.Format(CultureInfo.InvariantCulture, LEVEL_SELECT_SCENE_NAME_FORMAT, campaign);
		}
	}
}
