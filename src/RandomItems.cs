/*
 * Builds the item, container and money tables on the RandomSelection component of the scene object
 * named GameController. Each table gets one CreateRandomList call, then CreateRandomElement calls
 * that add a name and an integer to the returned RandomList. The tier lists and Food hold item
 * names. RandomItem and the Crate and Shelf tables hold the names of those lists as entries, so
 * those strings must stay equal to the first argument of the matching CreateRandomList call. The
 * MoneyTier tables hold MoneyAmt names. Every line looks up GameController again, so it must exist
 * and be active before fillItems runs.
 */
using UnityEngine;

/// <summary>
/// Fills the item tables: the item tiers and food that the container tables name, the tables that
/// item spawners draw from, the crate, bin and shelf tables and the money tiers that FindMoneyAmt reads.
/// </summary>
public class RandomItems
{
	/// <summary>
	/// Holds no state; only fillItems has any effect.
	/// </summary>
	public RandomItems ()
	{
	}

	/// <summary>
	/// A missing or inactive GameController makes GameObject.Find return null, and the first
	/// dereference throws, so no table after that line is created. In the order shown, the three
	/// tier lists and Food are created before any table that names them.
	/// </summary>
	public void fillItems()
	{
		// ItemTier1 has eleven entries whose integers sum to 5+5+4+5+4+3+3+3+2+2+2 = 38. Banana,
		// Beer and Rock share the top value of 5. Wrench, Knife and BaseballBat share the lowest,
		// 2.
		RandomList itemTier1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ItemTier1", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"Banana",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"Beer",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"Cigarettes",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"Rock",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"BananaPeel",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"Rag",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"Newspaper",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"Matches",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"Wrench",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"Knife",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier1,"BaseballBat",2);

		// ItemTier2 has seventeen entries summing to 44. FirstAidKit, HamSandwich and Lockpick
		// lead with 4, and the ten entries from Grenade onward, apart from Syringe, sit at 2.
		RandomList itemTier2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ItemTier2", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"FirstAidKit",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"HamSandwich",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"Whiskey",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"Lockpick",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"Crowbar",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"Pistol",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"Grenade",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"MolotovCocktail",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"BulletproofVest",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"HardHat",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"Syringe",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"Cocaine",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"Sledgehammer",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"PoliceBaton",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"GasCan",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"WindowCutter",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier2,"BearTrap",2);

		// ItemTier3 has seventeen entries summing to 30. Shotgun, Sword and Axe lead with 3, and
		// seven entries carry the minimum of 1.
		RandomList itemTier3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ItemTier3", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"Shotgun",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"MachineGun",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"Sword",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"Axe",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"GrenadeEMP",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"GrenadeDizzy",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"LandMine",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"SafeCrackingTool",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"HackingTool",2);
		// Teleporter through Steroids, SniperRifle and AugmentationCanister each carry 1. Raising
		// one of them shifts the total above 30 rather than taking from another entry.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"Teleporter",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"FreezeRay",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"Flamethrower",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"TimeBomb",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"Steroids",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"Silencer",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"SniperRifle",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (itemTier3,"AugmentationCanister",1);

		// Food repeats Banana, Beer, HamSandwich and Whiskey from the tier lists as separate
		// elements with their own integers. BaconCheeseburger appears in no other table in this
		// method. The sum is 5+4+4+4+2 = 19.
		RandomList food = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Food", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (food,"Banana",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (food,"BaconCheeseburger",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (food,"HamSandwich",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (food,"Beer",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (food,"Whiskey",2);

		// RandomItem's entries are list names, not item names. ItemTier1, ItemTier2 and ItemTier3
		// get 6, 3 and 1 out of a total of 10. Renaming a tier list without changing these strings
		// leaves them naming no list created here. RandomItem is the only table in this method
		// that names ItemTier3.
		RandomList randomItem = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("RandomItem", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomItem,"ItemTier1",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomItem,"ItemTier2",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomItem,"ItemTier3",1);

		// RandomWeapon names items directly, all of which also appear in the tier lists. Knife and
		// BaseballBat have 4, Pistol and Crowbar 3, and Shotgun and Sword 1, for a total of 16.
		RandomList randomWeapon = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("RandomWeapon", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomWeapon,"Knife",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomWeapon,"BaseballBat",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomWeapon,"Pistol",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomWeapon,"Crowbar",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomWeapon,"Shotgun",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomWeapon,"Sword",1);

		// RandomHealth gives Banana 4 against 3 each for FirstAidKit and HamSandwich, for a total
		// of 10.
		RandomList randomHealth = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("RandomHealth", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomHealth,"FirstAidKit",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomHealth,"Banana",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomHealth,"HamSandwich",3);

		// RandomThrowable sums to 5+2+2+3 = 12, with Rock highest.
		RandomList randomThrowable = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("RandomThrowable", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomThrowable,"Rock",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomThrowable,"Grenade",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomThrowable,"MolotovCocktail",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomThrowable,"BananaPeel",3);

		// DefaultChallenge's six entries sum to 3+3+2+2+2+2 = 14, with Banana and FirstAidKit at
		// 3.
		RandomList defaultChallenge = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DefaultChallenge", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (defaultChallenge,"Banana",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (defaultChallenge,"FirstAidKit",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (defaultChallenge,"Lockpick",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (defaultChallenge,"Grenade",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (defaultChallenge,"Syringe",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (defaultChallenge,"Whiskey",2);

		// Crate1 names only ItemTier1 (6) and ItemTier2 (3), so its integers total 9 rather than
		// the 10 used by most container tables here.
		RandomList crate1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Crate1", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (crate1,"ItemTier1",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (crate1,"ItemTier2",3);

		RandomList crate2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Crate2", "Items", "Item");
		// Empty is not the name of any list created in this method. Crate2 gives it 5 of 10, and
		// Crate3 below gives it 8 of 10, so the higher-numbered crate puts a larger share of its
		// total on Empty.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (crate2,"Empty",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (crate2,"ItemTier1",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (crate2,"ItemTier2",2);

		RandomList crate3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Crate3", "Items", "Item");
		// Crate3 keeps only ItemTier1 beside Empty, 2 against 8.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (crate3,"Empty",8);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (crate3,"ItemTier1",2);

		// WasteBasket1 holds item names directly rather than tier names and has no Empty entry.
		// Its sum is 4+3+3+2 = 12.
		RandomList wasteBasket1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("WasteBasket1", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wasteBasket1,"Newspaper",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wasteBasket1,"Rag",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wasteBasket1,"BananaPeel",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wasteBasket1,"Cigarettes",2);

		// WasteBasket2 gives Empty 6 of 10 and splits the rest evenly between Newspaper and Rag.
		RandomList wasteBasket2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("WasteBasket2", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wasteBasket2,"Empty",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wasteBasket2,"Newspaper",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wasteBasket2,"Rag",2);

		RandomList wasteBasket3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("WasteBasket3", "Items", "Item");
		// WasteBasket3 gives Empty 8 of 10, the same share Crate3 and Shelf3 give it.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wasteBasket3,"Empty",8);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (wasteBasket3,"Cigarettes",2);

		// Shelf1 mixes tier names with the Food list's name, which it shares with Shelf2. Both
		// Food and the tier lists must keep the names they were created with. The total is 5+3+2 =
		// 10.
		RandomList shelf1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Shelf1", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shelf1,"ItemTier1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shelf1,"Food",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shelf1,"ItemTier2",2);

