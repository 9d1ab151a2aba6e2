/*
 * One part of a Snapshot: it records its part of an object's state when it is made, and Recover
 * puts that state back.
 */
namespace peldador.Cydevex.Snapshots
{
	public interface ISnapshotModule
	{
		void Recover();
	}
}
