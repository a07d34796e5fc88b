/*
 * Registers four quest lists in category Quests with an empty object type, one each under the
 * names DrugDealerQuests, GangbangerQuests, GangbangerBQuests and ShopkeeperQuests. Each is
 * created on the GameController's RandomSelection component and then given the same thirteen quest
 * names, every one at chance value 3. With equal values, no quest name is ranked above another
 * within a list. The four lists hold identical content under different list names.
 */
using UnityEngine;

public class RandomQuests
{
	public RandomQuests ()
	{
	}

	/// <summary>
	/// Fills the lists in sequence with no branching. The GameController object and its
	/// RandomSelection component must exist, since each line looks them up by name and dereferences
	/// the result; a failed lookup throws NullReferenceException and stops registration there.
	/// </summary>
	public void fillQuests()
	{
		//drug dealers new quests
		RandomList drugDealerQuests = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DrugDealerQuests", "Quests","");
		// Thirteen entries at 3 each total 39. Adding or removing a name shifts every other name's
		// share of that total; for example, a fourteenth entry at 3 makes the total 42 and each
		// share one fourteenth.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"Deliver",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"Destroy",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"DestroyAndRetrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"Escort",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"GiveStatusEffect",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"Kill",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"KillAndRetrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"PrisonBreak",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"Rescue",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"Retrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"RetrieveDontKill",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"RoughUp",3);
		// UseObject closes the drug dealer list; the three lists below repeat these thirteen names
		// in the same order.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerQuests,"UseObject",3);

		
		// Same thirteen names at the same value 3, total 39, as the drug dealer list.
		RandomList gangbangerQuests = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("GangbangerQuests", "Quests", "");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"Deliver",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"Destroy",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"DestroyAndRetrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"Escort",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"GiveStatusEffect",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"Kill",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"KillAndRetrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"PrisonBreak",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"Rescue",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"Retrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"RetrieveDontKill",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"RoughUp",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerQuests,"UseObject",3);


		// GangbangerBQuests is registered by its own calls, so editing these lines leaves
		// GangbangerQuests unchanged even though the content is the same now.
		RandomList gangbangerBQuests = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("GangbangerBQuests", "Quests", "");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"Deliver",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"Destroy",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"DestroyAndRetrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"Escort",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"GiveStatusEffect",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"Kill",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"KillAndRetrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"PrisonBreak",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"Rescue",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"Retrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"RetrieveDontKill",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"RoughUp",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerBQuests,"UseObject",3);

		// The shopkeeper list matches the other three entry for entry, including order and the
		// value 3.
		RandomList shopkeeperQuests = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ShopkeeperQuests", "Quests", "");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"Deliver",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"Destroy",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"DestroyAndRetrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"Escort",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"GiveStatusEffect",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"Kill",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"KillAndRetrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"PrisonBreak",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"Rescue",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"Retrieve",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"RetrieveDontKill",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"RoughUp",3);
		// Entry names are plain strings compared by text, so a misspelt name here would not match
		// the same quest in the other three lists.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperQuests,"UseObject",3);

	}
	
}
