/*
 * Drives the heads-up layer over the level-select screen. It shows the campaign and selected-level
 * title, the back and advance arrows between campaigns, and the settings, quit and play controls
 * with their controller hints. Awake wraps the text meshes, fetches the controller and registers
 * button actions, so it has to run before OnDataPackReceived, which reads all of them.
 * OnDataPackReceived stores the container from the datapack and subscribes to its selection
 * changes. It then finds the campaign's highest level index and sets the arrows and hints from the
 * save state and the assigned joystick. Button clicks and generic input commands both lead into
 * the same OnClick methods, which open other views as layers or ask the container to switch
 * campaign or level.
 */
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Text;
using UnityEngine;
using peldador.Cydevex.LevelManagement;
using peldador.Cydevex.Views.LevelSelect;
using peldador.Cydevex.Controllers;
using Rewired;

namespace peldador.Cydevex.Views.LayerSystemViews
{
    public class LevelSelectHUDView : Utils.LayerSystem.IInputReceivable
    {
        #region Constants

        /// <summary>
        /// Filled with the campaign id to build the localization key read from CAMPAIGNS; campaign
        /// 2 gives CAMPAIGN_2_NAME.
        /// </summary>
        private const string CAMPAIGN_NAME_KEY_FORMAT = "CAMPAIGN_{0}_NAME";

        #endregion //Constants

        #region Editor Fields


        [SerializeField]
        private tk2dTextMesh _campaignNameTextMesh;
        [SerializeField]
        private GameObject _settingsButton;
        [SerializeField]
        private GameObject _quitButton;
        [SerializeField]
        private GameObject _backButton;
        [SerializeField]
        private GameObject _advanceButton;
        [SerializeField]
        private GameObject _playButton;
        [SerializeField]
        private GameObject _pcPlayButton;
        [SerializeField]
        private tk2dTextMesh _settingsHint;
        [SerializeField]
        private tk2dTextMesh _quitHint;
        [SerializeField]
        private tk2dTextMesh _tabBackHint;
        [SerializeField]
        private tk2dTextMesh _tabNextHint;

        #endregion //Editor Fields

        #region Fields


        /// <summary>
        /// Set in OnDataPackReceived; Back, Advance and the arrow logic all read CampaignId from
        /// it.
        /// </summary>
        private LevelSelectHUDViewDatapack mLevelSelectHUDViewDatapack;

        private ILevelSelectContainer mLevelSelectContainer;

        private Tk2dTextMeshContainer mCampaignNameContainer;
        /// <summary>
        /// Taken from the title mesh in Awake and reapplied by SetTitle each time the title text is
        /// rewritten.
        /// </summary>
        private TextMeshFormatTemplate mCampaignNameFormatTemplate;

        /// <summary>
        /// Campaign plus its highest shortcut level index; the advance arrow only appears once this
        /// level is beaten.
        /// </summary>
        private LevelIdentification mLastLevelIdentification; 

        private Tk2dTextMeshContainer mSettingsHintContainer;
        private TextMeshFormatTemplate mSettingsHintTemplate;
        private Tk2dTextMeshContainer mQuitHintContainer;
        private TextMeshFormatTemplate mQuitHintTemplate;

        private RewiredController mRewiredController;

        private int mLastLevelIndex;

        /// <summary>
        /// Cached arrow visibility, so OnTestGenericInput ignores TAB_BACK and TAB_NEXT while the
        /// matching arrow is hidden.
        /// </summary>
        private bool mIsBackButtonVisible;
        private bool mIsAdvanceButtonVisible;

        private GameObject mWorkingPlayButton; //Also needs PC PlayButton because layer events are different (Highlights and LevelSelect)

        #endregion //Fields

        #region Constructors

        public LevelSelectHUDView()
            : base()
        {
        }

        #endregion //Constructors

        #region Unity Functions

        //awake

        private void Awake()
        {
            // The play button is the one kept; the PC variant is destroyed, so only one play
            // button has a registered action.
            mWorkingPlayButton = _playButton;
            Destroy(_pcPlayButton);
            mCampaignNameContainer = new Tk2dTextMeshContainer(_campaignNameTextMesh);
            mCampaignNameFormatTemplate = TextMeshFormatter.GetTemplate(mCampaignNameContainer);
            mSettingsHintContainer = new Tk2dTextMeshContainer(_settingsHint);
            mQuitHintContainer = new Tk2dTextMeshContainer(_quitHint);
            mSettingsHintTemplate = TextMeshFormatter.GetTemplate(mSettingsHintContainer);
            mQuitHintTemplate = TextMeshFormatter.GetTemplate(mQuitHintContainer);

            mRewiredController = ControllerManager.GetController<RewiredController>();

            // Buttons are matched by GameObject name; the press callbacks are empty and only the
            // release runs the action.
            this.RegisterButtonAction(_settingsButton.name, (gameobject) => { }, (gameobject) => SettingsOnClick());
            this.RegisterButtonAction(_quitButton.name, (gameobject) => { }, (gameobject) => QuitOnClick());
            this.RegisterButtonAction(_backButton.name, (gameobject) => { }, (gameobject) => BackOnClick());
            this.RegisterButtonAction(_advanceButton.name, (gameobject) => { }, (gameobject) => AdvanceOnClick());
            this.RegisterButtonAction(mWorkingPlayButton.name, (gameobject) => { }, (gameobject) => PlayOnClick());
        }

