/*
 * Projects the flat art of its object onto the ground: in Awake it creates a child object holding a
 * box collider that covers the art's width on X and its length on Z, so ground positions can be
 * tested against it. The child follows the object's position and scale.
 */
using UnityEngine;

namespace peldador.Cydevex
{
	public class ColliderProjector : MonoBehaviour
	{
		private const string CREATED_COLLIDER_NAME = "ProjectedCollider";

		[SerializeField]
		private float _width = 100;
		[SerializeField]
		private float _length = 100;
		[SerializeField]
		private float _height = 10;
		/// <summary>
		/// Where the box's centre sits, in the object's local space.
		/// </summary>
		[SerializeField]
		private Vector3 _center;

		public BoxCollider CreatedCollider { get; private set; }

		private void Awake()
		{
			var colliderObject = new GameObject(CREATED_COLLIDER_NAME);
			colliderObject.layer = gameObject.layer;
			colliderObject.transform.parent = transform;
			colliderObject.transform.localPosition = _center;

			CreatedCollider = colliderObject.AddComponent<BoxCollider>();
			CreatedCollider.size = new Vector3(_width, _height, _length);
		}
	}
}
