/*
 * Fills the rectangle covered by this spawner's renderer bounds with floor tiles on one of three
 * floor tilemaps, then leaves a floor-penalty object in its place and destroys itself. spawn
 * samples the bounds at tile centres, turns each world point into tile indices, and writes a
 * numeric material offset into the shared tileInfo array for the chosen layer. For layer 0 it also
 * calls SetExtraFloorParams, which writes owner, prison and material name into the same tile. A
 * "Hole" floor also flags every sampled tile and finishes with a call to gc.spawnerMain.SpawnHole.
 */
using UnityEngine;

public class SpawnerFloor : Spawner
{

	/// <summary>
	/// Copied into a tile's prison field only where that field is still 0, so an earlier non-zero
	/// value is kept.
	/// </summary>
	public int prison;
	/// <summary>
	/// 0 targets tilemapFloors plus SetExtraFloorParams, 1 targets tilemapFloors3, 2 targets
	/// tilemapFloors4; any other value writes no tiles, yet the penalty object is still created.
	/// </summary>
	public int floorLayer;

	// Use this for initialization
	protected override void Awake () {
		
		base.Awake ();
		spawnerType = "Floor";
	}

	public override void spawn (string floorName) {
		
		float minX, maxX, minY, maxY;
		// World-space renderer bounds; their x and y extremes give the rectangle that the loops
		// below walk.
		Bounds objectBounds = ((Transform)transform).gameObject.GetComponent<Renderer>().bounds;
		minX = objectBounds.min.x;
		objectBounds = ((Transform)transform).gameObject.GetComponent<Renderer>().bounds;
		maxX = objectBounds.max.x;
		objectBounds = ((Transform)transform).gameObject.GetComponent<Renderer>().bounds;
		minY = objectBounds.min.y;
		objectBounds = ((Transform)transform).gameObject.GetComponent<Renderer>().bounds;
		maxY = objectBounds.max.y;

		int xx;
		int yy;
		float ii;
		float jj;
		int floorMaterial;

		// Steps of 0.64 starting 0.32 in put each sample at a tile centre; with minX 0 and maxX
		// 1.28 the samples are 0.32 and 0.96, and 1.60 stops the loop.
		for (ii = minX + 0.32f; ii < maxX; ii = ii+0.64f) {
			for (jj = minY + 0.32f; jj < maxY; jj = jj+0.64f) {
				floorMaterial = 0;
				// Rounding to two decimals keeps repeated 0.64 additions from drifting off tile
				// centres; the rounded value also feeds the next loop increment.
				ii = Mathf.Round (ii * 100f) / 100f;
				jj = Mathf.Round (jj * 100f) / 100f;
				tilemapFloors.GetTileAtPosition (new Vector2 (ii, jj), out xx, out yy);
				// Only the upper index limit is checked; hitting it aborts the whole spawn with no
				// penalty object, while tiles written in earlier iterations stay set.
				if (xx > 159 || yy > 159) {
					Debug.LogError (this + " (Floor) out of bounds in " + transform.parent.GetComponent<Chunk> ());
					spawned = true;
					Destroy (gameObject);
					return;
				} else {
					// Names not listed leave floorMaterial at 0, the same as an empty name;
					// several names share one offset.
					if (floorName == "") {
						floorMaterial = 0;
					} else if (floorName == "Normal") {
						floorMaterial = 110;
					} else if (floorName == "MetalFloor") {
						floorMaterial = 86;
					} else if (floorName == "GreyTile") {
						floorMaterial = 13;
					} else if (floorName == "PurpleRug") {
						floorMaterial = 30;
					} else if (floorName == "BlueRug") {
						floorMaterial = 252;
					} else if (floorName == "DarkBlueRug") {
						floorMaterial = 272;
					} else if (floorName == "GreenRug") {
						floorMaterial = 212;
					} else if (floorName == "RedRug") {
						floorMaterial = 232;
					} else if (floorName == "BathroomTile") {
						floorMaterial = 46;
					} else if (floorName == "Checkerboard") {
						floorMaterial = 66;
					} else if (floorName == "OfficeFloor") {
						floorMaterial = 152;
					} else if (floorName == "CasinoFloor") {
						floorMaterial = 152;
					} else if (floorName == "HideoutFloor") {
						floorMaterial = 172;
					} else if (floorName == "BankFloor") {
						floorMaterial = 172;
					} else if (floorName == "HospitalFloor") {
						floorMaterial = 172;
					} else if (floorName == "ArmoryFloor") {
						floorMaterial = 172;
					} else if (floorName == "PoliceStationFloor") {
						floorMaterial = 172;
					} else if (floorName == "Hole") {
						floorMaterial = 192;
						// Set whatever floorLayer is, before the layer is chosen.
						tileInfo.tileArray [xx, yy].hole = true;
					}
					if (floorLayer == 0) {
						tilemapFloors.SetTile (xx, yy, 0, 1);
						tileInfo.tileArray [xx, yy].floorMaterialOffset = floorMaterial;
						SetExtraFloorParams (xx, yy, floorName);
					} else if (floorLayer == 1) {
						tilemapFloors3.SetTile (xx, yy, 0, 1);
						tileInfo.tileArray [xx, yy].floorMaterialOffset3 = floorMaterial;
					} else if (floorLayer == 2) {
						tilemapFloors4.SetTile (xx, yy, 0, 1);
						tileInfo.tileArray [xx, yy].floorMaterialOffset4 = floorMaterial;
					}
				}
			}
		}
		spawned = true;

		// Copies the spawner's position, rotation and scale so the penalty object covers the same
		// rectangle.
		GameObject floorPenaltyClone = (GameObject)Instantiate(gc.spawnerMain.floorPenaltyPrefab, transform.position, Quaternion.Euler (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z));
		floorPenaltyClone.transform.localScale = transform.localScale;

		floorPenaltyClone.transform.parent = gc.floorPenaltiesNest.transform;
		// Incremented before Add, so each new entry gets the next unused counter value as its key.
		gc.floorPenaltiesCount++;
		gc.floorPenaltiesDic.Add (gc.floorPenaltiesCount, floorPenaltyClone);
		if (floorName == "Hole") {
			gc.spawnerMain.SpawnHole (null, transform.position, transform.localScale, transform.rotation, true);
		}


		Destroy (gameObject);
	}

	/// <summary>
	/// Resolves ownedByID and stores it on the field itself, so later tiles in the same spawn reuse
	/// it: a non-zero ownedByID is kept, otherwise ownerID is used, or 1 when ownerID is also 0.
	/// </summary>
	public void SetExtraFloorParams (int xPosition, int yPosition, string floorName) {
		if (ownerID != 0) {
			if (ownedByID == 0) {
				ownedByID = ownerID;
			}
		} else {
			if (ownedByID == 0) {
				ownedByID = 1;
			}
		}
		tileInfo.tileArray [xPosition, yPosition].owner = ownedByID;
		if (tileInfo.tileArray [xPosition, yPosition].prison == 0) {
			tileInfo.tileArray [xPosition, yPosition].prison = prison;
		}

		// Stores the name string as given, alongside the numeric offset set in spawn.
		tileInfo.tileArray [xPosition, yPosition].floorMaterial = floorName;
	}

	void Update () {
		
	}
}
