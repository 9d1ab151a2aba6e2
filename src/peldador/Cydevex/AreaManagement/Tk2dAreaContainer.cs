/*
 * Area container backed by a tk2d tile map on the same object. Bounds are derived from the map
 * size and its transform, and ground types come from the integer value attached to the tile at a
 * position.
 */
using peldador.tk2d;

namespace peldador.Cydevex.AreaManagement
{
	using UnityEngine;
    using peldador.Cydevex;

	[RequireComponent(typeof(tk2dTileMap))]
	public class Tk2dAreaContainer : BaseAreaContainer
	{
        //-------------------------------------------------------
        // Private Fields
        //-------------------------------------------------------

        private tk2dTileMap _mTileMap;

        //-------------------------------------------------------
        // Public Properties
        //-------------------------------------------------------

        public tk2dTileMap TileMap
        {
            get
            {
                // The component is fetched on first use and kept.
                if (this._mTileMap == null)
                {
                    this._mTileMap = this.GetComponent<tk2dTileMap>();
                }
                return this._mTileMap;
            }
        }

        //-------------------------------------------------------
        // Public Methods
        //-------------------------------------------------------
        
        public override Bounds CalculateBounds()
        {
            var mapSize = this.TileMap.GetSize();

            var singleTileSize = this.TileMap.GetScaledTileSize();
			
			// Half a tile is subtracted on X and Z, treating the transform position as the center
			// of the first tile; the tile's Y size is applied to world Z.
			var containerMinPoint = new Vector3(this.TileMap.transform.position.x - singleTileSize.x / 2, this.TileMap.transform.position.y, this.TileMap.transform.position.z - singleTileSize.y / 2);

            // Bounds centred half the map size past the corner, so bounds.min equals that corner.
            return new Bounds(containerMinPoint + mapSize / 2, mapSize);
        }

        public override GroundType GetGroundType(Vector3 position)
        {
            // Height is dropped so the lookup on layer 0 depends only on X and Z.
            position.y = 0.0f;

            int tileId = this.TileMap.GetTileIdAtPosition(position, 0);
            var tileInfo = this.TileMap.GetTileInfoForTileId(tileId);
            if (tileInfo != null)
            {
                // The tile's integer value is read as a GroundType; a position with no tile info
                // gives GroundType.None.
                return (GroundType)tileInfo.intVal;
            }

            return GroundType.None;
        }
	}
}
