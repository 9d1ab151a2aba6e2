/*
 * Gathers the colour targets for a fade. Every descendant transform, inactive ones included, that
 * has a Renderer with a non-null material is wrapped in a GameObjectColorContainer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace peldador.Utils.LayerSystem {
	public class UnityLayerSliceEffectFade : BaseLayerSliceEffectFade {

		protected override IColorContainer[] GetColorContainers () {
			List<IColorContainer> lColorContainers = new List<IColorContainer>();

			Transform[] lTransforms = base.GetComponentsInChildren<Transform>( true );

			foreach ( Transform lTransform in lTransforms ) {
				if ( lTransform.GetComponent<Renderer>() != null && lTransform.GetComponent<Renderer>().material != null ) {
					lColorContainers.Add( new GameObjectColorContainer( lTransform.gameObject ) );
				}
			}

			return lColorContainers.ToArray();
		}
	}
}
