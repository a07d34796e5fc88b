using UnityEngine;

/// <summary>
/// Stores one map chunk's data as public fields, which Unity serializes and shows in the Inspector,
/// so other scripts can read or set them.
/// </summary>
public class MapChunk1 : MonoBehaviour
{
	public int roomNum;

	public int posX;

	public int posY;

	public bool filled;

	public bool exitN;

	public bool exitS;

	public bool exitE;

	public bool exitW;

	public bool blockedN;

	public bool blockedS;

	public bool blockedE;

	public bool blockedW;

	public int chunkID;

	public string special;

	public string challenge;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
