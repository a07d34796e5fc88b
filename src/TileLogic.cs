/*
 * Picks wall, wall-top and shadow tile indices for one grid cell from which of its eight
 * neighbours hold walls, and writes them into the TileInfo grid kept on the GameController.
 * SetupWalls tests neighbours with WallExist(..., "SameType"), stores a wall index at (x, y), and
 * stores a top index plus border and overlay codes at (x, y + 1). setupWallNearDoor reads
 * wallTileBeforeOffsetTop at (x, y + 1), compares it with top indices that SetupWalls writes, and
 * swaps in door-side pieces. SetupShadows uses the "Shadow" and "ShadowOtherWall" tests to put
 * shadow indices on the cells at (x + 1, y), (x + 1, y + 1) and (x, y + 1). Most outer if blocks
 * are not joined by else, so every matching block writes in turn and the last match decides the
 * stored values.
 */
using UnityEngine;

/// <summary>
/// Keeps no grid state of its own; every method reads and writes through ti, so all results live in
/// the shared TileInfo.
/// </summary>
public class TileLogic : MonoBehaviour {

	/// <summary>
	/// Used only in Awake to reach the TileInfo component; no method below reads it again.
	/// </summary>
	GameController gc;
	/// <summary>
	/// Public, so Unity serializes it and shows it in the Inspector, but Awake overwrites any value
	/// set there. Every method below dereferences it, so none of them may run before Awake has.
	/// </summary>
	public TileInfo ti;

