/// <summary>
/// String keys for localized text, plus a separate set of session names. Every value is the same
/// text as its constant name, so a constant can be renamed in code without changing the key, but
/// changing a string value changes the key that is looked up.
/// </summary>
public static class LocalizationReferences
{
    /// <summary>
    /// Each value here must match a key in the language files exactly, including case.
    /// </summary>
    public static class Keys
    {
        /// <summary>
        /// The two keys ending in FORMAT name level titles shown in-level and in level select.
        /// </summary>
        public const string LEVEL_NAME_FORMAT = "LEVEL_NAME_FORMAT";
        public const string LEVEL_SELECT_LEVEL_NAME_FORMAT = "LEVEL_SELECT_LEVEL_NAME_FORMAT";

        /// <summary>
        /// Keys for input prompts, one per button or action named in the key.
        /// </summary>
        public const string PRESS_ANY_BTN_TO_PLAY = "PRESS_ANY_BTN_TO_PLAY";
        public const string PRESS_X_TO_PLAY = "PRESS_X_TO_PLAY";
        public const string PRESS_ANY_BTN_TO_SKIP = "PRESS_ANY_BTN_TO_SKIP";
        public const string PRESS_MENU = "PRESS_MENU";
        public const string PRESS_GENERIC_BUTTON = "PRESS_GENERIC_BUTTON";
        public const string PRESS_PAUSE = "PRESS_PAUSE";
        public const string PRESS_B = "PRESS_B";

        /// <summary>
        /// Keys for assorted screen titles and messages, including the movement tutorial split into
        /// an upper and a lower line.
        /// </summary>
        public const string CREDITS_TITLE = "CREDITS_TITLE";
        public const string TOUCH_AGAIN_TO_SKIP = "TOUCH_AGAIN_TO_SKIP";
        public const string SKIP_TITLE = "SKIP_TITLE";
        public const string CHECKPOINT_TITLE = "CHECKPOINT_TITLE";
        public const string WATCH_TO_PLAY = "WATCH_TO_PLAY";
        public const string EQUIP_TITLE = "EQUIP_TITLE";
        public const string ALL_VIDEOS_RECHARGED = "ALL_VIDEOS_RECHARGED";
        public const string CHOOSE_YOUR_EQUIPMENT_TITLE = "CHOOSE_YOUR_EQUIPMENT_TITLE";
        public const string MOVEMENT_TUTORIAL_UPPER = "MOVEMENT_TUTORIAL_UPPER";
        public const string MOVEMENT_TUTORIAL_LOWER = "MOVEMENT_TUTORIAL_LOWER";
        public const string WATCH_VIDEO = "WATCH_VIDEO";

        /// <summary>
        /// Equipment keys come in _TITLE and _DESCRIPTION pairs for each rod, hook and outfit
        /// variant, with a DEFAULT pair for each of the three categories.
        /// </summary>
        public const string BETTERSHOCKWAVE_FISHING_ROD_TITLE = "BETTERSHOCKWAVE_FISHING_ROD_TITLE";
        public const string BETTERSHOCKWAVE_FISHING_ROD_DESCRIPTION = "BETTERSHOCKWAVE_FISHING_ROD_DESCRIPTION";
        public const string STUNNER_FISHING_ROD_TITLE = "STUNNER_FISHING_ROD_TITLE";
        public const string STUNNER_FISHING_ROD_DESCRIPTION = "STUNNER_FISHING_ROD_DESCRIPTION";
        public const string POISONER_FISHING_ROD_TITLE = "POISONER_FISHING_ROD_TITLE";
        public const string POISONER_FISHING_ROD_DESCRIPTION = "POISONER_FISHING_ROD_DESCRIPTION";
        public const string DEFAULT_FISHING_ROD_TITLE = "DEFAULT_FISHING_ROD_TITLE";
        public const string DEFAULT_FISHING_ROD_DESCRIPTION = "DEFAULT_FISHING_ROD_DESCRIPTION";
        public const string RANGE_HOOK_TITLE = "RANGE_HOOK_TITLE";
        public const string RANGE_HOOK_DESCRIPTION = "RANGE_HOOK_DESCRIPTION";
        public const string SPEED_HOOK_TITLE = "SPEED_HOOK_TITLE";
        public const string SPEED_HOOK_DESCRIPTION = "SPEED_HOOK_DESCRIPTION";
        public const string AREA_HOOK_TITLE = "AREA_HOOK_TITLE";
        public const string AREA_HOOK_DESCRIPTION = "AREA_HOOK_DESCRIPTION";
        public const string DEFAULT_HOOK_TITLE = "DEFAULT_HOOK_TITLE";
        public const string DEFAULT_HOOK_DESCRIPTION = "DEFAULT_HOOK_DESCRIPTION";
        public const string DISGUISE_OUTFIT_TITLE = "DISGUISE_OUTFIT_TITLE";
        public const string DISGUISE_OUTFIT_DESCRIPTION = "DISGUISE_OUTFIT_DESCRIPTION";
        public const string ARMOR_OUTFIT_TITLE = "ARMOR_OUTFIT_TITLE";
        public const string ARMOR_OUTFIT_DESCRIPTION = "ARMOR_OUTFIT_DESCRIPTION";
        public const string SPEED_OUTFIT_TITLE = "SPEED_OUTFIT_TITLE";
        public const string SPEED_OUTFIT_DESCRIPTION = "SPEED_OUTFIT_DESCRIPTION";
        public const string DEFAULT_OUTFIT_TITLE = "DEFAULT_OUTFIT_TITLE";
        public const string DEFAULT_OUTFIT_DESCRIPTION = "DEFAULT_OUTFIT_DESCRIPTION";
        /// <summary>
        /// Category headings for the three equipment slots listed above.
        /// </summary>
        public const string OUTFIT_TITLE = "OUTFIT_TITLE";
        public const string HOOK_TITLE = "HOOK_TITLE";
        public const string FISHING_ROD_TITLE = "FISHING_ROD_TITLE";

