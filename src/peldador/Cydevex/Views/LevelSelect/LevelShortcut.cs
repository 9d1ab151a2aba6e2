/*
 * A level's place on the level-select screen, by the level's index in its campaign.
 */
using UnityEngine;

namespace peldador.Cydevex.Views.LevelSelect
{
	public class LevelShortcut : MonoBehaviour
	{
		[SerializeField]
		private int _levelIndex;

		public int LevelIndex
		{
			get { return _levelIndex; }
		}
	}
}