	/// <summary>
	/// Unity calls Awake on every object in a loaded scene before any Start, so ti is ready by the
	/// time other scripts' Start methods call into this class.
	/// </summary>
	void Awake () {
		// Relies on the static GameController.gameController already being assigned when this
		// runs; if it is still null, the GetComponent call on the next line throws a
		// NullReferenceException.
		gc = GameController.gameController;
		// The component is fetched from the GameController's GameObject, not from this one, so
		// every TileLogic instance writes into the same grid.
		ti = gc.GetComponent<TileInfo>();
	}
	
	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// Classifies (x, y) by which neighbours hold a same-type wall. The early blocks test east (x +
    /// 1), west (x - 1) and above (y + 1), then branch on below (y - 1) and the lower diagonals.
    /// Later blocks also test the upper diagonals, and the last ones test all eight cells. Each
    /// match writes a wall index at (x, y) and a top index plus six border and overlay codes at (x,
    /// y + 1). No outer block is joined by else, so a later block that also matches overwrites an
    /// earlier one. If no block matches, nothing is written.
    /// </summary>
    public void SetupWalls(int x, int y)
    {
        // No same-type wall to the east, west or above. The cell below chooses the result: empty
        // gives wall 0 with top 0, and filled gives wall 4 with top 20.
        if (ti.WallExist(x + 1, y, "SameType") == false &&
                ti.WallExist(x - 1, y, "SameType") == false &&
                ti.WallExist(x, y + 1, "SameType") == false)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                // Only the wall index goes to (x, y). The top piece, its four borders and its two
                // overlays all go to the cell above, so callers need a valid row at y + 1.
                ti.setWall(x, y, 0);
                ti.setWallTop(x, y + 1, 0);
                ti.setWallBorderN(x, y + 1, "M");
                ti.setWallBorderS(x, y + 1, "M");
                ti.setWallBorderE(x, y + 1, "MS");
                ti.setWallBorderW(x, y + 1, "MS");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "M");
            }
            else
            {
                // With a wall below, only three values change from the branch above: the wall
                // index (4), the top index (20) and the south border, which becomes "None". Top 20
                // is one of the values setupWallNearDoor later matches.
                ti.setWall(x, y, 4);
                ti.setWallTop(x, y + 1, 20);
                ti.setWallBorderN(x, y + 1, "M");
                ti.setWallBorderS(x, y + 1, "None");
                ti.setWallBorderE(x, y + 1, "MS");
                ti.setWallBorderW(x, y + 1, "MS");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "M");
            }

        }

		// Walls on both sides and none above. This inner chain has no final else. With a wall
		// below, (x + 1, y - 1) empty and (x - 1, y - 1) filled, none of its branches runs. The
		// later block that requires exactly that pair of lower diagonals is the one that writes
		// for this layout.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == false)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 1);
                ti.setWallBorderN(x, y + 1, "All");
                ti.setWallBorderS(x, y + 1, "All");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "All");
            }
            else if (ti.WallExist(x + 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 5);
                ti.setWallTop(x, y + 1, 21);
                ti.setWallBorderN(x, y + 1, "All");
				ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "All");
            }
            else if (ti.WallExist(x + 1, y - 1, "SameType") == false &&
                    ti.WallExist(x - 1, y - 1, "SameType") == false)
            {
                // With both lower diagonals empty, the wall index stays 1, as in the open-below
                // branch. The top becomes 41 and the south border narrows to "EW".
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 41);
                ti.setWallBorderN(x, y + 1, "All");
                ti.setWallBorderS(x, y + 1, "EW");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "All");
            }

        }

		// Wall only to the east, none above. It uses the same three-way split on the cell below,
		// but the last case is a plain else. A filled (x - 1, y - 1) therefore ends there too,
		// provided (x + 1, y - 1) is empty.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == false &&
                ti.WallExist(x, y + 1, "SameType") == false)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 2);
                ti.setWallTop(x, y + 1, 2);
                ti.setWallBorderN(x, y + 1, "ME");
                ti.setWallBorderS(x, y + 1, "ME");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "MS");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "E");
            }
            else if (ti.WallExist(x + 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 6);
                ti.setWallTop(x, y + 1, 22);
				ti.setWallBorderN(x, y + 1, "ME");
				ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "MS");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "E");
            }
            else
            {
                // Reached when the cell below is a wall and (x + 1, y - 1) is not. Top 42 keeps
                // the north, east and west borders of the open-below branch and narrows the south
                // border to "E".
                ti.setWall(x, y, 2);
                ti.setWallTop(x, y + 1, 42);
                ti.setWallBorderN(x, y + 1, "ME");
                ti.setWallBorderS(x, y + 1, "E");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "MS");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "E");
            }
            
        }

        // Mirror of the east-only block for a wall only to the west. The diagonal tested is (x -
        // 1, y - 1), and the pieces are wall 3 or 7 with tops 3, 23 and 43.
        if (ti.WallExist(x + 1, y, "SameType") == false &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == false)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 3);
                ti.setWallTop(x, y + 1, 3);
                ti.setWallBorderN(x, y + 1, "MW");
                ti.setWallBorderS(x, y + 1, "MW");
                ti.setWallBorderE(x, y + 1, "MS");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "W");
            }
            else if (ti.WallExist(x - 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 7);
                ti.setWallTop(x, y + 1, 23);
				ti.setWallBorderN(x, y + 1, "MW");
				ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "MS");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "W");
            }
            else
            {
                ti.setWall(x, y, 3);
                ti.setWallTop(x, y + 1, 43);
                ti.setWallBorderN(x, y + 1, "MW");
                ti.setWallBorderS(x, y + 1, "W");
                ti.setWallBorderE(x, y + 1, "MS");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "W");
            }

        }

		// Differs from the first block only in having a wall above. The tops are 8 and 28 instead
		// of 0 and 20, the north border is "None", the east and west borders are "MAll", and the
		// north overlay is "M". Wall indices 0 and 4 are unchanged.
		if (ti.WallExist(x + 1, y, "SameType") == false &&
                ti.WallExist(x - 1, y, "SameType") == false &&
               ti.WallExist(x, y + 1, "SameType") == true)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 0);
                ti.setWallTop(x, y + 1, 8);
                ti.setWallBorderN(x, y + 1, "None");
                ti.setWallBorderS(x, y + 1, "M");
                ti.setWallBorderE(x, y + 1, "MAll");
                ti.setWallBorderW(x, y + 1, "MAll");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "M");
            }
            else
            {
                ti.setWall(x, y, 4);
                ti.setWallTop(x, y + 1, 28);
                ti.setWallBorderN(x, y + 1, "None");
                ti.setWallBorderS(x, y + 1, "None");
                ti.setWallBorderE(x, y + 1, "MAll");
                ti.setWallBorderW(x, y + 1, "MAll");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "M");
            }
        }

		// Walls to the east, to the west and above. Several later blocks require the same three
		// sides and add tests on the upper diagonals, so when one of them matches it overwrites
		// this result. Example: east, west and above filled, with both upper diagonals and the
		// cell below empty. This block sets wall 1 and top 9, and then the block requiring both
		// upper diagonals empty sets wall 1 and top 13.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == true)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 9);
                ti.setWallBorderN(x, y + 1, "None");
                ti.setWallBorderS(x, y + 1, "All");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "All");
                ti.setWallOverS(x, y + 1, "All");
            }
            else if (ti.WallExist(x + 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 5);
                ti.setWallTop(x, y + 1, 29);
				ti.setWallBorderN(x, y + 1, "None");
				ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "All");
                ti.setWallOverS(x, y + 1, "All");
            }
            else if (ti.WallExist(x + 1, y - 1, "SameType") == false &&
                    ti.WallExist(x - 1, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 45);
                ti.setWallBorderN(x, y + 1, "None");
                ti.setWallBorderS(x, y + 1, "EW");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "All");
                ti.setWallOverS(x, y + 1, "All");
            }

        }

		// East and above filled, west empty. Its split on the cell below follows the east-only
		// block, with tops 10, 30 and 46 in place of 2, 22 and 42. When both upper diagonals are
		// also empty, the later east-and-above block overwrites it.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == false &&
                ti.WallExist(x, y + 1, "SameType") == true)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 2);
                ti.setWallTop(x, y + 1, 10);
                ti.setWallBorderN(x, y + 1, "None");
                ti.setWallBorderS(x, y + 1, "ME");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "MAll");
                ti.setWallOverN(x, y + 1, "E");
                ti.setWallOverS(x, y + 1, "E");
            }
            else if (ti.WallExist(x + 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 6);
                ti.setWallTop(x, y + 1, 30);
				ti.setWallBorderN(x, y + 1, "None");
				ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "MAll");
                ti.setWallOverN(x, y + 1, "E");
                ti.setWallOverS(x, y + 1, "E");
            }
            else
            {
                ti.setWall(x, y, 2);
                ti.setWallTop(x, y + 1, 46); 
                ti.setWallBorderN(x, y + 1, "None");
                ti.setWallBorderS(x, y + 1, "E");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "MAll");
                ti.setWallOverN(x, y + 1, "E");
                ti.setWallOverS(x, y + 1, "E");
            }

        }

        // Mirror for west and above filled with east empty: tops 11, 31 and 47. The later
        // west-and-above block with empty upper diagonals writes over it in that case.
        if (ti.WallExist(x + 1, y, "SameType") == false &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == true)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 3);
                ti.setWallTop(x, y + 1, 11);
                ti.setWallBorderN(x, y + 1, "None");
                ti.setWallBorderS(x, y + 1, "MW");
                ti.setWallBorderE(x, y + 1, "MAll");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "W");
                ti.setWallOverS(x, y + 1, "W");
            }
            else if (ti.WallExist(x - 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 7);
                ti.setWallTop(x, y + 1, 31);
				ti.setWallBorderN(x, y + 1, "None");
				ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "MAll");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "W");
                ti.setWallOverS(x, y + 1, "W");
            }
            else
            {
                ti.setWall(x, y, 3);
                ti.setWallTop(x, y + 1, 47);
                ti.setWallBorderN(x, y + 1, "None");
                ti.setWallBorderS(x, y + 1, "W");
                ti.setWallBorderE(x, y + 1, "MAll");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "W");
                ti.setWallOverS(x, y + 1, "W");
            }

        }

		// Refines the east, west and above case when neither upper diagonal is a wall: the top's
		// north border becomes "EW" and its east and west borders "MN". Example: cell below filled
		// and both lower diagonals empty. The else gives wall 1 and top 49, and no later block
		// matches that layout, because every later block with east, west, above and below filled
		// needs exactly one lower diagonal filled.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == true &&
                ti.WallExist(x + 1, y + 1, "SameType") == false &&
                ti.WallExist(x - 1, y + 1, "SameType") == false)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 13);
                ti.setWallBorderN(x, y + 1, "EW");
                ti.setWallBorderS(x, y + 1, "All");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "All");
            }
            else if (ti.WallExist(x + 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 5);
                ti.setWallTop(x, y + 1, 33);
                ti.setWallBorderN(x, y + 1, "EW");
                ti.setWallBorderS(x, y + 1, "None");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "All");
            }
            else
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 49);
                ti.setWallBorderN(x, y + 1, "EW");
                ti.setWallBorderS(x, y + 1, "EW");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "EW");
            }

        }

		// East and above filled, with west and both upper diagonals empty. The else branch (wall
		// below, (x + 1, y - 1) empty) gives wall 2 and top 50, a value setupWallNearDoor maps to
		// top 61.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == false &&
                ti.WallExist(x, y + 1, "SameType") == true &&
                ti.WallExist(x + 1, y + 1, "SameType") == false &&
                ti.WallExist(x - 1, y + 1, "SameType") == false)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 2);
                ti.setWallTop(x, y + 1, 14);
                ti.setWallBorderN(x, y + 1, "E");
                ti.setWallBorderS(x, y + 1, "ME");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallBorderW(x, y + 1, "MAll");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "E");
            }
            else if (ti.WallExist(x + 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 6);
                ti.setWallTop(x, y + 1, 34);
				ti.setWallBorderN(x, y + 1, "E");
				ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallBorderW(x, y + 1, "MAll");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "E");
            }
            else
            {
                ti.setWall(x, y, 2);
                ti.setWallTop(x, y + 1, 50);
                ti.setWallBorderN(x, y + 1, "E");
                ti.setWallBorderS(x, y + 1, "E");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallBorderW(x, y + 1, "MAll");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "E");
            }

        }

        // Mirror with west instead of east: tops 15, 35 and 51 with walls 3 and 7.
        // setupWallNearDoor maps 15, 35 and 51 to 16, 63 and 60.
        if (ti.WallExist(x + 1, y, "SameType") == false &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == true &&
                ti.WallExist(x + 1, y + 1, "SameType") == false &&
                ti.WallExist(x - 1, y + 1, "SameType") == false)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 3);
                ti.setWallTop(x, y + 1, 15);
                ti.setWallBorderN(x, y + 1, "W");
                ti.setWallBorderS(x, y + 1, "MW");
                ti.setWallBorderE(x, y + 1, "MAll");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "W");
            }
            else if (ti.WallExist(x - 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 7);
                ti.setWallTop(x, y + 1, 35);
				ti.setWallBorderN(x, y + 1, "W");
				ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "MAll");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "W");
            }
            else
            {
                ti.setWall(x, y, 3);
                ti.setWallTop(x, y + 1, 51);
                ti.setWallBorderN(x, y + 1, "W");
                ti.setWallBorderS(x, y + 1, "W");
                ti.setWallBorderE(x, y + 1, "MAll");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverN(x, y + 1, "M");
                ti.setWallOverS(x, y + 1, "W");
            }

        }

        // East, west and above filled, with only (x - 1, y + 1) filled among the upper diagonals.
        // Example: add the cell below and (x - 1, y - 1) filled, with (x + 1, y - 1) empty. This
        // block's else sets wall 1 and top 54. The block for a filled lower-left diagonal then
        // sets wall 2 and top 58. Finally, the eight-cell block for this exact layout sets wall 2
        // and top 54.
        if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == true &&
                ti.WallExist(x + 1, y + 1, "SameType") == false &&
                ti.WallExist(x - 1, y + 1, "SameType") == true)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 18);
                ti.setWallBorderN(x, y + 1, "E");
                ti.setWallBorderS(x, y + 1, "All");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "W");
                ti.setWallOverS(x, y + 1, "All");
            }
            else if (ti.WallExist(x + 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 5);
                ti.setWallTop(x, y + 1, 38);
				ti.setWallBorderN(x, y + 1, "E");
				ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "W");
                ti.setWallOverS(x, y + 1, "All");
            }
            else
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 54);
                ti.setWallBorderN(x, y + 1, "E");
                ti.setWallBorderS(x, y + 1, "E");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "W");
                ti.setWallOverS(x, y + 1, "All");
            }

        }

        // Mirror with only (x + 1, y + 1) filled. Unlike the block before it, the middle branch
        // here tests (x - 1, y - 1), not (x + 1, y - 1).
        if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == true &&
                ti.WallExist(x + 1, y + 1, "SameType") == true &&
                ti.WallExist(x - 1, y + 1, "SameType") == false)
        {
            if (ti.WallExist(x, y - 1, "SameType") == false)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 19);
                ti.setWallBorderN(x, y + 1, "W");
                ti.setWallBorderS(x, y + 1, "All");
				ti.setWallBorderE(x, y + 1, "None");
				ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverN(x, y + 1, "E");
                ti.setWallOverS(x, y + 1, "All");
            }
            else if (ti.WallExist(x - 1, y - 1, "SameType") == true)
            {
                ti.setWall(x, y, 5);
                ti.setWallTop(x, y + 1, 39);
                ti.setWallBorderN(x, y + 1, "W");
                ti.setWallBorderS(x, y + 1, "None");
				ti.setWallBorderE(x, y + 1, "None");
				ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverN(x, y + 1, "E");
                ti.setWallOverS(x, y + 1, "All");
            }
            else
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 55);
                ti.setWallBorderN(x, y + 1, "W");
                ti.setWallBorderS(x, y + 1, "W");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverN(x, y + 1, "E");
                ti.setWallOverS(x, y + 1, "All");
            }

        }

		// Requires all six listed cells and writes unconditionally. It covers the layout that the
		// east-and-west block's inner chain skips: no wall above, a wall below, (x - 1, y - 1)
		// filled and (x + 1, y - 1) empty.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                   ti.WallExist(x, y + 1, "SameType") == false &&
                   ti.WallExist(x, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y - 1, "SameType") == true &&
                  ti.WallExist(x + 1, y - 1, "SameType") == false)
        {
            ti.setWall(x, y, 2);
            ti.setWallTop(x, y + 1, 56);
			ti.setWallBorderN(x, y + 1, "All");
			ti.setWallBorderS(x, y + 1, "E");
			ti.setWallBorderE(x, y + 1, "None");
			ti.setWallBorderW(x, y + 1, "None");
			ti.setWallOverN(x, y + 1, "None");
			ti.setWallOverS(x, y + 1, "All");
        }

        // Mirror with (x + 1, y - 1) filled and (x - 1, y - 1) empty. The east-and-west block has
        // already written wall 5 and top 21 through its (x + 1, y - 1) branch, and this block
        // replaces them with wall 3 and top 57.
        if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                   ti.WallExist(x, y + 1, "SameType") == false &&
                   ti.WallExist(x, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y - 1, "SameType") == false &&
                   ti.WallExist(x + 1, y - 1, "SameType") == true)
        {
            ti.setWall(x, y, 3);
            ti.setWallTop(x, y + 1, 57);
			ti.setWallBorderN(x, y + 1, "All");
			ti.setWallBorderS(x, y + 1, "W");
			ti.setWallBorderE(x, y + 1, "None");
			ti.setWallBorderW(x, y + 1, "None");
			ti.setWallOverN(x, y + 1, "None");
			ti.setWallOverS(x, y + 1, "All");
        }

        // Same lower-diagonal pair, but with a wall above as well. The east-west-above block
        // writes nothing for this layout, so this block supplies wall 2 and top 58. It does not
        // test the upper diagonals, which leaves the later eight-cell blocks to refine it.
        if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                   ti.WallExist(x, y + 1, "SameType") == true &&
                   ti.WallExist(x, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y - 1, "SameType") == true &&
                   ti.WallExist(x + 1, y - 1, "SameType") == false)
        {
            ti.setWall(x, y, 2);
            ti.setWallTop(x, y + 1, 58);
			ti.setWallBorderN(x, y + 1, "None");
			ti.setWallBorderS(x, y + 1, "E");
			ti.setWallBorderE(x, y + 1, "None");
			ti.setWallBorderW(x, y + 1, "None");
			ti.setWallOverN(x, y + 1, "All");
			ti.setWallOverS(x, y + 1, "All");
        }

        // Mirror with (x + 1, y - 1) filled. The east-west-above block's middle branch wrote wall
        // 5 and top 29 first, and this block replaces them with wall 3 and top 59.
        if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                   ti.WallExist(x, y + 1, "SameType") == true &&
                   ti.WallExist(x, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y - 1, "SameType") == false &&
                   ti.WallExist(x + 1, y - 1, "SameType") == true)
        {
            ti.setWall(x, y, 3);
            ti.setWallTop(x, y + 1, 59);
			ti.setWallBorderN(x, y + 1, "None");
			ti.setWallBorderS(x, y + 1, "W");
			ti.setWallBorderE(x, y + 1, "None");
			ti.setWallBorderW(x, y + 1, "None");
			ti.setWallOverN(x, y + 1, "All");
			ti.setWallOverS(x, y + 1, "All");
        }

		// From here on each block tests all eight neighbours. This one runs after the looser
		// blocks that also match its layout, and no later block matches the same layout, so its
		// wall 2 and top 54 are what remain.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                   ti.WallExist(x, y + 1, "SameType") == true &&
                   ti.WallExist(x, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y - 1, "SameType") == true &&
                   ti.WallExist(x + 1, y - 1, "SameType") == false &&
                   ti.WallExist(x - 1, y + 1, "SameType") == true &&
                   ti.WallExist(x + 1, y + 1, "SameType") == false)
        {
            ti.setWall(x, y, 2);
            ti.setWallTop(x, y + 1, 54);
			ti.setWallBorderN(x, y + 1, "E");
			ti.setWallBorderS(x, y + 1, "E");
            ti.setWallBorderE(x, y + 1, "MN");
			ti.setWallBorderW(x, y + 1, "None");
			ti.setWallOverN(x, y + 1, "W");
			ti.setWallOverS(x, y + 1, "All");
        }

		// Mirror of the previous block, with the filled diagonals swapped left for right, giving
		// wall 3 and top 55.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                   ti.WallExist(x, y + 1, "SameType") == true &&
                   ti.WallExist(x, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y - 1, "SameType") == false &&
                   ti.WallExist(x + 1, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y + 1, "SameType") == false &&
                   ti.WallExist(x + 1, y + 1, "SameType") == true)
        {
            ti.setWall(x, y, 3);
            ti.setWallTop(x, y + 1, 55);
			ti.setWallBorderN(x, y + 1, "W");
			ti.setWallBorderS(x, y + 1, "W");
			ti.setWallBorderE(x, y + 1, "None");
            ti.setWallBorderW(x, y + 1, "MN");
			ti.setWallOverN(x, y + 1, "E");
			ti.setWallOverS(x, y + 1, "All");
        }

		// East and above filled, west and below empty, with (x + 1, y - 1) and (x - 1, y + 1)
		// filled. The east-and-above block wrote wall 2 and top 10 first. Its refinement with
		// empty upper diagonals does not match because (x - 1, y + 1) is filled, so this block
		// sets top 14 directly.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == false &&
                   ti.WallExist(x, y + 1, "SameType") == true &&
                   ti.WallExist(x, y - 1, "SameType") == false &&
                   ti.WallExist(x - 1, y - 1, "SameType") == false &&
                   ti.WallExist(x + 1, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y + 1, "SameType") == true &&
                   ti.WallExist(x + 1, y + 1, "SameType") == false)
        {
            ti.setWall(x, y, 2);
            ti.setWallTop(x, y + 1, 14);
			ti.setWallBorderN(x, y + 1, "E");
            ti.setWallBorderS(x, y + 1, "ME");
            ti.setWallBorderE(x, y + 1, "MN");
            ti.setWallBorderW(x, y + 1, "MAll");
            ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "E");
        }

		// Mirror for west and above, with (x - 1, y - 1) and (x + 1, y + 1) filled: the top 11
		// written by the west-and-above block becomes 15.
		if (ti.WallExist(x + 1, y, "SameType") == false &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                   ti.WallExist(x, y + 1, "SameType") == true &&
                   ti.WallExist(x, y - 1, "SameType") == false &&
                   ti.WallExist(x - 1, y - 1, "SameType") == true &&
                   ti.WallExist(x + 1, y - 1, "SameType") == false &&
                   ti.WallExist(x - 1, y + 1, "SameType") == false &&
                   ti.WallExist(x + 1, y + 1, "SameType") == true)
        {
			ti.setWall(x, y, 3);
            ti.setWallTop(x, y + 1, 15);
			ti.setWallBorderN(x, y + 1, "W");
			ti.setWallBorderS(x, y + 1, "MW");
            ti.setWallBorderE(x, y + 1, "MAll");
            ti.setWallBorderW(x, y + 1, "MN");
            ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "W");
        }

		// Example of how far the overwriting goes. For this layout the east-west-above block
		// writes wall 5 and top 29, the upper-left block wall 5 and top 38, and the lower-right
		// block wall 3 and top 59. This block then writes wall 3 and top 36, which remain.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                   ti.WallExist(x, y + 1, "SameType") == true &&
                   ti.WallExist(x, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y - 1, "SameType") == false &&
                   ti.WallExist(x + 1, y - 1, "SameType") == true &&
                   ti.WallExist(x - 1, y + 1, "SameType") == true &&
                   ti.WallExist(x + 1, y + 1, "SameType") == false)
        {
				ti.setWall(x, y, 3);
            ti.setWallTop(x, y + 1, 36);
			ti.setWallBorderN(x, y + 1, "E");
			ti.setWallBorderS(x, y + 1, "W");
            ti.setWallBorderE(x, y + 1, "MN");
			ti.setWallBorderW(x, y + 1, "None");
			ti.setWallOverN(x, y + 1, "W");
			ti.setWallOverS(x, y + 1, "All");
        }

		// Mirror with the filled diagonals swapped, ending at wall 2 and top 37.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == true &&
                ti.WallExist(x, y - 1, "SameType") == true &&
                ti.WallExist(x - 1, y - 1, "SameType") == true &&
                ti.WallExist(x + 1, y - 1, "SameType") == false &&
                ti.WallExist(x - 1, y + 1, "SameType") == false &&
                ti.WallExist(x + 1, y + 1, "SameType") == true)
        {
				ti.setWall(x, y, 2);
            ti.setWallTop(x, y + 1, 37);
			ti.setWallBorderN(x, y + 1, "W");
			ti.setWallBorderS(x, y + 1, "E");
			ti.setWallBorderE(x, y + 1, "None");
            ti.setWallBorderW(x, y + 1, "MN");
			ti.setWallOverN(x, y + 1, "E");
			ti.setWallOverS(x, y + 1, "All");
        }

		// Both upper diagonals empty and only (x - 1, y - 1) filled below. The
		// empty-upper-diagonals block's else writes wall 1 and top 49, the filled-lower-left block
		// then writes wall 2 and top 58, and this block settles on wall 2 and top 52.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == true &&
                ti.WallExist(x, y - 1, "SameType") == true &&
                ti.WallExist(x - 1, y - 1, "SameType") == true &&
                ti.WallExist(x + 1, y - 1, "SameType") == false &&
                ti.WallExist(x - 1, y + 1, "SameType") == false &&
                ti.WallExist(x + 1, y + 1, "SameType") == false)
        {
				ti.setWall(x, y, 2);
            ti.setWallTop(x, y + 1, 52);
			ti.setWallBorderN(x, y + 1, "EW");
			ti.setWallBorderS(x, y + 1, "E");
			ti.setWallBorderE(x, y + 1, "MN");
            ti.setWallBorderW(x, y + 1, "MN");
            ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "All");
        }

		// Mirror with only (x + 1, y - 1) filled below, settling on wall 3 and top 53.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
                ti.WallExist(x - 1, y, "SameType") == true &&
                ti.WallExist(x, y + 1, "SameType") == true &&
                ti.WallExist(x, y - 1, "SameType") == true &&
                ti.WallExist(x - 1, y - 1, "SameType") == false &&
                ti.WallExist(x + 1, y - 1, "SameType") == true &&
                ti.WallExist(x - 1, y + 1, "SameType") == false &&
                ti.WallExist(x + 1, y + 1, "SameType") == false)
        {
				ti.setWall(x, y, 3);
            ti.setWallTop(x, y + 1, 53);
			ti.setWallBorderN(x, y + 1, "EW");
			ti.setWallBorderS(x, y + 1, "W");
			ti.setWallBorderE(x, y + 1, "MN");
            ti.setWallBorderW(x, y + 1, "MN");
            ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "All");
        }
		// Like the earlier block that needs (x + 1, y - 1) filled, but for that diagonal empty.
		// Both replace the top 10 written by the east-and-above block with wall 2 and top 14.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
				ti.WallExist(x - 1, y, "SameType") == false &&
				ti.WallExist(x, y + 1, "SameType") == true &&
				ti.WallExist(x, y - 1, "SameType") == false &&
				ti.WallExist(x - 1, y - 1, "SameType") == false &&
				ti.WallExist(x + 1, y - 1, "SameType") == false &&
				ti.WallExist(x - 1, y + 1, "SameType") == true &&
				ti.WallExist(x + 1, y + 1, "SameType") == false)
		{
				ti.setWall(x, y, 2);
			ti.setWallTop(x, y + 1, 14);
			ti.setWallBorderN(x, y + 1, "E");
			ti.setWallBorderS(x, y + 1, "ME");
			ti.setWallBorderE(x, y + 1, "MN");
			ti.setWallBorderW(x, y + 1, "MAll");
			ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "E");
		}
		// Mirror for west and above, replacing top 11 with wall 3 and top 15.
		if (ti.WallExist(x + 1, y, "SameType") == false &&
				ti.WallExist(x - 1, y, "SameType") == true &&
				ti.WallExist(x, y + 1, "SameType") == true &&
				ti.WallExist(x, y - 1, "SameType") == false &&
				ti.WallExist(x - 1, y - 1, "SameType") == false &&
				ti.WallExist(x + 1, y - 1, "SameType") == false &&
				ti.WallExist(x - 1, y + 1, "SameType") == false &&
				ti.WallExist(x + 1, y + 1, "SameType") == true)
		{
				ti.setWall(x, y, 3);
			ti.setWallTop(x, y + 1, 15);
			ti.setWallBorderN(x, y + 1, "W");
			ti.setWallBorderS(x, y + 1, "MW");
			ti.setWallBorderE(x, y + 1, "MAll");
			ti.setWallBorderW(x, y + 1, "MN");
			ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "W");
		}
		if (ti.WallExist(x + 1, y, "SameType") == true &&
				ti.WallExist(x - 1, y, "SameType") == false &&
				ti.WallExist(x, y + 1, "SameType") == true &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == true &&
				ti.WallExist(x + 1, y - 1, "SameType") == false &&
				ti.WallExist(x - 1, y + 1, "SameType") == true &&
				ti.WallExist(x + 1, y + 1, "SameType") == false)
		{
				ti.setWall(x, y, 6);
			ti.setWallTop(x, y + 1, 34);
			ti.setWallBorderN(x, y + 1, "E");
			ti.setWallBorderS(x, y + 1, "None");
            ti.setWallBorderE(x, y + 1, "MN");
			ti.setWallBorderW(x, y + 1, "MAll");
			ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "E");
		}
		if (ti.WallExist(x + 1, y, "SameType") == false &&
				ti.WallExist(x - 1, y, "SameType") == true &&
				ti.WallExist(x, y + 1, "SameType") == true &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == false &&
				ti.WallExist(x + 1, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y + 1, "SameType") == false &&
				ti.WallExist(x + 1, y + 1, "SameType") == true)
		{
				ti.setWall(x, y, 7);
			ti.setWallTop(x, y + 1, 35);
			ti.setWallBorderN(x, y + 1, "W");
			ti.setWallBorderS(x, y + 1, "None");
			ti.setWallBorderE(x, y + 1, "MAll");
            ti.setWallBorderW(x, y + 1, "MN");
            ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "W");
        }
		// East, above and below filled with west empty, plus (x + 1, y - 1) and (x - 1, y + 1)
		// filled. The east-and-above block's (x + 1, y - 1) branch wrote wall 6 and top 30. This
		// block keeps wall 6 and changes the top to 34, which setupWallNearDoor maps to 62.
		if (ti.WallExist(x + 1, y, "SameType") == true &&
				ti.WallExist(x - 1, y, "SameType") == false &&
				ti.WallExist(x, y + 1, "SameType") == true &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == false &&
				ti.WallExist(x + 1, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y + 1, "SameType") == true &&
				ti.WallExist(x + 1, y + 1, "SameType") == false)
		{
				ti.setWall(x, y, 6);
			ti.setWallTop(x, y + 1, 34);
			ti.setWallBorderN(x, y + 1, "E");
			ti.setWallBorderS(x, y + 1, "None");
			ti.setWallBorderE(x, y + 1, "MN");
            ti.setWallBorderW(x, y + 1, "MAll");
            ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "E");
        }
		// Mirror for west, above and below with (x - 1, y - 1) and (x + 1, y + 1) filled: the
		// west-and-above block's wall 7 and top 31 become top 35.
		if (ti.WallExist(x + 1, y, "SameType") == false &&
				ti.WallExist(x - 1, y, "SameType") == true &&
				ti.WallExist(x, y + 1, "SameType") == true &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == true &&
				ti.WallExist(x + 1, y - 1, "SameType") == false &&
				ti.WallExist(x - 1, y + 1, "SameType") == false &&
				ti.WallExist(x + 1, y + 1, "SameType") == true)
		{
				ti.setWall(x, y, 7);
			ti.setWallTop(x, y + 1, 35);
			ti.setWallBorderN(x, y + 1, "W");
			ti.setWallBorderS(x, y + 1, "None");
			ti.setWallBorderE(x, y + 1, "MAll");
			ti.setWallBorderW(x, y + 1, "MN");
			ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "W");
        }
		if (ti.WallExist(x + 1, y, "SameType") == false &&
				ti.WallExist(x - 1, y, "SameType") == true &&
				ti.WallExist(x, y + 1, "SameType") == false &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == true &&
				ti.WallExist(x + 1, y - 1, "SameType") == false &&
				ti.WallExist(x - 1, y + 1, "SameType") == false &&
				ti.WallExist(x + 1, y + 1, "SameType") == true)
		{
				ti.setWall(x, y, 5);
			ti.setWallTop(x, y + 1, 38);
			ti.setWallBorderN(x, y + 1, "E");
			ti.setWallBorderS(x, y + 1, "None");
            ti.setWallBorderE(x, y + 1, "MN");
			ti.setWallBorderW(x, y + 1, "None");
			ti.setWallOverN(x, y + 1, "W");
			ti.setWallOverS(x, y + 1, "All");
        }
		if (ti.WallExist(x + 1, y, "SameType") == true &&
				ti.WallExist(x - 1, y, "SameType") == false &&
				ti.WallExist(x, y + 1, "SameType") == false &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == false &&
				ti.WallExist(x + 1, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y + 1, "SameType") == true &&
				ti.WallExist(x + 1, y + 1, "SameType") == false)
		{
				ti.setWall(x, y, 5);
			ti.setWallTop(x, y + 1, 39);
			ti.setWallBorderN(x, y + 1, "W");
			ti.setWallBorderS(x, y + 1, "None");
			ti.setWallBorderE(x, y + 1, "None");
            ti.setWallBorderW(x, y + 1, "MN");
            ti.setWallOverN(x, y + 1, "E");
			ti.setWallOverS(x, y + 1, "All");
        }
		// This layout writes top 51 with wall piece 3, as the west-end group above does, and the
		// next one 50 with wall 2, as the east-end group does; the door checks read them so.
		if (ti.WallExist(x + 1, y, "SameType") == false &&
				ti.WallExist(x - 1, y, "SameType") == true &&
				ti.WallExist(x, y + 1, "SameType") == true &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == false &&
				ti.WallExist(x + 1, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y + 1, "SameType") == false &&
				ti.WallExist(x + 1, y + 1, "SameType") == true)
		{
				ti.setWall(x, y, 3);
			ti.setWallTop(x, y + 1, 51);
			ti.setWallBorderN(x, y + 1, "W");
			ti.setWallBorderS(x, y + 1, "W");
			ti.setWallBorderE(x, y + 1, "MAll");
			ti.setWallBorderW(x, y + 1, "MN");
			ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "W");
        }
		if (ti.WallExist(x + 1, y, "SameType") == true &&
				ti.WallExist(x - 1, y, "SameType") == false &&
				ti.WallExist(x, y + 1, "SameType") == true &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == true &&
				ti.WallExist(x + 1, y - 1, "SameType") == false &&
				ti.WallExist(x - 1, y + 1, "SameType") == true &&
				ti.WallExist(x + 1, y + 1, "SameType") == false)
		{
				ti.setWall(x, y, 2);
			ti.setWallTop(x, y + 1, 50);
			ti.setWallBorderN(x, y + 1, "E");
			ti.setWallBorderS(x, y + 1, "E");
			ti.setWallBorderE(x, y + 1, "MN");
			ti.setWallBorderW(x, y + 1, "MAll");
			ti.setWallOverN(x, y + 1, "M");
			ti.setWallOverS(x, y + 1, "E");
        }
		if (ti.WallExist(x + 1, y, "SameType") == true &&
				ti.WallExist(x - 1, y, "SameType") == false &&
				ti.WallExist(x, y + 1, "SameType") == false &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == false &&
				ti.WallExist(x + 1, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y + 1, "SameType") == true &&
				ti.WallExist(x + 1, y + 1, "SameType") == false)
		{
				ti.setWall(x, y, 6);
			ti.setWallTop(x, y + 1, 22);
			ti.setWallBorderN(x, y + 1, "ME");
			ti.setWallBorderS(x, y + 1, "None");
			ti.setWallBorderE(x, y + 1, "None");
			ti.setWallBorderW(x, y + 1, "MS");
			ti.setWallOverN(x, y + 1, "None");
			ti.setWallOverS(x, y + 1, "E");
        }
		if (ti.WallExist(x + 1, y, "SameType") == false &&
				ti.WallExist(x - 1, y, "SameType") == true &&
				ti.WallExist(x, y + 1, "SameType") == false &&
				ti.WallExist(x, y - 1, "SameType") == true &&
				ti.WallExist(x - 1, y - 1, "SameType") == true &&
				ti.WallExist(x + 1, y - 1, "SameType") == false &&
				ti.WallExist(x - 1, y + 1, "SameType") == false &&
				ti.WallExist(x + 1, y + 1, "SameType") == true)
		{
				ti.setWall(x, y, 7);
			ti.setWallTop(x, y + 1, 23);
			ti.setWallBorderN(x, y + 1, "MW");
			ti.setWallBorderS(x, y + 1, "None");
            ti.setWallBorderE(x, y + 1, "MS");
			ti.setWallBorderW(x, y + 1, "None");
			ti.setWallOverN(x, y + 1, "None");
			ti.setWallOverS(x, y + 1, "W");
        }
    }

    /// <summary>
    /// Replaces the pieces SetupWalls chose for a wall beside a door, keyed on the top index
    /// already stored at (x, y + 1). Where a top index has two variants, nearDoor 1 selects the one
    /// that sets the east side border and any other value the west one. Several branches call only
    /// some of the border setters, so the remaining borders keep whatever was stored before. A
    /// stored top index that matches no branch leaves the cell unchanged unless nearDoor is 3.
    /// </summary>
    public void setupWallNearDoor(int x, int y, int nearDoor)
    {
        // Uses the two-argument WallExist on (x, y) itself rather than a typed neighbour test; if
        // it is false, nothing below runs.
        if (ti.WallExist(x, y) == true)
        {
            // Read once before any setter runs, so every comparison below sees the value from
            // before this call. The constants are all distinct, so at most one of the following
            // top-index branches runs.
            int wallTileTopBefore = ti.tileArray[x, y + 1].wallTileBeforeOffsetTop;
            // Top 0 is what SetupWalls gives a wall with no same-type neighbour on any of the four
            // sides.
            if (wallTileTopBefore == 0)
            {
                // nearDoor 1 gives wall 2 with top 40 and sets the east side border to "S". Any
                // other value gives wall 3 with top 48 and sets the west side border.
                if (nearDoor == 1)
                {
                    ti.setWall(x, y, 2);
                    ti.setWallTop(x, y + 1, 40);
                    ti.setWallBorderN(x, y + 1, "ME");
                    ti.setWallBorderS(x, y + 1, "ME");
                    ti.setWallBorderE(x, y + 1, "None");
                    ti.setWallBorderW(x, y + 1, "MS");
                    ti.setWallOverN(x, y + 1, "None");
                    ti.setWallOverS(x, y + 1, "E");
                    ti.setWallBorderSideE(x, y + 1, "S");
                }
                else
                {
                    ti.setWall(x, y, 3);
                    ti.setWallTop(x, y + 1, 48);
                    ti.setWallBorderN(x, y + 1, "MW");
                    ti.setWallBorderS(x, y + 1, "MW");
                    ti.setWallBorderE(x, y + 1, "MS");
                    ti.setWallBorderW(x, y + 1, "None");
                    ti.setWallOverN(x, y + 1, "None");
                    ti.setWallOverS(x, y + 1, "W");
                    ti.setWallBorderSideW(x, y + 1, "S");
                }
            }
            // Top 2 comes from a wall with only an east neighbour and nothing below. It becomes
            // wall 1 with top 6 whatever nearDoor is, and only the west side border is set.
            if (wallTileTopBefore == 2)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 6);
                ti.setWallBorderN(x, y + 1, "All");
                ti.setWallBorderS(x, y + 1, "All");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "All");
                ti.setWallBorderSideW(x, y + 1, "S");
            }
            // Mirror of the top 2 case: top 3 becomes wall 1 with top 7 and sets the east side
            // border.
            if (wallTileTopBefore == 3)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 7);
                ti.setWallBorderN(x, y + 1, "All");
                ti.setWallBorderS(x, y + 1, "All");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "All");
                ti.setWallBorderSideE(x, y + 1, "S");
            }
            // Top 20 gets the same pieces as top 0 (40 or 48). The only difference is the south
            // border, which is "E" or "W" instead of "ME" or "MW".
            if (wallTileTopBefore == 20)
            {
                if (nearDoor == 1)
                {
                    ti.setWall(x, y, 2);
                    ti.setWallTop(x, y + 1, 40);
                    ti.setWallBorderN(x, y + 1, "ME");
                    ti.setWallBorderS(x, y + 1, "E");
                    ti.setWallBorderE(x, y + 1, "None");
                    ti.setWallBorderW(x, y + 1, "MS");
                    ti.setWallOverN(x, y + 1, "None");
                    ti.setWallOverS(x, y + 1, "E");
                    ti.setWallBorderSideE(x, y + 1, "S");
                }
                else
                {
                    ti.setWall(x, y, 3);
                    ti.setWallTop(x, y + 1, 48);
                    ti.setWallBorderN(x, y + 1, "MW");
                    ti.setWallBorderS(x, y + 1, "W");
                    ti.setWallBorderE(x, y + 1, "MS");
                    ti.setWallBorderW(x, y + 1, "None");
                    ti.setWallOverN(x, y + 1, "None");
                    ti.setWallOverS(x, y + 1, "W");
                    ti.setWallBorderSideW(x, y + 1, "S");
                }
            }
            // Top 22 becomes wall 1 with top 26, keeping the north "ME" and west "MS" borders that
            // SetupWalls used for top 22.
            if (wallTileTopBefore == 22)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 26);
                ti.setWallBorderN(x, y + 1, "ME");
                ti.setWallBorderS(x, y + 1, "None");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "MS");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "E");
                ti.setWallBorderSideE(x, y + 1, "S");
            }
            // Top 23 becomes wall 1 with top 27 and sets the west side border.
            if (wallTileTopBefore == 23)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 27);
                ti.setWallBorderN(x, y + 1, "MW");
                ti.setWallBorderS(x, y + 1, "None");
                ti.setWallBorderE(x, y + 1, "MS");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "W");
                ti.setWallBorderSideW(x, y + 1, "S");
            }
            // Only some borders are rewritten here. For example, the nearDoor 1 branch leaves the
            // west border and north overlay as SetupWalls set them for top 8, "MAll" and "M".
            if (wallTileTopBefore == 8)
            {
                if (nearDoor == 1)
                {
                    ti.setWall(x, y, 2);
                    ti.setWallTop(x, y + 1, 4);
                    ti.setWallBorderN(x, y + 1, "E");
                    ti.setWallBorderS(x, y + 1, "ME");
                    ti.setWallBorderE(x, y + 1, "MN");
                    ti.setWallOverS(x, y + 1, "E");
                    ti.setWallBorderSideE(x, y + 1, "S");
                }
                else
                {
                    ti.setWall(x, y, 3);
                    ti.setWallTop(x, y + 1, 12);
                    ti.setWallBorderN(x, y + 1, "W");
                    ti.setWallBorderS(x, y + 1, "MW");
                    ti.setWallBorderW(x, y + 1, "MN");
                    ti.setWallOverS(x, y + 1, "W");
                    ti.setWallBorderSideW(x, y + 1, "S");
                }
            }
            // Top 28 maps to 24 or 32. These branches also skip the south border, so it keeps the
            // "None" that SetupWalls stored with top 28.
            if (wallTileTopBefore == 28)
            {
                if (nearDoor == 1)
                {
                    ti.setWall(x, y, 2);
                    ti.setWallTop(x, y + 1, 24);
                    ti.setWallBorderN(x, y + 1, "E");
                    ti.setWallBorderE(x, y + 1, "MN");
                    ti.setWallOverS(x, y + 1, "E");
                    ti.setWallBorderSideE(x, y + 1, "S");
                }
                else
                {
                    ti.setWall(x, y, 3);
                    ti.setWallTop(x, y + 1, 32);
                    ti.setWallBorderN(x, y + 1, "W");
                    ti.setWallBorderW(x, y + 1, "MN");
                    ti.setWallOverS(x, y + 1, "W");
                    ti.setWallBorderSideW(x, y + 1, "S");
                }
            }
            // Tops 14, 34 and 50 all have an east neighbour and map to wall 1 with tops 17, 62 and
            // 61, setting the west side border. Tops 15, 35 and 51 mirror them.
            if (wallTileTopBefore == 14)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 17);
                ti.setWallBorderN(x, y + 1, "EW");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverS(x, y + 1, "All");
                ti.setWallBorderSideW(x, y + 1, "S");
            }
            // Top 15 becomes wall 1 with top 16 and sets the east side border.
            if (wallTileTopBefore == 15)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 16);
                ti.setWallBorderN(x, y + 1, "EW");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallOverS(x, y + 1, "All");
                ti.setWallBorderSideE(x, y + 1, "S");
            }
            // Top 34 becomes wall 1 with top 62; as with top 14, only the north and west borders
            // and the south overlay are rewritten.
            if (wallTileTopBefore == 34)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 62);
                ti.setWallBorderN(x, y + 1, "EW");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverS(x, y + 1, "All");
                ti.setWallBorderSideW(x, y + 1, "S");
            }
            // Top 35 becomes wall 1 with top 63 and sets the east side border.
            if (wallTileTopBefore == 35)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 63);
                ti.setWallBorderN(x, y + 1, "EW");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallOverS(x, y + 1, "All");
                ti.setWallBorderSideE(x, y + 1, "S");
            }
            // Tops 50 and 51 also rewrite the south border to "EW", unlike the 14, 15, 34 and 35
            // cases.
            if (wallTileTopBefore == 50)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 61);
                ti.setWallBorderN(x, y + 1, "EW");
                ti.setWallBorderS(x, y + 1, "EW");
                ti.setWallBorderW(x, y + 1, "MN");
                ti.setWallOverS(x, y + 1, "All");
                ti.setWallBorderSideW(x, y + 1, "S");
            }
            // Top 51 becomes wall 1 with top 60 and sets the east side border.
            if (wallTileTopBefore == 51)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 60);
                ti.setWallBorderN(x, y + 1, "EW");
                ti.setWallBorderS(x, y + 1, "EW");
                ti.setWallBorderE(x, y + 1, "MN");
                ti.setWallOverS(x, y + 1, "All");
                ti.setWallBorderSideE(x, y + 1, "S");
            }
            // Does not depend on the stored top index. When nearDoor is 3, it runs after any
            // branch above and replaces the wall and top with wall 1 and top 40, setting both side
            // borders. Example: a stored top of 0 with nearDoor 3 first takes the else branch
            // (wall 3, top 48, west side "S") and ends as wall 1, top 40, with both sides "S".
            if (nearDoor == 3)
            {
                ti.setWall(x, y, 1);
                ti.setWallTop(x, y + 1, 40);
                ti.setWallBorderN(x, y + 1, "All");
                ti.setWallBorderS(x, y + 1, "All");
                ti.setWallBorderE(x, y + 1, "None");
                ti.setWallBorderW(x, y + 1, "None");
                ti.setWallOverN(x, y + 1, "None");
                ti.setWallOverS(x, y + 1, "All");
                ti.setWallBorderSideE(x, y + 1, "S");
                ti.setWallBorderSideW(x, y + 1, "S");
            }
        }
    }

    /// <summary>
    /// Places shadow indices on (x + 1, y), (x + 1, y + 1) and (x, y + 1), each chosen from Shadow
    /// tests on cells around (x, y). Several conditions can hold together and are checked in order,
    /// so a later setShadow on the same cell replaces an earlier one. Only the final three tests
    /// are chained with else.
    /// </summary>
    public void SetupShadows(int x, int y)
    {
        // East, below and lower-right all fail the Shadow test, so (x + 1, y) gets 9.
        if (ti.WallExist(x + 1, y, "Shadow") == false &&
                ti.WallExist(x, y - 1, "Shadow") == false &&
                ti.WallExist(x + 1, y - 1, "Shadow") == false)
        {
			ti.setShadow(x + 1, y, 9);
			// The swap to 28 reads wallTileBeforeOffset of the wall cell (x, y), not of the
			// shadowed cell, and applies when that value is 1, 24, 25 or 28.
			if (ti.tileArray[x, y].wallTileBeforeOffset == 1 || ti.tileArray[x, y].wallTileBeforeOffset == 24 || ti.tileArray[x, y].wallTileBeforeOffset == 25 || ti.tileArray[x, y].wallTileBeforeOffset == 28){
				ti.setShadow(x + 1, y, 28);
			}
        }
        // Cannot coincide with the block above, which requires the cell below to fail the test.
        // Here the cell below passes and the east cell does not, giving 7.
        if (ti.WallExist(x + 1, y, "Shadow") == false &&
                ti.WallExist(x, y - 1, "Shadow") == true)
        {
			ti.setShadow(x + 1, y, 7);
        }
        // Index 10 for (x + 1, y + 1) when it, the east cell and the cell above all fail. It uses
        // the same wallTileBeforeOffset swap as before, here to 29.
        if (ti.WallExist(x + 1, y + 1, "Shadow") == false &&
                ti.WallExist(x + 1, y, "Shadow") == false &&
                ti.WallExist(x, y + 1, "Shadow") == false)
        {
			ti.setShadow(x + 1, y + 1, 10);
			if (ti.tileArray[x, y].wallTileBeforeOffset == 1 || ti.tileArray[x, y].wallTileBeforeOffset == 24 || ti.tileArray[x, y].wallTileBeforeOffset == 25 || ti.tileArray[x, y].wallTileBeforeOffset == 28)
			{
				ti.setShadow(x + 1, y + 1, 29);
			}
        }
        // Writes 10 again when the diagonal cell itself passes and the east cell does not. The
        // swap to 29 exists only in the block above.
        if (ti.WallExist(x + 1, y + 1, "Shadow") == true &&
                ti.WallExist(x + 1, y, "Shadow") == false)
        {
			ti.setShadow(x + 1, y + 1, 10);
        }
        // (x, y + 1) gets 5 when it fails the test and the west cell passes.
        if (ti.WallExist(x, y + 1, "Shadow") == false &&
                ti.WallExist(x - 1, y, "Shadow") == true)
        {
            ti.setShadow(x, y + 1, 5);
        }
        // Needs the east cell to pass and the west cell and (x, y + 1) to fail, giving 11.
        if (ti.WallExist(x + 1, y, "Shadow") == true &&
                ti.WallExist(x, y + 1, "Shadow") == false &&
                ti.WallExist(x - 1, y, "Shadow") == false)
        {
            ti.setShadow(x, y + 1, 11);
        }
        // (x, y + 1) gets 11 whenever both it and the west cell fail, whatever the east cell
        // holds.
        if (ti.WallExist(x - 1, y, "Shadow") == false &&
                ti.WallExist(x, y + 1, "Shadow") == false)
        {
			ti.setShadow(x, y + 1, 11);
        }
        // Runs after the two blocks above for the same cell. Example: west and above fail but (x -
        // 1, y + 1) passes. The block before writes 11 and this one replaces it with 12; with the
        // west cell passing instead, 5 is replaced by 12.
        if (ti.WallExist(x - 1, y + 1, "Shadow") == true &&
                ti.WallExist(x, y + 1, "Shadow") == false)
        {
            ti.setShadow(x, y + 1, 12);
        }
        // Can follow the block that wrote 7. Example: with (x, y - 1) and (x + 1, y - 1) both
        // passing and the east cell failing, 7 is written first and then replaced by 12.
        if (ti.WallExist(x + 1, y, "Shadow") == false &&
                ti.WallExist(x + 1, y - 1, "Shadow") == true)
        {
            ti.setShadow(x + 1, y, 12);
        }
        // The only writer for (x + 1, y + 1) when both the east cell and that diagonal pass and
        // (x, y + 1) fails; the other two writers need the east cell to fail.
        if (ti.WallExist(x + 1, y, "Shadow") == true &&
                ti.WallExist(x + 1, y + 1, "Shadow") == true &&
                ti.WallExist(x, y + 1, "Shadow") == false)
        {
            ti.setShadow(x + 1, y + 1, 30);
        }
        // The final chain uses the "ShadowOtherWall" test on (x + 1, y) and (x + 1, y - 1), and
        // the "SameType" test on the cell below. It writes at most one of 32, 34 or 33, replacing
        // anything the earlier blocks put on (x + 1, y).
        if (ti.WallExist(x + 1, y, "ShadowOtherWall") == true &&
                ti.WallExist(x + 1, y - 1, "ShadowOtherWall") == false &&
                ti.WallExist(x, y - 1, "SameType") == true)
        {
            ti.setShadow(x + 1, y, 32);
        }
        else if (ti.WallExist(x + 1, y, "ShadowOtherWall") == true &&
                ti.WallExist(x, y - 1, "SameType") == false)
        {
            // Reached only when the first test failed. With no same-type wall below, the result is
            // 34 regardless of the diagonal.
            ti.setShadow(x + 1, y, 34);
        }
        else if (ti.WallExist(x + 1, y, "ShadowOtherWall") == true)
        {
            // Example: the east cell passes ShadowOtherWall, the cell below is a same-type wall,
            // and (x + 1, y - 1) also passes. The first test fails on the diagonal and the second
            // on the cell below, so the result is 33.
            ti.setShadow(x + 1, y, 33);
        }
    }
}
