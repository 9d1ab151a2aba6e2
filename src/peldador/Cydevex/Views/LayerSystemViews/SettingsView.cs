/*
 * Drives the settings layer: Awake registers each button's press and release callbacks by object
 * name, builds a VolumeControl for the two sliders and picks the starting selection from whether a
 * joystick is assigned. Touches and generic commands reach the VolumeControl first and then the
 * base container, which handles selection. When the layer starts opening, OnLayerEffectStarted
 * applies a position group and enables or hides the control, close and right-hand elements. The
 * control button cycles the saved touch movement type and swaps its icon. BACK, PAUSE, escape and
 * the close button all remove the layer through Close.
 */
using System;
using peldador.Cydevex.Controllers;
using peldador.Cydevex.GamingSocialNetwork;
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.Cydevex.Views.LayerSystemViews
{
	public class SettingsView : SelectableItemContainerView
	{
		/// <summary>
		/// Local Y given to the crescent moon button background in Awake when no joystick is
		/// assigned.
		/// </summary>
		const int ALONE_GAME_CENTER_BUTTON_Y = -32;

		#region Members

		[SerializeField]
		GameObject	_closeButton;

		[SerializeField]
		GameObject _crescentMoonButtonBackground;

		[SerializeField]
		GameObject _crescentMoonButton;

		[SerializeField]
		GameObject _gameCenterButtonBackground;

		[SerializeField]
		GameObject _gameCenterButton;
		
		[SerializeField]
		Slider _soundEffectSlider;
		
		[SerializeField]
		Slider _musicSlider;

		[SerializeField]
		tk2dBaseSprite _soundEffectSprite;
		
		[SerializeField]
		tk2dBaseSprite _musicSprite;

		[SerializeField]
		GameObject _controlButtonBackground;

		[SerializeField]
		GameObject _controlButton;
		
		[SerializeField]
		GameObject _creditsButton;

		[SerializeField]
		GameObject _cinematicButton;

		[SerializeField]
		tk2dBaseSprite _controlSprite;

		[SerializeField]
		GameObject _right;

		[SerializeField]
		MultiplePositionsSetter _multiplePositionsSetter;

		[SerializeField]
		GameObject _volumeControlsObj;

		[SerializeField]
		GameObject _restorePurchasesObj;

		VolumeControl mVolumeControl;

		RewiredController mRewiredController;

		/// <summary>
		/// Icon names indexed by the integer value of the saved touch movement type, so the saved
		/// value must be 0 or 1 when RefreshJoystickSprite runs.
		/// </summary>
		readonly string[] JOYSTICK_SPRITES =
		{
			"SettingsControl012",
			"SettingsControl01"
		};

		/// <summary>
		/// Member names double as group names: OnLayerEffectStarted passes the chosen value's
		/// ToString() to MultiplePositionsSetter, so renaming a member changes the group it looks
		/// up.
		/// </summary>
		enum Positions
		{
			WithoutJoystick,
			WithJoystick,
			WithJoystickOnAndroid
		}
		#endregion

		#region MonoBehaviours implementation

		protected override void Awake()
		{
			base.Awake();

			// Buttons are registered by their GameObject name with two callbacks; in every
			// registration here the first plays the button-down sound or does nothing, and the
			// second performs the action.
			RegisterButtonAction(_closeButton.name, gameObj => { }, gameobject =>{
				Close();
			});

			RegisterButtonAction(_crescentMoonButton.name, gameobject => {
				SoundManager.PlayGenericButtonDown();
			}, gameobject =>{
				Application.OpenURL("http://publisher.example/other-games");
				SoundManager.PlayGenericButtonUp();
			});

			RegisterButtonAction(_gameCenterButton.name, (gameobject) => {
				SoundManager.PlayGenericButtonDown();
			}, (gameobject) => {
				SocialNetwork.ShowAchievementsDialog();
				SoundManager.PlayGenericButtonUp();
			});

			RegisterButtonAction(_controlButton.name, gameobject => {
				SoundManager.PlayGenericButtonDown();
			}, gameobject =>{
				SoundManager.PlayGenericButtonUp();
				ChangeJoystickType();
			});

			RegisterButtonAction(_creditsButton.name, gameobject => {
				SoundManager.PlayGenericButtonDown();
			}, gameobject =>{
				LoadingManager.LoadAnotherScene(Constants.SceneNames.CREDITS, null, null);
				SoundManager.PlayGenericButtonUp();
			});

			RegisterButtonAction(_cinematicButton.name, gameobject => {
				SoundManager.PlayGenericButtonDown();
			}, gameobject =>{
				LoadingManager.LoadAnotherScene(Constants.SceneNames.CINEMATICS, null, CutsceneType.Intro);
				SoundManager.PlayGenericButtonUp();
			});

			// Registered by the literal name "RestoreBtn" rather than a serialized field, so the
			// scene object must keep exactly that name.
			RegisterButtonAction("RestoreBtn", gameobject => {
				SoundManager.PlayGenericButtonDown();
			}, gameobject => {
				PurchaseManager.Instance.RestorePurchases();
			});

			// The indices 3 and 4 are the selectable-item positions of the sound effect and music
			// sliders; VolumeControl compares them with CurrentSelectedIndex to decide which
			// slider LEFT and RIGHT move.
			mVolumeControl = new VolumeControl(_soundEffectSlider, _musicSlider, _soundEffectSprite, _musicSprite, 3, 4, this);

			mRewiredController = ControllerManager.GetController<RewiredController>();

			// The _gameCenterButton is hidden and excluded from input whatever the joystick state.
			_gameCenterButtonBackground.gameObject.SetActive(false);
			SetInputStateOnComponent(_gameCenterButton.name, false);

			// With a joystick the crescent moon button is hidden as well and selection starts at
			// index 3, the same index passed for the sound effect slider; without one its
			// background moves to ALONE_GAME_CENTER_BUTTON_Y and selection starts on that button's
			// own index.
			if(mRewiredController.HasJoystickAssigned)
			{
				_crescentMoonButtonBackground.gameObject.SetActive(false);
				SetInputStateOnComponent(_crescentMoonButton.name, false);

				StartingIndex = 3;
			}
			else
			{
				_crescentMoonButtonBackground.transform.localPosition = new Vector3(_crescentMoonButtonBackground.transform.localPosition.x, ALONE_GAME_CENTER_BUTTON_Y, _crescentMoonButtonBackground.transform.localPosition.z);
				StartingIndex = _crescentMoonButton.GetComponent<SelectableItem>().Index;
			}
		}

		public override void OnWillConfigureSelectableItems()
		{
		}

		void Close()
		{
			LayerManager.Instance.RemoveLayer(gameObject, false, true);
		}

		/// <summary>
		/// Cycles the saved touch movement type: the last value from Enum.GetValues wraps to 0 and
		/// any other steps up by one, so with values 0 and 1 the setting alternates 0, 1, 0. The
		/// icon is refreshed after saving so it shows the new value.
		/// </summary>
		void ChangeJoystickType()
		{
			var maxValue = Enum.GetValues(typeof(TouchMovementControllerTypes)).Cast<TouchMovementControllerTypes>().Last();
			var current = SaveManager.GetCurrentTouchMovementControllerType();

			int nextValue;
			if(current == maxValue)
			{
				nextValue = 0;
			}
			else
			{
				nextValue = (int)current + 1;
			}

			SaveManager.SetCurrentTouchMovementControllerType((TouchMovementControllerTypes)nextValue);

			RefreshJoystickSprite();
		}

		void RefreshJoystickSprite()
		{
			var current = SaveManager.GetCurrentTouchMovementControllerType();
			_controlSprite.SetSprite(JOYSTICK_SPRITES[(int)current]);
		}

		public override bool OnEscapeKeyDown()
		{
			Close();
			return true;
		}

		/// <summary>
		/// Each touch goes to both volume sliders first and then to the base container, whose
		/// return value decides whether the touch is consumed.
		/// </summary>
		public override bool OnTouch(Vector3 screenPosition, InputManager.TouchPhases touchPhase, int fingerId)
		{
			mVolumeControl.ParseOnTouch(screenPosition, touchPhase, fingerId);

			return base.OnTouch(screenPosition, touchPhase, fingerId);
		}
		
		public override bool OnTestGenericInput ()
		{
			// BACK or PAUSE closes the layer and returns true before the volume control or the
			// base selection logic sees this frame's input.
			if(ControllerManager.TestCommandUp("BACK") || ControllerManager.TestCommandUp("PAUSE"))
			{
				OnEscapeKeyDown();
				return true;
			}

			mVolumeControl.ParseGenericInput();

			return base.OnTestGenericInput ();
		}

		/// <summary>
		/// Syncs both sliders to the current SoundManager volumes when the layer starts.
		/// </summary>
		public override void OnStart()
		{
			mVolumeControl.RefreshIndicators();
		}
		
		public override void OnLayerEffectStarted (bool removing)
		{
			base.OnLayerEffectStarted (removing);
			
			if(!removing)
			{
				SoundManager.PlaySettingsOpen();

				// Only WithoutJoystick or WithJoystickOnAndroid is chosen here, depending on
				// whether a joystick is assigned.
				var position = Positions.WithoutJoystick;

				if(mRewiredController.HasJoystickAssigned)
				{
					position = Positions.WithJoystickOnAndroid;
				}
				
				_multiplePositionsSetter.SetPositionsOfGroup(position.ToString());
				// The control button stays selectable and _right stays active only when there is
				// no joystick.
				SetInputStateOnComponent(_controlButton.name, position == Positions.WithoutJoystick);
				_right.gameObject.SetActive(position == Positions.WithoutJoystick);

				var hasJoystick = mRewiredController.HasJoystickAssigned;

				// With a joystick the close button is hidden and disabled, leaving BACK, PAUSE and
				// escape as the ways out.
				_closeButton.gameObject.SetActive(!hasJoystick);
				SetInputStateOnComponent(_closeButton.name, !hasJoystick);

				// Refreshed on each opening so the icon matches the saved type from the start.
				RefreshJoystickSprite();
			}
			else
			{
				SoundManager.PlaySettingsClose();
			}
		}
		
		public override void OnLayerEffectFinished (bool removing)
		{
			base.OnLayerEffectFinished (removing);
		}
		#endregion

	}
}
