// Stand-in for 2D Toolkit: the tile map. It keeps its tiles (sprite ids per layer, row by row, -1 for
// none), its size in tiles and the tile size, origin and per-tile info of its data; nothing is drawn
// (renderData is the object that would hold the meshes). A position is found on the map in the map
// object's local space (x along a row, y across rows), as 2D Toolkit does.
using System;
using tk2dRuntime.TileMap;
using UnityEngine;

namespace tk2dRuntime.TileMap
{
	[Serializable]
	public class TileInfo
	{
		public int intVal;
	}

	[Serializable]
	public class Layer
	{
		public int[] tiles = new int[0];
	}
}

[Serializable]
public class tk2dTileMapData
{
	public Vector3 tileSize = new Vector3(1f, 1f, 1f);
	public Vector3 tileOrigin;
	public TileInfo[] tileInfo = new TileInfo[0];
}

public class tk2dTileMap : MonoBehaviour
{
	public int width;
	public int height;
	public tk2dTileMapData data = new tk2dTileMapData();
	public Layer[] Layers = new Layer[0];
	public GameObject renderData;

	private int GetTile(int x, int y, int layer)
	{
		if (layer < 0 || layer >= Layers.Length || x < 0 || y < 0 || x >= width || y >= height || y * width + x >= Layers[layer].tiles.Length)
		{
			return -1;
		}
		return Layers[layer].tiles[y * width + x];
	}

	public int GetTileIdAtPosition(Vector3 position, int layer)
	{
		Vector3 local = transform.InverseTransformPoint(position);
		int x = Mathf.FloorToInt((local.x - data.tileOrigin.x) / data.tileSize.x);
		int y = Mathf.FloorToInt((local.y - data.tileOrigin.y) / data.tileSize.y);
		return GetTile(x, y, layer);
	}

	public TileInfo GetTileInfoForTileId(int tileId)
	{
		return tileId >= 0 && tileId < data.tileInfo.Length ? data.tileInfo[tileId] : null;
	}
}
