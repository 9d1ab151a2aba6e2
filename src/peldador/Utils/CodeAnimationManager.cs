/*
 * Runs code animations every frame. Initialize makes the one manager object (kept across scenes).
 * An activated animation advances by the frame's game time until it ends (and is dropped), unless
 * paused; StopAndRemoveAnimation drops it where it is, without raising AnimationEnded.
 */
using System.Collections.Generic;
using peldador.Utils.Animations;
using UnityEngine;

namespace peldador.Utils {
	public class CodeAnimationManager : MonoBehaviour {
		private static CodeAnimationManager sInstance;
		private readonly List<AbstractCodeAnimation> mAnimations = new List<AbstractCodeAnimation>();
		private readonly HashSet<AbstractCodeAnimation> mPausedAnimations = new HashSet<AbstractCodeAnimation>();

		public static CodeAnimationManager Instance {
			get { return sInstance; }
		}

		public static void Initialize () {
			if ( sInstance == null ) {
				GameObject lGameObject = new GameObject( typeof( CodeAnimationManager ).Name );
				DontDestroyOnLoad( lGameObject );
				sInstance = lGameObject.AddComponent<CodeAnimationManager>();
			}
		}

		/// <summary>Starts the animation, once, on the target.</summary>
		public void ActivateAnimation ( AbstractCodeAnimation animation, GameObject target ) {
			mPausedAnimations.Remove( animation );
			if ( !mAnimations.Contains( animation ) ) {
				mAnimations.Add( animation );
			}
			animation.ActivateAnimation( new object[] { target }, 1 );
		}

		public void PauseAnimation ( AbstractCodeAnimation animation ) {
			if ( mAnimations.Contains( animation ) ) {
				mPausedAnimations.Add( animation );
			}
		}

		public void ResumeAnimation ( AbstractCodeAnimation animation ) {
			mPausedAnimations.Remove( animation );
		}

		public void StopAndRemoveAnimation ( AbstractCodeAnimation animation ) {
			mAnimations.Remove( animation );
			mPausedAnimations.Remove( animation );
		}

		private void Update () {
			foreach ( AbstractCodeAnimation lAnimation in mAnimations.ToArray() ) {
				if ( !mPausedAnimations.Contains( lAnimation ) && lAnimation.Update( Time.deltaTime ) ) {
					StopAndRemoveAnimation( lAnimation );
				}
			}
		}
	}
}
