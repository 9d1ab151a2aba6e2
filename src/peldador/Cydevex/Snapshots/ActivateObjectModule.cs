/*
 * A snapshot module that makes its object active again on recovery, e.g. after it was removed.
 */
using UnityEngine;

namespace peldador.Cydevex.Snapshots
{
	public class ActivateObjectModule : ISnapshotModule
	{
		private readonly GameObject mGameObject;

		public ActivateObjectModule(GameObject gameObject)
		{
			mGameObject = gameObject;
		}

		public void Recover()
		{
			mGameObject.SetActive(true);
		}
	}
}
