/*
 * Spawn point with a start and an end position, both stored as offsets from the minimum corner of
 * the area it belongs to. NormalizePositions turns both offsets into world positions by adding
 * that area's bounds minimum.
 */
using UnityEngine;

namespace peldador.Cydevex.AreaManagement
{
    [System.Serializable]
	public class AnimationSpawnPoint : SpawnPoint 
    {
		//-------------------------------------------------------
		// Private Fields
		//-------------------------------------------------------
		
		[SerializeField]
		private Vector3 _startPosition;
		
		[SerializeField]
		private Vector3 _endPosition;
		
		//-------------------------------------------------------
		// Constructors
		//-------------------------------------------------------
		
		public AnimationSpawnPoint()
		{
		}

		//-------------------------------------------------------
		// Private Properties
		//-------------------------------------------------------
		
		private Vector3 StartPosition
		{
			get
			{
				return this._startPosition;
			}
		}
		
		private Vector3 EndPosition
		{
			get
			{
				return this._endPosition;
			}
		}

		//-------------------------------------------------------
		// Public Methods
		//-------------------------------------------------------
		
		public void NormalizePositions(Area area, out Vector3 startPosition, out Vector3 endPosition)
		{
			var bounds = area.Bounds;

			// Example: bounds.min (100, 0, 200) and stored start (10, 0, 5) give start (110, 0,
			// 205); the end offset is shifted the same way.
			startPosition = bounds.min + this.StartPosition;
            endPosition = bounds.min + this.EndPosition;
		}
	}
}
