/*
 * The colour of a sprite renderer: that of its own material.
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
	public class SpriteRendererColorContainer : IColorContainer
	{
		private readonly SpriteRenderer mSpriteRenderer;

		public SpriteRendererColorContainer(SpriteRenderer spriteRenderer)
		{
			mSpriteRenderer = spriteRenderer;
		}

		public Color Color
		{
			get { return mSpriteRenderer.material.color; }
			set { mSpriteRenderer.material.color = value; }
		}
	}
}
