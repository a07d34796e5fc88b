/*
 * Registers four light tables with the RandomSelection component on the GameObject named
 * GameController: RandomLight, ShadyLight, InteriorLight and WorkLight. Each CreateRandomList call
 * makes a table, and the CreateRandomElement calls after it add light names to that table, each
 * with a number. The same name may sit in several tables; HomeLight and DefaultLight each appear
 * twice. Nothing is created until fillLights runs, because the constructor does nothing.
 */
using UnityEngine;

/// <summary>
/// Fills the tables of light names that light spawners draw from; SpawnerLight knows each name's colour.
/// </summary>
public class RandomLights
{
	public RandomLights ()
	{
	}

	/// <summary>
	/// Needs a scene object named GameController that carries RandomSelection. GameObject.Find
	/// returns null when no object has that name, and calling GetComponent on null then throws a
	/// NullReferenceException before any table is filled. Every line repeats the lookup by name.
	/// </summary>
	public void fillLights()
	{
		RandomList randomLight = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("RandomLight", "Lights", "Light");
		// Within each table the numbers add to 10: RandomLight 6+2+2, ShadyLight 2×5,
		// InteriorLight 5+2+3 and WorkLight 4+3+2+1.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomLight,"DefaultLight",6);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomLight,"WhiteLight",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (randomLight,"HomeLight",2);

		// Every table is made with the same second and third arguments, "Lights" and "Light"; only
		// the first argument differs.
		RandomList shadyLight = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ShadyLight", "Lights", "Light");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shadyLight,"RedLight",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shadyLight,"PinkLight",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shadyLight,"BlueLight",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shadyLight,"PurpleLight",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (shadyLight,"CyanLight",2);

		RandomList interiorLight = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("InteriorLight", "Lights", "Light");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (interiorLight,"HomeLight",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (interiorLight,"KitchenLight",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (interiorLight,"DefaultLight",3);

		RandomList workLight = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("WorkLight", "Lights", "Light");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (workLight,"OfficeLight",4);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (workLight,"LabLight",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (workLight,"HospitalLight",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (workLight,"BankLight",1);
	}
}
