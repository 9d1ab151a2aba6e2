/*
 * Keeps an object at a place of the screen whatever its ratio. The anchor names a point of the
 * layer camera's drawing area, from (-1, -1) for its bottom-left corner to (1, 1) for its top-right
 * one, (0, 0) being its centre; the offset is added to that point in world units. Commit, called by
 * LayerManager once the layer has its position, moves the object there; its own z stays.
 */
using peldador.Utils.Extensions;
using UnityEngine;

namespace peldador.Utils.LayerSystem
{
	public class AnchoredPositioningBehaviour : MonoBehaviour
	{
		[SerializeField]
		private Vector2 _anchor;

		[SerializeField]
		private Vector3 _offset;

		public void Commit()
		{
			Camera camera = GetComponentInParent<Camera>();
			Vector3 center = camera.transform.position;
			Vector3 size = camera.GetOrtographicDrawingSize();
			transform.position = new Vector3(
				center.x + _anchor.x * size.x / 2f + _offset.x,
				center.y + _anchor.y * size.y / 2f + _offset.y,
				transform.position.z);
		}
	}
}
