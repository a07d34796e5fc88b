/*
 * Holds data for one map chunk: its shape, id, sector, grid position and rotation, four leash
 * objects with their positions, quest and chest state, size and direction labels, difficulty, and
 * the important objects placed in it. It has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chunk : MonoBehaviour
{
	public int shape;

	public int chunkID;

	public int sector;

	public int chunkX;

	public int chunkY;

	public int chunkRotate;

	public GameObject chunkLeash1;

	public GameObject chunkLeash2;

	public GameObject chunkLeash3;

	public GameObject chunkLeash4;

	public Vector2 chunkLeash1Tr;

	public Vector2 chunkLeash2Tr;

	public Vector2 chunkLeash3Tr;

	public Vector2 chunkLeash4Tr;

	public string challenge = string.Empty;

	public string description = string.Empty;

	public string functionType = string.Empty;

	public int giveQuest;

	public bool quested;

	public Quest finalQuest;

	public bool chestAdded;

	/// <summary>
	/// Size and direction labels start as "Normal" until other code sets them.
	/// </summary>
	public string chunkSize = "Normal";

	public string chunkDirX = "Normal";

	public string chunkDirY = "Normal";

	public List<PlayfieldObject> importantObjects = new List<PlayfieldObject>();

	public int difficultyLevel;

	private void Start()
	{
	}
}
