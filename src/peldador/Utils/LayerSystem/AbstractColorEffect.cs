/*
 * Tints text and sprite colour targets while a touch is held and puts the earlier colours back
 * when it ends. Start asks the subclass for the containers once. Each OnTouchBegan re-reads their
 * current colours, asks the subclass for the pressed colours and applies them, and OnTouchEnded
 * writes the saved colours back.
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem {
	[RequireComponent(typeof(ITouchable))]
	public abstract class AbstractColorEffect : ITouchableEffects {

		private const float DARKENING = 100f / 255f;
		private Color[] mInitialTextColors;
		private Color[] mInitialSpriteColors;
		private Color[] mFinalTextColors;
		private Color[] mFinalSpriteColors;
		private IColorContainer[] mSpriteContainers;
		private IColorContainer[] mTextContainers;

		protected abstract Color GetFinalTextColor ( Color initialColor );

		protected abstract Color GetFinalSpriteColor ( Color initialColor );

		protected abstract IColorContainer[] GetSpriteContainers ();

		protected abstract IColorContainer[] GetTextContainers ();

		void Start () {
			mSpriteContainers = GetSpriteContainers();
			mTextContainers = GetTextContainers();
		}

		/// <summary>
		/// Colours are read at every touch rather than in Start, so changes made elsewhere between
		/// touches become the new resting colour.
		/// </summary>
		private void CreateColorVectors () {
			mInitialTextColors = new Color[mTextContainers.Length];
			mFinalTextColors = new Color[mTextContainers.Length];
			for ( int i = 0; i < mTextContainers.Length; i++ ) {
				mFinalTextColors[i] = GetFinalTextColor( mInitialTextColors[i] = mTextContainers[i].Color );
			}

			mInitialSpriteColors = new Color[mSpriteContainers.Length];
			mFinalSpriteColors = new Color[mSpriteContainers.Length];
			for ( int i = 0; i < mSpriteContainers.Length; i++ ) {
				mFinalSpriteColors[i] = GetFinalSpriteColor( mInitialSpriteColors[i] = mSpriteContainers[i].Color );
			}
		}

		public override void OnTouchBegan () {
			CreateColorVectors();

			for ( int i = 0; i < mTextContainers.Length; i++ ) {
				mTextContainers[i].Color = mFinalTextColors[i];
			}

			for ( int i = 0; i < mSpriteContainers.Length; i++ ) {
				mSpriteContainers[i].Color = mFinalSpriteColors[i];
			}
		}

		/// <summary>
		/// Relies on the arrays filled by OnTouchBegan, so a touch must have begun first.
		/// </summary>
		public override void OnTouchEnded () {
			for ( int i = 0; i < mTextContainers.Length; i++ ) {
				mTextContainers[i].Color = mInitialTextColors[i];
			}

			for ( int i = 0; i < mSpriteContainers.Length; i++ ) {
				mSpriteContainers[i].Color = mInitialSpriteColors[i];
			}
		}
	}

}
