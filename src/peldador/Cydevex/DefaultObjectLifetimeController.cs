namespace peldador.Cydevex {
	using UnityEngine;

	/// <summary>
	/// Default Lifetime. Calls the start method to call the on activate, and 
	/// OnDestroy to call the lsleep method.
	/// </summary>
	public class DefaultObjectLifetimeController : BaseObjectLifetimeController {

		private void Start () {
			InvokeOnActivate ();
		}

		private void OnDestroy () {
			InvokeOnSleep ();
		}
	}
}