        /// <summary>
        /// Single key kept apart from the purchase group that follows.
        /// </summary>
        public const string ALL_LEVELS_UNLOCKED = "ALL_LEVELS_UNLOCKED";

        // when editing the the following strings do not forget to edit the language files.        
        public const string RESTORE_PURCHASES = "RESTORE_PURCHASES";
        /// <summary>
        /// Purchase-related keys, covered by the note on editing language files above.
        /// </summary>
        public const string NO_ADVERTISEMENTS = "NO_ADVERTISEMENTS";
        public const string HELP_AN_INDIE_DEVELOPER = "HELP_AN_INDIE_DEVELOPER";
        public const string FULL_GAME = "FULL_GAME";

        /// <summary>
        /// BUY follows the purchase keys but sits outside the group the note above covers.
        /// </summary>
        public const string BUY = "BUY";

        /// <summary>
        /// Keys for the video availability message and the countdown label.
        /// </summary>
        public const string NO_VIDEOS_AVAILABLE = "NO_VIDEOS_AVAILABLE";
        public const string NEXT_VIDEO_IN = "NEXT_VIDEO_IN";

        /// <summary>
        /// Boss keys use _NAME and _DESCRIPTION pairs, one pair per boss.
        /// </summary>
        public const string BLOWFISHBOSS_NAME = "BLOWFISHBOSS_NAME";
        public const string BLOWFISHBOSS_DESCRIPTION = "BLOWFISHBOSS_DESCRIPTION";
        public const string CYDEVEXBOSS_NAME = "CYDEVEXBOSS_NAME";
        public const string CYDEVEXBOSS_DESCRIPTION = "CYDEVEXBOSS_DESCRIPTION";
        public const string SHAMANBOSS_NAME = "SHAMANBOSS_NAME";
        public const string SHAMANBOSS_DESCRIPTION = "SHAMANBOSS_DESCRIPTION";

        /// <summary>
        /// Three campaign names and three chapter names, numbered 1 to 3.
        /// </summary>
        public const string CAMPAIGN_1_NAME = "CAMPAIGN_1_NAME";
        public const string CAMPAIGN_2_NAME = "CAMPAIGN_2_NAME";
        public const string CAMPAIGN_3_NAME = "CAMPAIGN_3_NAME";
        public const string CHAPTER_1_NAME = "CHAPTER_1_NAME";
        public const string CHAPTER_2_NAME = "CHAPTER_2_NAME";
        public const string CHAPTER_3_NAME = "CHAPTER_3_NAME";

        /// <summary>
        /// Dialog keys are numbered chapter then line; chapter 2 has two lines while chapters 1 and
        /// 3 have three.
        /// </summary>
        public const string MOON_WHALE_TITLE = "MOON_WHALE_TITLE";
        public const string DIALOG_CHAPTER_1_1 = "DIALOG_CHAPTER_1_1";
        public const string DIALOG_CHAPTER_1_2 = "DIALOG_CHAPTER_1_2";
        public const string DIALOG_CHAPTER_1_3 = "DIALOG_CHAPTER_1_3";
        public const string DIALOG_CHAPTER_2_1 = "DIALOG_CHAPTER_2_1";
        public const string DIALOG_CHAPTER_2_2 = "DIALOG_CHAPTER_2_2";
        public const string DIALOG_CHAPTER_3_1 = "DIALOG_CHAPTER_3_1";
        public const string DIALOG_CHAPTER_3_2 = "DIALOG_CHAPTER_3_2";
        public const string DIALOG_CHAPTER_3_3 = "DIALOG_CHAPTER_3_3";

