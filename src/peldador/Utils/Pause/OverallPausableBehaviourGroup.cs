/*
 * The one group holding every PausableBehaviour of the game, which pauses and resumes them all at
 * once. Create makes it; behaviours that wake before it exists are not in it.
 */
using System.Collections.Generic;

namespace peldador.Utils.Pause {
	public class OverallPausableBehaviourGroup {
		private static OverallPausableBehaviourGroup sInstance;
		private readonly List<PausableBehaviour> mBehaviours = new List<PausableBehaviour>();

		internal static OverallPausableBehaviourGroup Instance {
			get { return sInstance; }
		}

		public bool IsPaused { get; private set; }

		public static void Create () {
			if ( sInstance == null ) {
				sInstance = new OverallPausableBehaviourGroup();
			}
		}

		public void Pause () {
			SetPaused( true );
		}

		public void Resume () {
			SetPaused( false );
		}

		internal static void Join ( PausableBehaviour behaviour ) {
			if ( sInstance != null ) {
				sInstance.mBehaviours.Add( behaviour );
				behaviour.SetPaused( sInstance.IsPaused );
			}
		}

		internal static void Leave ( PausableBehaviour behaviour ) {
			if ( sInstance != null ) {
				sInstance.mBehaviours.Remove( behaviour );
			}
		}

		private void SetPaused ( bool paused ) {
			IsPaused = paused;
			// Behaviours destroyed meanwhile are skipped (a handler may destroy some).
			mBehaviours.ToArray().Where( behaviour => behaviour != null ).ForEach( behaviour => behaviour.SetPaused( paused ) );
		}
	}
}
