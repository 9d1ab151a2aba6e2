/*
 * Runs an action after a delay of game time on a coroutine. The coroutine runs on the owner
 * given, or on a host object of its own (kept across scenes) when the owner is null. Stop cancels
 * an action that has not run yet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils {
	public static class AsyncManager {
		private static AsyncManagerHost sHost;
		private static readonly Dictionary<Coroutine, MonoBehaviour> sRunners = new Dictionary<Coroutine, MonoBehaviour>();

		public static Coroutine ExecuteAction ( MonoBehaviour owner, float delay, Action action ) {
			MonoBehaviour lRunner = owner != null ? owner : GetHost();
			Coroutine[] lStarted = new Coroutine[1];
			lStarted[0] = lRunner.StartCoroutine( ExecuteActionEnumerator( delay, action, lStarted ) );
			sRunners[lStarted[0]] = lRunner;
			return lStarted[0];
		}

		public static void Stop ( Coroutine routine ) {
			MonoBehaviour lRunner;
			if ( routine != null && sRunners.TryGetValue( routine, out lRunner ) ) {
				sRunners.Remove( routine );
				if ( lRunner != null ) {
					lRunner.StopCoroutine( routine );
				}
			}
		}

		private static IEnumerator ExecuteActionEnumerator ( float delay, Action action, Coroutine[] started ) {
			yield return new WaitForSeconds( delay );
			sRunners.Remove( started[0] );
			action();
		}

		private static MonoBehaviour GetHost () {
			if ( sHost == null ) {
				GameObject lGameObject = new GameObject( typeof( AsyncManager ).Name );
				UnityEngine.Object.DontDestroyOnLoad( lGameObject );
				sHost = lGameObject.AddComponent<AsyncManagerHost>();
			}
			return sHost;
		}

		// The object that AsyncManager's own coroutines run on.
		private class AsyncManagerHost : MonoBehaviour {
		}
	}
}
