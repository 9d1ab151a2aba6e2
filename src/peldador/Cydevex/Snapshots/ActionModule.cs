/*
 * A snapshot module that runs an action on recovery, for state that is reset rather than recorded.
 */
using System;

namespace peldador.Cydevex.Snapshots
{
	public class ActionModule : ISnapshotModule
	{
		private readonly Action mAction;

		public ActionModule(Action action)
		{
			mAction = action;
		}

		public void Recover()
		{
			if (mAction != null)
			{
				mAction();
			}
		}
	}
}
