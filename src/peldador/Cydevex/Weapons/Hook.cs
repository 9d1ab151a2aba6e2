/*
 * The fishing hook. Pull takes what the hook caught, if it lets itself be attached, and brings it
 * along its intermediate positions (telling it at each one, and stopping at the last) or, when it
 * has none, to the hook, where the rod holds it; then it ends the pull with the stun time. Travel
 * takes a character on the hook's line to an anchor at the travel speed, and tells the anchor when it
 * arrives.
 */
using peldador.Cydevex.Characters;
using peldador.Cydevex.HookPullable;
using peldador.Cydevex.Objects;
using peldador.Cydevex.VelocityProviders;
using UnityEngine;

namespace peldador.Cydevex.Weapons
{
	public class Hook : MonoBehaviour
	{
		[SerializeField]
		private float _pullVelocity = 1000.0f;
		[SerializeField]
		private float _travelVelocity = 1000.0f;
		[SerializeField]
		private float _stunDuration = 1.0f;

		private IHookPullable mPulled;
		private Vector3[] mIntermediatePositions;
		private int mNextIndex;

		public bool IsPulling
		{
			get { return mPulled != null; }
		}

		public bool Pull(IHookPullable pullable)
		{
			if (IsPulling || !pullable.CanAttach(this))
			{
				return false;
			}

			mPulled = pullable;
			mIntermediatePositions = pullable.IntermediatePositions;
			mNextIndex = 0;

			pullable.OnBeganPulling();

			return true;
		}

		public void Travel(Character traveller, Anchor anchor)
		{
			traveller.HookTravel(new ConstantVelocityProvider(traveller.Position, anchor.transform.position, _travelVelocity),
				() => anchor.OnCharacterArrived(traveller));
		}

		private void Update()
		{
			if (mPulled == null)
			{
				return;
			}

			Transform lPulledTransform = mPulled.GetHookPullableTransform();
			bool lHasIntermediatePositions = mIntermediatePositions != null && mIntermediatePositions.Length > 0;

			Vector3 lTarget;
			if (lHasIntermediatePositions)
			{
				lTarget = mIntermediatePositions[mNextIndex];
			}
			else
			{
				lTarget = transform.position;
				lTarget.y = lPulledTransform.position.y;
			}

			Vector3 lOffset = lTarget - lPulledTransform.position;
			float lStep = _pullVelocity * Time.deltaTime;

			if (lOffset.magnitude > lStep)
			{
				lPulledTransform.position = lPulledTransform.position + lOffset.normalized * lStep;
				return;
			}

			lPulledTransform.position = lTarget;

			if (lHasIntermediatePositions)
			{
				mPulled.ArrivedOnIntermediatePosition(mNextIndex);
				mNextIndex++;

				if (mNextIndex < mIntermediatePositions.Length)
				{
					return;
				}
			}

			IHookPullable lPulled = mPulled;
			mPulled = null;
			lPulled.OnEndedPulling(_stunDuration);
		}
	}
}
