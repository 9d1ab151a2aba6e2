/*
 * Pause overlay shown as a layer during a level. Physics pause when the layer's appearing effect
 * starts and resume when its removal effect starts. It offers resume, restart and
 * quit-to-level-select buttons, plus sound-effect and music sliders run by a VolumeControl that
 * Awake builds and OnStart refreshes. Touch and generic input reach the volume control before the
 * base selectable-item handling. PAUSE, BACK and Escape all resume by removing this layer.
 */
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;
using peldador.Utils.Text;
using UnityEngine;
using peldador.Utils;
using peldador.tk2d;
using peldador.Cydevex.Controllers;
using UnityEngine.SceneManagement;
using peldador.Cydevex.LevelManagement;

namespace peldador.Cydevex.Views.LayerSystemViews
{
    public class PauseView : SelectableItemContainerView
    {
        #region Delagate Function Declarations

        public delegate void PauseViewHandler(PauseView pauseView);

        #endregion //Delagate Function Declarations


        #region Events

        /// <summary>
        /// Raised when removal begins, right after physics resume.
        /// </summary>
        public event PauseViewHandler Closed;
        public event PauseViewHandler RemovedTotally; //triggered when the window is already closing, then finishes closing

        #endregion //Events

        #region Unity Editor Fields

        [SerializeField]
        private GameObject _quitLevel;
        [SerializeField]
        private GameObject _restart;
        [SerializeField]
        private GameObject _resume;
        [SerializeField]
        private GameObject _audioOptions;
        [SerializeField]
        private GameObject _levelOptions;
        [SerializeField]
        private Slider _soundEffectSlider;
        [SerializeField]
        private Slider _musicSlider;
        [SerializeField]
        private tk2dBaseSprite _soundEffectSprite;
        [SerializeField]
        private tk2dBaseSprite _musicSprite;

        #endregion //Unity Editor Fields


        #region Start/Awake/OnDestroy etc

        private VolumeControl mVolumeControl;

        protected override void Awake()
        {
            base.Awake();
            mVolumeControl = new VolumeControl(_soundEffectSlider, _musicSlider, _soundEffectSprite, _musicSprite, 0, 1, this);
        }

        public override void OnStart()
        {
            // The press plays the button-down sound; the release plays button-up and then runs the
            // action.
            RegisterButtonAction(_quitLevel.name, (gameobject) => SoundManager.PlayGenericButtonDown(), (gameobject) => { SoundManager.PlayGenericButtonUp(); OnQuitClick(); });
            RegisterButtonAction(_restart.name, (gameobject) => SoundManager.PlayGenericButtonDown(), (gameobject) => { SoundManager.PlayGenericButtonUp(); OnRestartClick(); });
            RegisterButtonAction(_resume.name, (gameobject) => SoundManager.PlayGenericButtonDown(), (gameobject) => { SoundManager.PlayGenericButtonUp(); OnResumeClick(); });

            // Refreshes the slider indicators once the layer starts.
            mVolumeControl.RefreshIndicators();
        }

        public override void OnLayerEffectStarted(bool removing)
        {
            base.OnLayerEffectStarted(removing);

            // Physics resume and Closed fires as soon as the closing effect starts, before
            // RemovedTotally fires at its end.
            if (removing)
            {
                PhysicsPauseManager.Instance.Resume();
                if (Closed != null)
                {
                    Closed(this);
                }
            }
            else
            {
                // Opening the layer pauses physics at the start of its appearing effect.
                PhysicsPauseManager.Instance.Pause();
            }
        }

        public override void OnLayerEffectFinished(bool removing)
        {
            base.OnLayerEffectFinished(removing);
            if (removing)
            {
                if (RemovedTotally != null)
                {
                    RemovedTotally(this);
                }
            }
        }

        #endregion // Start/

        #region Implement Interface IInputReceivable

        public override bool OnEscapeKeyDown()
        {
            OnResumeClick();
            return true;
        }

        public override bool OnTestGenericInput()
        {
            // The || stops at a PAUSE release without testing BACK; either command resumes.
            if (ControllerManager.TestCommandUp("PAUSE") || ControllerManager.TestCommandUp("BACK"))
            {
                OnEscapeKeyDown();
                return true;
            }

            // Input that reaches here drives the sliders first, and the base class still gets it
            // and decides the result.
            mVolumeControl.ParseGenericInput();

            return base.OnTestGenericInput();
        }

        public override bool OnTouch(UnityEngine.Vector3 screenPosition, InputManager.TouchPhases touchPhase, int fingerId)
        {
            // Touches drive the sliders first, then go to the base handler, whose result is
            // returned.
            mVolumeControl.ParseOnTouch(screenPosition, touchPhase, fingerId);
            return base.OnTouch(screenPosition, touchPhase, fingerId);
        }

        #endregion //Implement Interface IInputReceivable

        #region Other Functions
        
        private void OnQuitClick()
        {
            // The level comes from the active scene's name, and the level-select scene to return
            // to is derived from that level.
            LevelIdentification currentLevelIdentification = LevelNameManager.GetLevelIdentificationFromSceneName(SceneManager.GetActiveScene().name);
            string quitScene = LevelNameManager.GetLevelSelectSceneName(currentLevelIdentification);
            LoadingManager.LoadAnotherScene(quitScene);
        }

        private void OnRestartClick()
        {
            // The stored checkpoint is cleared before the last loaded scene is reloaded.
            LoadingManager.Checkpoint = null;
            LoadingManager.LoadAnotherScene(LoadingManager.LastLoadedScene);
        }

        private void OnResumeClick()
        {
            // Resuming only removes this layer; OnLayerEffectStarted handles physics and Closed
            // when removal begins.
            LayerManager.Instance.RemoveLayer(gameObject);
        }

        #endregion //Other Functions
    }

    




}
