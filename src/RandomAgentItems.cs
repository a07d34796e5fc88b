/*
 * Registers, through the scene's RandomSelection component, one named table per agent slot in the
 * "Items"/"Agent" category, each filled with item names paired with small integers. fillAgentItems
 * is the only working method. For every table it first calls CreateRandomList, then passes the
 * returned RandomList to CreateRandomElement once per entry, so each entry lands in the list
 * created just above it. The instance keeps no state. Every call looks up the GameController
 * object again, so the method only works once an active object of that name with a RandomSelection
 * component exists in the scene.
 */
using UnityEngine;

/// <summary>
/// Fills the tables of what an agent carries besides its weapon: the agent's name plus 1 or 2 for
/// its second and third item (AddRandItem), and plus SpecialInv for the stock a seller keeps.
/// </summary>
public class RandomAgentItems
{
	/// <summary>
	/// Has nothing to set up, since the class has no fields. Any instance behaves the same, and all
	/// the work happens in fillAgentItems.
	/// </summary>
	public RandomAgentItems ()
	{
	}

	/// <summary>
	/// Builds the tables in a fixed order, agent by agent, with slot 1 before slot 2 and then
	/// SpecialInv where there is one. GameObject.Find returns null when no active object named
	/// GameController is present, and the chained GetComponent call would then throw, so the method
	/// stops at the first lookup that fails. Calling the method twice repeats every
	/// CreateRandomList call with the same names. What happens to tables that already exist is
	/// decided inside RandomSelection.
	/// </summary>
	public void fillAgentItems()
	{
		// Shopkeeper1 pairs ItemTier2 with 6 and ItemTier3 with 2, a total of 8 where most tables
		// below total 10. Tier 2 gets 6 of the 8, which is three quarters.
		RandomList shopkeeper1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Shopkeeper1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeper1,"ItemTier2",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeper1,"ItemTier3",2);