		RandomList shelf2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Shelf2", "Items", "Item");
		// Shelf2 follows Crate2's pattern, with Empty at 5 of 10, then ItemTier1 at 3 and Food at
		// 2.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shelf2,"Empty",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shelf2,"ItemTier1",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shelf2,"Food",2);

		RandomList shelf3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Shelf3", "Items", "Item");
		// Shelf3, like Crate3, leaves ItemTier1 with 2 beside Empty's 8.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shelf3,"Empty",8);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shelf3,"ItemTier1",2);

		// This method gives MoneyTier0 the single entry MoneyAmt0, so that is the only MoneyAmt
		// name it adds to this table.
		RandomList moneyTier0 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("MoneyTier0", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier0,"MoneyAmt0",10);

		// Each higher MoneyTier moves its entries toward higher MoneyAmt numbers. Tier1 spans 0 to
		// 2, Tier2 1 to 3, Tier3 2 to 4, Tier4 3 to 5 and Tier5 4 to 5. Every tier's integers sum
		// to 10, for example 4+5+1 here.
		RandomList moneyTier1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("MoneyTier1", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier1,"MoneyAmt0",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier1,"MoneyAmt1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier1,"MoneyAmt2",1);

		RandomList moneyTier2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("MoneyTier2", "Items", "Item");
		// MoneyTier2 puts 5 of its 10 on the middle name MoneyAmt2, with 3 below it and 2 above.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier2,"MoneyAmt1",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier2,"MoneyAmt2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier2,"MoneyAmt3",2);

		RandomList moneyTier3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("MoneyTier3", "Items", "Item");
		// MoneyTier3 and MoneyTier4 use the same 3, 4, 3 split, centred on MoneyAmt3 and MoneyAmt4
		// respectively.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier3,"MoneyAmt2",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier3,"MoneyAmt3",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier3,"MoneyAmt4",3);

		RandomList moneyTier4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("MoneyTier4", "Items", "Item");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier4,"MoneyAmt3",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier4,"MoneyAmt4",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier4,"MoneyAmt5",3);

		RandomList moneyTier5 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("MoneyTier5", "Items", "Item");
		// MoneyTier5 has only two entries, 4 and 6 out of 10. MoneyAmt5, the highest name any tier
		// uses, appears only here and in MoneyTier4.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier5,"MoneyAmt4",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (moneyTier5,"MoneyAmt5",6);
	}
}
