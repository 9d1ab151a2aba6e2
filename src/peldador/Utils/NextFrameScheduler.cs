/*
 * Runs actions on the next frame. Create makes the one scheduler object (kept across scenes);
 * each frame it runs the actions scheduled before that frame began.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils {
	public class NextFrameScheduler : MonoBehaviour {
		private static NextFrameScheduler sInstance;
		private List<Action> mScheduled = new List<Action>();

		public static void Create () {
			if ( sInstance == null ) {
				GameObject lGameObject = new GameObject( typeof( NextFrameScheduler ).Name );
				DontDestroyOnLoad( lGameObject );
				sInstance = lGameObject.AddComponent<NextFrameScheduler>();
			}
		}

		public static void Schedule ( Action action ) {
			Create();
			sInstance.mScheduled.Add( action );
		}

		private void Update () {
			// Actions scheduled while these run wait for the frame after.
			List<Action> lToRun = mScheduled;
			mScheduled = new List<Action>();
			lToRun.ForEach( action => action() );
		}
	}
}
