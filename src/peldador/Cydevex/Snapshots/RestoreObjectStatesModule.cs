/*
 * A snapshot module for an animated object: animations switch the objects under the Animator on and
 * off and change its speed, so it records which of those objects were active and the speed, and puts
 * them back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace peldador.Cydevex.Snapshots
{
	public class RestoreObjectStatesModule : ISnapshotModule
	{
		private readonly Animator mAnimator;
		private readonly float mSpeed;
		private readonly Dictionary<GameObject, bool> mActiveStates = new Dictionary<GameObject, bool>();

		public RestoreObjectStatesModule(Animator animator)
		{
			mAnimator = animator;

			if (animator != null)
			{
				mSpeed = animator.speed;

				foreach (Transform lTransform in animator.GetComponentsInChildren<Transform>(true))
				{
					mActiveStates[lTransform.gameObject] = lTransform.gameObject.activeSelf;
				}
			}
		}

		public void Recover()
		{
			if (mAnimator == null)
			{
				return;
			}

			foreach (KeyValuePair<GameObject, bool> lActiveState in mActiveStates)
			{
				if (lActiveState.Key != null)
				{
					lActiveState.Key.SetActive(lActiveState.Value);
				}
			}

			mAnimator.speed = mSpeed;
		}
	}
}
