/*
 * The player's saved progress and choices, each kept through the PersistenceManager (PlayerPrefs)
 * under its own key: touch controller type, intro seen, full game bought, last version played,
 * levels beaten and finished unharmed, and the counters the achievements are reported from.
 */
using System.Collections.Generic;
using System.Globalization;
using peldador.Cydevex.Controllers;
using peldador.Cydevex.LevelManagement;
using peldador.Cydevex.Persistence.PersistenceBridge;

namespace peldador.Cydevex
{
	/// <summary>
	/// Every getter passes a default, so a key that was never written reads as that default (0,
	/// false, Fixed, an empty list or null) instead of failing; every setter writes straight
	/// through to the PersistenceManager.
	/// </summary>
	public static class SaveManager
	{
		private const string TOUCH_MOVEMENT_CONTROLLER_TYPE_KEY = "TouchMovementControllerType";
		private const string HAS_ALREADY_SEEN_INTRO_CINEMATIC_KEY = "HasAlreadySeenIntroCinematic";
		private const string HAS_INAPPED_FULL_GAME_KEY = "HasInappedFullGame";
		private const string LAST_VERSION_PLAYED_KEY = "LastVersionPlayed";
		// The key StartScript also reads through the PersistenceManager ("IsLevel_1_3_Beaten").
		private const string LEVEL_BEATEN_KEY_FORMAT = "IsLevel_{0}_{1}_Beaten";
		private const string LEVELS_FINISHED_UNHARMED_KEY = "LevelsFinishedUnharmed";
		private const string NUMBER_OF_HATCH_TRAVELS_KEY = "NumberOfHatchTravels";
		private const string NUMBER_OF_HOOK_PULLS_KEY = "NumberOfHookPulls";
		private const string NUMBER_OF_TRAP_KILLS_KEY = "NumberOfTrapKills";
		private const string NUMBER_OF_KILLED_ENEMIES_KEY_FORMAT = "NumberOfKilledEnemies_{0}_{1}";

		// A level is saved as "<campaign>_<level>", levels are separated by ';'.
		private const char LEVEL_SEPARATOR = ';';
		private const char CAMPAIGN_LEVEL_SEPARATOR = '_';

		#region Touch controller

		public static TouchMovementControllerTypes GetCurrentTouchMovementControllerType()
		{
			// Kept as the enum's int value; a stored number that matches no member is still cast
			// unchanged.
			return (TouchMovementControllerTypes)PersistenceManager.GetInt32(TOUCH_MOVEMENT_CONTROLLER_TYPE_KEY, (int)TouchMovementControllerTypes.Fixed);
		}

		public static void SetCurrentTouchMovementControllerType(TouchMovementControllerTypes type)
		{
			PersistenceManager.SetInt32(TOUCH_MOVEMENT_CONTROLLER_TYPE_KEY, (int)type);
		}

		#endregion

		#region Intro, full game and version

		public static bool GetHasAlreadySeenIntroCinematic()
		{
			// Any nonzero stored int counts as seen; the setter writes 1, and nothing in this
			// class writes 0 back.
			return PersistenceManager.GetInt32(HAS_ALREADY_SEEN_INTRO_CINEMATIC_KEY, 0) != 0;
		}

		public static void SetHasAlreadySeenIntroCinematic()
		{
			PersistenceManager.SetInt32(HAS_ALREADY_SEEN_INTRO_CINEMATIC_KEY, 1);
		}

		public static bool GetHasInappedFullGame()
		{
			// The same 0/1 flag encoding as the intro flag.
			return PersistenceManager.GetInt32(HAS_INAPPED_FULL_GAME_KEY, 0) != 0;
		}

		/// <summary>Called only when the store confirms the purchase of the full game.</summary>
		public static void SetHasInappedFullGame()
		{
			PersistenceManager.SetInt32(HAS_INAPPED_FULL_GAME_KEY, 1);
		}

		/// <summary>The version saved by the last start, or null before the first one.</summary>
		public static string GetLastVersionPlayed()
		{
			return PersistenceManager.GetString(LAST_VERSION_PLAYED_KEY, null);
		}

		public static void SetLastVersionPlayed(string version)
		{
			PersistenceManager.SetString(LAST_VERSION_PLAYED_KEY, version);
		}

		#endregion

		#region Levels

		public static bool IsLevelBeaten(LevelIdentification level)
		{
			// A stored 0 and an absent key both mean not beaten.
			return PersistenceManager.GetInt32(GetLevelBeatenKey(level), 0) != 0;
		}

