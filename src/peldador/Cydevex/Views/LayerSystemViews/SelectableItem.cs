/*
 * An item of a SelectableItemContainerView that the gamepad or keyboard can select; the items are
 * walked in the order of their Index. The selector is put on the anchor (the item itself if none).
 */
using UnityEngine;

namespace peldador.Cydevex.Views.LayerSystemViews
{
	public class SelectableItem : MonoBehaviour
	{
		[SerializeField]
		private int _index;

		[SerializeField]
		private Transform _selectorAnchor;

		public int Index
		{
			get { return _index; }
		}

		public Vector3 SelectorPosition
		{
			get { return (_selectorAnchor != null ? _selectorAnchor : transform).position; }
		}
	}
}
