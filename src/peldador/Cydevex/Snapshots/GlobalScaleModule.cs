/*
 * A snapshot module that records a transform's world scale (its local scale times its parents')
 * and puts it back under whatever parent the transform has on recovery.
 */
using UnityEngine;

namespace peldador.Cydevex.Snapshots
{
	public class GlobalScaleModule : ISnapshotModule
	{
		private readonly Transform mTransform;
		private readonly Vector3 mScale;

		public GlobalScaleModule(Transform transform)
		{
			mTransform = transform;
			mScale = GetGlobalScale(transform);
		}

		public void Recover()
		{
			Vector3 lParentScale = mTransform.parent != null ? GetGlobalScale(mTransform.parent) : Vector3.one;

			mTransform.localScale = new Vector3(Divide(mScale.x, lParentScale.x), Divide(mScale.y, lParentScale.y),
				Divide(mScale.z, lParentScale.z));
		}

		private static Vector3 GetGlobalScale(Transform transform)
		{
			Vector3 lScale = transform.localScale;
			for (Transform lParent = transform.parent; lParent != null; lParent = lParent.parent)
			{
				lScale = Vector3.Scale(lScale, lParent.localScale);
			}

			return lScale;
		}

		private static float Divide(float value, float by)
		{
			return by != 0 ? value / by : value;
		}
	}
}
