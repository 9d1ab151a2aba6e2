/*
 * Exposes the collider on this object and the nearest Character above it, looking each up once on
 * first access and caching it, so a collider hit can be traced to its owning character.
 */
using UnityEngine;

namespace peldador.Cydevex.Characters
{
	[RequireComponent(typeof(Collider))]
	[DisallowMultipleComponent]
	public class ColliderContainer : MonoBehaviour
	{
		private Collider _mCollider;
		private Character _mOwner;

		public Collider Collider
		{
			get
			{
				if (_mCollider == null)
				{
					_mCollider = GetComponent<Collider>();
				}

				return _mCollider;
			}
		}

		public Character Owner
		{
			get
			{
				if (_mOwner == null)
				{
					_mOwner = GetComponentInParent<Character>();
				}

				return _mOwner;
			}
		}
	}
}
