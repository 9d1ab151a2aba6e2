namespace peldador.Cydevex.Controllers {
	using Rewired;
	using UnityEngine;
	
	/// <summary>
	/// Since the RewiredInput is persistent, we can instantiate it from a method, instead of having to add a script component like the CNControls project
	/// </summary>
	public static class RewiredInitializer {

		private static string PREFAB_PATH = "Controllers/RewiredInputManager";


		public static void Initialize () {
			Object.Instantiate (Resources.Load<InputManager>(PREFAB_PATH));
		}

	}
}
