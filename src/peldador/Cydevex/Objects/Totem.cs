/*
 * A totem that the main character's weapon breaks: each strike takes one of its hits, and the last
 * one plays Destroyed, turns its colliders off and raises Destroyed.
 */
using System;
using UnityEngine;

namespace peldador.Cydevex.Objects
{
	public class Totem : MonoBehaviour
	{
		private const string DESTROYED_ANIMATION = "Destroyed";

		[SerializeField]
		private int _hits = 1;

		private int mHitsTaken;

		public event Action<Totem> Destroyed;

		public bool IsDestroyed { get; private set; }

		public void Strike()
		{
			if (IsDestroyed)
			{
				return;
			}

			mHitsTaken++;
			if (mHitsTaken < _hits)
			{
				return;
			}

			IsDestroyed = true;

			Animator lAnimator = GetComponentInChildren<Animator>();
			if (lAnimator != null)
			{
				lAnimator.Play(DESTROYED_ANIMATION);
			}

			foreach (Collider lCollider in GetComponentsInChildren<Collider>())
			{
				lCollider.enabled = false;
			}

			if (Destroyed != null)
			{
				Destroyed(this);
			}
		}

		private void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer == Constants.LayerNumbers.ALLIED_WEAPON)
			{
				Strike();
			}
		}
	}
}
