// Stand-in for 2D Toolkit's tk2dTileMap (headless): real tile grids, one a layer (width x height cells, -1 an
// empty cell), that SetTile/GetTile/ClearTile write and read; layers are added as they are first written.
// Tile (x, y) has its corner at transform.position + tileOrigin + (x, y) * tileSize, so with the defaults
// (0.64 tiles, origin -0.32) tile centres lie at (x * 0.64, y * 0.64), as TileInfo places walls.
// Build draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class tk2dTileMap : MonoBehaviour
{
	public int width = 160;
	public int height = 160;
	public Vector2 tileSize = new Vector2(0.64f, 0.64f);
	public Vector2 tileOrigin = new Vector2(-0.32f, -0.32f);

	List<int[]> layers = new List<int[]>();

	int[] Layer(int layer, bool create)
	{
		if (layer < 0)
		{
			return null;
		}
		while (create && layers.Count <= layer)
		{
			layers.Add(null);
		}
		if (layer >= layers.Count)
		{
			return null;
		}
		int[] cells = layers[layer];
		if ((cells == null || cells.Length != width * height) && create)
		{
			int[] fresh = new int[width * height];
			for (int i = 0; i < fresh.Length; i++)
			{
				fresh[i] = -1;
			}
			layers[layer] = cells = fresh;
		}
		return cells != null && cells.Length == width * height ? cells : null;
	}

	bool InRange(int x, int y)
	{
		return x >= 0 && y >= 0 && x < width && y < height;
	}

	public int GetTile(int x, int y, int layer)
	{
		int[] cells = Layer(layer, false);
		if (cells == null || !InRange(x, y))
		{
			return -1;
		}
		return cells[y * width + x];
	}

	public void SetTile(int x, int y, int layer, int tile)
	{
		if (!InRange(x, y))
		{
			return;
		}
		int[] cells = Layer(layer, true);
		if (cells != null)
		{
			cells[y * width + x] = tile < 0 ? -1 : tile;
		}
	}

	public void ClearTile(int x, int y, int layer)
	{
		SetTile(x, y, layer, -1);
	}

	/// Finds the tile that holds a world position; false (with the out-of-range indices) when it is off the map.
	public bool GetTileAtPosition(Vector3 position, out int x, out int y)
	{
		Vector3 origin = transform.position;
		float fx = (position.x - origin.x - tileOrigin.x) / tileSize.x;
		float fy = (position.y - origin.y - tileOrigin.y) / tileSize.y;
		x = (int)System.Math.Floor(fx);
		y = (int)System.Math.Floor(fy);
		return InRange(x, y);
	}

	/// The world position of the lower-left corner of tile (x, y).
	public Vector3 GetTilePosition(int x, int y)
	{
		Vector3 origin = transform.position;
		return new Vector3(origin.x + tileOrigin.x + x * tileSize.x, origin.y + tileOrigin.y + y * tileSize.y, origin.z);
	}

	public void Build()
	{
		// The tiles are already in the grids; there is no mesh to rebuild headless.
	}
}
