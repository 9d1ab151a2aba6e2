/*
 * Plays one sound alias when a touch begins and another when it ends; subclasses decide how an
 * alias becomes playback.
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem {
	public abstract class AbstractSoundEffect : ITouchableEffects {

		[SerializeField]
		private string _touchBeganEffectAlias;
		[SerializeField]
		private string _touchEndedEffectAlias;

		public override void OnTouchBegan () {
			PlayEffect( _touchBeganEffectAlias );
		}

		public override void OnTouchEnded () {
			PlayEffect( _touchEndedEffectAlias );
		}

		protected abstract void PlayEffect ( string alias );

	}
}
