/*
 * A snapshot module that keeps a value given when it is made and hands it back to its restore
 * action on recovery.
 */
using System;

namespace peldador.Cydevex.Snapshots
{
	public class CacheModule<T> : ISnapshotModule
	{
		private readonly T mValue;
		private readonly Action<T> mRestore;

		public CacheModule(T value, Action<T> restore)
		{
			mValue = value;
			mRestore = restore;
		}

		public void Recover()
		{
			mRestore(mValue);
		}
	}
}
