/*
 * Spawn point with a single position stored as an offset from its area's minimum corner.
 * Area.GetCurrentSpawnPoint returns points of this kind, and NormalizePosition converts the offset
 * to world space.
 */
using UnityEngine;

namespace peldador.Cydevex.AreaManagement
{
    [System.Serializable]
	public class SimpleSpawnPoint : SpawnPoint
	{
		//-------------------------------------------------------
		// Private Fields
		//-------------------------------------------------------
		
		[SerializeField]
		private Vector3 _position;
		
		//-------------------------------------------------------
		// Constructors
		//-------------------------------------------------------
		
		public SimpleSpawnPoint()
		{
		}

		//-------------------------------------------------------
		// Private Properties
		//-------------------------------------------------------
		
		private Vector3 Position
		{
			get
			{
				return this._position;
			}
		}

		//-------------------------------------------------------
		// Public Methods
		//-------------------------------------------------------
		
		public Vector3 NormalizePosition(Area area)
		{
            // Example: bounds.min (1280, 0, 0) plus stored (50, 0, 30) gives (1330, 0, 30).
            return area.Bounds.min + this.Position;
		}
	}
}
