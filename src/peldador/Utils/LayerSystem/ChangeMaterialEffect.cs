/*
 * Swaps in _newMaterial on every selected renderer while a touch is held, and restores a copy of
 * each renderer's earlier material when the touch ends. The renderers are this object's own, or,
 * when _applyInChildrens is set, those on this object and its active children.
 */
using UnityEngine;
using System.Collections.Generic;

namespace peldador.Utils.LayerSystem {
	public class ChangeMaterialEffect : ITouchableEffects {

		[SerializeField]
		private Material _newMaterial;
		[SerializeField]
		private bool _applyInChildrens;

		private Renderer[] mRenderers;
		private Dictionary<Renderer, Material> mOriginalMaterial = new Dictionary<Renderer, Material>();

		void Awake () {
			if ( _applyInChildrens ) {
				mRenderers = GetComponentsInChildren<Renderer>();
			} else {
				Renderer lRenderer = GetComponent<Renderer>();
				mRenderers = new Renderer[] { lRenderer };
			}

			foreach ( var lRenderer in mRenderers ) {
				// Copies are taken in Awake, so the restored material is the one present at
				// startup.
				mOriginalMaterial[lRenderer] = new Material( lRenderer.material );
			}
		}

		public override void OnTouchBegan () {
			foreach ( var lRenderer in mRenderers ) {
				lRenderer.material = _newMaterial;
			}
		}

		public override void OnTouchEnded () {
			foreach ( var lRenderer in mRenderers ) {
				lRenderer.material = mOriginalMaterial[lRenderer];
			}
		}

		public override bool GetMouseOverSensitive () {
			return true;
		}
	}

}
