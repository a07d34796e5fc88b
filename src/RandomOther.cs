/*
 * Registers the Others lists, with object type Other, whose entry names are values rather than
 * things: item counts as digit strings, durability and bullet numbers, and Yes/No flags for doors
 * and hazard spawns. Every list is made through CreateRandomList on the GameController's
 * RandomSelection component and then filled through CreateRandomElement with a name and an integer
 * chance value. Lists with a trailing digit come in families, numbered 1 to 5 for doors and for
 * each hazard kind. Because rName is a string, any reader that needs these names as numbers has to
 * convert them.
 */
using UnityEngine;

public class RandomOther
{
	public RandomOther ()
	{
	}

	/// <summary>
	/// Runs straight through with no branching. Every call repeats the GameObject.Find lookup by
	/// name, so GameController and its RandomSelection component must be present for the whole
	/// call, or it throws NullReferenceException at the first failed lookup and the lists after it
	/// are never registered.
	/// </summary>
	public void fillOther()
	{
		RandomList agentsecondItemChance = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("AgentSecondItemChance", "Others", "Other");
		// 0 and 1 have equal values, so neither count is ranked above the other; the total is 10.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentsecondItemChance,"0",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentsecondItemChance,"1",5);

		RandomList agentSecondItemChanceLower = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("AgentSecondItemChanceLower", "Others", "Other");
		// The Lower variant gives 1 four times the value of 0 (8 against 2). It totals 10, the
		// same as the plain variant's 5 + 5, so only the split differs.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentSecondItemChanceLower,"0",2);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentSecondItemChanceLower,"1",8);

		RandomList agentThirdItemChance = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("AgentThirdItemChance", "Others", "Other");
		// Four counts from 0 to 3, all at 5, for a total of 20; each holds a quarter of it.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentThirdItemChance,"0",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentThirdItemChance,"1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentThirdItemChance,"2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentThirdItemChance,"3",5);

		RandomList objectSecondItemChance = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ObjectSecondItemChance", "Others", "Other");
		// The object lists repeat the agent lists' numbers exactly: 0 and 1 at 5 each here, and 0
		// to 3 at 5 each below. Changing one family does not change the other, since each is
		// registered separately.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (objectSecondItemChance,"0",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (objectSecondItemChance,"1",5);

		RandomList objectThirdItemChance = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ObjectThirdItemChance", "Others", "Other");
		// Same four-count, equal-value shape as AgentThirdItemChance.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (objectThirdItemChance,"0",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (objectThirdItemChance,"1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (objectThirdItemChance,"2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (objectThirdItemChance,"3",5);

		RandomList agentMeleeDurability = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("AgentMeleeDurability", "Others", "Other");
		// Six durability strings from 50 to 100 in steps of 10, all at 5, for a total of 30, so
		// none is preferred. Inserting a seventh at 5 would lower each existing share from one
		// sixth to one seventh.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentMeleeDurability,"50",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentMeleeDurability,"60",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentMeleeDurability,"70",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentMeleeDurability,"80",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentMeleeDurability,"90",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentMeleeDurability,"100",5);

		RandomList agentProjectileBullets = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("AgentProjectileBullets", "Others", "Other");
		// Bullet strings run downward from 10 to 7, four entries at 5 each. The order is
		// descending here, unlike the ascending durability list.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentProjectileBullets,"10",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentProjectileBullets,"9",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentProjectileBullets,"8",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (agentProjectileBullets,"7",5);


		RandomList doorisHard1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DoorIsHard1", "Others", "Other");
		// DoorIsHard1 to 4 keep No small and raise Yes: 5:5, then 3:5, 3:7 and 3:9. Yes therefore
		// grows from one half of the total to five eighths, seven tenths, and three quarters.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doorisHard1,"No",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doorisHard1,"Yes",5);

		RandomList doorisHard2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DoorIsHard2", "Others", "Other");
		// Level 2: No 3 against Yes 5, total 8.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doorisHard2,"No",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doorisHard2,"Yes",5);

		RandomList doorisHard3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DoorIsHard3", "Others", "Other");
		// Level 3: No 3 against Yes 7, total 10.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doorisHard3,"No",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doorisHard3,"Yes",7);

		RandomList doorisHard4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DoorIsHard4", "Others", "Other");
		// Level 4: No 3 against Yes 9, total 12.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doorisHard4,"No",3);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doorisHard4,"Yes",9);

		RandomList doorisHard5 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DoorIsHard5", "Others", "Other");
		// DoorIsHard5 has no No entry at all, only Yes at 5.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (doorisHard5,"Yes",5);

		RandomList FireSpewerSpawnChance1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("FireSpewerSpawnChance1", "Others", "Other");
		// Each hazard family below (FireSpewer, LaserEmitter, SecurityCam, SwitchFloor, Turret)
		// has five numbered lists. In every one the sole entry is Yes at 5, so the five numbered
		// lists of a family hold the same content and differ only by name.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (FireSpewerSpawnChance1,"Yes",5);

		RandomList FireSpewerSpawnChance2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("FireSpewerSpawnChance2", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (FireSpewerSpawnChance2,"Yes",5);

		RandomList FireSpewerSpawnChance3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("FireSpewerSpawnChance3", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (FireSpewerSpawnChance3,"Yes",5);

		RandomList FireSpewerSpawnChance4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("FireSpewerSpawnChance4", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (FireSpewerSpawnChance4,"Yes",5);

		RandomList FireSpewerSpawnChance5 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("FireSpewerSpawnChance5", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (FireSpewerSpawnChance5,"Yes",5);

		RandomList LaserEmitterSpawnChance1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("LaserEmitterSpawnChance1", "Others", "Other");
		// LaserEmitter lists 1 to 5 have the same single Yes entry at 5 as the FireSpewer lists.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (LaserEmitterSpawnChance1,"Yes",5);

		RandomList LaserEmitterSpawnChance2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("LaserEmitterSpawnChance2", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (LaserEmitterSpawnChance2,"Yes",5);

		RandomList LaserEmitterSpawnChance3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("LaserEmitterSpawnChance3", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (LaserEmitterSpawnChance3,"Yes",5);

		RandomList LaserEmitterSpawnChance4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("LaserEmitterSpawnChance4", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (LaserEmitterSpawnChance4,"Yes",5);

		RandomList LaserEmitterSpawnChance5 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("LaserEmitterSpawnChance5", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (LaserEmitterSpawnChance5,"Yes",5);

		RandomList SecurityCamSpawnChance1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SecurityCamSpawnChance1", "Others", "Other");
		// SecurityCam lists 1 to 5 also hold only Yes at 5; none has a No entry.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SecurityCamSpawnChance1,"Yes",5);

		RandomList SecurityCamSpawnChance2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SecurityCamSpawnChance2", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SecurityCamSpawnChance2,"Yes",5);

		RandomList SecurityCamSpawnChance3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SecurityCamSpawnChance3", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SecurityCamSpawnChance3,"Yes",5);

		RandomList SecurityCamSpawnChance4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SecurityCamSpawnChance4", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SecurityCamSpawnChance4,"Yes",5);

		RandomList SecurityCamSpawnChance5 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SecurityCamSpawnChance5", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SecurityCamSpawnChance5,"Yes",5);

		RandomList SwitchFloorSpawnChance1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SwitchFloorSpawnChance1", "Others", "Other");
		// SwitchFloor lists 1 to 5 repeat the one-entry Yes-at-5 shape.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SwitchFloorSpawnChance1,"Yes",5);

		RandomList SwitchFloorSpawnChance2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SwitchFloorSpawnChance2", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SwitchFloorSpawnChance2,"Yes",5);

		RandomList SwitchFloorSpawnChance3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SwitchFloorSpawnChance3", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SwitchFloorSpawnChance3,"Yes",5);

		RandomList SwitchFloorSpawnChance4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SwitchFloorSpawnChance4", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SwitchFloorSpawnChance4,"Yes",5);

		RandomList SwitchFloorSpawnChance5 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("SwitchFloorSpawnChance5", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (SwitchFloorSpawnChance5,"Yes",5);

		RandomList TurretSpawnChance1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("TurretSpawnChance1", "Others", "Other");
		// Turret lists 1 to 5 close out the hazard families with the same one-entry shape.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (TurretSpawnChance1,"Yes",5);

		RandomList TurretSpawnChance2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("TurretSpawnChance2", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (TurretSpawnChance2,"Yes",5);

		RandomList TurretSpawnChance3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("TurretSpawnChance3", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (TurretSpawnChance3,"Yes",5);

		RandomList TurretSpawnChance4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("TurretSpawnChance4", "Others", "Other");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (TurretSpawnChance4,"Yes",5);

		RandomList TurretSpawnChance5 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("TurretSpawnChance5", "Others", "Other");
		// This is the last list registered in fillOther; a new list needs its own CreateRandomList
		// call followed by its CreateRandomElement calls.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (TurretSpawnChance5,"Yes",5);
	}
	
}
