/*
 * Abstract input source; each subclass answers whether a named command is held, pressed or
 * released, and whether any command was released.
 */
namespace peldador.Cydevex.Controllers {
	using UnityEngine;

	public abstract class BaseController {

		public abstract bool IsMakingCommand (string commandName);

		public abstract bool IsMakingCommandUp (string commandName);

		public abstract bool IsMakingCommandDown (string commandName);

		public abstract bool IsMakingAnyCommandUp (bool ignoreMouse);
	}
}
