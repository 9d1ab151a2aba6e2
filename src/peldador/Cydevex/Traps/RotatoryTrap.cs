/*
 * A trap that turns around its own centre on the ground plane at a steady speed and hurts the
 * characters its arms touch. It turns and hurts only while its area is activated; waking the area
 * puts it back at its starting angle.
 */
using peldador.Cydevex.Characters;
using peldador.Cydevex.Snapshots;
using UnityEngine;

namespace peldador.Cydevex.Traps
{
	public class RotatoryTrap : TrapWithLifetime
	{
		[SerializeField]
		private float _degreesPerSecond = 90;

		private bool mActivated;

		public override Vector3 AnchorPoint
		{
			get { return transform.position; }
		}

		protected override Snapshot InternalAwake()
		{
			return new Snapshot(new CacheModule<Vector3>(transform.localEulerAngles, angles => transform.localEulerAngles = angles));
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
			var angles = transform.localEulerAngles;
			transform.localEulerAngles = new Vector3(angles.x, angles.y + _degreesPerSecond * Time.deltaTime, angles.z);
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