		public static IEnumerable<LevelIdentification> GetLevelsFinishedUnharmed()
		{
			var levels = new List<LevelIdentification>();
			// An absent key gives the empty string, which splits into no entries, so the result is
			// an empty list.
			string saved = PersistenceManager.GetString(LEVELS_FINISHED_UNHARMED_KEY, string.Empty);
			foreach (string savedLevel in saved.Split(new[] { LEVEL_SEPARATOR }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				// For "2_5;1_3" this yields (2,5) then (1,3), in saved order; an entry such as "2"
				// or "2_x" fails the checks below and is skipped instead of throwing.
				string[] parts = savedLevel.Split(CAMPAIGN_LEVEL_SEPARATOR);
				int campaign;
				int level;
				// Parsing with InvariantCulture matches the InvariantCulture formatting in
				// SetLevelsFinishedUnharmed, so the digits read back the same whatever the device
				// culture.
				if (parts.Length == 2 && int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out campaign) &&
					int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out level))
				{
					levels.Add(new LevelIdentification(campaign, level));
				}
			}
			return levels;
		}

		/// <summary>
		/// Replaces the whole saved list rather than adding to it; an empty array stores "", which
		/// reads back as an empty list, and duplicates are written as given.
		/// </summary>
		public static void SetLevelsFinishedUnharmed(LevelIdentification[] levels)
		{
			var savedLevels = new string[levels.Length];
			for (int i = 0; i < levels.Length; i++)
			{
				// Campaign 2, level 5 becomes "2_5", and two levels join as e.g. "2_5;1_3".
				savedLevels[i] = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", levels[i].Campaign, CAMPAIGN_LEVEL_SEPARATOR, levels[i].Level);
			}
			PersistenceManager.SetString(LEVELS_FINISHED_UNHARMED_KEY, string.Join(LEVEL_SEPARATOR.ToString(), savedLevels));
		}

		private static string GetLevelBeatenKey(LevelIdentification level)
		{
			// Formatting with InvariantCulture keeps the key text the same on every device, so a
			// read finds what an earlier write stored.
			return string.Format(CultureInfo.InvariantCulture, LEVEL_BEATEN_KEY_FORMAT, level.Campaign, level.Level);
		}

		#endregion

		#region Achievement counters

		/// <summary>
		/// No increment is offered: a counter grows only when a new total is read, added to and
		/// passed to the matching Set.
		/// </summary>
		public static int GetNumberOfHatchTravels()
		{
			return PersistenceManager.GetInt32(NUMBER_OF_HATCH_TRAVELS_KEY, 0);
		}

		public static void SetNumberOfHatchTravels(int value)
		{
			PersistenceManager.SetInt32(NUMBER_OF_HATCH_TRAVELS_KEY, value);
		}

		public static int GetNumberOfHookPulls()
		{
			return PersistenceManager.GetInt32(NUMBER_OF_HOOK_PULLS_KEY, 0);
		}

		public static void SetNumberOfHookPulls(int value)
		{
			PersistenceManager.SetInt32(NUMBER_OF_HOOK_PULLS_KEY, value);
		}

		public static int GetNumberOfTrapKills()
		{
			return PersistenceManager.GetInt32(NUMBER_OF_TRAP_KILLS_KEY, 0);
		}

		public static void SetNumberOfTrapKills(int value)
		{
			PersistenceManager.SetInt32(NUMBER_OF_TRAP_KILLS_KEY, value);
		}

		public static int GetNumberOfKilledEnemiesInCampaign(int campaignId, int enemyId)
		{
			return PersistenceManager.GetInt32(GetKilledEnemiesKey(campaignId, enemyId), 0);
		}

		public static void SetNumberOfKilledEnemiesInCampaign(int campaignId, int enemyId, int value)
		{
			PersistenceManager.SetInt32(GetKilledEnemiesKey(campaignId, enemyId), value);
		}

		private static string GetKilledEnemiesKey(int campaignId, int enemyId)
		{
			// One key per campaign and enemy pair, e.g. campaign 1 and enemy 4 give
			// "NumberOfKilledEnemies_1_4", so each pair counts on its own from 0.
			return string.Format(CultureInfo.InvariantCulture, NUMBER_OF_KILLED_ENEMIES_KEY_FORMAT, campaignId, enemyId);
		}

		#endregion
	}
}
