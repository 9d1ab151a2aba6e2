/*
 * The state of an object as its modules recorded it when they were made. Recover puts every module
 * back, in the order given.
 */
namespace peldador.Cydevex.Snapshots
{
	public class Snapshot
	{
		private readonly ISnapshotModule[] mModules;

		public Snapshot(params ISnapshotModule[] modules)
		{
			mModules = modules ?? new ISnapshotModule[0];
		}

		public void Recover()
		{
			foreach (ISnapshotModule lModule in mModules)
			{
				lModule.Recover();
			}
		}
	}
}
