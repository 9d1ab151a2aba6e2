/*
 * Supplies colour targets for the Unity colour effects. Every SpriteRenderer on this object and
 * its active children becomes a sprite container, and no text containers are returned, so the text
 * loops do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace peldador.Utils.LayerSystem {
	public abstract class UnityAbstractColorEffect : AbstractColorEffect {
		protected override IColorContainer[] GetSpriteContainers () {
			List<IColorContainer> lColorContainers = new List<IColorContainer>();

			SpriteRenderer[] lSpriteRenderers = GetComponentsInChildren<SpriteRenderer>();
			foreach ( var lSpriteRenderer in lSpriteRenderers ) {
				lColorContainers.Add( new SpriteRendererColorContainer( lSpriteRenderer ) );
			}

			return lColorContainers.ToArray();
		}

		protected override IColorContainer[] GetTextContainers () {
			return new IColorContainer[0];
		}
	}

}
