/*
 * Registers the item-content lists for chests, refrigerators, safes, slot machines, trash cans and
 * lamps, each in variants numbered 1 to 3. For every list it asks the RandomSelection component on
 * the scene object named GameController to create a list with category Items and object type
 * Object. It then hands the returned list back to CreateRandomElement together with an entry name
 * and an integer chance value. Variants 2 and 3 read emptyStandard2 and emptyStandard3 from the
 * same component, and those values are taken at the moment fillObjectItems runs, so the fields
 * must already hold their intended numbers.
 */
using UnityEngine;

public class RandomObjectItems
{
	public RandomObjectItems ()
	{
	}

	/// <summary>
	/// The scene must hold a GameObject named GameController with a RandomSelection component.
	/// GameObject.Find returns null when nothing matches, and every line dereferences that result.
	/// A missing object or component therefore throws NullReferenceException at the first lookup
	/// that fails, which leaves the calls before it made and those after it not.
	/// </summary>
	public void fillObjectItems()
	{
		//chests get multiple itemTier2 and itemTier3 items
		RandomList chestBasic1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ChestBasic1", "Items","Object");
		// Variant 1 uses fixed numbers and has no Empty entry; ItemTier2 gets twice the value of
		// ItemTier3 (6 against 3, total 9).
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestBasic1,"ItemTier2",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestBasic1,"ItemTier3",3);

		RandomList chestBasic2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ChestBasic2", "Items", "Object");
		// Empty takes emptyStandard2 directly, and the remainder up to 10 is split between the two
		// tiers below: two thirds to ItemTier2 and one third to ItemTier3.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestBasic2,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2);
		// Mathf.Round returns a float, so the cast to int is needed. Example: with emptyStandard2
		// at 5, (10-5)*0.6666667 is 3.33, which rounds to 3, and the next line gives 5*0.33333334
		// = 1.67, which rounds to 2. That yields 5, 3 and 2. Because the two fractions are always
		// one third and two thirds, the two rounded parts add back to exactly 10 minus
		// emptyStandard2.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestBasic2,"ItemTier2",(int)Mathf.Round((10-GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2)*0.6666667f));
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestBasic2,"ItemTier3",(int)Mathf.Round((10-GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2)*0.33333334f));
		
		RandomList chestBasic3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ChestBasic3", "Items", "Object");
		// Same Empty/ItemTier2/ItemTier3 split as variant 2, driven by emptyStandard3; with
		// emptyStandard3 at 7 the remainder 3 gives 2 and 1.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestBasic3,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestBasic3,"ItemTier2",(int)Mathf.Round((10-GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3)*0.6666667f));
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (chestBasic3,"ItemTier3",(int)Mathf.Round((10-GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3)*0.33333334f));
		


		//refrigerators get food when opened
		RandomList refrigerator1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Refrigerator1", "Items", "Object");
		// Refrigerator variant 1 holds a single Food entry at 3, with no Empty entry beside it.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (refrigerator1,"Food",3);
		

		RandomList refrigerator2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Refrigerator2", "Items", "Object");
		// Empty and Food split 10 exactly, with no rounding: Empty takes emptyStandard2 and Food
		// takes 10 minus it. A value above 10 would make the Food number negative.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (refrigerator2,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (refrigerator2,"Food",(10-GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2));

		RandomList refrigerator3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Refrigerator3", "Items", "Object");
		// Variant 3 repeats that Empty/Food pattern with emptyStandard3.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (refrigerator3,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (refrigerator3,"Food",(10-GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3));


		//safes get itemTier3 items when opened
		RandomList safe1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Safe1", "Items", "Object");
		// Safe variant 1 has only ItemTier3 at 3, matching refrigerator variant 1 in shape.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (safe1,"ItemTier3",3);
		
		
		RandomList safe2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Safe2", "Items", "Object");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (safe2,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2);
		// Safes follow the refrigerator pattern with ItemTier3 as the only non-empty entry, so the
		// pair again sums to 10.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (safe2,"ItemTier3",10-GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2);

		RandomList safe3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Safe3", "Items", "Object");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (safe3,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (safe3,"ItemTier3",10-GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3);



		//slot machines
		RandomList slotmachine1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SlotMachine1", "Items", "Object");
		// Every slot machine variant holds only an Empty entry; variant 1 fixes it at 3 while
		// variants 2 and 3 take the shared empty standards.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slotmachine1,"Empty",3);
		
		RandomList slotmachine2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SlotMachine2", "Items", "Object");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slotmachine2,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2);

		RandomList slotmachine3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SlotMachine3", "Items", "Object");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (slotmachine3,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3);



		//trash can
		RandomList trashcan1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("TrashCan1", "Items", "Object");
		// Trash can variant 1 totals 12 (5 Empty, 5 ItemTier1, 2 Rock), not 10 like the derived
		// lists.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (trashcan1,"Empty",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (trashcan1,"ItemTier1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (trashcan1,"Rock",2);
		
		RandomList trashcan2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("TrashCan2", "Items", "Object");
		// Empty gets emptyStandard2 plus 3 and Rock gets 10 minus emptyStandard2, so the pair
		// always totals 13; with emptyStandard2 at 4 that is 7 and 6.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (trashcan2,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2+3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (trashcan2,"Rock",10-GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2);

		RandomList trashcan3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("TrashCan3", "Items", "Object");
		// Trash can variant 3 has an Empty entry only, offset by the same +3 as variant 2.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (trashcan3,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3+3);

		//lamp 
		RandomList lamp1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Lamp1", "Items", "Object");
		// Lamp variant 1 sums to 10: 7 Empty against 3 ItemTier1.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (lamp1,"Empty",7);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (lamp1,"ItemTier1",3);

		RandomList lamp2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Lamp2", "Items", "Object");
		// Lamp variants 2 and 3 match trash can variant 3 in shape: one Empty entry at the
		// matching empty standard plus 3.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (lamp2,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard2+3);

		
		RandomList lamp3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("Lamp3", "Items", "Object");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (lamp3,"Empty",GameObject.Find ("GameController").GetComponent <RandomSelection> ().emptyStandard3+3);


		
	}
	
}
