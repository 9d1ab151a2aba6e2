/*
 * Tile map measures in world units. GetScaledTileSize is one tile's width and height times the map
 * object's scale; GetSize is the world extent on each axis of the whole map (width by height tiles
 * laid out in the map's local x and y), so a map turned to lie flat has its rows along z.
 */
using UnityEngine;

namespace peldador.tk2d
{
	public static class Tk2dTileMapExtensions
	{
		public static Vector2 GetScaledTileSize(this tk2dTileMap tileMap)
		{
			Vector3 scale = tileMap.transform.localScale;
			return new Vector2(tileMap.data.tileSize.x * scale.x, tileMap.data.tileSize.y * scale.y);
		}

		public static Vector3 GetSize(this tk2dTileMap tileMap)
		{
			Vector3 localSize = new Vector3(tileMap.width * tileMap.data.tileSize.x, tileMap.height * tileMap.data.tileSize.y, 0f);
			Vector3 size = tileMap.transform.TransformPoint(localSize) - tileMap.transform.TransformPoint(Vector3.zero);
			return new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z));
		}
	}
}
