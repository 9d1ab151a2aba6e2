/*
 * The level shortcuts of a level-select screen: those under this object.
 */
using UnityEngine;

namespace peldador.Cydevex.Views.LevelSelect
{
	public class LevelShortcutDatabase : MonoBehaviour
	{
		public LevelShortcut[] Levels
		{
			get { return GetComponentsInChildren<LevelShortcut>(true); }
		}
	}
}
