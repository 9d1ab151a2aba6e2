/*
 * Links the sound effect and music sliders to the SoundManager volumes and to their on/off icons.
 * The constructor subscribes to each slider's ValueChanged; those handlers choose the icon sprite
 * and store the new volume. RefreshIndicators pushes the stored volumes back into the sliders. The
 * owning view forwards touches through ParseOnTouch and directional commands through
 * ParseGenericInput, which steps the slider whose index matches the container's current selection.
 */
using peldador.Cydevex.Controllers;
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.Cydevex.Views.LayerSystemViews
{
    public class VolumeControl
	{
		const int ENABLED_MUSIC_SPRITE_ID = 3;
		const int DISABLED_MUSIC_SPRITE_ID = 8;

		const int ENABLED_SOUND_EFFECT_SPRITE_ID = 4;
		const int DISABLED_SOUND_EFFECT_SPRITE_ID = 9;

		/// <summary>
		/// Step applied per LEFT or RIGHT command, so a slider at 0.5 goes to 0.4 or 0.6.
		/// </summary>
		const float SLIDER_INCREMENT_PER_JOYSTICK = 0.1f;

		Slider mSoundEffectSlider;
		Slider mMusicSlider;

		tk2dBaseSprite mSoundEffectSpriteRenderer;
		tk2dBaseSprite	mMusicSpriteRenderer;

		/// <summary>
		/// Selectable-item indices of the two sliders in the owning container, compared with its
		/// CurrentSelectedIndex.
		/// </summary>
		int mSoundEffectSliderIndex;
		int mMusicSliderIndex;

		SelectableItemContainerView mSelectableItemContainerView;
		
		public VolumeControl(Slider soundEffectSlider, Slider musicSlider, tk2dBaseSprite soundEffectSpriteRenderer, tk2dBaseSprite musicSpriteRenderer, int soundEffectSliderIndex, int musicSliderIndex, SelectableItemContainerView selectableItemContainerView)
		{
			mSoundEffectSlider = soundEffectSlider;
			mMusicSlider = musicSlider;

			mSoundEffectSpriteRenderer = soundEffectSpriteRenderer;
			mMusicSpriteRenderer = musicSpriteRenderer;

			mSoundEffectSliderIndex = soundEffectSliderIndex;
			mMusicSliderIndex = musicSliderIndex;

			mSelectableItemContainerView = selectableItemContainerView;

			// Each ValueChanged raised by a slider is handled here by updating that slider's icon
			// and its SoundManager volume.
			mSoundEffectSlider.ValueChanged += OnSoundEffectSliderValueChanged;
			mMusicSlider.ValueChanged += OnMusicSliderValueChanged;
		}

		public void RefreshIndicators()
		{
			mSoundEffectSlider.SelectedValue = SoundManager.SoundEffectVolume;
			mMusicSlider.SelectedValue = SoundManager.MusicVolume;
		}

		public void ParseOnTouch(Vector3 screenPosition, InputManager.TouchPhases touchPhase, int fingerId)
		{
			mSoundEffectSlider.OnTouch(screenPosition, touchPhase, fingerId);
			// Every touch is passed to both sliders, wherever it lands.
			mMusicSlider.OnTouch(screenPosition, touchPhase, fingerId);
		}

		public void ParseGenericInput()
		{
			// Directional input moves a slider only while the container is showing its selector.
			if(mSelectableItemContainerView.IsShowingSelector)
			{
				float? increment = null;

				// The two commands are tested independently; if LEFT and RIGHT are both released
				// in the same frame, RIGHT's +0.1 overwrites LEFT's -0.1.
				if(ControllerManager.TestCommandUp("LEFT"))
				{
					increment = -SLIDER_INCREMENT_PER_JOYSTICK;
				}
				
				if(ControllerManager.TestCommandUp("RIGHT"))
				{
					increment = SLIDER_INCREMENT_PER_JOYSTICK;
				}

				if(increment.HasValue)
				{
					var current = mSelectableItemContainerView.CurrentSelectedIndex;
					
					// Only the slider whose index equals the current selection changes, and the
					// selector position is refreshed after it; with any other item selected the
					// step is ignored.
					if(current == mSoundEffectSliderIndex)
					{
						mSoundEffectSlider.SelectedValue += increment.Value;
						mSelectableItemContainerView.RefreshSelectorPosition();
					}

					if(current == mMusicSliderIndex)
					{
						mMusicSlider.SelectedValue += increment.Value;
						mSelectableItemContainerView.RefreshSelectorPosition();					
					}
				}
			}
		}

		#region private methods
		/// <summary>
		/// SelectedValue is read once, and the same value sets the icon and then the stored volume.
		/// </summary>
		void OnMusicSliderValueChanged(Slider slider)
		{
			var value = slider.SelectedValue;

			EvaluateMusicValue(value);
			SoundManager.MusicVolume = value;
		}
		
		void OnSoundEffectSliderValueChanged(Slider slider)
		{
			var value = slider.SelectedValue;

			EvaluateSoundEffectValue(value);
			SoundManager.SoundEffectVolume = value;
		}

		void EvaluateMusicValue(float value)
		{
			// When Aproximate(0, 0.001f) holds for the value the disabled sprite id is shown,
			// otherwise the enabled one.
			mMusicSpriteRenderer.spriteId = value.Aproximate(0, 0.001f) ? DISABLED_MUSIC_SPRITE_ID : ENABLED_MUSIC_SPRITE_ID;
		}

		void EvaluateSoundEffectValue(float value)
		{
			mSoundEffectSpriteRenderer.spriteId = value.Aproximate(0, 0.001f) ? DISABLED_SOUND_EFFECT_SPRITE_ID : ENABLED_SOUND_EFFECT_SPRITE_ID;
		}
		#endregion
	}
}
