/*
 * One schedule of the GameTimeScheduler: an action run after each interval, a number of times.
 * While Paused, time does not count for it; Stop drops the runs still to come.
 */
using System;

namespace peldador.Utils {
	public class SchedulePayload {
		private readonly Action mAction;
		private readonly float mInterval;
		private int mRemainingRepetitions;
		private float mElapsed;

		internal SchedulePayload ( Action action, int repetitions, float interval ) {
			mAction = action;
			mRemainingRepetitions = repetitions;
			mInterval = interval;
		}

		public bool Paused { get; set; }

		internal bool IsFinished {
			get { return mRemainingRepetitions <= 0; }
		}

		public void Stop () {
			mRemainingRepetitions = 0;
		}

		internal void Advance ( float deltaTime ) {
			if ( Paused || IsFinished ) {
				return;
			}
			mElapsed += deltaTime;
			while ( !IsFinished && !Paused && mElapsed >= mInterval ) {
				mElapsed -= mInterval;
				mRemainingRepetitions--;
				mAction();
			}
		}
	}
}
