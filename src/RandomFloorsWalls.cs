/*
 * Creates three tile variant tables and three floor material tables on the RandomSelection
 * component of the GameController object. Each table is filled by CreateRandomElement calls with a
 * string and an integer. The variant tables pass "RandomFloorsWalls" and "Other" to
 * CreateRandomList, while the floor tables pass "FloorsWalls" and "Floor", so the two groups are
 * created with different second and third arguments.
 */
using UnityEngine;

/// <summary>
/// Fills the tile variant tables that TileInfo adds to a tile's number (numbers stored as strings,
/// parsed by the caller), and the floor material tables that floor spawners draw from.
/// </summary>
public class RandomFloorsWalls
{
	/// <summary>
	/// Holds no state; only fillFloorsWalls does any work.
	/// </summary>
	public RandomFloorsWalls ()
	{
	}

	public void fillFloorsWalls()
	{
		// Variant 0 keeps a wall body inside the front-face range that TileInfo checks.
		RandomList wallTiles = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("WallTiles", "RandomFloorsWalls", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wallTiles,"0",10);

		// FloorTiles and HoleTiles, like WallTiles, get the single entry "0". Any entry added to
		// these three must stay a numeric string, because the caller parses it.
		RandomList floorTiles = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("FloorTiles", "RandomFloorsWalls", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorTiles,"0",10);

		RandomList holeTiles = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("HoleTiles", "RandomFloorsWalls", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (holeTiles,"0",10);

		// FloorsHome gives Normal 4 against three rugs at 2 each, for a total of 10.
		RandomList floorsHome = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("FloorsHome", "FloorsWalls", "Floor");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsHome,"Normal",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsHome,"BlueRug",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsHome,"RedRug",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsHome,"GreenRug",2);

		RandomList floorsShop = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("FloorsShop", "FloorsWalls", "Floor");
		// GreyTile appears in both FloorsShop and FloorsWork, each time with its own integer: 4
		// here and 3 in FloorsWork. Both tables total 10.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsShop,"GreyTile",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsShop,"Checkerboard",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsShop,"PurpleRug",3);

		RandomList floorsWork = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("FloorsWork", "FloorsWalls", "Floor");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsWork,"OfficeFloor",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsWork,"MetalFloor",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (floorsWork,"GreyTile",3);
	}
}
