/*
 * What the watch-video view is opened for: the world and level the player is about to enter.
 */
namespace peldador.Cydevex.Views.LayerSystemViews
{
	public class WatchVideoViewDatapack
	{
		private int _mWorldNumber;
		private int _mLevelNumber;

		public WatchVideoViewDatapack(int worldNumber, int levelNumber)
		{
			_mWorldNumber = worldNumber;
			_mLevelNumber = levelNumber;
		}

		public int WorldNumber
		{
			get { return _mWorldNumber; }
		}

		public int LevelNumber
		{
			get { return _mLevelNumber; }
		}
	}
}