		// Shopkeeper2 splits its 10 evenly between Empty and ItemTier1, with 5 each. DrugDealer2,
		// Thief1, Scientist1, Businessman1 and OfficeDrone1 use the same 5/5 split.
		RandomList shopkeeper2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Shopkeeper2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeper2,"Empty",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeper2,"ItemTier1",5);

		// The SpecialInv table is created with the same category arguments as the slot tables, and
		// only its name, the agent name plus SpecialInv, sets it apart. It has no Empty entry and
		// adds Food with 3 beside the two tiers Shopkeeper1 uses, for a total of 13.
		RandomList shopkeeperSpecialInv = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ShopkeeperSpecialInv", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperSpecialInv,"ItemTier2",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperSpecialInv,"ItemTier3",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shopkeeperSpecialInv,"Food",3);

		// Bartender1 gives 5, 4 and 2 to Beer, Whiskey and Cocktail, a total of 11. Like
		// Shopkeeper1, DrugDealer1, Gorilla1 and every SpecialInv table, it has no Empty entry.
		RandomList bartender1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Bartender1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (bartender1,"Beer",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (bartender1,"Whiskey",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (bartender1,"Cocktail",2);

		// Bartender2 repeats Beer from the first slot, with 4 against Empty's 6.
		RandomList bartender2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Bartender2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (bartender2,"Empty",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (bartender2,"Beer",4);

		// BartenderSpecialInv takes the Bartender1 entries in the same order. It raises Cocktail
		// from 2 to 3 and adds BaconCheeseburger with 2, for a total of 14.
		RandomList bartenderSpecialInv = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("BartenderSpecialInv", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (bartenderSpecialInv,"Beer",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (bartenderSpecialInv,"Whiskey",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (bartenderSpecialInv,"Cocktail",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (bartenderSpecialInv,"BaconCheeseburger",2);

		// DrugDealer1 gives Cocaine and Syringe 4 each and Steroids 2. Syringe also appears in the
		// Scientist1 and Doctor1 tables, and Cocaine in Gangbanger2 and GangbangerB2, so an item
		// name is not tied to one agent.
		RandomList drugDealer1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DrugDealer1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealer1,"Cocaine",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealer1,"Syringe",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealer1,"Steroids",2);

		// DrugDealer2 shares Cigarettes with Guard2, Gangbanger1, GangbangerB1 and Businessman1,
		// and each of these tables pairs it with Empty.
		RandomList drugDealer2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DrugDealer2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealer2,"Empty",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealer2,"Cigarettes",5);

		// DrugDealerSpecialInv matches DrugDealer1 entry for entry. It then raises Steroids from 2
		// to 3 and adds RagePoison with 2, giving 13 in all.
		RandomList drugDealerSpecialInv = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DrugDealerSpecialInv", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerSpecialInv,"Cocaine",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerSpecialInv,"Syringe",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerSpecialInv,"Steroids",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugDealerSpecialInv,"RagePoison",2);

		// Cop1 gives Handcuffs 3, FirstAidKit 3 and Empty 4. It lists Empty last, as Thief1,
		// Scientist1, Doctor1, Soldier1, Worker1, Hacker1 and Slavemaster1 also do, while most
		// other tables list it first.
		RandomList cop1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Cop1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (cop1,"Handcuffs",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (cop1,"FirstAidKit",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (cop1,"Empty",4);

		// Cop2 gives Empty 7 and HamSandwich 3. Guard2, Hobo2, Scientist2, Doctor2 and Worker2 use
		// the same 7/3 split for their second slot.
		RandomList cop2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Cop2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (cop2,"Empty",7);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (cop2,"HamSandwich",3);

		// Guard1 is the only table holding KeyCard, given 2 beside Empty 5 and FirstAidKit 3.
		// FirstAidKit also appears in Cop1, Doctor1, Doctor2 and Soldier1.
		RandomList guard1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Guard1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (guard1,"Empty",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (guard1,"FirstAidKit",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (guard1,"KeyCard",2);

		// Guard2 pairs Cigarettes 3 with Empty 7, the same numbers as Cop2 but with a different
		// item.
		RandomList guard2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Guard2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (guard2,"Empty",7);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (guard2,"Cigarettes",3);

		// Gangbanger1 splits its 10 as Empty 4, Cigarettes 3 and Beer 3.
		RandomList gangbanger1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Gangbanger1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbanger1,"Empty",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbanger1,"Cigarettes",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbanger1,"Beer",3);

		// Gangbanger2 gives Empty 6 and Cocaine and Knife 2 each. Knife appears in no other tables
		// except GangbangerB2.
		RandomList gangbanger2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Gangbanger2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbanger2,"Empty",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbanger2,"Cocaine",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbanger2,"Knife",2);

		// GangbangerB1 and GangbangerB2 repeat the Gangbanger1 and Gangbanger2 entries with the
		// same names, order and numbers. They are separate tables, so an edit to one pair leaves
		// the other pair unchanged unless it is made in both places.
		RandomList gangbangerB1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("GangbangerB1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerB1,"Empty",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerB1,"Cigarettes",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerB1,"Beer",3);

		RandomList gangbangerB2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("GangbangerB2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerB2,"Empty",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerB2,"Cocaine",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gangbangerB2,"Knife",2);

		// Hobo1 gives Empty 4 and Rag and BananaPeel 3 each, the same 4/3/3 shape as Gangbanger1
		// with other items.
		RandomList hobo1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Hobo1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (hobo1,"Empty",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (hobo1,"Rag",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (hobo1,"BananaPeel",3);

		// Hobo2 is the only table holding Flask, at 3 against Empty's 7.
		RandomList hobo2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Hobo2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (hobo2,"Empty",7);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (hobo2,"Flask",3);

		// Thief1 gives Lockpick and Empty 5 each, and Thief2 gives WindowCutter 4 against Empty 6.
		// The two slots of this agent never name the same item.
		RandomList thief1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Thief1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (thief1,"Lockpick",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (thief1,"Empty",5);

		RandomList thief2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Thief2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (thief2,"Empty",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (thief2,"WindowCutter",4);

		// Scientist1 splits its 10 evenly between Syringe and Empty, listing Syringe first.
		RandomList scientist1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Scientist1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scientist1,"Syringe",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scientist1,"Empty",5);

		// Scientist2 is the only table holding GasMask, at 3 against Empty's 7.
		RandomList scientist2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Scientist2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scientist2,"Empty",7);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scientist2,"GasMask",3);

		// Of all tables that have an Empty entry, Doctor1 gives it the lowest number, 2 out of 10.
		// FirstAidKit gets 5 and Syringe 3.
		RandomList doctor1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Doctor1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doctor1,"FirstAidKit",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doctor1,"Syringe",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doctor1,"Empty",2);

		// Doctor2 repeats FirstAidKit from the first slot, with 3 against Empty's 7.
		RandomList doctor2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Doctor2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doctor2,"Empty",7);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doctor2,"FirstAidKit",3);

		// Soldier1 gives Grenade 4, FirstAidKit 3 and Empty 3.
		RandomList soldier1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Soldier1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (soldier1,"Grenade",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (soldier1,"FirstAidKit",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (soldier1,"Empty",3);

		// Soldier2 gives SoldierHelmet 4 against Empty 6, the same 6/4 split as Thief2 and
		// Bartender2.
		RandomList soldier2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Soldier2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (soldier2,"Empty",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (soldier2,"SoldierHelmet",4);

		// Worker1 gives Wrench 4, HardHat 3 and Empty 3, the same 4/3/3 numbers and order as
		// Soldier1.
		RandomList worker1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Worker1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (worker1,"Wrench",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (worker1,"HardHat",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (worker1,"Empty",3);

		// Worker2 uses HamSandwich, which also appears in Cop2 and OfficeDrone2.
		RandomList worker2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Worker2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (worker2,"Empty",7);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (worker2,"HamSandwich",3);

		// Businessman1 splits its 10 evenly between Empty and Cigarettes.
		RandomList businessman1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Businessman1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (businessman1,"Empty",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (businessman1,"Cigarettes",5);

		// Businessman2 gives Empty 8 and Whiskey 2. OfficeDrone2, Hacker2 and Slavemaster2 use the
		// same 8/2 split.
		RandomList businessman2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Businessman2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (businessman2,"Empty",8);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (businessman2,"Whiskey",2);

		// OfficeDrone1 is the only table holding Newspaper, given 5 beside Empty's 5.
		RandomList officeDrone1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("OfficeDrone1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (officeDrone1,"Empty",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (officeDrone1,"Newspaper",5);

		// OfficeDrone2 pairs HamSandwich 2 with Empty 8.
		RandomList officeDrone2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("OfficeDrone2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (officeDrone2,"Empty",8);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (officeDrone2,"HamSandwich",2);

		// Hacker1 lists HackingTool first with 4, then Empty with 6.
		RandomList hacker1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Hacker1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (hacker1,"HackingTool",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (hacker1,"Empty",6);

		// Hacker2 is the only table holding Laptop, at 2 against Empty's 8.
		RandomList hacker2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Hacker2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (hacker2,"Empty",8);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (hacker2,"Laptop",2);

		// Slavemaster1 gives SlaveHelmetRemote 4 against Empty 6, the same numbers and entry order
		// as Hacker1.
		RandomList slavemaster1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Slavemaster1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slavemaster1,"SlaveHelmetRemote",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slavemaster1,"Empty",6);

		// Slavemaster2 uses Whiskey 2 and Empty 8, the same pair as Businessman2.
		RandomList slavemaster2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Slavemaster2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slavemaster2,"Empty",8);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slavemaster2,"Whiskey",2);

		// From here to the end, each table holds a single entry given 10. For Slave1 through
		// Robot2 that entry is Empty in both slots, so these tables name no item at all.
		RandomList slave1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Slave1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slave1,"Empty",10);

		RandomList slave2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Slave2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slave2,"Empty",10);

		// Vampire1 and Vampire2 follow the same one-entry Empty pattern as the slave tables.
		RandomList vampire1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Vampire1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (vampire1,"Empty",10);

		RandomList vampire2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Vampire2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (vampire2,"Empty",10);

		// Zombie1 and Zombie2 each hold only Empty with 10.
		RandomList zombie1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Zombie1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (zombie1,"Empty",10);

		RandomList zombie2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Zombie2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (zombie2,"Empty",10);

		// Ghost1 and Ghost2 each hold only Empty with 10.
		RandomList ghost1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Ghost1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (ghost1,"Empty",10);

		RandomList ghost2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Ghost2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (ghost2,"Empty",10);

		// Robot1 and Robot2 are the last tables built on the Empty-only pattern.
		RandomList robot1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Robot1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (robot1,"Empty",10);

		RandomList robot2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Robot2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (robot2,"Empty",10);

		// Gorilla1 is the one single-entry table whose entry is not Empty. It holds Banana with
		// 10, the only place that name appears.
		RandomList gorilla1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Gorilla1", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gorilla1,"Banana",10);

		// Gorilla2 returns to the Empty-only pattern, and it is the last table the method
		// registers before returning.
		RandomList gorilla2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Gorilla2", "Items", "Agent");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (gorilla2,"Empty",10);
	}
}
