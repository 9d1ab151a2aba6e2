/*
 * The colour of an object's renderer: that of the renderer's own material.
 */
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
	public class GameObjectColorContainer : IColorContainer
	{
		private readonly Renderer mRenderer;

		public GameObjectColorContainer(GameObject gameObject)
		{
			mRenderer = gameObject.GetComponent<Renderer>();
		}

		public Color Color
		{
			get { return mRenderer.material.color; }
			set { mRenderer.material.color = value; }
		}
	}
}
