/*
 * A spiked block that slides back and forth between its starting position and that position plus an
 * offset, at a steady speed, and hurts the characters it touches. It moves and hurts only while its
 * area is activated; waking the area puts it back at its start, going out.
 */
using peldador.Cydevex.Characters;
using peldador.Cydevex.Snapshots;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public class MovingSpikedBlock : TrapWithLifetime
	{
		[SerializeField]
		private Vector3 _offset = new Vector3(200, 0, 0);
		[SerializeField]
		private float _speed = 100;

		private Vector3 mStartPosition;
		private float mTravelled;
		private bool mGoingBack;
		private bool mActivated;

		public override Vector3 AnchorPoint
		{
			get { return transform.position; }
		}

		protected override Snapshot InternalAwake()
		{
			mStartPosition = transform.position;
			return new Snapshot(new GlobalPositionModule(transform), new ActionModule(() =>
			{
				mTravelled = 0;
				mGoingBack = false;
			}));
		}

		protected override void OnActivate()
		{
			mActivated = true;
		}

		protected override void OnSleep()
		{
			mActivated = false;
		}

		protected override void InternalUpdate()
		{
			float distance = _offset.magnitude;
			mTravelled += _speed * Time.deltaTime;
			if (mTravelled >= distance)
			{
				// Overshoot carries over into the way back.
				mTravelled -= distance;
				mGoingBack = !mGoingBack;
			}

			float part = mTravelled / distance;
			transform.position = mStartPosition + _offset * (mGoingBack ? 1 - part : part);
		}

		private void OnTriggerEnter(Collider other)
		{
			var colliderContainer = other.GetComponent<ColliderContainer>();
			if (mActivated && colliderContainer != null)
			{
				HurtCharacter(colliderContainer.Owner, other);
			}
		}
	}
}
