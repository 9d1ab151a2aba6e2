/*
 * Pauses the game world under a pause view: the OverallPausableBehaviourGroup is paused and every
 * moving Rigidbody is stopped, its velocity kept; Resume gives the velocities back and resumes the
 * group. Pausing again while paused does nothing; loading a scene ends the pause.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace peldador.Utils.Pause {
	public class PhysicsPauseManager {
		private static PhysicsPauseManager sInstance;
		private readonly Dictionary<Rigidbody, Vector3> mKeptVelocities = new Dictionary<Rigidbody, Vector3>();
		private bool mPaused;

		public static PhysicsPauseManager Instance {
			get {
				if ( sInstance == null ) {
					sInstance = new PhysicsPauseManager();
					// A level left while paused (restarted or quit from the pause view) takes its pause with it.
					SceneManager.sceneLoaded += ( scene, mode ) => sInstance.Resume();
				}
				return sInstance;
			}
		}

		public void Pause () {
			if ( mPaused ) {
				return;
			}
			mPaused = true;
			foreach ( Rigidbody lRigidbody in Object.FindObjectsOfType<Rigidbody>() ) {
				mKeptVelocities[lRigidbody] = lRigidbody.velocity;
				lRigidbody.velocity = Vector3.zero;
			}
			if ( OverallPausableBehaviourGroup.Instance != null ) {
				OverallPausableBehaviourGroup.Instance.Pause();
			}
		}

		public void Resume () {
			if ( !mPaused ) {
				return;
			}
			mPaused = false;
			foreach ( KeyValuePair<Rigidbody, Vector3> lKept in mKeptVelocities ) {
				if ( lKept.Key != null ) {
					lKept.Key.velocity = lKept.Value;
				}
			}
			mKeptVelocities.Clear();
			if ( OverallPausableBehaviourGroup.Instance != null ) {
				OverallPausableBehaviourGroup.Instance.Resume();
			}
		}
	}
}
