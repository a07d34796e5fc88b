/*
 * Registers three wall lists in the "Walls" category with object type "Wall" on the
 * RandomSelection found on the "GameController" object.
 */
using UnityEngine;

public class RandomWalls
{
	public void fillWalls()
	{
		RandomList randomList;
		RandomSelection component = GameObject.Find("GameController").GetComponent<RandomSelection>();
		// Two entries of weight 3 make a 6-entry bag, so every six draws give exactly three of
		// each name.
		randomList = component.CreateRandomList("WallsWeak", "Walls", "Wall");
		component.CreateRandomElement(randomList, "Normal", 3);
		component.CreateRandomElement(randomList, "Wood", 3);
		randomList = component.CreateRandomList("WallsStrong", "Walls", "Wall");
		component.CreateRandomElement(randomList, "Normal", 3);
		component.CreateRandomElement(randomList, "Steel", 3);
		randomList = component.CreateRandomList("WallsHideout", "Walls", "Wall");
		component.CreateRandomElement(randomList, "Normal", 3);
		component.CreateRandomElement(randomList, "Steel", 3);
	}
}
