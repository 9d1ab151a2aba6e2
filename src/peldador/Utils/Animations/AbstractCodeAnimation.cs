/*
 * An animation written in code: it poses its targets by the time since it began. ActivateAnimation
 * starts it on the targets for a number of repetitions; Update advances it and answers true once
 * the last repetition has ended, when the targets keep the final pose and AnimationEnded is raised.
 */
using System;

namespace peldador.Utils.Animations {
	public abstract class AbstractCodeAnimation {

		public class AnimationEndedEventArgs : EventArgs {
		}

		public event EventHandler<AnimationEndedEventArgs> AnimationEnded;

		private object[] mTargets;
		private int mRemainingRepetitions;
		private float mElapsed;

		/// <summary>The length of one repetition, in seconds.</summary>
		protected abstract float Duration { get; }

		/// <summary>Records what the pose depends on from a target when the animation begins.</summary>
		protected abstract void Begin ( object target );

		/// <summary>Poses the target as it is at that time of a repetition.</summary>
		protected abstract void Apply ( object target, float time );

		public void ActivateAnimation ( object[] targets, int repetitions ) {
			mTargets = targets;
			mRemainingRepetitions = repetitions;
			mElapsed = 0;
			foreach ( object lTarget in mTargets ) {
				Begin( lTarget );
				Apply( lTarget, 0 );
			}
		}

		public bool Update ( float deltaTime ) {
			if ( mTargets == null ) {
				return true;
			}
			mElapsed += deltaTime;
			while ( mElapsed >= Duration ) {
				mRemainingRepetitions--;
				if ( mRemainingRepetitions <= 0 || Duration <= 0 ) {
					Finish();
					return true;
				}
				mElapsed -= Duration;
			}
			foreach ( object lTarget in mTargets ) {
				Apply( lTarget, mElapsed );
			}
			return false;
		}

		private void Finish () {
			foreach ( object lTarget in mTargets ) {
				Apply( lTarget, Duration );
			}
			mTargets = null;
			if ( AnimationEnded != null ) {
				AnimationEnded( this, new AnimationEndedEventArgs() );
			}
		}
	}
}
