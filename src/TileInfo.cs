using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Owns the per-tile data grid and the tk2d tilemaps for walls, wall tops, floors, shadows and
/// overlays. Wall, floor and shadow lookups read origX and origY, which SetupWallTile and
/// SetupFloorTile set, so those must be assigned before any "SameType" or "ShadowOtherWall" query.
/// </summary>
public class TileInfo : MonoBehaviour 
{
	private GameController gc;

	/// <summary>
	/// Indexed [x, y] in tile units. The side is levelSizeAxis * 16, so an axis of 10 gives a 160
	/// by 160 grid whose highest index is 159, the bound that GetTileData and IsIndoors clamp to.
	/// </summary>
	public TileData[,] tileArray; // This is a big 2 dimensional array describing every tile on the map
	public LoadLevel loadLevel;

	// Tilemaps
	public tk2dTileMap tilemapWalls;
	public tk2dTileMap tilemapWallTops;
	public tk2dTileMap tilemapFloors;
	public tk2dTileMap tilemapFloors2;
	public tk2dTileMap tilemapFloors3;
	public tk2dTileMap tilemapFloors4;
	public tk2dTileMap tilemapShadows;
	public tk2dTileMap tilemapOverlays;

	public TileLogic tileLogic;

	public List<PrisonBroken> prisonsBroken = new List<PrisonBroken>();

	public Sprite LightObstacleNearDoor;

	public bool wallsDirtied = false;
	public int numWallsDirtied = 0;

	/// <summary>
	/// Shared result buffers for the NonAlloc overlap queries. A point that overlaps more than 100
	/// colliders only reports the first 100. Any method that loops over hitsAlloc must finish
	/// before calling a helper that refills it.
	/// </summary>
	private Collider2D[] hitsAlloc;
	/// <summary>
	/// Second buffer so SetWallNearFrontY can probe the tiles above and below while it is still
	/// looping over hitsAlloc.
	/// </summary>
	private Collider2D[] hitsAlloc2;

	/// <summary>
	/// Origin tile for "SameType" comparisons. It is shared state, so nested setup calls overwrite
	/// it.
	/// </summary>
	private int origX;
	private int origY;

	void Awake ()
	{
		gc = GameController.gameController;
		loadLevel = GetComponent<LoadLevel>();

		// Initialize the tile data array
		tileArray = new TileData[loadLevel.levelSizeAxis * 16, loadLevel.levelSizeAxis * 16];
		for (int tempX = 0; tempX < loadLevel.levelSizeAxis * 16; tempX++)
		{
			for (int tempY = 0; tempY < loadLevel.levelSizeAxis * 16; tempY++)
			{
				tileArray[tempX, tempY] = new TileData();
			}
		}

		// Find all tilemaps
		tilemapWalls = GameObject.Find("TileMapWalls").GetComponent<tk2dTileMap>();
		tilemapWallTops = GameObject.Find("TileMapWallTops").GetComponent<tk2dTileMap>();
		tilemapFloors = GameObject.Find("TileMapFloors").GetComponent<tk2dTileMap>();
		tilemapFloors2 = GameObject.Find("TileMapFloors2").GetComponent<tk2dTileMap>();
		tilemapFloors3 = GameObject.Find("TileMapFloors3").GetComponent<tk2dTileMap>();
		tilemapFloors4 = GameObject.Find("TileMapFloors4").GetComponent<tk2dTileMap>();
		tilemapShadows = GameObject.Find("TileMapShadows").GetComponent<tk2dTileMap>();
		tilemapOverlays = GameObject.Find("TileMapOverlays").GetComponent<tk2dTileMap>();
		tileLogic = gc.GetComponent<TileLogic>();

		hitsAlloc = new Collider2D[100];
		hitsAlloc2 = new Collider2D[100];
	}

	void Start()
	{
	}

	// Run through all tiles on the Walls tilemap and setup the wall tiles for the first time
	public void SetupWallTiles ()
	{
		// Starts at 1 and stops one short of the edge because the neighbour checks read x-1, x+1,
		// y-1 and y+1 without bounds checks.
		for (int tempX = 1; tempX < loadLevel.levelSizeAxis * 16 - 1; tempX++)
		{
			for (int tempY = 1; tempY < loadLevel.levelSizeAxis * 16 - 1; tempY++)
			{
				if (WallExist(tempX, tempY))
				{
					SetupWallTile(tempX, tempY, string.Empty);
				}
				else if (tileArray[tempX, tempY].wallMaterial == "Door" || tileArray[tempX, tempY].wallMaterial == "Window")
				{
					SetupWallTile(tempX, tempY, string.Empty);
				}
			}
		}
	}

	// Run through all tiles on the Floors tilemap and setup the floor tiles for the first time
	public void SetupFloorTiles ()
	{
		// Keeps the same one-tile margin as the wall pass, because SetupFloorTile reads all eight
		// neighbours.
		for (int tempX = 1; tempX < loadLevel.levelSizeAxis * 16 - 1; tempX++)
		{
			for (int tempY = 1; tempY < loadLevel.levelSizeAxis * 16 - 1; tempY++)
			{
				// Floor layers 0, 3 and 4 are tiled independently. Layer 2 is never processed by
				// this pass.
				if (FloorExist(tempX, tempY, 0))
				{
					SetupFloorTile(tempX, tempY, 0);
				}
				if (FloorExist(tempX, tempY, 3))
				{
					SetupFloorTile(tempX, tempY, 3);
				}
				if (FloorExist(tempX, tempY, 4))
				{
					SetupFloorTile(tempX, tempY, 4);
				}
			}
		}
	}

	/// <summary>
	/// A plain existence check: any wall tile other than -1 counts, whatever its material.
	/// </summary>
	public bool WallExist (int x, int y)
	{
		bool mybool = WallExist(x, y, "None");
		return mybool;
	}

