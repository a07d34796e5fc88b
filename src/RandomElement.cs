/*
 * Pairs one entry name with an integer chance value for use inside a RandomList.
 */
using UnityEngine;

public class RandomElement
{
	public string rName;
	public int rChance;
}