        private void SettingsOnClick()
        {
            SettingsView settingsView = ViewLoader.Instance.LoadView(ViewsNames.SettingsView).GetComponent<SettingsView>();
            LayerManager.Instance.AddLayerOnTop(settingsView.gameObject);
        }

        private void QuitOnClick()
        {
            QuitView quitView = ViewLoader.Instance.LoadView(ViewsNames.QuitView).GetComponent<QuitView>();
            LayerManager.Instance.AddLayerOnTop(quitView.gameObject);
        }

        private void BackOnClick()
        {
            // The back arrow is shown only for CampaignId above 1, so from campaign 3 this opens
            // campaign 2.
            mLevelSelectContainer.OpenLevelSelect(mLevelSelectHUDViewDatapack.CampaignId - 1);
        }

        private void AdvanceOnClick()
        {
            // From campaign 3 this opens campaign 4; the arrow shows only below
            // LAST_CAMPAIGN_INDEX and after the last level is beaten.
            mLevelSelectContainer.OpenLevelSelect(mLevelSelectHUDViewDatapack.CampaignId + 1);
        }

        private void PlayOnClick()
        {
            // Opens whichever level the container currently has selected.
            mLevelSelectContainer.OpenLevel(mLevelSelectContainer.SelectedLevelIndex);
        }

        #endregion //Unity Functions

        #region Other Functions

        /// <summary>
        /// Handler for the container's SelectedLevelIndexChanged: refreshes the arrows and rewrites
        /// the title with the new index.
        /// </summary>
        private void OnSelectedLevelIndexChanged()
        {
            EvaluateArrowsAppearance();
            SetTitle(mLevelSelectContainer.SelectedLevelIndex);
        }

        private void EvaluateArrowsAppearance()
        {
            int campaign = mLevelSelectHUDViewDatapack.CampaignId;

            // Example: campaign 1 hides back; a campaign equal to LAST_CAMPAIGN_INDEX hides
            // advance even when its last level is beaten.
            mIsBackButtonVisible = campaign > 1;
            // Depends on mLastLevelIdentification, which OnDataPackReceived builds before its
            // first call here.
            mIsAdvanceButtonVisible = campaign < Constants.LAST_CAMPAIGN_INDEX && SaveManager.IsLevelBeaten(mLastLevelIdentification);

            _backButton.SetActive(mIsBackButtonVisible);
            _advanceButton.SetActive(mIsAdvanceButtonVisible);
        }

        //Sets campaign name + select level
        private void SetTitle(int selectLevelIndex)
        {
            int campaign = mLevelSelectHUDViewDatapack.CampaignId;
            string campaignKey = string.Format(CAMPAIGN_NAME_KEY_FORMAT, campaign);
            string campaignName = LocalizationManager.GetText("CAMPAIGNS", campaignKey);
            string levelNameFormat = LocalizationManager.GetText("UI", "LEVEL_SELECT_LEVEL_NAME_FORMAT");
            // The localized format gets the campaign name as argument 0 and the selected level
            // index as argument 1.
            string completeText = string.Format(levelNameFormat, campaignName, selectLevelIndex);
            TextMeshFormatter.FormatTextMeshFollowingTemplate(mCampaignNameContainer, completeText, mCampaignNameFormatTemplate);
        }

        public override void OnStart()
        {
            
        }

        public override bool OnEscapeKeyDown()
        {
            // Escape exits the application from this screen and reports the key as handled.
            Application.Quit();
            return true;
        }

