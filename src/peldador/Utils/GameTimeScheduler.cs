/*
 * Runs actions after intervals of game time. Create makes the one scheduler object (kept across
 * scenes); each frame it advances every SchedulePayload by the scaled frame time, so a slowed or
 * stopped Time.timeScale slows or stops the schedules too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils {
	public class GameTimeScheduler : MonoBehaviour {

		public enum ScheduleType {
			// Counts scaled game time (Time.deltaTime).
			Normal
		}

		private static GameTimeScheduler sInstance;
		private readonly List<SchedulePayload> mPayloads = new List<SchedulePayload>();

		public static void Create () {
			if ( sInstance == null ) {
				GameObject lGameObject = new GameObject( typeof( GameTimeScheduler ).Name );
				DontDestroyOnLoad( lGameObject );
				sInstance = lGameObject.AddComponent<GameTimeScheduler>();
			}
		}

		/// <summary>
		/// Runs the action after each interval, repetitions times in all. The payload returned
		/// pauses (the time paused does not count) or stops what is left of it.
		/// </summary>
		public static SchedulePayload Schedule ( ScheduleType type, Action action, int repetitions, float interval ) {
			Create();
			SchedulePayload lPayload = new SchedulePayload( action, repetitions, interval );
			sInstance.mPayloads.Add( lPayload );
			return lPayload;
		}

		private void Update () {
			foreach ( SchedulePayload lPayload in mPayloads.ToArray() ) {
				lPayload.Advance( Time.deltaTime );
			}
			mPayloads.RemoveAll( lPayload => lPayload.IsFinished );
		}
	}
}
