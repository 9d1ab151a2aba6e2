/*
 * Wraps a delegate that edits a StatChanger, and ChangeStats runs that edit on whichever instance
 * is passed in. A null handler throws NullReferenceException when ChangeStats invokes it.
 */
namespace peldador.Cydevex.Configurations {
	public class StatConfiguration {

		private StatConfigurationHandler mStatConfigurationHandler;

		public StatConfiguration (StatConfigurationHandler statConfigurationHandler) {
			mStatConfigurationHandler = statConfigurationHandler;
		}

		public void ChangeStats(StatChanger statChanger){
			mStatConfigurationHandler.Invoke (statChanger);
		}

		public delegate void StatConfigurationHandler (StatChanger statChanger);
	}
}
