/*
 * Plays animator states on this object by name, using the enum values as the state names.
 */
using UnityEngine;

namespace peldador.Cydevex.Characters.Bosses
{
	public class CydevexShadow : MonoBehaviour
	{
		public enum Animations
		{
			Idle,
			Fall,
			Rising
		}

		private Animator mAnimator;

		private void Awake()
		{
			mAnimator = GetComponent<Animator>();
		}

		public void PlayAnimation(Animations animation)
		{
			// The animator state names must match the enum names exactly, so Fall plays the state
			// "Fall".
			mAnimator.Play(animation.ToString());
		}
	}
}
