/*
 * Builds nine named agent tables through the RandomSelection component on the scene object named
 * GameController. Each table comes from one CreateRandomList call, followed by CreateRandomElement
 * calls that each add an agent name and an integer to it. Every element call receives the
 * RandomList returned by the list call above it, so an entry goes only into the table it is
 * written under. The class itself stores nothing, so the tables live wherever RandomSelection
 * keeps them. fillAgents must run after GameController and its RandomSelection are present and
 * active, because every line looks them up again.
 */
using UnityEngine;

/// <summary>
/// Fills the tables of agent names that agent spawners and the level feelings draw from.
/// </summary>
public class RandomAgents
{
	/// <summary>
	/// Holds no state, so constructing this object has no effect until fillAgents is called.
	/// </summary>
	public RandomAgents ()
	{
	}

	/// <summary>
	/// Every line repeats GameObject.Find, which returns null when no active object named
	/// GameController exists. The GetComponent call or the method call after it then throws a
	/// NullReferenceException, and no line after the failing one runs.
	/// </summary>
	public void fillAgents()
	{
		// SlumsAgent gets six entries whose integers sum to 5+3+3+2+3+1 = 17. Hobo's 5 is the
		// largest and DrugDealer's 1 the smallest.
		RandomList slumsAgent = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SlumsAgent", "Agents", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slumsAgent,"Hobo",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slumsAgent,"Gangbanger",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slumsAgent,"GangbangerB",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slumsAgent,"Thief",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slumsAgent,"Worker",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slumsAgent,"DrugDealer",1);

		// Names shared with other tables, such as Hobo and Worker, are set separately in each
		// CreateRandomElement call. Changing Hobo's 4 here leaves its 5 in SlumsAgent and its 2 in
		// StreetAgent as they are. The integers in RandomAgent sum to 4+4+3+3+2+2+1 = 19.
		RandomList randomAgent = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("RandomAgent", "Agents", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomAgent,"Hobo",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomAgent,"Worker",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomAgent,"Businessman",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomAgent,"OfficeDrone",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomAgent,"Gangbanger",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomAgent,"Thief",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomAgent,"Musician",1);

		// StreetAgent's integers sum to 13. Athlete appears in no other table built by this
		// method.
		RandomList streetAgent = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("StreetAgent", "Agents", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (streetAgent,"Worker",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (streetAgent,"Businessman",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (streetAgent,"OfficeDrone",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (streetAgent,"Hobo",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (streetAgent,"Athlete",1);

		// Both gang entries carry 5, so neither outranks the other, for a total of 10.
		RandomList gangAgent = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("GangAgent", "Agents", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangAgent,"Gangbanger",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangAgent,"GangbangerB",5);

		// LawAgent, and GuardAgent below it, each pair one entry at 8 with a second at 2, giving a
		// total of 10.
		RandomList lawAgent = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("LawAgent", "Agents", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (lawAgent,"Cop",8);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (lawAgent,"Cop2",2);

		RandomList guardAgent = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("GuardAgent", "Agents", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (guardAgent,"Guard",8);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (guardAgent,"Soldier",2);

		RandomList shopAgent = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ShopAgent", "Agents", "Agent");
		// This method gives ShopAgent one entry, so Shopkeeper is the only name it adds to that
		// table.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopAgent,"Shopkeeper",10);

		RandomList labAgent = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("LabAgent", "Agents", "Agent");
		// LabAgent's Guard is a separate element from the Guard in GuardAgent, with its own 3 out
		// of a total of 7+3 = 10.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (labAgent,"Scientist",7);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (labAgent,"Guard",3);

		// Vampire and Zombie tie at 4 each and Werewolf has 2, for a total of 10.
		RandomList monsterAgent = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("MonsterAgent", "Agents", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (monsterAgent,"Vampire",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (monsterAgent,"Zombie",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (monsterAgent,"Werewolf",2);
	}
}
