/*
 * Gathers game-wide constants. They cover the paywall point and the first unlocked level, screen
 * and camera sizes, physics layer numbers, scene names and tags, and timings for shake, poison and
 * loading. They also hold the dialog keys listed for each world and the thresholds and ids for
 * achievements.
 */
namespace peldador.Cydevex {
	using System.Collections.Generic;
	using peldador.Cydevex.GamingSocialNetwork;
	using peldador.Cydevex.LevelManagement;

	public static class Constants {

		public const int PAYWALL_WORLD = 2;
		public const int PAYWALL_LEVEL = 4;

		public static readonly LevelIdentification INITIAL_UNLOCKED_LEVEL = new LevelIdentification (1, 1);

		/// <summary>
		/// Meant for comparison with squared magnitudes: 0.0225 is 0.15 squared, so it equals a
		/// stick length of 0.15.
		/// </summary>
		public const float SQUARED_DEADZONE_VALUE = 0.0225f;

		public const int GAME_WIDTH = 1920;
		public const int GAME_HEIGHT = 1080;

		/// <summary>
		/// Half of GAME_HEIGHT, because a Unity orthographic size is half the view's height.
		/// </summary>
		public const float GAME_ORTOGRAPHIC_SIZE = 540;

		/// <summary>
		/// 1280x720 has the same 16:9 ratio as GAME_WIDTH by GAME_HEIGHT.
		/// </summary>
		public const float BASE_WIDTH = 1280;
		public const float BASE_HEIGHT = 720;

		/// <summary>
		/// These values must match the layer indices set in the Unity project, where layers run
		/// from 0 to 31.
		/// </summary>
		public static class LayerNumbers {
			public const int WATER = 4;
			public const int ALLIED_WEAPON = 10;
			public const int HOOK = 12;
			public const int ALLIED_WEAPON_SCENE = 13;
			public const int TILEMAP = 17;
			public const int MAIN_CHAR_SCENE = 18;
			public const int TRAP_PROJECTILE = 20;
			public const int PROJECTILE_SCENE = 24;
			public const int SCENE = 31;
		}

		public static class SceneNames {
			public const string START = "StartScene";
			public const string CINEMATICS = "Cinematics";
			public const string MAIN_MENU = "MainMenu";
			public const string CREDITS = "Credits";
		}

		public static class Tags {
			public const string ProjectileImmune = "ProjectileImmune";
		}

		public const float DEFAULT_COLLIDER_Z_DIMENSION = 50;
		/// <summary>
		/// The actual value is sqrt(2), but for better aspect for the game we gonna use a better dimension for this distortion.
		/// </summary>
		public const float CAMERA_Y_DISTORTION = 1.414f;

		/// <summary>
		/// Minimum and maximum offset pairs for normal, damage and boss shakes, next to a shared
		/// duration and two move counts.
		/// </summary>
		public const float MINIMUM_SHAKE_MOVE = 4;
		public const float MAXIMUM_SHAKE_MOVE = 6;

		public const float MINIMUM_SHAKE_MOVE_TAKING_DMG = 5;
		public const float MAXIMUM_SHAKE_MOVE_TAKING_DMG = 10;

		public const float MININUM_SHAKE_MOVE_BOSS = 5;
		public const float MAXIMUM_SHAKE_MOVE_BOSS = 30;
		public const float SHAKE_DURATION = 0.3f;
		public const int SHAKE_MOVES = 10;
		public const int SHAKE_MOVES_BOSS = 30;

		public const float ENEMY_POISON_DURATION = 4;
		public const float GROUND_POISON_DURATION = 1;

		public const float LOADING_FORCED_TIME = 2f;

		/// <summary>
		/// Orthographic sizes for normal play and for boss fights; a larger size shows more of the
		/// scene.
		/// </summary>
		public const float NORMAL_CAMERA_ORTOGRAPHIC_SIZE = 400;
		public const float GENERIC_BOSS_FIGHT_CAMERA_ORTOGRAPHIC_SIZE = 500;
		public const float SHAMAN_BOSS_FIGHT_CAMERA_ORTOGRAPHIC_SIZE = 550;

		public const int LAST_CAMPAIGN_INDEX = 3;

		/// <summary>
		/// Keyed by world number 1 to 3; each array lists dialog keys in order, with two for world
		/// 2 and three for the others.
		/// </summary>
		public static readonly Dictionary<int, string[]> WHALE_DIALOGS_FOR_WORLDS = new Dictionary<int, string[]> {
			{1,new string[]{ "DIALOG_CHAPTER_1_1", "DIALOG_CHAPTER_1_2", "DIALOG_CHAPTER_1_3"}},
			{2,new string[]{ "DIALOG_CHAPTER_2_1", "DIALOG_CHAPTER_2_2"}},
			{3,new string[]{ "DIALOG_CHAPTER_3_1", "DIALOG_CHAPTER_3_2", "DIALOG_CHAPTER_3_3"}},
		};

		public const string CRESCENT_MOON_MORE_GAMES_URL = "http://games-publisher.example/other-games";

		//	Achievements
		public const int ACHIEVEMENT_HOOK_PULL_QUANTITY = 100;
		//	Achievements
		public const int ACHIEVEMENT_HATCH_TRAVEL_QUANTITY = 100;
		//	Achievements
		public const int ACHIEVEMENT_TRAP_KILLS_QUANTITY = 30;
		//	Achievements - Matching killed enemies.
		public const int ACHIEVEMENT_CAMPAIGN_KILLS_NUMBER_OF_ENEMIES = 3;
		/// <summary>
		/// Keys 1 to 3 run up to LAST_CAMPAIGN_INDEX and match the keys of
		/// ACHIEVEMENT_CAMPAIGN_KILLS_IDS, so adding a campaign needs an entry in both.
		/// </summary>
		public static readonly Dictionary<int, int> ACHIEVEMENT_CAMPAIGN_KILLS = new Dictionary<int, int> {
			{1,15},
			{2,20},
			{3,25}
		};

		public static readonly Dictionary<int, Achievements> ACHIEVEMENT_CAMPAIGN_KILLS_IDS = new Dictionary<int, Achievements> {
			{1,Achievements.Achievement17},
			{2,Achievements.Achievement18},
			{3,Achievements.Achievement19}
		};

		public const int ACHIEVEMENT_UNHARMED_LEVEL_FINISH_QUANTITY = 15;
	}
}
