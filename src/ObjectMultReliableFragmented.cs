/*
 * Copies a 160 by 160 tile grid from the server to clients as four 80 by 80 quarters: the
 * lower-left (x and y 0..79), the upper-right (80..159), then x 80..159 with y 0..79 and x 0..79
 * with y 80..159. CmdGetTilemaps starts a coroutine that sends each tilemap layer 0.5 s apart and
 * ends with the per-tile wall material offsets. Each send flattens the quarters into 6400-int
 * arrays, index i * 80 + j, and spaces the RPCs 0.25 s apart. Each ClientRpc writes a quarter back
 * in the same order, except where gc.serverPlayer is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

/// <summary>
/// Every Command and ClientRpc in this class goes out on channel index 2.
/// </summary>
[NetworkSettings(channel = 2, sendInterval = .100f)]
public class ObjectMultReliableFragmented : NetworkBehaviour {

	private GameController gc;
	private PlayfieldObject playfieldObject;
	private Agent agent;
	private ObjectReal objectReal;
	private Item item;

	// Use this for initialization
	void Awake () {

		// The shared game controller is cached here because every method reads gc.tileInfo through
		// it.
		gc = GameController.gameController;
		playfieldObject = GetComponent<PlayfieldObject>();
		agent = GetComponent<Agent>();
		objectReal = GetComponent<ObjectReal>();
		item = GetComponent<Item>();

	}

	/// <summary>
	/// Maps one of eight layer names to its tilemap; any other string returns null. Senders and
	/// receivers both call this, so the name carried in each RPC must be one of these cases.
	/// </summary>
	public tk2dTileMap GetTilemapTypeReal (string tilemapType) {

		tk2dTileMap tilemapToReturn = null;
		switch(tilemapType) {
		case "Walls":
			tilemapToReturn = gc.tileInfo.tilemapWalls;
			break;
		case "WallTops":
			tilemapToReturn = gc.tileInfo.tilemapWallTops;
			break;
		case "Floors":
			tilemapToReturn = gc.tileInfo.tilemapFloors;
			break;
		case "Floors2":
			tilemapToReturn = gc.tileInfo.tilemapFloors2;
			break;
		case "Floors3":
			tilemapToReturn = gc.tileInfo.tilemapFloors3;
			break;
		case "Floors4":
			tilemapToReturn = gc.tileInfo.tilemapFloors4;
			break;
		case "Shadows":
			tilemapToReturn = gc.tileInfo.tilemapShadows;
			break;
		case "Overlays":
			tilemapToReturn = gc.tileInfo.tilemapOverlays;
			break;
		}

		return tilemapToReturn;

	}

	/// <summary>
	/// Reads one layer of the named tilemap into four quarter arrays, then hands them to a
	/// coroutine so the four RPCs are spread over 0.75 s.
	/// </summary>
	public void SendTilemapArray (string tilemapType, int myLayer) {

		tk2dTileMap tilemapToSend = GetTilemapTypeReal(tilemapType);

		int[] tileArray = new int[6400];
		int[] tileArray2 = new int[6400];
		int[] tileArray3 = new int[6400];
		int[] tileArray4 = new int[6400];

		int counter = 0;
		int counter2 = 0;
		// Lower-left quarter: tile (3, 5) lands at tileArray[3 * 80 + 5] = tileArray[245].
		for(int i = 0; i < 80; i ++) {
			for(int j = 0; j < 80; j ++) {
				tileArray[counter] = tilemapToSend.GetTile (i, j, myLayer);
				counter ++;
			}
		}
		// The other quarters share counter2, so tile (83, 85) goes to tileArray2[245], (83, 5) to
		// tileArray3[245] and (3, 85) to tileArray4[245].
		for(int i = 0; i < 80; i ++) {
			for(int j = 0; j < 80; j ++) {
				tileArray2[counter2] = tilemapToSend.GetTile (i + 80, j + 80, myLayer);
				// The other two quarters, x 80..159 with y 0..79 and x 0..79 with y 80..159, use
				// the same index.
				tileArray3[counter2] = tilemapToSend.GetTile (i + 80, j, myLayer);
				tileArray4[counter2] = tilemapToSend.GetTile (i, j + 80, myLayer);
				counter2 ++;
			}
		}

		StartCoroutine(SendTilemapArrayDelayed(tileArray, tileArray2, tileArray3, tileArray4, tilemapType, myLayer));

	}

	/// <summary>
	/// Does for the wallMaterialOffset and wallMaterialOffsetTop fields of gc.tileInfo.tileArray
	/// what SendTilemapArray does for a tilemap layer, giving eight arrays, four per field, in the
	/// same quarter layout.
	/// </summary>
	public void SendWallMaterialOffsets () {

		int[] tileArray = new int[6400];
		int[] tileArray2 = new int[6400];
		int[] tileArrayTops = new int[6400];
		int[] tileArrayTops2 = new int[6400];
		int[] tileArray3 = new int[6400];
		int[] tileArray4 = new int[6400];
		int[] tileArrayTops3 = new int[6400];
		int[] tileArrayTops4 = new int[6400];

		int counter = 0;
		int counter2 = 0;
		for(int i = 0; i < 80; i ++) {
			for(int j = 0; j < 80; j ++) {
				tileArray[counter] = gc.tileInfo.tileArray[i, j].wallMaterialOffset;
				tileArrayTops[counter] = gc.tileInfo.tileArray[i, j].wallMaterialOffsetTop;
				counter ++;
			}
		}
		for(int i = 0; i < 80; i ++) {
			for(int j = 0; j < 80; j ++) {
				tileArray2[counter2] = gc.tileInfo.tileArray[i + 80, j + 80].wallMaterialOffset;
				tileArrayTops2[counter2] = gc.tileInfo.tileArray[i + 80, j + 80].wallMaterialOffsetTop;
				tileArray3[counter2] = gc.tileInfo.tileArray[i + 80, j].wallMaterialOffset;
				tileArrayTops3[counter2] = gc.tileInfo.tileArray[i + 80, j].wallMaterialOffsetTop;
				tileArray4[counter2] = gc.tileInfo.tileArray[i, j + 80].wallMaterialOffset;
				tileArrayTops4[counter2] = gc.tileInfo.tileArray[i, j + 80].wallMaterialOffsetTop;
				counter2 ++;
			}
		}

		StartCoroutine(SendWallMaterialOffsetsDelayed(tileArray, tileArray2, tileArray3, tileArray4, tileArrayTops, tileArrayTops2, tileArrayTops3, tileArrayTops4));

	} 

	/// <summary>
	/// The four quarters go out as separate ClientRpc calls 0.25 s apart. Each quarter is 6400 ints,
	/// so they are never combined into one message on this fragmented channel.
	/// </summary>
	IEnumerator SendTilemapArrayDelayed (int[] tileArray, int[] tileArray2, int[] tileArray3, int[] tileArray4, string tilemapType, int myLayer) {
		RpcSendTilemap (tileArray, tilemapType, myLayer);
		Debug.Log ("SENDING " + tilemapType);
		yield return new WaitForSeconds(0.25f);
		RpcSendTilemap2 (tileArray2, tilemapType, myLayer);
		Debug.Log ("SENDING  " + tilemapType + " 2");
		yield return new WaitForSeconds(0.25f);
		// The offsets (80, 0) and (0, 80) tell the receiver where each quarter goes. They must
		// match the slicing in SendTilemapArray, or the tiles land in the wrong quarter.
		RpcSendTilemapQuarter (tileArray3, tilemapType, myLayer, 80, 0);
		yield return new WaitForSeconds(0.25f);
		RpcSendTilemapQuarter (tileArray4, tilemapType, myLayer, 0, 80);
	}

	/// <summary>
	/// The wall and top offsets are sent as eight 6400-int RPCs, 0.25 s apart: for each, the two
	/// halves in the order their receiving methods are declared, then the other two quarters.
	/// </summary>
	IEnumerator SendWallMaterialOffsetsDelayed (int[] tileArray, int[] tileArray2, int[] tileArray3, int[] tileArray4, int[] tileArrayTops, int[] tileArrayTops2, int[] tileArrayTops3, int[] tileArrayTops4) {

		RpcSendWallMaterialOffsets (tileArray);
		Debug.Log ("SENDING WallMaterialOffsets");
		yield return new WaitForSeconds(0.25f);

		RpcSendWallMaterialOffsets2 (tileArray2);
		Debug.Log ("SENDING WallMaterialOffsets 2");
		yield return new WaitForSeconds(0.25f);

		// false makes the quarter RPC write wallMaterialOffset; the later calls pass true for
		// wallMaterialOffsetTop.
		RpcSendWallMaterialOffsetsQuarter (tileArray3, false, 80, 0);
		yield return new WaitForSeconds(0.25f);

		RpcSendWallMaterialOffsetsQuarter (tileArray4, false, 0, 80);
		yield return new WaitForSeconds(0.25f);

		RpcSendWallMaterialOffsetTops (tileArrayTops);
		Debug.Log ("SENDING WallMaterialOffsetTops");
		yield return new WaitForSeconds(0.25f);

		RpcSendWallMaterialOffsetTops2 (tileArrayTops2);
		Debug.Log ("SENDING WallMaterialOffsetTopss 2");
		yield return new WaitForSeconds(0.25f);

		RpcSendWallMaterialOffsetsQuarter (tileArrayTops3, true, 80, 0);
		yield return new WaitForSeconds(0.25f);

		RpcSendWallMaterialOffsetsQuarter (tileArrayTops4, true, 0, 80);

	}

	/// <summary>
	/// Runs on the server when a client calls it, so the arrays are always read from the server's
	/// tiles.
	/// </summary>
	[Command]
	public void CmdGetTilemaps () {

		StartCoroutine(GetTilemapsDelayed());

	}

	/// <summary>
	/// Each layer's four RPCs take 0.75 s while this loop waits only 0.5 s, so sends overlap.
	/// Floors' first quarter goes at 0.5 s, before Walls' fourth at 0.75 s. WallTops is sent for
	/// layers 0 through 9; the other maps send only layer 0. After 17 sends and 17 waits, the wall
	/// offsets start at 8.5 s and their last RPC goes at 10.25 s.
	/// </summary>
	IEnumerator GetTilemapsDelayed () {
		SendTilemapArray ("Walls", 0);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("Floors", 0);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("Floors2", 0);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("Floors3", 0);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("Floors4", 0);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("Shadows", 0);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("Overlays", 0);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 0);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 1);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 2);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 3);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 4);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 5);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 6);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 7);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 8);
		yield return new WaitForSeconds(0.5f);
		SendTilemapArray ("WallTops", 9);
		yield return new WaitForSeconds(0.5f);	
		SendWallMaterialOffsets ();
	}

	/// <summary>
	/// Writes the lower-left quarter of the named layer, then calls Build so the tilemap is redrawn
	/// with the new tiles.
	/// </summary>
	[ClientRpc]
	public void RpcSendTilemap (int[] tilemapArray, string tilemapType, int myLayer) {

		// When gc.serverPlayer is set, nothing is written, so that instance keeps its own tiles.
		if(!gc.serverPlayer) {
			tk2dTileMap tilemapToChange = GetTilemapTypeReal (tilemapType);

			int counter = 0;
			for(int i = 0; i < 80; i ++) {
				for(int j = 0; j < 80; j ++) {
					tilemapToChange.SetTile(i, j, myLayer, tilemapArray[counter]);
					counter ++;
				}
			}
			Debug.Log (tilemapType + " Layer " + myLayer +  " Received");
			// Build runs once per quarter, so a client shows a partly copied map until all four
			// quarters have arrived.
			tilemapToChange.Build();
		}

	}

	/// <summary>
	/// Counterpart of RpcSendTilemap for the upper-right quarter, both coordinates shifted by 80.
	/// </summary>
	[ClientRpc]
	public void RpcSendTilemap2 (int[] tilemapArray2, string tilemapType, int myLayer) {

		if(!gc.serverPlayer) {
			tk2dTileMap tilemapToChange = GetTilemapTypeReal (tilemapType);

			int counter2 = 0;
			for(int i = 0; i < 80; i ++) {
				for(int j = 0; j < 80; j ++) {
					tilemapToChange.SetTile(i + 80, j + 80, myLayer, tilemapArray2[counter2]);
					counter2 ++;
				}
			}
			Debug.Log (tilemapType + " 2 Layer " + myLayer +  " Received");
			tilemapToChange.Build();
		}

	}

	/// <summary>
	/// Writes only the wallMaterialOffset field of the lower-left quarter's tile data. No tilemap
	/// is rebuilt here.
	/// </summary>
	[ClientRpc]
	public void RpcSendWallMaterialOffsets (int[] tilemapArray) {

		if(!gc.serverPlayer) {

			int counter = 0;
			for(int i = 0; i < 80; i ++) {
				for(int j = 0; j < 80; j ++) {
					gc.tileInfo.tileArray[i, j].wallMaterialOffset = tilemapArray[counter];
					counter ++;
				}
			}
			Debug.Log ("WallMaterialOffsets Received");
		}

	}

	/// <summary>
	/// Upper-right quarter of wallMaterialOffset, using the same i * 80 + j order as the sender.
	/// </summary>
	[ClientRpc]
	public void RpcSendWallMaterialOffsets2 (int[] tilemapArray2) {

		if(!gc.serverPlayer) {

			int counter = 0;
			for(int i = 0; i < 80; i ++) {
				for(int j = 0; j < 80; j ++) {
					gc.tileInfo.tileArray[i + 80, j + 80].wallMaterialOffset = tilemapArray2[counter];
					counter ++;
				}
			}
			Debug.Log ("WallMaterialOffsets 2 Received");
		}

	}

	/// <summary>
	/// Same as RpcSendWallMaterialOffsets, but for the wallMaterialOffsetTop field.
	/// </summary>
	[ClientRpc]
	public void RpcSendWallMaterialOffsetTops (int[] tilemapArrayTops) {

		if(!gc.serverPlayer) {

			int counter = 0;
			for(int i = 0; i < 80; i ++) {
				for(int j = 0; j < 80; j ++) {
					gc.tileInfo.tileArray[i, j].wallMaterialOffsetTop = tilemapArrayTops[counter];
					counter ++;
				}
			}
			Debug.Log ("WallMaterialOffsetTops Received");
		}

	}

	/// <summary>
	/// Upper-right quarter of wallMaterialOffsetTop.
	/// </summary>
	[ClientRpc]
	public void RpcSendWallMaterialOffsetTops2 (int[] tilemapArrayTops2) {

		if(!gc.serverPlayer) {

			int counter = 0;
			for(int i = 0; i < 80; i ++) {
				for(int j = 0; j < 80; j ++) {
					gc.tileInfo.tileArray[i + 80, j + 80].wallMaterialOffsetTop = tilemapArrayTops2[counter];
					counter ++;
				}
			}
			Debug.Log ("WallMaterialOffsetTops 2 Received");
		}

	}

	/// <summary>
	/// The quarters x 80..159 with y 0..79 and x 0..79 with y 80..159 arrive here with their
	/// offsets, in the same i * 80 + j order as the halves.
	/// </summary>
	[ClientRpc]
	public void RpcSendTilemapQuarter (int[] tilemapArray, string tilemapType, int myLayer, int offsetX, int offsetY) {

		// As in the half RPCs, an instance with gc.serverPlayer set ignores the data.
		if(!gc.serverPlayer) {
			tk2dTileMap tilemapToChange = GetTilemapTypeReal (tilemapType);

			int counter = 0;
			for(int i = 0; i < 80; i ++) {
				for(int j = 0; j < 80; j ++) {
					// With offsetX 80 and offsetY 0, entry 245 lands at tile (83, 5).
					tilemapToChange.SetTile(i + offsetX, j + offsetY, myLayer, tilemapArray[counter]);
					counter ++;
				}
			}
			Debug.Log (tilemapType + " quarter " + offsetX + ", " + offsetY + " Layer " + myLayer +  " Received");
			tilemapToChange.Build();
		}

	}

	/// <summary>
	/// A single handler serves both offset fields: tops true writes wallMaterialOffsetTop, false
	/// writes wallMaterialOffset, for the quarter that offsetX and offsetY place.
	/// </summary>
	[ClientRpc]
	public void RpcSendWallMaterialOffsetsQuarter (int[] tilemapArray, bool tops, int offsetX, int offsetY) {

		if(!gc.serverPlayer) {

			int counter = 0;
			for(int i = 0; i < 80; i ++) {
				for(int j = 0; j < 80; j ++) {
					// The flag is checked per tile, but one call writes only one field across the
					// whole quarter.
					if (tops) {
						gc.tileInfo.tileArray[i + offsetX, j + offsetY].wallMaterialOffsetTop = tilemapArray[counter];
					} else {
						gc.tileInfo.tileArray[i + offsetX, j + offsetY].wallMaterialOffset = tilemapArray[counter];
					}
					counter ++;
				}
			}
			Debug.Log ("WallMaterialOffsets quarter " + offsetX + ", " + offsetY + " Received");
		}

	}

}
