/*
 * Keeps a static list of registered controllers and answers each command query by asking all of
 * them, so a command counts if any one source reports it.
 */
namespace peldador.Cydevex.Controllers {
	using System.Collections.Generic;
	using peldador.Utils;
	using UnityEngine;

	public static class ControllerManager {

		private static List<BaseController> sControllers = new List<BaseController> ();

		/// <summary>
		/// Returns the first registered controller that is a T, cast to T.
		/// </summary>
		public static T GetController<T>() where T : BaseController {
			return sControllers.First (controller => controller is T) as T;
		}

		public static void AddController (BaseController controller) {
			sControllers.Add (controller);
		}

		/// <summary>
		/// Polls every controller without stopping at the first true, so each one's query runs;
		/// with no controllers registered the result is false.
		/// </summary>
		public static bool TestCommand (string commandName) {
			bool success = false;
			foreach (BaseController controller in sControllers) {
				if (controller.IsMakingCommand (commandName)) {
					success = true;
				}
			}
			return success;
		}

		public static bool TestCommandUp (string commandName) {
			bool success = false;
			foreach (BaseController controller in sControllers) {
				if (controller.IsMakingCommandUp (commandName)) {
					success = true;
				}
			}
			return success;
		}

		public static bool TestCommandDown (string commandName) {
			bool success = false;
			foreach (BaseController controller in sControllers) {
				if (controller.IsMakingCommandDown (commandName)) {
					success = true;
				}
			}
			return success;
		}

		public static bool TestAnyCommandUp (bool ignoreMouse) {
			bool success = false;
			foreach (BaseController controller in sControllers) {
				if (controller.IsMakingAnyCommandUp (ignoreMouse)) {
					success = true;
				}
			}
			return success;
		}
	}
}
