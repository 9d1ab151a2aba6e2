/*
 * Base for touch feedback components: begin and end hooks, plus an opt-in mouse-over flag that is
 * false by default.
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem {
	public abstract class ITouchableEffects : MonoBehaviour {
		public abstract void OnTouchBegan ();

		public abstract void OnTouchEnded ();

		public virtual bool GetMouseOverSensitive () {
			return false;
		}
	}

}