	// This function is used to check if a wall exists at a certain coordinate and has certain attributes
	public bool WallExist (int x, int y, string type)
	{
		// tk2d reports an empty cell as -1.
		if (type == "None") // This checks if a wall exists at a certain coordinate
		{
			if (tilemapWalls.GetTile(x, y, 0) != - 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		else if (type == "SameType") // This checks if a wall exists at a certain coordinate and it is the same type as the previous origX and origY
		{
			// Material is compared against the tile at origX, origY, so the answer depends on the
			// last Setup call.
			if (tilemapWalls.GetTile(x, y, 0) != - 1 && tileArray[x,y].wallMaterial == tileArray[origX,origY].wallMaterial)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		else if (type == "Shadow") // This checks if a wall exists at a certain coordinate and is meant for the purposes of checking for setting shadows. Things like doors and windows will return true
		{
			if (tilemapWalls.GetTile(x, y, 0) != - 1)
			{
				return true;
			}
			else if (tileArray[x,y].wallMaterial == "Door" || tileArray[x,y].wallMaterial == "Window")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		else if (type == "ShadowOtherWall") // This checks if a wall exists at a certain coordinate and is meant for the purposes of checking for setting shadows. Things like doors and windows will return true
		{
			// Reads tileArray[x-1, y], so x must be at least 1.
			if (tileArray[x,y].wallMaterial == "Door" || tileArray[x,y].wallMaterial == "Window")
			{
				return false;
			}
			
			else if (tileArray[x-1,y].wallMaterial == "Door" || tileArray[x-1,y].wallMaterial == "Window")
			{
				return false;
			}
			
			else if (tilemapWalls.GetTile(x, y, 0) != - 1 && tileArray[x,y].wallMaterial != tileArray[origX,origY].wallMaterial)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		else return false;
	}

	public bool FloorExist (int x, int y)
	{
		bool mybool = FloorExist(x, y, "None", 0);
		return mybool;
	}

	public bool FloorExist (int x, int y, int layerNum)
	{
		bool mybool = FloorExist(x, y, "None", layerNum);
		return mybool;
	}

	// This function is used to check if a floor exists at a certain coordinate and has certain attributes
	public bool FloorExist (int x, int y, string type, int layerNum)
	{
		// Only layers 0, 3 and 4 are handled. Any other layer number, including 2, always reports
		// no floor.
		if (layerNum == 0)
		{
			// For "SameType", a false result returns immediately instead of falling through to the
			// plain existence check.
			if (type == "SameType" && tilemapFloors.GetTile(x, y, 0) != - 1 && tileArray[x,y].floorMaterial == tileArray[origX,origY].floorMaterial) // This checks if a floor exists at a certain coordinate and it is the same type as the previous origX and origY
			{
				return true;
			}
			else if (type == "SameType") return false;
			
			if (tilemapFloors.GetTile(x, y, 0) != - 1) // this checks just if a floor exists at a certain coordinate
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		else if (layerNum == 3)
		{
			if (type == "SameType" && tilemapFloors3.GetTile(x, y, 0) != - 1 && tileArray[x,y].floorMaterial3 == tileArray[origX,origY].floorMaterial3) // This checks if a floor exists at a certain coordinate and it is the same type as the previous origX and origY
			{
				return true;
			}
			else if (type == "SameType") return false;
			
			if (tilemapFloors3.GetTile(x, y, 0) != - 1) // this checks just if a floor exists at a certain coordinate
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else if (layerNum == 4)
		{
			if (type == "SameType" && tilemapFloors4.GetTile(x, y, 0) != - 1 && tileArray[x,y].floorMaterial4 == tileArray[origX,origY].floorMaterial4) // This checks if a floor exists at a certain coordinate and it is the same type as the previous origX and origY
			{
				return true;
			}
			else if (type == "SameType") return false;
			
			if (tilemapFloors4.GetTile(x, y, 0) != - 1) // this checks just if a floor exists at a certain coordinate
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		else return false;
	}

	// This function is used to actually set a wall tile on the Walls tilemap based on the data from the original TMX map file if no destruction has happened
	public void setWall (int x, int y, int tileNum)
	{
		// Tile 1 is the plain wall body. It gets a random variant on top of the material offset so
		// long runs of wall don't repeat.
		if (tileNum == 1)
		{
			tilemapWalls.SetTile(x, y, 0, tileNum + tileArray[x,y].wallMaterialOffset + int.Parse(gc.rnd.RandomSelect("WallTiles", "RandomFloorsWalls")));
		}
		else if (tileNum > 3)
		{
			tilemapWalls.SetTile(x, y, 0, tileNum + 4);
		}
		else
		{
			tilemapWalls.SetTile(x, y, 0, tileNum + tileArray[x,y].wallMaterialOffset);
		}

		// Reads the value stored for the previous tile before it is overwritten below. If the old
		// tile was one of the wall-top-bearing shapes, its top is cleared first.
		int tempInt = tileArray[x,y].wallTileBeforeOffset;
		if (tempInt == 13 || tempInt == 14 || tempInt == 15 || tempInt == 22 || tempInt == 23 || tempInt == 26 || tempInt == 27) 
		{
			// A tile number of -1 clears the wall top, or with dynamic tops only marks that a top
			// was set.
			setWallTopSameY(x, y, -1);
		}

		// The raw index without the material offset. SetWallSizeX and the wall-top checks rely on
		// this value.
		tileArray[x,y].wallTileBeforeOffset = tileNum; // Keep track of the tile non destroyed version
	}

	// This function is used to actually set a floor tile on the Floors tilemap based on the data from the original TMX map file if no destruction has happened
	public void setFloor (int x, int y, int tileNum, int layerNum)
	{
		if (layerNum == 0)
		{
			// Hole tiles get their own random variant table, but only for edge tile 2.
			if (tileArray[x,y].hole)
			{
				if (tileNum == 2)
				{
					tilemapFloors.SetTile(x, y, 0, tileNum + tileArray[x,y].floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("HoleTiles", "RandomFloorsWalls")));
				}
				else
				{
					tilemapFloors.SetTile(x, y, 0, tileNum + tileArray[x,y].floorMaterialOffset);
				}
			}
			else if (tileNum == 1)
			{
				tilemapFloors.SetTile(x, y, 0, tileNum + tileArray[x,y].floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
			}
			else
			{
				tilemapFloors.SetTile(x, y, 0, tileNum + tileArray[x,y].floorMaterialOffset);
			}

			tileArray[x,y].floorTileBeforeOffset = tileNum; // Keep track of the tile non destroyed version
		}
		if (layerNum == 3)
		{
			// In the layer 3 and 4 branches, tile 0 writes the base Floors layer with layer 0's
			// offset, not this layer's own tilemap.
			if (tileNum == 0)
			{
				tilemapFloors.SetTile(x, y, 0, tileNum + tileArray[x,y].floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
			}
			else
			{
				tilemapFloors3.SetTile(x, y, 0, tileNum + tileArray[x,y].floorMaterialOffset3);
			}

			tileArray[x,y].floorTileBeforeOffset3 = tileNum; // Keep track of the tile non destroyed version
		}
		if (layerNum == 4)
		{
			if (tileNum == 0)
			{
				tilemapFloors.SetTile(x, y, 0, tileNum + tileArray[x,y].floorMaterialOffset + int.Parse(gc.rnd.RandomSelect("FloorTiles", "RandomFloorsWalls")));
			}
			else
			{
				tilemapFloors4.SetTile(x, y, 0, tileNum + tileArray[x,y].floorMaterialOffset4);
			}

			tileArray[x,y].floorTileBeforeOffset4 = tileNum; // Keep track of the tile non destroyed version
		}
	}

	// This function is used to actually set a shadow tile on the Shadows tilemap based on the data from the original TMX map file if no destruction has happened
	public void setShadow (int x, int y, int tileNum)
	{
		tilemapShadows.SetTile(x, y, 0, tileNum);
	}

	// This function is used to actually set a wall top tile on the Wall Tops tilemap based on the data from the original TMX map file if no destruction has happened
	bool justSetWallTop = false;
	/// <summary>
	/// While true, the static wall-top layer 0 is never written. Tops are built from the border
	/// layers 1 to 9 instead.
	/// </summary>
	private bool dynamicWallTops = true;
	public void setWallTop (int x, int y, int tileNum)
	{
		if (!dynamicWallTops)
		{
			// The material offset comes from the wall tile one row below (y-1), because the top is
			// drawn one row above its wall.
			tilemapWallTops.SetTile(x, y, 0, tileNum + tileArray[x,y-1].wallMaterialOffsetTop);
		}
		justSetWallTop = true;
		tileArray[x,y].wallTileBeforeOffsetTop = tileNum; // Keep track of the tile non destroyed version
	}
	public void setWallTopSameY (int x, int y, int tileNum)
	{
		if (!dynamicWallTops)
		{
			tilemapWallTops.SetTile(x, y, 0, tileNum + tileArray[x,y].wallMaterialOffsetTop);
		}
		justSetWallTop = true;
	}

	// The following setWallBorder functions determine which wall tops to actually make visible by setting the Wall Tops tilemap
	public void setWallBorderN (int x, int y, string borderType)
	{
		if (dynamicWallTops)
		{
			int layerNum = 1;
			switch (borderType)
			{
			case "None":
				tilemapWallTops.SetTile(x, y, layerNum, -1);
				break;
			case "All":
				// The frame is a base index plus the material top offset. For example, "ME" with
				// an offset of 40 gives frame 42.
				tilemapWallTops.SetTile(x, y, layerNum, 0 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "M":
				tilemapWallTops.SetTile(x, y, layerNum, 1 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "ME":
				tilemapWallTops.SetTile(x, y, layerNum, 2 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "MW":
				tilemapWallTops.SetTile(x, y, layerNum, 3 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "E":
				tilemapWallTops.SetTile(x, y, layerNum, 4 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "W":
				tilemapWallTops.SetTile(x, y, layerNum, 5 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "EW":
				tilemapWallTops.SetTile(x, y, layerNum, 6 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			}
		}
	}

	public void setWallBorderS (int x, int y, string borderType)
	{
		if (dynamicWallTops)
		{
			int layerNum = 2;
			switch (borderType)
			{
			case "None":
				tilemapWallTops.SetTile(x, y, layerNum, -1);
				break;
			case "All":
				tilemapWallTops.SetTile(x, y, layerNum, 7 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "M":
				tilemapWallTops.SetTile(x, y, layerNum, 8 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "ME":
				tilemapWallTops.SetTile(x, y, layerNum, 9 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "MW":
				tilemapWallTops.SetTile(x, y, layerNum, 10 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "E":
				tilemapWallTops.SetTile(x, y, layerNum, 11 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "W":
				tilemapWallTops.SetTile(x, y, layerNum, 12 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "EW":
				tilemapWallTops.SetTile(x, y, layerNum, 13 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			}
		}
	}

	public void setWallBorderE (int x, int y, string borderType)
	{
		if (dynamicWallTops)
		{
			int layerNum = 3;
			switch (borderType)
			{
			case "None":
				tilemapWallTops.SetTile(x, y, layerNum, -1);
				break;
			case "MS":
				tilemapWallTops.SetTile(x, y, layerNum, 16 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "MN":
				tilemapWallTops.SetTile(x, y, layerNum, 15 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "MAll":
				tilemapWallTops.SetTile(x, y, layerNum, 14 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			}
		}
	}

	public void setWallBorderW (int x, int y, string borderType)
	{
		if (dynamicWallTops)
		{
			int layerNum = 4;
			switch (borderType)
			{
			case "None":
				tilemapWallTops.SetTile(x, y, layerNum, -1);
				break;
			case "MS":
				tilemapWallTops.SetTile(x, y, layerNum, 23 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "MN":
				tilemapWallTops.SetTile(x, y, layerNum, 22 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "MAll":
				tilemapWallTops.SetTile(x, y, layerNum, 21 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			}
		}
	}

	public void setWallBorderSideE (int x, int y, string borderType)
	{
		if (dynamicWallTops)
		{
			int layerNum = 5;
			switch (borderType)
			{
			case "None":
				tilemapWallTops.SetTile(x, y, layerNum, -1);
				break;
			case "S":
				tilemapWallTops.SetTile(x, y, layerNum, 29 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			}
		}
	}

	public void setWallBorderSideW (int x, int y, string borderType)
	{
		if (dynamicWallTops)
		{
			int layerNum = 6;
			switch (borderType)
			{
			case "None":
				tilemapWallTops.SetTile(x, y, layerNum, -1);
				break;
			case "S":
				tilemapWallTops.SetTile(x, y, layerNum, 28 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			}
		}
	}

	public void setWallOverN (int x, int y, string borderType)
	{
		if (dynamicWallTops)
		{
			int layerNum = 7;
			switch (borderType)
			{
			case "None":
				tilemapWallTops.SetTile(x, y, layerNum, -1);
				break;
			case "All":
				tilemapWallTops.SetTile(x, y, layerNum, 35 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "M":
				tilemapWallTops.SetTile(x, y, layerNum, 36 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "E":
				tilemapWallTops.SetTile(x, y, layerNum, 37 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "W":
				tilemapWallTops.SetTile(x, y, layerNum, 38 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			}
		}
	}

	public void setWallOverS (int x, int y, string borderType)
	{
		if (dynamicWallTops)
		{
			int layerNum = 8;
			switch (borderType)
			{
			case "None":
				tilemapWallTops.SetTile(x, y, layerNum, -1);
				break;
			case "All":
				tilemapWallTops.SetTile(x, y, layerNum, 42 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "M":
				tilemapWallTops.SetTile(x, y, layerNum, 43 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "E":
				tilemapWallTops.SetTile(x, y, layerNum, 44 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			case "W":
				tilemapWallTops.SetTile(x, y, layerNum, 45 + tileArray[x,y-1].wallMaterialOffsetTop);
				break;
			}
		}
	}

	// This function looks at a piece of floor and determines what tile to set it using various SetFloor functions
	public void SetupFloorTile (int x, int y, int layerNum)
	{
		origX = x;
		origY = y;
		// All eight neighbours share the material, so this is an interior tile and gets a random
		// variant.
		if (FloorExist(x+1, y+1, "SameType", layerNum) && FloorExist(x+1, y, "SameType", layerNum) && FloorExist(x+1, y-1, "SameType", layerNum) && FloorExist(x, y-1, "SameType", layerNum) && FloorExist(x-1, y-1, "SameType", layerNum) && FloorExist(x-1, y, "SameType", layerNum) && FloorExist(x-1, y+1, "SameType", layerNum) && FloorExist(x, y+1, "SameType", layerNum))
		{
			setFloor(x, y, 1, layerNum);
		}
		else if (!FloorExist(x+1, y+1, "SameType", layerNum) && !FloorExist(x+1, y, "SameType", layerNum) && !FloorExist(x, y+1, "SameType", layerNum))
		{
			setFloor(x, y, 10, layerNum);
		}
		else if (!FloorExist(x-1, y, "SameType", layerNum) && !FloorExist(x-1, y+1, "SameType", layerNum) && !FloorExist(x, y+1, "SameType", layerNum))
		{
			setFloor(x, y, 11, layerNum);
		}
		else if (!FloorExist(x+1, y, "SameType", layerNum) && !FloorExist(x+1, y-1, "SameType", layerNum) && !FloorExist(x, y-1, "SameType", layerNum))
		{
			setFloor(x, y, 12, layerNum);
		}
		else if (!FloorExist(x, y-1, "SameType", layerNum) && !FloorExist(x-1, y-1, "SameType", layerNum) && !FloorExist(x-1, y, "SameType", layerNum))
		{
			setFloor(x, y, 13, layerNum);
		}
		else if (!FloorExist(x+1, y+1, "SameType", layerNum) && FloorExist(x, y-1, "SameType", layerNum) && FloorExist(x-1, y, "SameType", layerNum) && FloorExist(x, y+1, "SameType", layerNum) && FloorExist(x+1, y, "SameType", layerNum))
		{
			setFloor(x, y, 6, layerNum);
		}
		else if (!FloorExist(x-1, y+1, "SameType", layerNum) && FloorExist(x, y-1, "SameType", layerNum) && FloorExist(x-1, y, "SameType", layerNum) && FloorExist(x, y+1, "SameType", layerNum) && FloorExist(x+1, y, "SameType", layerNum))
		{
			setFloor(x, y, 7, layerNum);
		}
		else if (!FloorExist(x+1, y-1, "SameType", layerNum) && FloorExist(x, y-1, "SameType", layerNum) && FloorExist(x-1, y, "SameType", layerNum) && FloorExist(x, y+1, "SameType", layerNum) && FloorExist(x+1, y, "SameType", layerNum))
		{
			setFloor(x, y, 8, layerNum);
		}
		else if (!FloorExist(x-1, y-1, "SameType", layerNum) && FloorExist(x, y-1, "SameType", layerNum) && FloorExist(x-1, y, "SameType", layerNum) && FloorExist(x, y+1, "SameType", layerNum) && FloorExist(x+1, y, "SameType", layerNum))
		{
			setFloor(x, y, 9, layerNum);
		}
		else if (!FloorExist(x, y+1, "SameType", layerNum))
		{
			setFloor(x, y, 2, layerNum);
		}
		else if (!FloorExist(x, y-1, "SameType", layerNum))
		{
			setFloor(x, y, 3, layerNum);
		}
		else if (!FloorExist(x+1, y, "SameType", layerNum))
		{
			setFloor(x, y, 4, layerNum);
		}
		else if (!FloorExist(x-1, y, "SameType", layerNum))
		{
			setFloor(x, y, 5, layerNum);
		}
	}

	// This function looks at everything including the wall tiles and possible yet weird wall tops to determine if a wall coord is the front side of a wall
	public bool isWallFront (int x, int y)
	{
		int offset = tileArray[x,y].wallMaterialOffset;
		int tempInt = tileArray[x,y+1].wallTileBeforeOffsetTop;
		
		if ((tempInt >= 0 + offset && tempInt <= 19 + offset) || (tempInt == 36 + offset || tempInt == 37 + offset || tempInt == 40 + offset || tempInt == 41 + offset || tempInt == 42 + offset || tempInt == 43 + offset) || (tempInt >= 45 + offset && tempInt <= 61 + offset))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adjusts the collider of the wall one row below (y-1) by probing two and three rows below for
	/// more wall. A door on either probed tile makes that probe count as empty.
	/// </summary>
	public void SetWallNearFrontY (int x, int y)
	{
		// Tile x maps to world x * 0.64, so tile 10 is at 6.4 units.
		int size = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, (y-1) * 0.64f), hitsAlloc);

		for (int i = 0; i < size; i++)
		{
			Collider2D hit = hitsAlloc[i];
			
			if (hit.CompareTag ("Wall"))
			{
				BoxCollider2D wallCollider = hit.GetComponent<BoxCollider2D>(); 
				// Every positive height is rewritten, so the window case below never runs.
				if (wallCollider.size.y > 0)
				{
					// Look above and below
					int size2 = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, (y-2) * 0.64f), hitsAlloc2);
					bool above = false;
					for (int i2 = 0; i2 < size2; i2++)
					{
						Collider2D hit2 = hitsAlloc2[i2];
						if (hit2.CompareTag ("Wall"))
						{
							above = true;
						}
					}
					size2 = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, (y-3) * 0.64f), hitsAlloc2);
					bool below = false;
					for (int i2 = 0; i2 < size2; i2++)
					{
						Collider2D hit2 = hitsAlloc2[i2];
						if (hit2.CompareTag ("Wall"))
						{
							below = true;
						}
					}
					
					// The guard keeps y-3 from going below zero when indexing tileArray.
					if (y > 3)
					{
						if (tileArray[x,y-2].wallMaterial == "Door")
						{
							above = false;
						}
						if (tileArray[x,y-3].wallMaterial == "Door")
						{
							below = false;
						}
					}
					
					// Only "above" decides the result: 0.88 high at offset 0.1 when there is wall
					// above, otherwise 0.72 at 0.24. "below" does not change the outcome.
					if (below && above)
					{
						wallCollider.size = new Vector2(wallCollider.size.x, 0.88f);
						wallCollider.offset = new Vector2(wallCollider.offset.x, 0.1f);
					}
					else if (!below && above)
					{
						wallCollider.size = new Vector2(wallCollider.size.x, 0.88f);
						wallCollider.offset = new Vector2(wallCollider.offset.x, 0.1f);
					}
					else if (below && !above)
					{
						wallCollider.size = new Vector2(wallCollider.size.x, 0.72f);
						wallCollider.offset = new Vector2(wallCollider.offset.x, 0.24f);
					}
					else if (!below && !above)
					{
						wallCollider.size = new Vector2(wallCollider.size.x, 0.72f);
						wallCollider.offset = new Vector2(wallCollider.offset.x, 0.24f);
					}
				}
				else if (wallCollider.size.y == 0.44f) // Window special case
				{
					wallCollider.size = new Vector2(wallCollider.size.x, wallCollider.size.y + 0.2f);
					wallCollider.offset = new Vector2(wallCollider.offset.x, 0.2f);
				}
			}
		}
	}

	/// <summary>
	/// Shortens myBox to 0.8 high when the wall one row above has one of the two listed collider
	/// heights. Exact float equality means only heights set to exactly those literals match.
	/// </summary>
	public void SetWallNearFrontY2 (int x, int y, BoxCollider2D myBox)
	{
		int size = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, (y+1) * 0.64f), hitsAlloc);

		for (int i = 0; i < size; i++)
		{
			Collider2D hit = hitsAlloc[i];
			
			if (hit.CompareTag ("Wall"))
			{
				BoxCollider2D wallCollider = hit.GetComponent<BoxCollider2D>(); 

				if (wallCollider.size.y == 0.48f || wallCollider.size.y == 0.32f) // Small Brick or Small Wood
				{
					myBox.size = new Vector2(myBox.size.x, 0.8f);
					myBox.offset = new Vector2(myBox.offset.x, 0.18f);
				}
			}
		}
	}

	/// <summary>
	/// Swaps in the near-door light obstacle sprite, lowered by 0.16, on this tile's wall when wall
	/// lies above but not to either side.
	/// </summary>
	public void DetermineDoorLightObstacle (int x, int y, BoxCollider2D myBox)
	{
		bool above = false;
		bool right = false;
		bool left = false;
		int size = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, (y+1) * 0.64f), hitsAlloc);
		for (int i = 0; i < size; i++)
		{
			Collider2D hit = hitsAlloc[i];
			if (hit.CompareTag ("Wall"))
			{
				above = true;
			}
		}
		size = Physics2D.OverlapPointNonAlloc(new Vector2((x+1) * 0.64f, (y) * 0.64f), hitsAlloc);
		for (int i = 0; i < size; i++)
		{
			Collider2D hit = hitsAlloc[i];
			if (hit.CompareTag ("Wall"))
			{
				right = true;
			}
		}
		size = Physics2D.OverlapPointNonAlloc(new Vector2((x-1) * 0.64f, (y) * 0.64f), hitsAlloc);
		for (int i = 0; i < size; i++)
		{
			Collider2D hit = hitsAlloc[i];
			if (hit.CompareTag ("Wall"))
			{
				left = true;
			}
		}

		if (above && !right && !left)
		{
			size = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, y * 0.64f), hitsAlloc);
			for (int i = 0; i < size; i++)
			{
				Collider2D hit = hitsAlloc[i];
				if (hit.CompareTag ("Wall"))
				{
					// The empty catch swallows the error when the wall has no "LightObstacle"
					// child or no SpriteRenderer.
					try
					{
						SpriteRenderer lightObstacle = hit.transform.FindChild("LightObstacle").GetComponent<SpriteRenderer>();
						lightObstacle.sprite = LightObstacleNearDoor;
						lightObstacle.transform.position = new Vector3(lightObstacle.transform.position.x, lightObstacle.transform.position.y - 0.16f, lightObstacle.transform.position.z);
					}
					catch
					{
					}
				}
			}
		}
	}

	// The following function comprehensively deals with the different setups required for a Wall tile which includes setting the actual tile, but also the wall tops by calling the shadow function
	public void SetupWallTile (int x, int y, string setupType)
	{
		origX = x; // This is for functions that determine if tile exists with same attributes. Please see WallExist function
		origY = y;

		if (setupType != "change" || WallExist(x, y, "Shadow"))
		{
			if (tileArray[x, y].wallMaterial != "Door" && tileArray[x, y].wallMaterial != "Window")
			{
				tileLogic.SetupWalls(x, y); // this decides what tile number to set on the Walls tilemap
			}
			if (tileArray[x, y].isNearDoor > 0)
			{
				tileLogic.setupWallNearDoor(x, y, tileArray[x, y].isNearDoor); // decides what tile number to use on wall near doors
			}

			tileLogic.SetupShadows(x, y); // this decides what tile number to set on the Shadows tilemap

			if (tileArray[x, y].wallMaterial == "Door" || tileArray[x, y].wallMaterial == "Window")
			{
				int size = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, y * 0.64f), hitsAlloc);
				for (int i = 0; i < size; i++)
				{
					Collider2D hit = hitsAlloc[i];
					if (hit.CompareTag ("ObjectReal"))
					{
						if (hit.GetComponent<ObjectReal>().direction == "W")
						{
							setShadow(x, y, 26);
						}
						else if (hit.GetComponent<ObjectReal>().direction == "E")
						{
							setShadow(x, y, 26);
						}
					}
				}
			}
		}

		int myOffset = tileArray[x,y].wallMaterialOffset;
		int tempInt = tilemapWalls.GetTile(x, y, 0);
		bool aWindow = false;
		// At y = 159, the top row of a 160-tile map, there is no y+1 row to read.
		if (y != 159)
		{
			if (tileArray[x,y+1].wallTileBeforeOffsetTop == 29)
			{
				aWindow = true;
			}
		}
		
		// This range marks the front face of a wall. The five fixed indices are matched without
		// the material offset.
		if ((tempInt <= 7 + myOffset && tempInt >= 0 + myOffset) || (tempInt == 20) || (tempInt == 21) || (tempInt == 24) || (tempInt == 25) || (tempInt == 28))
		{
			if (tileArray[x,y].wallSide == "Front")
			{
				// A tile that already has a Front prefab only gets its collider resized, and only
				// when a wall top was set during this call.
				if (justSetWallTop)
				{
					int size = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, y * 0.64f), hitsAlloc);
					for (int i = 0; i < size; i++)
					{
						Collider2D hit = hitsAlloc[i];
						
						if (hit.CompareTag ("Wall"))
						{
							BoxCollider2D wallCollider = hit.GetComponent<BoxCollider2D>(); 
							if (tileArray[x,y].isNearWindowS > 0)
							{
								wallCollider.size = new Vector2(0.4f, 0.48f);
								wallCollider.offset = new Vector2(0f, 0.32f);
							}
							
							// Determine how long the height of the wall collider should be
							SetWallNearFrontY(x, y);
						}
					}
				}
			}

			else if (gc.serverPlayer || !gc.loadComplete)
			{
				// A Top prefab on this tile is replaced with a Front one. Destroy is deferred to
				// the end of the frame, so the old collider is still there for the overlap queries
				// below.
				if (tileArray[x,y].wallSide == "Top")
				{
					int size = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, y * 0.64f), hitsAlloc);
					for (int i = 0; i < size; i++)
					{
						Collider2D hit = hitsAlloc[i];
						if (hit.CompareTag ("Wall"))
						{
							Destroy(hit.gameObject);
						}
					}
				}

				// An unknown material, or "Border", falls back to the normal wall prefab.
				GameObject myPrefab = loadLevel.wallNormalFrontPrefab as GameObject;
				if (tileArray[x,y].wallMaterial == string.Empty)
				{
					myPrefab = loadLevel.wallNormalFrontPrefab as GameObject;
				}
				else if (tileArray[x,y].wallMaterial == "Normal")
				{
					myPrefab = loadLevel.wallNormalFrontPrefab as GameObject;
				}
				else if (tileArray[x,y].wallMaterial == "Wood")
				{
					myPrefab = loadLevel.wallWoodFrontPrefab as GameObject;
				}
				else if (tileArray[x,y].wallMaterial == "Border")
				{
					myPrefab = loadLevel.wallNormalFrontPrefab as GameObject;
				}
				else if (tileArray[x,y].wallMaterial == "Steel")
				{
					myPrefab = loadLevel.wallSteelFrontPrefab as GameObject;
				}
				// Tile positions are corner-based. Adding 0.32, half of a 0.64 tile, centres the
				// collider on the tile.
				Vector2 myPos = new Vector2(tilemapWalls.GetTilePosition(x, y).x + 0.32f, tilemapWalls.GetTilePosition(x, y).y + 0.32f); // This is to make wall placement offset to exactly 0.32f from the side so colliders work as they should (to center them out)
				GameObject newWall = Instantiate(myPrefab, myPos, transform.rotation) as GameObject;
				if (!gc.serverPlayer)
				{
					// Client-side copies go into gc.wallsList.
					gc.wallsList.Add(newWall);
				}
				newWall.transform.parent = gc.wallsNest.transform;
				newWall.name = "(" + x + "." + y + ") " + myPrefab.name;

				// Recording the side keeps later setup calls from spawning a second prefab on this
				// tile.
				tileArray[x,y].wallSide = "Front"; // State that we've set the appropriate prefab on the tile array

				if (tileArray[x,y].wallMaterial == "Border" || tileArray[x,y].wallMaterial == "Steel")
				{
					// Border and steel walls go on layer 9, apart from the other walls.
					newWall.layer = 9;
				}

				if (gc.multiplayerMode && gc.serverPlayer)
				{
					UnityEngine.Networking.NetworkServer.Spawn(newWall);
				}

				// Add to list of objects also for pathfinding purposes
				ColliderInfo newColliderInfo = new ColliderInfo();
				newColliderInfo.go = newWall.gameObject;
				newColliderInfo.pos = newWall.transform.position;
				newColliderInfo.collider = newWall.GetComponent<BoxCollider2D>();
				gc.collidersList.Add(newColliderInfo);

				if (justSetWallTop)
				{
					BoxCollider2D wallCollider = newWall.GetComponent<BoxCollider2D>();
					if (tileArray[x,y].isNearWindowS > 0)
					{
						wallCollider.size = new Vector2(0.4f, 0.48f);
						wallCollider.offset = new Vector2(0f, 0.32f);
					}
					
					// Determine how long the height of the wall collider should be
					SetWallNearFrontY(x, y);
				}
			}
		}
		else if (!aWindow)
		{
			// Set Wall Tops
			// Add to list of objects for pathfinding purposes
			if (tilemapWalls.GetTile(x, y, 0) != - 1)
			{
				if (tileArray[x,y].wallSide == "Top")
				{
					if (justSetWallTop)
					{
						int size = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, y * 0.64f), hitsAlloc);
						for (int i = 0; i < size; i++)
						{
							Collider2D hit = hitsAlloc[i];
							
							if (hit.CompareTag ("Wall"))
							{
								BoxCollider2D wallCollider = hit.GetComponent<BoxCollider2D>(); 
								wallCollider.size = new Vector2(0.64f, 0.72f);
								wallCollider.offset = new Vector2(0f, 0.04f);

								// Determine how long the height of the wall collider should be
								SetWallNearFrontY2(x, y, wallCollider);

								// Runs only while the level loads, so a mid-game rebuild does not
								// move the light obstacle a second time.
								if (!gc.loadComplete) // we are not in the middle of a game, so we should determine a light obstacle for this door
								{
									DetermineDoorLightObstacle(x, y, wallCollider);
								}
							}
						}
					}
				}

				else if (gc.serverPlayer || !gc.loadComplete)
				{
					if (tileArray[x,y].wallSide == "Front")
					{
						int size = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, y * 0.64f), hitsAlloc);
						for (int i = 0; i < size; i++)
						{
							Collider2D hit = hitsAlloc[i];
							if (hit.CompareTag ("Wall"))
							{
								Destroy(hit.gameObject);
							}
						}
					}

					GameObject myPrefab = loadLevel.wallNormalPrefab as GameObject;

					if (tileArray[x,y].wallMaterial == string.Empty)
					{
						myPrefab = loadLevel.wallNormalPrefab as GameObject;
					}
					else if (tileArray[x,y].wallMaterial == "Normal")
					{
						myPrefab = loadLevel.wallNormalPrefab as GameObject;
					}
					else if (tileArray[x,y].wallMaterial == "Wood")
					{
						myPrefab = loadLevel.wallWoodPrefab as GameObject;
					}
					else if (tileArray[x,y].wallMaterial == "Border")
					{
						myPrefab = loadLevel.wallNormalPrefab as GameObject;
					}
					else if (tileArray[x,y].wallMaterial == "Steel")
					{
						myPrefab = loadLevel.wallSteelPrefab as GameObject;
					}
					Vector2 myPos = new Vector2(tilemapWalls.GetTilePosition(x, y).x + 0.32f, tilemapWalls.GetTilePosition(x, y).y + 0.32f); // This is to make wall placement offset to exactly 0.32f from the side so colliders work as they should (to center them out)
					GameObject newWall = Instantiate(myPrefab, myPos, transform.rotation) as GameObject;
					if (!gc.serverPlayer)
					{
						gc.wallsList.Add(newWall);
					}
					newWall.transform.parent = gc.wallsNest.transform;
					newWall.name = "(" + x + "." + y + ") " + myPrefab.name;
					
					tileArray[x,y].wallSide = "Top"; // State that we've set the appropriate prefab on the tile array

					if (tileArray[x,y].wallMaterial == "Border" || tileArray[x,y].wallMaterial == "Steel")
					{
						newWall.layer = 9;
					}

					if (gc.multiplayerMode && gc.serverPlayer)
					{
						UnityEngine.Networking.NetworkServer.Spawn(newWall);
					}

					// Add to list of objects also for pathfinding purposes
					ColliderInfo newColliderInfo = new ColliderInfo();
					newColliderInfo.go = newWall.gameObject;
					newColliderInfo.pos = newWall.transform.position;
					newColliderInfo.collider = newWall.GetComponent<BoxCollider2D>();
					gc.collidersList.Add(newColliderInfo);

					if (justSetWallTop)
					{
						BoxCollider2D wallCollider = newWall.GetComponent<BoxCollider2D>();
						wallCollider.size = new Vector2(0.64f, 0.72f);
						wallCollider.offset = new Vector2(0f, 0.04f);
						
						// Determine how long the height of the wall collider should be
						SetWallNearFrontY2(x, y, wallCollider);
					}
				}
			}
		}

		// Check for adjoining walls and size appropriately
		int size2 = Physics2D.OverlapPointNonAlloc(new Vector2(x * 0.64f, y * 0.64f + 0.08f), hitsAlloc);
		for (int i = 0; i < size2; i++)
		{
			Collider2D hit = hitsAlloc[i];
			if (hit.CompareTag ("Wall"))
			{
				SetWallSizeX(x, y, hit.gameObject);
			}
		}

		// Sanity Check
		// Map Generator forms weird wall tops
		// Turns out this is a map generator issue
		// But since there is the possibility of users generating a bad map with the same issue, it still bears looking into
		int tileCheck = tileArray[x,y].wallTileBeforeOffset;
		if (!WallExist(x, y))
		{
			tileCheck = 0;
		}
		if (tileCheck == 13) 
		{
			setWallTopSameY(x, y, 8);
		}
		else if (tileCheck == 14)
		{
			setWallTopSameY(x, y, 10);
		}
		else if (tileCheck == 15)
		{
			setWallTopSameY(x, y, 11);
		}
		else if (tileCheck == 22)
		{
			setWallTopSameY(x, y, 10);
		}
		else if (tileCheck == 23)
		{
			setWallTopSameY(x, y, 11);
		}
		else if (tileCheck == 26)
		{
			setWallTopSameY(x, y, 11);
		}
		else if (tileCheck == 27)
		{
			setWallTopSameY(x, y, 10);
		}

		// Cleared so the flag set by this tile's TileLogic calls does not leak into the next tile.
		justSetWallTop = false;
	}

	// This function makes sure that walls are sized correctly so we don't see gaps in the corners
	public void SetWallSizeX(int x, int y, GameObject myWall)
	{
		// Widths by shape: straight 0.64, narrow 0.4, L-ends 0.52 shifted ±0.06. For example, 0.52
		// at +0.06 covers -0.2 to 0.32 about the centre and reaches the right tile edge.
		BoxCollider2D wallCollider = myWall.GetComponent<BoxCollider2D>(); 
		int tempInt = tileArray[x,y].wallTileBeforeOffset;
		
		if (tempInt == 1 || tempInt == 5 || tempInt == 24 || tempInt == 25 || tempInt == 28 || tempInt == 29 || tempInt == 30 || tempInt == 31 || tempInt == 32 || tempInt == 33 || tempInt == 34 || tempInt == 35)
		{
			wallCollider.size = new Vector2(0.64f, wallCollider.size.y);
			wallCollider.offset = new Vector2(0f, wallCollider.offset.y);
		}
		
		else if (tempInt == 0 || tempInt == 4 || tempInt == 9 || tempInt == 10 || tempInt == 11 || tempInt == 13 || tempInt == 14 || tempInt == 15 || tempInt == 26 || tempInt == 27)
		{
			wallCollider.size = new Vector2(0.4f, wallCollider.size.y); // 0.4
			wallCollider.offset = new Vector2(0f, wallCollider.offset.y);
		}
		
		else if (tempInt == 2 || tempInt == 6 || tempInt == 18 || tempInt == 21 || tempInt == 22)
		{
			wallCollider.size = new Vector2(0.52f, wallCollider.size.y); // Extend on X axis 0.12f
			wallCollider.offset = new Vector2(0.06f, wallCollider.offset.y);
		}
		
		else if (tempInt == 3 || tempInt == 7 || tempInt == 19 || tempInt == 20 || tempInt == 23)
		{
			// End of L piece
			wallCollider.size = new Vector2(0.52f, wallCollider.size.y); // Extend on X axis 0.12f
			wallCollider.offset = new Vector2(-0.06f, wallCollider.offset.y);
		}
	}

	// The following function is used whenever a wall is destroyed to generate a hole
	public void DestroyDoorsWindowsNearWalls(float x, float y, Agent lastHitByAgent)
	{
		int tileXCoord, tileYCoord;
		tilemapWalls.GetTileAtPosition(new Vector2(x, y), out tileXCoord, out tileYCoord);

		if (gc.loadComplete)
		{
			if (tileArray[tileXCoord, tileYCoord].isNearDoorGeneral)
			{
				for (int i = 0; i < gc.objectRealList.Count; i++)
				{
					if (gc.objectRealList[i].objectName == "Door")
					{
						if (Vector2.Distance(gc.objectRealList[i].tr.position, new Vector2(x, y)) < 2f * 0.64f)
						{
							if (lastHitByAgent != null)
							{
								gc.objectRealList[i].lastHitByAgent = lastHitByAgent;
							}
							gc.objectRealList[i].DestroyMe();
							// The break makes each call destroy at most one object.
							break;
						}
					}
					else if (gc.objectRealList[i].objectName == "Window")
					{
						if (Vector2.Distance(gc.objectRealList[i].tr.position, new Vector2(x, y)) < 2f * 0.64f)
						{
							// Unbroken windows spawn shards before being destroyed.
							Window thisWindow = gc.objectRealList[i] as Window;
							if (!thisWindow.broken)
							{
								thisWindow.SpawnShards(null);
							}
							if (lastHitByAgent != null)
							{
								gc.objectRealList[i].lastHitByAgent = lastHitByAgent;
							}
							thisWindow.SpecialWindowDestroy(null);
							break;
						}
					}
					else if (gc.objectRealList[i].attachedToWall)
					{
						if (Vector2.Distance(gc.objectRealList[i].tr.position, new Vector2(x, y)) < 2f * 0.64f)
						{
							if (lastHitByAgent != null)
							{
								gc.objectRealList[i].lastHitByAgent = lastHitByAgent;
							}

							gc.objectRealList[i].DestroyMe();
							break;
						}
					}
				}
			}
		}
	}

	// This function destroys a wall tile and runs other important functions
	public void DestroyWallTileAtPosition (float x, float y, bool checkPrisonWallDown, Agent lastHitByAgent)
	{
		DestroyWallTileAtPosition(x, y, Vector3.zero, checkPrisonWallDown, lastHitByAgent, false);
	}
	public void DestroyWallTileAtPosition (float x, float y, bool checkPrisonWallDown, Agent lastHitByAgent, bool burntDown)
	{
		DestroyWallTileAtPosition(x, y, Vector3.zero, checkPrisonWallDown, lastHitByAgent, burntDown);
	}
	
	// Destroy wall tile and collider if It is a client
	public List<Vector2> destroyedWalls = new List<Vector2>();
	/// <summary>
	/// A non-zero objectPos comes from a network message carrying the wall's position. On a client
	/// it skips the wall object removal and triggers the wreckage fallback below.
	/// </summary>
	public void DestroyWallTileAtPosition (float x, float y, Vector3 objectPos, bool checkPrisonWallDown, Agent lastHitByAgent, bool burntDown)
	{
		int tileXCoord, tileYCoord;
		// During play the collider lookup is raised by 0.12 so it hits the wall body.
		float offset = 0;
		if (gc.loadComplete)
		{
			offset = 0.12f;
		}
		tilemapWalls.GetTileAtPosition(new Vector2(x, y), out tileXCoord, out tileYCoord);
		int myOffset = tileArray[tileXCoord, tileYCoord].wallMaterialOffset;

		if (gc.serverPlayer)
		{
			// Doors near walls are found through the tile's flags, which DestroyWallTile resets,
			// so this call has to come first.
			DestroyDoorsWindowsNearWalls(x, y, lastHitByAgent); // This must go now since it needs to run before the tile is changed
		}

		DestroyWallTile(tileXCoord, tileYCoord, checkPrisonWallDown);


		GameObject myWall = IsOverlapping(new Vector2(x, y + offset), "Wall");
		if (gc.serverPlayer || objectPos == Vector3.zero)
		{
			// Removing inside foreach is allowed only because the loop breaks right after.
			foreach (ColliderInfo collider in gc.collidersList)
			{
				if (collider.go == myWall)
				{
					gc.collidersList.Remove(collider);
					break;
				}
			}
		}

		if (gc.loadComplete)
		{
			gc.spawnerMain.SpawnParticleEffect("WallDestroyed", new Vector2(x, y), 0f);
		}

		if (gc.serverPlayer || objectPos == Vector3.zero)
		{
			// Applies the wall's GraphUpdateScene before it is destroyed so the A* graph is
			// rescanned for this spot.
			if (myWall != null && gc.loadComplete && gc.serverPlayer)
			{
				myWall.GetComponent<Pathfinding.GraphUpdateScene>().Apply(); // Apply GraphUpdateScenes once more just in case depending on the type of wall we are regenerating the scans properly
			}
			// Destroy(null) does nothing, so a missing wall is harmless here.
			Destroy(myWall);

			// Destroy remaining Fire
			if (gc.serverPlayer)
			{
				foreach (Fire fire in gc.firesList)
				{
					if (fire.burningObject == myWall && !fire.destroying)
					{
						fire.timeLeft = 0;
						fire.DestroyMe();
					}
				}
			}
		}

		// Spawn Wall Wreckage
		string wallType = string.Empty;
		// Wreckage type comes from the material offset. An offset not listed leaves wallType
		// empty, and the sprite names become "Wreckage1" to "Wreckage3".
		if (myOffset == 0 || myOffset == 116 || myOffset == 148 || myOffset == 156 || myOffset == 164) // Normal
		{
			wallType = "WallBrick";
		}
		else if (myOffset == 36 || myOffset == 130 || myOffset == 172 || myOffset == 180 || myOffset == 188) // Wood
		{
			wallType = "WallWood";
		}
		else if (myOffset == 108 || myOffset == 138 || myOffset == 196 || myOffset == 204 || myOffset == 212) // Steel
		{
			wallType = "WallSteel";
		}
		else if (myOffset == 72 || myOffset == 244 || myOffset == 220 || myOffset == 228 || myOffset == 236) // Border Steel
		{
			wallType = "WallBorder";
		}

		bool spawned = false;
		if (gc.loadComplete && myWall != null)
		{
			objectPos = myWall.transform.position;
			StartCoroutine(WallWreckage(objectPos, wallType, burntDown));
			spawned = true;
			if (gc.multiplayerMode)
			{
				if (gc.serverPlayer)
				{
					bool isFugitive = false;
					// An agent with isPlayer above zero sends the RPC through its own objectMult,
					// unless the wall burnt down. Otherwise the local player's objectMult is used.
					if (lastHitByAgent != null && !burntDown)
					{
						if (lastHitByAgent.isPlayer > 0)
						{
							isFugitive = true;
						}
					}

					if (isFugitive)
					{
						lastHitByAgent.objectMult.CallRpcDestroyWall(new Vector2(x, y), objectPos, burntDown);
					}
					else
					{
						gc.playerAgent.objectMult.CallRpcDestroyWall(new Vector2(x, y), objectPos, burntDown);
					}
				}
				else
				{
					// Clients ask the server through a command. The server then runs this again
					// with objectPos set.
					gc.playerAgent.objectMult.CallCmdDestroyWall(new Vector2(x, y), objectPos, burntDown);
				}
			}
		}

		// For some weird reason some clients didn't seem to spawn wreckage
		if (!gc.serverPlayer && objectPos != Vector3.zero && !spawned)
		{
			StartCoroutine(WallWreckage(objectPos, wallType, burntDown));
		}

		if (gc.serverPlayer)
		{
			// Only the server records destroyed walls, by world position.
			destroyedWalls.Add(new Vector2(x, y));
		}
	}

	/// <summary>
	/// Spawns three wreckage pieces 0.1 seconds apart, reusing one InvItem and changing its sprite
	/// each time.
	/// </summary>
	public IEnumerator WallWreckage(Vector3 otherPos, string wallType, bool burntDown)
	{
		yield return new WaitForSeconds(0.1f);
		InvItem wreckage = new InvItem();
		wreckage.invItemName = "Wreckage";
		wreckage.SetupDetails(false);
		wreckage.LoadItemSprite(wallType + "Wreckage1");
		Item thisWreckage = gc.spawnerMain.SpawnWreckage(otherPos, wreckage, null, null, burntDown);
		thisWreckage.wallType = wallType;
		yield return new WaitForSeconds(0.1f);
		wreckage.LoadItemSprite(wallType + "Wreckage2");
		thisWreckage = gc.spawnerMain.SpawnWreckage(otherPos, wreckage, null, null, burntDown);
		thisWreckage.wallType = wallType;
		yield return new WaitForSeconds(0.1f);
		wreckage.LoadItemSprite(wallType + "Wreckage3");
		thisWreckage = gc.spawnerMain.SpawnWreckage(otherPos, wreckage, null, null, burntDown);
		thisWreckage.wallType = wallType;
	}

	public void DestroyWallTile (int x, int y, bool checkPrisonWallDown)
	{
		tilemapWalls.SetTile(x, y, 0, -1);
		// The wall top sits on the row above, so it is cleared at y+1.
		tilemapWallTops.SetTile(x, y+1, 0, -1); // Set up
		
		if (dynamicWallTops)
		{
			// Clear the dynamic wall top layers
			setWallBorderN(x, y+1, "None");
			setWallBorderS(x, y+1, "None");
			setWallBorderE(x, y+1, "None");
			setWallBorderW(x, y+1, "None");
			setWallBorderSideE(x, y+1, "None");
			setWallBorderSideW(x, y+1, "None");
			setWallOverN(x, y+1, "None");
			setWallOverS(x, y+1, "None");
			// Wall-top layer 9 has no setter, so it is cleared directly.
			tilemapWallTops.SetTile(x, y+1, 9, -1);
		}
		
		// Destroy shadows
		tilemapShadows.SetTile(x+1, y, 0, -1);
		tilemapShadows.SetTile(x, y+1, 0, -1);
		tilemapShadows.SetTile(x+1, y+1, 0, -1);
		
		// Reset wallSize to None so we can set wall prefab size to 0
		// This deals with the collider size increase issue
		tileArray[x,y].wallSide = string.Empty;
		
		// Update Around tiles
		SetupWallTile(x+1, y, "change");
		SetupWallTile(x-1, y, "change");
		SetupWallTile(x, y+1, "change");
		SetupWallTile(x, y-1, "change");
		SetupWallTile(x+1, y+1, "change");
		SetupWallTile(x+1, y-1, "change");
		SetupWallTile(x-1, y+1, "change");
		SetupWallTile(x-1, y-1, "change");
		
		if (checkPrisonWallDown && gc.serverPlayer)
		{
			PrisonWallDownCheck(x, y);
		}
		
		// Rebuilding the meshes is deferred while the level loads, when the whole map is built at
		// once.
		if (gc.loadComplete)
		{
			tilemapWalls.Build();
			tilemapWallTops.Build();
			tilemapShadows.Build();
			gc.minimap.UpdateMiniMapTile(x, y);
		}
		
		DirtyWalls();
	}
	
	public string GetWallMaterial (float x, float y)
	{
		int tileXCoord, tileYCoord;
		tilemapWalls.GetTileAtPosition(new Vector2(x, y), out tileXCoord, out tileYCoord);
		return tileArray[tileXCoord, tileYCoord].wallMaterial;
	}

	// This function destroys the shadows around a door that is destroyed or only has walls near it or no walls near it which means door shadows should change or be destroyed completely
	public void ToggleDoorAtPosition (float x, float y, bool destroyed)
	{
		int tileXCoord, tileYCoord;
		tilemapWalls.GetTileAtPosition(new Vector2(x, y), out tileXCoord, out tileYCoord);

		ToggleDoor(tileXCoord, tileYCoord, destroyed);
	}
	public void ToggleDoor (int x, int y, bool destroyed)
	{
		// Three states: closing a "DoorOpen" door restores "Door", destroyed clears the material,
		// and anything else becomes "DoorOpen". A "Door" that is not destroyed therefore opens.
		if (tileArray[x,y].wallMaterial == "DoorOpen" && !destroyed) // No Destroy and door is opened, set wallMaterial tile to door
		{
			tileArray[x,y].wallMaterial = "Door";
		}
		else if (destroyed) // Destroy is set to true, no matter what set the wallMaterial tile to ""
		{
			tileArray[x,y].wallMaterial = string.Empty;
		}
		else // Otherwise set to DoorOpen
		{
			tileArray[x,y].wallMaterial = "DoorOpen";
		}
		
		if (destroyed)
		{
			tilemapShadows.SetTile(x, y, 0, -1);
			tilemapShadows.SetTile(x+1, y, 0, -1);
			tilemapShadows.SetTile(x, y+1, 0, -1);
			tilemapShadows.SetTile(x+1, y+1, 0, -1);
		}
		
		SetupWallTile(x, y, "change");
		SetupWallTile(x+1, y, "change");
		SetupWallTile(x-1, y, "change");
		SetupWallTile(x, y+1, "change");
		SetupWallTile(x, y-1, "change");
		SetupWallTile(x+1, y+1, "change");
		SetupWallTile(x+1, y-1, "change");
		SetupWallTile(x-1, y+1, "change");
		SetupWallTile(x-1, y-1, "change");
		
		// No wall above or below means the door runs horizontally. Shadows are removed on
		// whichever side lacks a wall.
		if (!WallExist(x, y+1, "Shadow") && !WallExist(x, y-1, "Shadow")) // This is horizontal door
		{
			if (!WallExist(x+1, y, "Shadow"))
			{
				setShadow(x+1, y, -1);
				setShadow(x+1, y+1, -1);
			}
			if (!WallExist(x-1, y, "Shadow"))
			{
				setShadow(x, y, -1);
				setShadow(x, y+1, -1);
			}
		}
		else if (!WallExist(x+1, y, "Shadow") && !WallExist(x-1, y, "Shadow")) // This is vertical door
		{
			if (!WallExist(x, y+1, "Shadow"))
			{
				setShadow(x, y, -1);
				setShadow(x, y+1, -1);
				setShadow(x+1, y+1, -1);
			}
			if (!WallExist(x, y-1, "Shadow"))
			{
				setShadow(x+1, y, -1);
				setShadow(x, y, -1);
			}
		}
		
		DestroyDoorAloneShadows(x, y);
		tilemapShadows.Build();
	}
	
	/// <summary>
	/// A door with no wall on any of its four sides loses all four of its shadow cells.
	/// </summary>
	public void DestroyDoorAloneShadows (int x, int y)
	{
		if (!WallExist(x+1, y, "Shadow") && !WallExist(x-1, y, "Shadow") && !WallExist(x, y+1, "Shadow") && !WallExist(x, y-1, "Shadow"))
		{
			setShadow(x, y, -1);
			setShadow(x, y+1, -1);
			setShadow(x+1, y, -1);
			setShadow(x+1, y+1, -1);
		}
	}
		
	// Do an A* regeneration of the scan
	public bool cantRegen = false;
	/// <summary>
	/// Scan rebuilds the whole A* graph. GameObject.Find requires an object named "A*".
	/// </summary>
	public void Regen()
	{
		GameObject.Find("A*").GetComponent<AstarPath>().Scan();

		cantRegen = false;
	}

	/// <summary>
	/// Frees a prison the first time one of its wall tiles is knocked out so that it opens a path.
	/// A tile with walls on both axes means the breach may not open through, so it is skipped. A
	/// prison already in prisonsBroken for this chunk is skipped too.
	/// </summary>
	public void PrisonWallDownCheck(int x, int y)
	{
		bool prisonFreeConditions = false;
		if (WallExist(x+1, y) || WallExist(x-1, y))
		{
			if (WallExist(x, y+1) || WallExist(x, y-1))
			{
				prisonFreeConditions = true;
			}
		}
		if (tileArray[x,y].prison > 0)
		{
			foreach (PrisonBroken thisBroken in prisonsBroken)
			{
				if (thisBroken.prisonID == tileArray[x,y].prison && thisBroken.chunkID == tileArray[x,y].chunkID)
				{
					prisonFreeConditions = true;
				}
			}
		}
		
		if (!prisonFreeConditions)
		{
			PrisonBroken myPrisonBroken = new PrisonBroken();
			myPrisonBroken.chunkID = tileArray[x,y].chunkID;
			myPrisonBroken.prisonID = tileArray[x,y].prison;
			prisonsBroken.Add(myPrisonBroken);
			
			// Frees every locked door of this prison in the same chunk. FreeFromPrison runs once
			// per door, guarded by prisonWallDown.
			foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
			{
				if (pair.Value.objectName == "Door")
				{
					Door thisDoor = pair.Value as Door;
					if (thisDoor.locked && thisDoor.prisonDoor == tileArray[x,y].prison && thisDoor.startingChunk == tileArray[x,y].chunkID)
					{
						if (thisDoor.prisonObject > 0 && !thisDoor.prisonWallDown)
						{
							thisDoor.FreeFromPrison("Wall");
						}
						thisDoor.prisonWallDown = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Out-of-map positions are clamped to the edge tile instead of throwing. The returned object
	/// is the shared grid entry, and posX/posY are written into it.
	/// </summary>
	public TileData GetTileData (Vector3 pos)
	{
		int posX, posY;
		gc.tileInfo.tilemapFloors.GetTileAtPosition(pos, out posX, out posY);
		if (posX < 0)
		{
			posX = 0;
		}
		else if (posX > 159)
		{
			posX = 159;
		}
		if (posY < 0)
		{
			posY = 0;
		}
		else if (posY > 159)
		{
			posY = 159;
		}
		TileData myTileData = gc.tileInfo.tileArray[posX, posY];
		myTileData.posX = posX;
		myTileData.posY = posY;
		return myTileData;
	}
	
	public void RefreshPenalties (Vector3 nearPosition)
	{
		foreach (KeyValuePair<int, GameObject> pair in gc.floorPenaltiesDic)
		{
			GameObject floorPenaltyObject = pair.Value;
			// The penalty is reset to zero within 10 world units, about 15.6 tiles.
			if (Vector2.Distance(nearPosition, floorPenaltyObject.transform.position) < 10)
			{
				floorPenaltyObject.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 0;
				floorPenaltyObject.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
			}
		}
	}
	
	public void TurnOffLights (int chunkID)
	{
		for (int i = 0; i < gc.lightRealsList.Count; i++)
		{
			if (gc.lightRealsList[i].startingChunk == chunkID)
			{
				gc.lightRealsList[i].gameObject.SetActive(false);
			}
		}
	}
	
	// This function returns whether a position is inside or not by looking at the floors tilemap (floors layer only counts as outdoors)
	public bool IsIndoors (Vector3 pos)
	{
		// Level shape 2 always counts as indoors.
		if (gc.levelShape == 2)
		{
			return true;
		}
		int posX, posY;
		gc.tileInfo.tilemapWalls.GetTileAtPosition(pos, out posX, out posY);
		if (posX < 0)
		{
			posX = 0;
		}
		else if (posX > 159)
		{
			posX = 159;
		}
		if (posY < 0)
		{
			posY = 0;
		}
		else if (posY > 159)
		{
			posY = 159;
		}
		// Tile index 0 on the base floor layer counts as outdoors, as does an empty cell (-1).
		if (tilemapFloors.GetTile(posX, posY, 0) > 0)
		{
			return true;
		}
		return false;
	}
	
	// This function checks for colliders at a position by a myTag and returns the hit object so this function can be used for many different things
	// Currently, it is used in lighting to determine if a lantern has been blocked or not and where everything is for pathfinding purposes
	public GameObject IsOverlapping (Vector2 pos, string myTag)
	{
		// A radius of 0 selects a point test instead of a circle.
		return IsOverlapping(pos, myTag, 0);
	}

	public GameObject IsOverlapping (Vector2 pos, string myTag, float circleRadius)
	{
		int size = 0;
		if (circleRadius == 0)
		{
			size = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);
		}
		else
		{
			size = Physics2D.OverlapCircleNonAlloc(pos, circleRadius, hitsAlloc);
		}

		for (int i = 0; i < size; i++)
		{
			Collider2D hit = hitsAlloc[i];
			// "Anything" matches any of the blocking tags. It returns the first hit in buffer
			// order.
			if (myTag == "Anything")
			{
				if (hit.CompareTag ("Wall") || hit.CompareTag ("ObjectReal") || hit.CompareTag ("ObjectRealSprite") || hit.CompareTag ("Danger") || hit.CompareTag ("Hole"))
				{
					return hit.gameObject;
				}
			}
			else if (hit.CompareTag (myTag))
			{
				return hit.gameObject;
			}
		}
		return null;
	}

	public GameObject IsOverlappingObject (Vector2 pos, string myTag, string objectName)
	{
		int size = Physics2D.OverlapPointNonAlloc(pos, hitsAlloc);
		
		for (int i = 0; i < size; i++)
		{
			Collider2D hit = hitsAlloc[i];
			if (hit.CompareTag (myTag))
			{
				// Every hit with this tag must carry a PlayfieldObject component.
				if (hit.GetComponent<PlayfieldObject>().objectName == objectName || objectName == "Any")
				{
					return hit.gameObject;
				}
			}
		}
		return null;
	}
	
	// This is a helper function run at the beginning of the level to find whether any floors/doors/windows are important to determine privateProperty
	public void DeterminePrivateProperty () // Also determine which objects will set off alarms in prison
	{
		// Go through the list of agents
		List<GameObject> penaltiesChecked = new List<GameObject>();
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent tempAgent = gc.agentList[i];
			// Go through each agent first and their chunk ID affects the loop
			if (tempAgent.ownerID > 0 && tempAgent.modProtectsProperty == 1)
			{
				for (int x = 0; x < loadLevel.levelSizeAxis * 16; x++)
				{
					for (int y = 0; y < loadLevel.levelSizeAxis * 16; y++)
					{
						if (tileArray[x, y].owner == tempAgent.ownerID && tileArray[x, y].chunkID == tempAgent.startingChunk)
						{
							// This tile matches the owner of the Agent
							tileArray[x, y].privateProperty = tempAgent.ownerID;
							tilemapOverlays.SetTile(x, y, 0, 0);
							Vector2 myPos = new Vector2(x * 0.64f, y * 0.64f);
							// The overlap query runs twice. Only the second result is kept.
							if (IsOverlapping(myPos, "FloorPenalty"))
							{
								GameObject penaltyObject = IsOverlapping(myPos, "FloorPenalty");
								if (!penaltiesChecked.Contains(penaltyObject))
								{
									penaltyObject.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 0;
									penaltyObject.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
									penaltiesChecked.Add(penaltyObject);
								}
							}
						}
					}
				}
			}
		}
		
		// Now go through each object and determine if they have owner or startingOwner values that differ from 0 and set the appropriate TileData accordingly
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			int posX, posY;
			Vector3 posCheck;
			// The sample point is set just below the object, nudged 0.02 sideways for wall-mounted
			// directions, so the tile it sits against is picked. There are no bounds checks, so an
			// object placed off the map would index outside the grid.
			if (pair.Value.direction == "W")
			{
				posCheck = new Vector3(pair.Value.tr.position.x - 0.02f, pair.Value.tr.position.y - 0.2f, pair.Value.tr.position.z);
			}
			else if (pair.Value.direction == "E")
			{
				posCheck = new Vector3(pair.Value.tr.position.x + 0.02f, pair.Value.tr.position.y - 0.2f, pair.Value.tr.position.z);
			}
			else if (pair.Value.direction == "N")
			{
				posCheck = new Vector3(pair.Value.tr.position.x, pair.Value.tr.position.y - 0.16f, pair.Value.tr.position.z);
			}
			else
			{
				posCheck = new Vector3(pair.Value.tr.position.x, pair.Value.tr.position.y - 0.2f, pair.Value.tr.position.z);
			}
			
			tilemapFloors.GetTileAtPosition(posCheck, out posX, out posY);
			// An owner that is already set is never overwritten.
			if (tileArray[posX, posY].owner > 0 && pair.Value.owner == 0)
			{
				pair.Value.owner = tileArray[posX, posY].owner;
			}
			
			if (pair.Value.objectName == "Door")
			{
				Door thisDoor = pair.Value as Door;
				if (thisDoor.locked)
				{
					for (int x = 0; x < loadLevel.levelSizeAxis * 16; x++)
					{
						for (int y = 0; y < loadLevel.levelSizeAxis * 16; y++)
						{
							if (tileArray[x, y].owner == thisDoor.owner && tileArray[x, y].chunkID == thisDoor.startingChunk)
							{
								// This tile matches the owner of the Door
								tileArray[x, y].privateProperty = thisDoor.owner;
								tilemapOverlays.SetTile(x, y, 0, 0);
							}
						}
					}
				}
			}
		}
		
		foreach (KeyValuePair<int, Item> pair in gc.itemDic)
		{
			int posX, posY;
			tilemapFloors.GetTileAtPosition(pair.Value.tr.position, out posX, out posY);
			if (tileArray[posX, posY].owner > 0 && pair.Value.startingOwner == 0 && pair.Value.invItem.canHaveStartingOwner)
			{
				pair.Value.startingOwner = tileArray[posX, posY].owner;
			}
		}
	}

	// This is a helper function run at the beginning of the level to find whether any floors/doors/windows are important to determine privateProperty
	public void DeterminePrisons () // Also determine which objects will set off alarms in prison
	{
		// Go through the list of objects
		foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic)
		{
			int posX, posY;
			tilemapFloors.GetTileAtPosition(pair.Value.tr.position, out posX, out posY);

			if (pair.Value.objectName == "Door")
			{
				Door thisDoor = pair.Value as Door;
				if (thisDoor.locked && tileArray[posX, posY].prison > 0)
				{
					thisDoor.prisonDoor = tileArray[posX, posY].prison;
					thisDoor.graphUpdateScene.setTag = 5; // This prevents the Pathfinding system from marking this door as Walkable even though the agent isn't the right prisoner
					thisDoor.graphUpdateScene.Apply();
				}
			}

			if (tileArray[posX, posY].prison > 0)
			{
				pair.Value.prisonObject = tileArray[posX, posY].prison;
			}
		}
		
		// Go through the list of items
		foreach (KeyValuePair<int, Item> pair in gc.itemDic)
		{
			int posX, posY;
			tilemapFloors.GetTileAtPosition(pair.Value.tr.position, out posX, out posY);
			if (tileArray[posX, posY].prison > 0)
			{
				pair.Value.prisonObject = tileArray[posX, posY].prison;
			}
		}

		// Go through the list of agents
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent tempAgent = gc.agentList[i];

			int posX, posY;
			tilemapFloors.GetTileAtPosition(tempAgent.tr.position, out posX, out posY);
			if (tileArray[posX, posY].prison > 0)
			{
				// The Network-prefixed setter is the networked property.
				tempAgent.Networkprisoner = tileArray[posX, posY].prison;
			}
		}

		// OverlayTile shader for negative spaces
		for (int x = 0; x < loadLevel.levelSizeAxis * 16; x++)
		{
			for (int y = 0; y < loadLevel.levelSizeAxis * 16; y++)
			{
				if (tileArray[x, y].prison > 0)
				{
					tilemapOverlays.SetTile(x, y, 1, 0);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns false on the first blocker. Owned or prison tiles are only allowed for the matching
	/// owner or prisoner in that agent's starting chunk.
	/// </summary>
	public bool SafeToWalk (Agent myAgent, Vector3 myPos)
	{
		TileData tileData = GetTileData(myPos);
		bool ok = true;
		if (IsOverlapping(myPos, "ObjectReal"))
		{
			ok = false;
		}
		else if (IsOverlapping(myPos, "ObjectRealSprite"))
		{
			ok = false;
		}
		else if (IsOverlapping(myPos, "Wall"))
		{
			ok = false;
		}
		else if (IsOverlapping(myPos, "Danger"))
		{
			ok = false;
		}
		else if (IsOverlapping(myPos, "Hole"))
		{
			ok = false;
		}
		else if (WallExist(tileData.posX, tileData.posY))
		{
			ok = false;
		}
		else if (tileData.owner > 0 && tileData.owner != myAgent.ownerID)
		{
			ok = false;
		}
		else if (tileData.owner > 0 && tileData.owner == myAgent.ownerID && tileData.chunkID != myAgent.startingChunk)
		{
			ok = false;
		}
		else if (tileData.prison > 0 && tileData.prison != myAgent.prisoner)
		{
			ok = false;
		}
		else if (tileData.prison > 0 && tileData.prison == myAgent.prisoner && tileData.chunkID != myAgent.startingChunk)
		{
			ok = false;
		}
		else if (tileData.hole)
		{
			ok = false;
		}
		return ok; // False when not OK
	}
	
	/// <summary>
	/// Looser than SafeToWalk: danger zones and ownership are ignored, and an opened prison is
	/// allowed.
	/// </summary>
	public bool PossibleToWalk (Agent myAgent, Vector3 myPos)
	{
		TileData tileData = GetTileData(myPos);
		bool ok = true;
		if (IsOverlapping(myPos, "ObjectReal"))
		{
			ok = false;
		}
		else if (IsOverlapping(myPos, "ObjectRealSprite"))
		{
			ok = false;
		}
		else if (IsOverlapping(myPos, "Wall"))
		{
			ok = false;
		}
		else if (IsOverlapping(myPos, "Hole"))
		{
			ok = false;
		}
		else if (WallExist(tileData.posX, tileData.posY))
		{
			ok = false;
		}
		else if (tileData.prison > 0 && tileData.prison != myAgent.prisoner && !tileData.prisonOpened)
		{
			ok = false;
		}
		else if (tileData.prison > 0 && tileData.prison == myAgent.prisoner && tileData.chunkID != myAgent.startingChunk && !tileData.prisonOpened)
		{
			ok = false;
		}
		else if (tileData.hole)
		{
			ok = false;
		}
		return ok; // False when not OK
	}

	// This function does some snap calculations based on the angle the agent would need to turn away from what it believes is the location of the dangerSource
	public Vector2 GetFleeLocation (Agent fleeingAgent, Vector3 dangerPosition)
	{
		fleeingAgent.finalDestObject = null;
		float fleePointX = 0;
		float fleePointY = 0;
		
		if (dangerPosition.x >= fleeingAgent.tr.position.x)
		{
			fleePointX = (int)(Random.Range(0.64f, fleeingAgent.tr.position.x)/0.64f)*0.64f;
		}
		if (dangerPosition.x < fleeingAgent.tr.position.x)
		{
			fleePointX = (int)(Random.Range(fleeingAgent.tr.position.x, gc.loadLevel.levelSizePixels - 0.64f)/0.64f)*0.64f;
		}
		if (dangerPosition.y >= fleeingAgent.tr.position.y)
		{
			fleePointY = (int)(Random.Range(0.64f, fleeingAgent.tr.position.y)/0.64f)*0.64f;
		}
		if (dangerPosition.y < fleeingAgent.tr.position.y)
		{
			fleePointY = (int)(Random.Range(fleeingAgent.tr.position.y, gc.loadLevel.levelSizePixels - 0.64f)/0.64f)*0.64f;
		}
		
		return new Vector2(fleePointX, fleePointY);
	}
	
	public Vector2 FindRandLocation (Agent searcher)
	{
		return FindRandLocation(searcher, false);
	}

	/// <summary>
	/// Makes 50 random grid-snapped tries at least two tiles from the border. Despite its name,
	/// okayPosition set to true means rejected. After 50 failures it returns the searcher's own
	/// position.
	/// </summary>
	public Vector2 FindRandLocation (Agent searcher, bool includeOwned)
	{
		searcher.finalDestObject = null;
		// Find a random location for the searcher agent
		for (int tempInt = 0; tempInt < 50; tempInt++)
		{
			float gridSpawnXMin = 1 * 0.64f * 2; // 2
			float gridSpawnXMax = gc.loadLevel.levelSizePixels - 0.64f * 2; // x axis max
			float gridSpawnYMin = 1 * 0.64f * 2; // 2
			float gridSpawnYMax = gc.loadLevel.levelSizePixels - 0.64f * 2; // y axis max

			// Set Random Location
			Vector2 possiblePos = new Vector2((int)(Random.Range(gridSpawnXMin, gridSpawnXMax)/0.64f)*0.64f, (int)(Random.Range(gridSpawnYMin, gridSpawnYMax)/0.64f)*0.64f);
			bool okayPosition = false;
			TileData tileData = GetTileData(possiblePos);

			// Tests to run to determine if this position is okay for the wanderer
			if (IsOverlapping(possiblePos, "ObjectReal"))
			{
				okayPosition = true;
			}
			else if (IsOverlapping(possiblePos, "ObjectRealSprite"))
			{
				okayPosition = true;
			}
			else if (IsOverlapping(possiblePos, "Wall"))
			{
				okayPosition = true;
			}
			else if (IsOverlapping(possiblePos, "Danger"))
			{
				okayPosition = true;
			}
			else if (IsOverlapping(possiblePos, "Hole"))
			{
				okayPosition = true;
			}
			else if (WallExist(tileData.posX, tileData.posY))
			{
				okayPosition = true;
			}
			else if (tileData.owner > 0 && tileData.owner != searcher.ownerID && !includeOwned)
			{
				okayPosition = true;
			}
			else if (tileData.owner > 0 && tileData.owner == searcher.ownerID && tileData.chunkID != searcher.startingChunk && !includeOwned)
			{
				okayPosition = true;
			}
			else if (tileData.prison > 0 && tileData.prison != searcher.prisoner)
			{
				okayPosition = true;
			}
			else if (tileData.prison > 0 && tileData.prison == searcher.prisoner && tileData.chunkID != searcher.startingChunk)
			{
				okayPosition = true;
			}
			else if (tileData.hole)
			{
				okayPosition = true;
			}
			
			if (!okayPosition)
			{
				return possiblePos;
			}
		}
		// The fallback is the current position, so callers may get "stay put".
		return searcher.tr.position;
	}

	// Same as find rand location but doesn't take into account ownerId or prison tags
	public Vector2 FindRandLocationGeneral ()
	{
		return FindRandLocationGeneral(0);
	}

	/// <summary>
	/// A positive radius also rejects points with a blocker within that circle. Danger is only
	/// tested at the point. After 50 failures it returns Vector2.zero, which callers must treat as
	/// "none found".
	/// </summary>
	public Vector2 FindRandLocationGeneral (float awayFromObjectsRadius)
	{
		// Find a random location for the searcher agent
		for (int tempInt = 0; tempInt < 50; tempInt++)
		{
			float gridSpawnXMin = 1 * 0.64f * 2; // 2
			float gridSpawnXMax = gc.loadLevel.levelSizePixels - 0.64f * 2; // x axis max
			float gridSpawnYMin = 1 * 0.64f * 2; // 2
			float gridSpawnYMax = gc.loadLevel.levelSizePixels - 0.64f * 2; // y axis max
			
			// Set Random Location
			Vector2 possiblePos = new Vector2((int)(Random.Range(gridSpawnXMin, gridSpawnXMax)/0.64f)*0.64f, (int)(Random.Range(gridSpawnYMin, gridSpawnYMax)/0.64f)*0.64f);
			bool okayPosition = false;
			TileData tileData = GetTileData(possiblePos);
			
			// Tests to run to determine if this position is okay for the wanderer
			if (awayFromObjectsRadius > 0)
			{
				if (IsOverlapping(possiblePos, "ObjectReal", awayFromObjectsRadius))
				{
					okayPosition = true;
				}
				else if (IsOverlapping(possiblePos, "ObjectRealSprite", awayFromObjectsRadius))
				{
					okayPosition = true;
				}
				else if (IsOverlapping(possiblePos, "Wall", awayFromObjectsRadius))
				{
					okayPosition = true;
				}
				else if (IsOverlapping(possiblePos, "Hole", awayFromObjectsRadius))
				{
					okayPosition = true;
				}
			}
			
			if (IsOverlapping(possiblePos, "ObjectReal"))
			{
				okayPosition = true;
			}
			else if (IsOverlapping(possiblePos, "ObjectRealSprite"))
			{
				okayPosition = true;
			}
			else if (IsOverlapping(possiblePos, "Wall"))
			{
				okayPosition = true;
			}
			else if (IsOverlapping(possiblePos, "Danger"))
			{
				okayPosition = true;
			}
			else if (IsOverlapping(possiblePos, "Hole"))
			{
				okayPosition = true;
			}
			else if (WallExist(tileData.posX, tileData.posY))
			{
				okayPosition = true;
			}
			else if (tileData.owner > 0)
			{
				okayPosition = true;
			}
			else if (tileData.prison > 0)
			{
				okayPosition = true;
			}
			else if (tileData.hole)
			{
				okayPosition = true;
			}
			
			if (!okayPosition)
			{
				return possiblePos;
			}
		}
		return Vector2.zero;
	}

	// Same as FindRandLocation but we pass a position
	public Vector2 FindLocationNearLocation (Vector2 pos, Agent myAgent, float rangeNear, float rangeFar, bool accountForObstacles, bool notInside)
	{
		// Find a random location for the searcher agent
		for (int tempInt = 0; tempInt < 50; tempInt++)
		{
			float myRangeX = Random.Range(rangeNear, rangeFar);
			float myRangeY = Random.Range(rangeNear, rangeFar);
			if (gc.percentChance(50))
			{
				myRangeX = -myRangeX;
			}
			if (gc.percentChance(50))
			{
				myRangeY = -myRangeY;
			}
			
			// Set Random Location
			bool okayPosition = false;
			Vector2 possiblePos = new Vector2(pos.x + myRangeX, pos.y + myRangeY);
			TileData tileData = GetTileData(possiblePos);
			
			// Tests to run to determine if this position is okay for the wanderer
			if ((IsOverlapping(possiblePos, "ObjectReal") || IsOverlapping(possiblePos, "ObjectRealSprite") || IsOverlapping(possiblePos, "Wall") || IsOverlapping(possiblePos, "Hole")) && accountForObstacles)
			{
				okayPosition = true;
			}
			else if (WallExist(tileData.posX, tileData.posY) && accountForObstacles)
			{
				okayPosition = true;
			}
			
			else if (tileData.hole)
			{
				okayPosition = true;
			}
			else if (myAgent != null && accountForObstacles)
			{
				// An agent outside this prison, or a free agent on a prison tile, is rejected
				// unless the prison is opened. Points out of line of sight are rejected too.
				if (tileData.prison != myAgent.prisoner && !tileData.prisonOpened)
				{
					okayPosition = true;
				}
				else if (!myAgent.movement.HasLOSPosition360IncludingObjects(possiblePos))
				{
					okayPosition = true;
				}
			}
			else if (!accountForObstacles) // Don't generate on exterior wall
			{
				// When obstacles are ignored, only the border wall and holes are still excluded.
				if (GetWallMaterial(possiblePos.x, possiblePos.y) == "Border" || IsOverlapping(possiblePos, "Hole")) 
				{
					okayPosition = true;
				}
			}

			// notInside overrides everything else and can reject a point that passed.
			if (notInside && IsIndoors(possiblePos))
			{
				okayPosition = true;
			}
			
			if (!okayPosition)
			{
				return possiblePos;
			}
		}
		return pos;
	}

	// This function finds a spot to wander to near a curious object from the curious object perspective
	// Currently, this has been axed
	public Vector2 FindCuriousObjectLocation (PlayfieldObject myObject)
	{
		Vector2 returnLoc = myObject.tr.position;

		return returnLoc;
	}

	// This function allows for an Agent to search a location much like Wander but it limits range and location to the last known agent position using lastSawPosition and lastSawAngle info from the Searcher agent
	public Vector2 FindSearchLocation (Agent searcher, Agent fugitive)
	{
		if (gc.levelFeeling == "HarmAtIntervals")
		{
			return FindWanderLocation(searcher);
		}
		searcher.finalDestObject = null;
		// Throws if the searcher has no relationship entry for the fugitive.
		Relationship searchRel = searcher.relationships.RelDic[fugitive.UID];
		float searchAngle = searchRel.lastSawAngle;
		
		// This is an attempt to prevent the weird issue where guards will suddenly stop chasing in place
		Vector2 safeFallback = searchRel.lastSawPosition;
		
		// Limit Range
		float rangeNear = 5.4f;
		float rangeFar = 10f;
		int tryCount = 0;
		
		for (int tempInt = 0; tempInt < 50; tempInt++)
		{
			float myRange = Random.Range(rangeNear, rangeFar);

			searcher.agentHelperTr.position = searcher.tr.position;
			searcher.agentHelperTr.eulerAngles = new Vector3(0, 0, searchAngle - 90);
			searcher.agentHelperTr.Translate(Vector2.up * myRange, Space.Self);
			
			Vector2 possiblePos = new Vector2(searcher.agentHelperTr.position.x, searcher.agentHelperTr.position.y);
			bool notSafe = false;
			TileData tileData = GetTileData(possiblePos);

			if (IsOverlapping(possiblePos, "ObjectReal") || IsOverlapping(possiblePos, "ObjectRealSprite") || IsOverlapping(possiblePos, "Wall") || IsOverlapping(possiblePos, "Hole") || IsOverlapping(possiblePos, "Danger"))
			{
				notSafe = true;
			}
			else if (WallExist(tileData.posX, tileData.posY))
			{
				notSafe = true;
			}
			else if (tileData.owner > 0 && tileData.owner != searcher.ownerID)
			{
				notSafe = true;
			}
			else if (tileData.owner > 0 && tileData.owner == searcher.ownerID && tileData.chunkID != searcher.startingChunk)
			{
				notSafe = true;
			}
			else if (tileData.prison > 0 && tileData.prison != searcher.prisoner)
			{
				notSafe = true;
			}
			else if (tileData.prison > 0 && tileData.prison == searcher.prisoner && tileData.chunkID != searcher.startingChunk)
			{
				notSafe = true;
			}
			else if (tileData.hole)
			{
				notSafe = true;
			}
			else if (!searcher.movement.HasLOSPositionNormal(possiblePos))
			{
				if (tryCount < 2)
				{
					// After two shrinks the range is about 2.76 to 5.1 units.
					rangeNear = rangeNear / 1.4f;
					rangeFar = rangeFar / 1.4f;
					tryCount++;
					notSafe = true;
				}
				else
				{
					// The fallback is used without the tile checks.
					possiblePos = safeFallback;
				}
			}
			
			if (!notSafe)
			{
				return possiblePos;
			}
		}
		return searcher.tr.position;
	}

	// This function finds a random location around the starting position of an agent that is not seen by players or other agents and always excludes danger locations
	public Vector2 FindWanderLocation (Agent searcher)
	{
		searcher.finalDestObject = null;
		bool leader = false;
		// Throws if the agent has no goals. Leaders are agents whose first subgoal is "Search".
		if (searcher.brain.Goals[0].SubGoals.Count > 0)
		{
			if (searcher.brain.Goals[0].SubGoals[0].goalName == "Search")
			{
				leader = true;
			}
		}

		bool peaceful = false;
		if (gc.levelFeeling == "HarmAtIntervals")
		{
			peaceful = true;
		}

		// Find a random location for the searcher agent
		for (int tempInt = 0; tempInt < 50; tempInt++)
		{
			float minX = Mathf.Clamp(searcher.startingPosition.x - 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
			float maxX = Mathf.Clamp(searcher.startingPosition.x + 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
			float minY = Mathf.Clamp(searcher.startingPosition.y - 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
			float maxY = Mathf.Clamp(searcher.startingPosition.y + 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
			
			// Set Random Location
			Vector2 possiblePos = new Vector2((int)(Random.Range(minX, maxX)/0.64f)*0.64f, (int)(Random.Range(minY, maxY)/0.64f)*0.64f);
			bool okayPosition = false;
			TileData tileData = GetTileData(possiblePos);

			// Penalties
			GameObject danger = IsOverlapping(possiblePos, "Danger");
			bool isMinDanger = false;
			if (danger != null)
			{
				if (danger.GetComponent<Danger>().dangerType == "Minor")
				{
					isMinDanger = true;
				}
			}

			// Tests to run to determine if this position is okay for the wanderer
			if (IsOverlapping(possiblePos, "ObjectReal") || IsOverlapping(possiblePos, "ObjectRealSprite") || IsOverlapping(possiblePos, "Wall") || IsOverlapping(possiblePos, "Hole") || IsOverlapping(possiblePos, "Danger"))
			{
				okayPosition = true;
			}
			else if (WallExist(tileData.posX, tileData.posY))
			{
				okayPosition = true;
			}

			else if (leader && isMinDanger)
			{
				okayPosition = true;
			}

			else if (tileData.owner > 0 && tileData.owner != searcher.ownerID)
			{
				okayPosition = true;
			}
			else if (tileData.owner > 0 && tileData.owner == searcher.ownerID && tileData.chunkID != searcher.startingChunk)
			{
				okayPosition = true;
			}
			else if (tileData.prison > 0 && tileData.prison != searcher.prisoner)
			{
				okayPosition = true;
			}
			else if (tileData.prison > 0 && tileData.prison == searcher.prisoner && tileData.chunkID != searcher.startingChunk)
			{
				okayPosition = true;
			}
			else if (searcher.movement.HasLOSPosition360(possiblePos))
			{
				okayPosition = true;
			}
			else if (tileData.hole)
			{
				okayPosition = true;
			}
			// Under "HarmAtIntervals", outdoor points are always rejected.
			if (peaceful)
			{
				if (!IsIndoors(possiblePos))
				{
					okayPosition = true;
				}
			}

			if (!okayPosition)
			{
				return possiblePos;
			}
		}
		return searcher.tr.position;
	}

	// This function finds a random location for the cop agent
	public Vector2 FindWanderLocationCop (Agent searcher, bool canBeInView)
	{
		searcher.finalDestObject = null;
		// Find a random location for the searcher agent
		for (int tempInt = 0; tempInt < 50; tempInt++)
		{
			float minX = Mathf.Clamp(searcher.startingPosition.x - 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
			float maxX = Mathf.Clamp(searcher.startingPosition.x + 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
			float minY = Mathf.Clamp(searcher.startingPosition.y - 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
			float maxY = Mathf.Clamp(searcher.startingPosition.y + 5.4f, 1.28f, gc.loadLevel.levelSizePixels - 1.28f);
			
			// Set Random Location
			Vector2 possiblePos = new Vector2((int)(Random.Range(minX, maxX)/0.64f)*0.64f, (int)(Random.Range(minY, maxY)/0.64f)*0.64f);
			bool okayPosition = false;
			TileData tileData = GetTileData(possiblePos);

			// Tests to run to determine if this position is okay for the wanderer
			if (IsOverlapping(possiblePos, "ObjectReal") || IsOverlapping(possiblePos, "ObjectRealSprite") || IsOverlapping(possiblePos, "Wall") || IsOverlapping(possiblePos, "Hole") || IsOverlapping(possiblePos, "Danger"))
			{
				okayPosition = true;
			}
			else if (WallExist(tileData.posX, tileData.posY))
			{
				okayPosition = true;
			}
			else if (tileData.owner > 0)
			{
				okayPosition = true;
			}
			else if (tileData.prison > 0)
			{
				okayPosition = true;
			}
			else if (tileData.hole)
			{
				okayPosition = true;
			}
			else if (!canBeInView)
			{
				if (searcher.movement.HasLOSPosition360(possiblePos))
				{
					okayPosition = true;
				}
			}
			else if (canBeInView)
			{
				if (Vector2.Distance (searcher.tr.position, possiblePos) < 4)
				{
					okayPosition = true;
				}
			}
			
			if (!okayPosition)
			{
				return possiblePos;
			}
		}

		if (!canBeInView)
		{
			return FindWanderLocationCop(searcher, true);
		}

		return searcher.tr.position;
	}

	// Experimental function to find flee location from a source agent
	public Vector2 FindFleeDangerLocation (Agent searcher, Danger dangerSource, bool runFar)
	{
		searcher.finalDestObject = null;
		Vector2 runLoc = Vector2.zero;
		if (runFar)
		{
			runLoc = searcher.tr.position;
		}
		for (int tempInt = 0; tempInt < 50; tempInt++)
		{
			Vector2 possiblePos = Vector2.zero;
			if (dangerSource != null)
			{
				if (!runFar)
				{
					possiblePos = GetFleeLocation(searcher, dangerSource.tr.position);
				}
				else
				{
					possiblePos = new Vector2((int)(Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f)/0.64f)*0.64f, (int)(Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f)/0.64f)*0.64f);
				}
			}
			else
			{
				possiblePos = new Vector2((int)(Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f)/0.64f)*0.64f, (int)(Random.Range(0.64f, gc.loadLevel.levelSizePixels - 0.64f)/0.64f)*0.64f);
			}
			bool notSafe = false;
			TileData tileData = GetTileData(possiblePos);

			// Tests to run to determine if this position is okay for the fleeing agent
			if (IsOverlapping(possiblePos, "ObjectReal") || IsOverlapping(possiblePos, "ObjectRealSprite") || IsOverlapping(possiblePos, "Wall") || IsOverlapping(possiblePos, "Hole") || IsOverlapping(possiblePos, "Danger"))
			{
				notSafe = true;
			}
			else if (WallExist(tileData.posX, tileData.posY))
			{
				notSafe = true;
			}
			else if (tileData.owner > 0 && tileData.owner != searcher.ownerID)
			{
				notSafe = true;
			}
			else if (tileData.owner > 0 && tileData.owner == searcher.ownerID && tileData.chunkID != searcher.startingChunk)
			{
				notSafe = true;
			}
			else if (tileData.prison > 0 && tileData.prison != searcher.prisoner)
			{
				notSafe = true;
			}
			else if (tileData.prison > 0 && tileData.prison == searcher.prisoner && tileData.chunkID != searcher.startingChunk)
			{
				notSafe = true;
			}
			else if (runFar && Vector2.Distance(searcher.tr.position, possiblePos) < 30)
			{
				notSafe = true;
			}

			else if (tileData.hole)
			{
				notSafe = true;
			}
			
			if (!notSafe)
			{
				// Starting at zero, distance to runLoc is the searcher's distance from the origin.
				// Only candidates closer than that can be chosen when not running far.
				if (Vector2.Distance(searcher.tr.position, possiblePos) < Vector2.Distance(searcher.tr.position, runLoc))
				{
					if (!runFar)
					{
						runLoc = possiblePos;
					}
				}
				else if (runFar)
				{
					runLoc = possiblePos;
				}
			}
		}

		if (runLoc == Vector2.zero)
		{
			return FindRandLocation(searcher);
		}

		return runLoc;
	}
	
	// The following function picks up the agents location to calculate an Flee to spot directly. This is run so that the Fleeing Agent doesn't move into the pursuing agent's path, and only away
	public Vector2 FindFleeAgentLocation (Agent searcher, PlayfieldObject pursuer)
	{
		searcher.finalDestObject = null;
		for (int tempInt = 0; tempInt < 50; tempInt++)
		{
			Vector2 possiblePos = Vector2.zero;
			possiblePos = GetFleeLocation(searcher, pursuer.tr.position);
			bool notSafe = false;
			TileData tileData = GetTileData(possiblePos);
			
			// Tests to run to determine if this position is okay for the fleeing agent
			if (IsOverlapping(possiblePos, "ObjectReal") || IsOverlapping(possiblePos, "ObjectRealSprite") || IsOverlapping(possiblePos, "Wall") || IsOverlapping(possiblePos, "Hole") || IsOverlapping(possiblePos, "Danger"))
			{
				notSafe = true;
			}
			else if (WallExist(tileData.posX, tileData.posY))
			{
				notSafe = true;
			}
			else if (tileData.owner > 0 && tileData.owner != searcher.ownerID)
			{
				notSafe = true;
			}
			else if (tileData.owner > 0 && tileData.owner == searcher.ownerID && tileData.chunkID != searcher.startingChunk)
			{
				notSafe = true;
			}
			else if (tileData.prison > 0 && tileData.prison != searcher.prisoner)
			{
				notSafe = true;
			}
			else if (tileData.prison > 0 && tileData.prison == searcher.prisoner && tileData.chunkID != searcher.startingChunk)
			{
				notSafe = true;
			}
			else if (tileData.hole)
			{
				notSafe = true;
			}
			else if (Vector2.Distance(pursuer.tr.position, possiblePos) < 6)
			{
				notSafe = true;
			}
			else if (Vector2.Distance(pursuer.tr.position, possiblePos) < Vector2.Distance(pursuer.tr.position, searcher.tr.position))
			{
				notSafe = true;
			}
			
			if (!notSafe)
			{
				return possiblePos;
			}
		}
		return FindRandLocation(searcher);
	}

	// This function dirties all the walls meaning it will use more processing power until it is called again AND until a certain amount of time has passed that is fine for the game
	public void DirtyWalls () // Use default timeLength
	{
		DirtyWalls(0.1f);
	}
	public void DirtyWalls (float timeLength)
	{
		wallsDirtied = true;
		numWallsDirtied++;
		StartCoroutine(DirtyWalls2(timeLength));
	}

	public IEnumerator DirtyWalls2 (float timeLength)
	{
		yield return new WaitForSeconds(timeLength);
		numWallsDirtied--;
		if (numWallsDirtied == 0)
		{
			wallsDirtied = false;
		}
	}
}
