/*
 * Marks an object that the game's pause stops. It joins the OverallPausableBehaviourGroup when it
 * wakes (starting paused if the group is) and leaves it when destroyed. The components of the
 * object read IsPaused, and hear PauseStateChanged when it flips.
 */
using System;
using UnityEngine;

namespace peldador.Utils.Pause {
	public class PausableBehaviour : MonoBehaviour {

		public event Action<PausableBehaviour> PauseStateChanged;

		public bool IsPaused { get; private set; }

		internal void SetPaused ( bool paused ) {
			if ( IsPaused != paused ) {
				IsPaused = paused;
				if ( PauseStateChanged != null ) {
					PauseStateChanged( this );
				}
			}
		}

		private void Awake () {
			OverallPausableBehaviourGroup.Join( this );
		}

		private void OnDestroy () {
			OverallPausableBehaviourGroup.Leave( this );
		}
	}
}
