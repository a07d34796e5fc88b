/*
 * Registers the lists that choose which object kind appears, all with category Objects and object
 * type Objects, through the RandomSelection component on the GameController scene object. Each
 * list is created first, and its entries are then added with integer chance values.
 */
using UnityEngine;

public class RandomObjects
{
	public RandomObjects ()
	{
	}

	public void fillObjects()
	{
		RandomList chestgood = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ChestGood", "Objects", "Objects");
		// ChestGood gives ChestBasic three times the value of Safe (15 against 5).
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestgood,"ChestBasic",15);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestgood,"Safe",5);

		RandomList importantObject = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ImportantObject", "Objects", "Objects");
		// The ChestGood entry is the same text as the list created just above. All three entries
		// share a value of 5.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (importantObject,"ChestGood",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (importantObject,"Generator",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (importantObject,"Crate",5);

		RandomList importantObjectNoChests = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ImportantObjectNoChests", "Objects", "Objects");
		// This variant keeps only Generator, leaving out ChestGood and Crate.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (importantObjectNoChests,"Generator",5);

		RandomList vendingMachine = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("VendingMachine", "Objects", "Objects");
		// The values total 30. PawnShopMachine and AmmoDispenser each get three times CloneMachine
		// or CapsuleMachine, and SlotMachine gets twice.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (vendingMachine,"PawnShopMachine",9);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (vendingMachine,"AmmoDispenser",9);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (vendingMachine,"CloneMachine",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (vendingMachine,"SlotMachine",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (vendingMachine,"CapsuleMachine",3);
	}
	
}