        public override void OnDataPackReceived(object dataPack)
        {
            // A datapack of any other type throws InvalidCastException at this cast.
            mLevelSelectHUDViewDatapack = (LevelSelectHUDViewDatapack)dataPack;
            mLevelSelectContainer = mLevelSelectHUDViewDatapack.LevelSelectContainer;
            // Both handlers stay attached to the container; selection changes then update arrows
            // and title without further calls.
            mLevelSelectContainer.SelectedLevelIndexChanged += OnSelectedLevelIndexChanged;
            mLevelSelectContainer.WhaleArrivedOnLevel += OnWhaleArrivedOnLevel;

            SetTitle(mLevelSelectContainer.SelectedLevelIndex);

            //Check for highest level beaten
            int campaign = mLevelSelectHUDViewDatapack.CampaignId;
            bool lastLevelBeaten = true;
            // Sorted ascending by LevelIndex so that the final iteration sees the highest index;
            // shortcuts listed as 3, 1, 2 sort to 1, 2, 3 and mLastLevelIndex becomes 3.
            LevelShortcut[] levelShortcuts = mLevelSelectContainer.LevelShortcutDatabase.Levels.NewOrderBy(levelShortcut => levelShortcut.LevelIndex).ToArray(); //Reordering just to make sure it is always going to work
            int levelShortcutsLength = levelShortcuts.Length;
            for (int i = 0; i < levelShortcutsLength; i++)
            {
                LevelShortcut levelShortcut = levelShortcuts[i];
                int level = levelShortcut.LevelIndex;
                LevelIdentification levelIdentification = new LevelIdentification(campaign, level);

                if (!SaveManager.IsLevelBeaten(levelIdentification))
                {
                    lastLevelBeaten = false;
                }

                // With an empty database the loop never runs, and mLastLevelIndex keeps its
                // earlier value, 0 on first use.
                if (i == levelShortcutsLength - 1)
                {
                    mLastLevelIndex = level;
                }
            }
            // Has to be built before EvaluateArrowsAppearance, which asks the save data whether
            // this level is beaten.
            mLastLevelIdentification = new LevelIdentification(campaign, mLastLevelIndex);

            EvaluateArrowsAppearance();

            // The quit button is always hidden here; quitting stays reachable through the BACK
            // command.
            _quitButton.SetActive(false);

            bool joystickAssigned = mRewiredController.HasJoystickAssigned;
            bool onlyAppleTV = mRewiredController.HasOnlyAppleTVJoystickAssigned;
            _settingsHint.gameObject.SetActive(joystickAssigned);
            _quitHint.gameObject.SetActive(joystickAssigned);
            // Tab hints need a joystick, and they stay hidden when HasOnlyAppleTVJoystickAssigned
            // is true.
            bool showTabs = joystickAssigned && !onlyAppleTV;
            _tabBackHint.gameObject.SetActive(showTabs);
            _tabNextHint.gameObject.SetActive(showTabs);
            // With a joystick the play button is hidden and its input disabled; without one it is
            // shown and accepts input.
            mWorkingPlayButton.SetActive(!joystickAssigned);
            this.SetInputStateOnComponent(mWorkingPlayButton.name, !joystickAssigned);

            

            

            if (joystickAssigned)
            {
                // The settings hint text depends on the joystick kind; the quit hint always uses
                // PRESS_B.
                string hintKey = onlyAppleTV ? "PRESS_MENU" : "PRESS_PAUSE";
                string hintText = LocalizationManager.GetText("UI", hintKey);
                TextMeshFormatter.FormatTextMeshFollowingTemplate(mSettingsHintContainer, hintText, mSettingsHintTemplate);
                hintKey = "PRESS_B";
                hintText = LocalizationManager.GetText("UI", hintKey);
                TextMeshFormatter.FormatTextMeshFollowingTemplate(mQuitHintContainer, hintText, mQuitHintTemplate);
            }
        }

        public override bool OnTestGenericInput()
        {
            // Commands are checked in this order and the first release found is handled; PAUSE and
            // SETTINGS both open settings.
            if (ControllerManager.TestCommandUp("PAUSE"))
            {
                SettingsOnClick();
                return true;
            }
            if (ControllerManager.TestCommandUp("SETTINGS"))
            {
                SettingsOnClick();
                return true;
            }
            // The visibility guard stops tab commands from opening a campaign whose arrow is
            // hidden.
            if (ControllerManager.TestCommandUp("TAB_BACK") && mIsBackButtonVisible)
            {
                BackOnClick();
                return true;
            }
            if (ControllerManager.TestCommandUp("TAB_NEXT") && mIsAdvanceButtonVisible)
            {
                AdvanceOnClick();
                return true;
            }
            if (ControllerManager.TestCommandUp("BACK"))
            {
                QuitOnClick();
                return true;
            }

            // Returns false without calling the base class, so unmatched input is reported as
            // unhandled.
            return false;
        }

        private void OnWhaleArrivedOnLevel(int levelIndex)
        {
        }

        #endregion //Other Functions

    }
}