        /// <summary>
        /// Subtitle keys numbered 01 to 07, then a separate ENDING series numbered 01 to 03.
        /// </summary>
        public const string SUBS_TAKE01 = "SUBS_TAKE01";
        public const string SUBS_TAKE02 = "SUBS_TAKE02";
        public const string SUBS_TAKE03 = "SUBS_TAKE03";
        public const string SUBS_TAKE04 = "SUBS_TAKE04";
        public const string SUBS_TAKE05 = "SUBS_TAKE05";
        public const string SUBS_TAKE06 = "SUBS_TAKE06";
        public const string SUBS_TAKE07 = "SUBS_TAKE07";
        public const string SUBS_TAKE01ENDING = "SUBS_TAKE01ENDING";
        public const string SUBS_TAKE02ENDING = "SUBS_TAKE02ENDING";
        public const string SUBS_TAKE03ENDING = "SUBS_TAKE03ENDING";

        /// <summary>
        /// Role headings for the credits list.
        /// </summary>
        public const string PRODUCTION = "PRODUCTION";
        public const string PROGRAMMING = "PROGRAMMING";
        public const string ADD_PROGRAMMING = "ADD_PROGRAMMING";
        public const string ART = "ART";
        public const string ADD_ART = "ADD_ART";
        public const string VOICE_OVER = "VOICE_OVER";
        public const string MUSIC = "MUSIC";
        public const string LOCALIZATION = "LOCALIZATION";
        public const string SOUND_DESIGN = "SOUND_DESIGN";
        public const string GAME_DESIGN = "GAME_DESIGN";
        public const string LEVEL_DESIGN = "LEVEL_DESIGN";
        public const string TRANSLATOR = "TRANSLATOR";

        /// <summary>
        /// Status texts for checking and downloading, keyed with the ODR suffix.
        /// </summary>
        public const string DOWNLOADING_ODR = "DOWNLOADING_ODR";
        public const string CHECKING_ODR = "CHECKING_ODR";

        /// <summary>
        /// Pause menu and confirmation keys.
        /// </summary>
        public const string PAUSED_TITLE = "PAUSED_TITLE";
        public const string RESUME_TITLE = "RESUME_TITLE";
        public const string RESTART_LEVEL_TITLE = "RESTART_LEVEL_TITLE";
        public const string QUIT_LEVEL_TITLE = "QUIT_LEVEL_TITLE";
        public const string YES_TITLE = "YES_TITLE";
        public const string NO_TITLE = "NO_TITLE";
        public const string CANCEL = "CANCEL";

        /// <summary>
        /// General button and screen labels shared across menus.
        /// </summary>
        public const string OK_TITLE = "OK_TITLE";
        public const string BACK_TITLE = "BACK_TITLE";
        public const string NEXT_TITLE = "NEXT_TITLE";
        public const string PLAY_TITLE = "PLAY_TITLE";
        public const string COMPLETED_TITLE = "COMPLETED_TITLE";
        public const string SETTINGS_TITLE = "SETTINGS_TITLE";
        public const string CONTROLS_TITLE = "CONTROLS_TITLE";
        public const string OR = "OR";
        public const string PLEASE_WAIT = "PLEASE_WAIT";

        /// <summary>
        /// Start-screen and loading texts.
        /// </summary>
        public const string TOUCH_TO_PLAY = "TOUCH_TO_PLAY";
        public const string LOADING = "LOADING";
    }

    /// <summary>
    /// A second set of string constants kept apart from Keys; each value again equals its name, and
    /// nothing in this class ties a key to a session.
    /// </summary>
    public static class Sessions
    {
        /// <summary>
        /// UI is the only session whose name matches no group of keys exactly; the others mirror
        /// the item, boss, campaign, whale dialog, cinematic and credits groups above.
        /// </summary>
        public const string UI = "UI";
        public const string ITEMS = "ITEMS";
        public const string BOSSES = "BOSSES";
        public const string CAMPAIGNS = "CAMPAIGNS";
        public const string WHALE_TALKS = "WHALE_TALKS";
        public const string CINEMATIC = "CINEMATIC";
        public const string CREDITS = "CREDITS";
    }
}
