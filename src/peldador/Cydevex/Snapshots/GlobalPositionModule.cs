/*
 * A snapshot module that records a transform's world position and puts it back.
 */
using UnityEngine;

namespace peldador.Cydevex.Snapshots
{
	public class GlobalPositionModule : ISnapshotModule
	{
		private readonly Transform mTransform;
		private readonly Vector3 mPosition;

		public GlobalPositionModule(Transform transform)
		{
			mTransform = transform;
			mPosition = transform.position;
		}

		public void Recover()
		{
			mTransform.position = mPosition;
		}
	}
}
