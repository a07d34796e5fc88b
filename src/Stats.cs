using UnityEngine;

/// <summary>
/// The counts the game keeps for each player during a floor, indexed by player number.
/// </summary>
public class Stats : MonoBehaviour
{
	public int[] killed = new int[10];
	public int[] knockedOut = new int[10];
	public int[] indirectlyKilled = new int[10];
	public int[] innocentsKilled = new int[10];
	public int[] angered = new int[10];
	public int[] damageTaken = new int[10];
	public int[] destruction = new int[10];
	public int[] stoleItems = new int[10];
	public int[] treasuresFound = new int[10];
}
