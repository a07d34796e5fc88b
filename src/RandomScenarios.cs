/*
 * Registers the Scenarios lists, all with an empty object type, on the GameController's
 * RandomSelection component: level feelings, store state, alley and drug den occupants, a general
 * difficulty pick, and one set per level from 1 to 10. Each level has a ScenarioDifficultyLevelN
 * list with several ScenarioDifficulty names, plus four Quest_1 to Quest_4 lists that each hold a
 * single entry at value 1. The difficulty names in both kinds rise with the level, from
 * ScenarioDifficulty1 and 2 at level 1 up to ScenarioDifficulty5 at levels 9 and 10. Everything is
 * created in one pass with no branching.
 */
using UnityEngine;

public class RandomScenarios
{
	public RandomScenarios ()
	{
	}

	/// <summary>
	/// Each line repeats the lookup of GameController by name. Without that object or its
	/// RandomSelection component, the first line throws NullReferenceException and no list from
	/// this method is registered.
	/// </summary>
	public void fillScenarios()
	{

		RandomList levelfeelings = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("LevelFeelings", "Scenarios","");
		// Five level feelings at 1 each, so all share one equal value and the total is 5; raising
		// any single one to 2 would give it 2/6 against 1/6 for each of the rest.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (levelfeelings,"Riot",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (levelfeelings,"Killer",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (levelfeelings,"HarmAtIntervals",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (levelfeelings,"DropBombs",1);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (levelfeelings,"FindBombs",1);
		
		RandomList StoreClosed = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("StoreClosed", "Scenarios","");
		// StoreClosed holds just one entry, Open at 8; no other name sits beside it in this list.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (StoreClosed,"Open",8);

		RandomList alleyagents = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("AlleyAgents", "Scenarios","");
		// Alley occupants Gangbangers, Junkies or No, each at 5, total 15, one third each.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (alleyagents,"Gangbangers",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (alleyagents,"Junkies",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (alleyagents,"No",5);

		RandomList drugdenagents = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("DrugDenAgents", "Scenarios","");
		// Scenario1 to 3 at 5 each and Scenario4 at 1 total 16, so Scenario4 carries 1/16 of the
		// value against 5/16 for each of the others.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugdenagents,"Scenario1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugdenagents,"Scenario2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugdenagents,"Scenario3",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (drugdenagents,"Scenario4",1);

		RandomList scenDifficulty = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficulty", "Scenarios","");
		// The general ScenarioDifficulty list spans names 1 to 3 at an equal value of 5. It uses
		// neither the 4 nor the 5 name, which appear only in the higher level lists below.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficulty,"ScenarioDifficulty1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficulty,"ScenarioDifficulty2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficulty,"ScenarioDifficulty3",5);

		RandomList scenGeneral = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioGeneral", "Scenarios","");
		// ScenarioGeneral holds a single Scenario1 entry at 5.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenGeneral,"Scenario1",5);

		RandomList scenDifficultyLevel1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel1", "Scenarios","");
		// Level 1 favours ScenarioDifficulty1 at twice the value of ScenarioDifficulty2 (10
		// against 5, total 15, so two thirds against one third).
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel1,"ScenarioDifficulty1",10);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel1,"ScenarioDifficulty2",5);

		RandomList scenDifficultyLevel1Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel1Quest_1", "Scenarios","");
		// Quest slot lists take one entry at 1 each. At level 1, slots 1 to 3 name
		// ScenarioDifficulty1 and slot 4 names ScenarioDifficulty2, so the last slot is the first
		// to step up.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel1Quest_1,"ScenarioDifficulty1",1);

		RandomList scenDifficultyLevel1Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel1Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel1Quest_2,"ScenarioDifficulty1",1);

		RandomList scenDifficultyLevel1Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel1Quest_3", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel1Quest_3,"ScenarioDifficulty1",1);

		RandomList scenDifficultyLevel1Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel1Quest_4", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel1Quest_4,"ScenarioDifficulty2",1);

		RandomList scenDifficultyLevel2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel2", "Scenarios","");
		// Level 2 repeats level 1's 10-to-5 split.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel2,"ScenarioDifficulty1",10);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel2,"ScenarioDifficulty2",5);

		RandomList scenDifficultyLevel2Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel2Quest_1", "Scenarios","");
		// Level 2's quest slots move up one step from level 1: slot 1 keeps ScenarioDifficulty1,
		// and slots 2 to 4 name ScenarioDifficulty2.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel2Quest_1,"ScenarioDifficulty1",1);
		
		RandomList scenDifficultyLevel2Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel2Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel2Quest_2,"ScenarioDifficulty2",1);
		
		RandomList scenDifficultyLevel2Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel2Quest_3", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel2Quest_3,"ScenarioDifficulty2",1);
		
		RandomList scenDifficultyLevel2Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel2Quest_4", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel2Quest_4,"ScenarioDifficulty2",1);

		RandomList scenDifficultyLevel3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel3", "Scenarios","");
		// Level 3 reverses the split, with ScenarioDifficulty2 at 10 against ScenarioDifficulty1
		// at 5; two thirds now go to the higher name.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel3,"ScenarioDifficulty1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel3,"ScenarioDifficulty2",10);

		RandomList scenDifficultyLevel3Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel3Quest_1", "Scenarios","");
		// Level 3 is the only level whose four quest slots all name ScenarioDifficulty2.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel3Quest_1,"ScenarioDifficulty2",1);
		
		RandomList scenDifficultyLevel3Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel3Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel3Quest_2,"ScenarioDifficulty2",1);
		
		RandomList scenDifficultyLevel3Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel3Quest_3", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel3Quest_3,"ScenarioDifficulty2",1);
		
		RandomList scenDifficultyLevel3Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel3Quest_4", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel3Quest_4,"ScenarioDifficulty2",1);

		RandomList scenDifficultyLevel4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel4", "Scenarios","");
		// Level 4 returns to the 10-to-5 split favouring ScenarioDifficulty1, while its quest
		// slots reach higher than level 3's.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel4,"ScenarioDifficulty1",10);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel4,"ScenarioDifficulty2",5);

		RandomList scenDifficultyLevel4Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel4Quest_1", "Scenarios","");
		// Level 4 slots: two ScenarioDifficulty2, then two ScenarioDifficulty3.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel4Quest_1,"ScenarioDifficulty2",1);
		
		RandomList scenDifficultyLevel4Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel4Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel4Quest_2,"ScenarioDifficulty2",1);
		
		RandomList scenDifficultyLevel4Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel4Quest_3", "Scenarios","");
		// Slot 3 of level 4 is where ScenarioDifficulty3 first appears in any quest slot list, one
		// level before it joins a level list at level 5.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel4Quest_3,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel4Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel4Quest_4", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel4Quest_4,"ScenarioDifficulty3",1);

		RandomList scenDifficultyLevel5 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel5", "Scenarios","");
		// From level 5, the level list adds ScenarioDifficulty3 and every name is at 5, so three
		// names total 15 at one third each.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel5,"ScenarioDifficulty1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel5,"ScenarioDifficulty2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel5,"ScenarioDifficulty3",5);

		RandomList scenDifficultyLevel5Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel5Quest_1", "Scenarios","");
		// Level 5 slots: slot 1 names ScenarioDifficulty2 and slots 2 to 4 name
		// ScenarioDifficulty3.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel5Quest_1,"ScenarioDifficulty2",1);
		
		RandomList scenDifficultyLevel5Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel5Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel5Quest_2,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel5Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel5Quest_3", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel5Quest_3,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel5Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel5Quest_4", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel5Quest_4,"ScenarioDifficulty3",1);

		RandomList scenDifficultyLevel6 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel6", "Scenarios","");
		// Level 6's level list equals level 5's: names 1 to 3 at 5 each.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel6,"ScenarioDifficulty1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel6,"ScenarioDifficulty2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel6,"ScenarioDifficulty3",5);

		RandomList scenDifficultyLevel6Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel6Quest_1", "Scenarios","");
		// All four level 6 quest slots name ScenarioDifficulty3, mirroring how level 3's were all
		// ScenarioDifficulty2.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel6Quest_1,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel6Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel6Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel6Quest_2,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel6Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel6Quest_3", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel6Quest_3,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel6Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel6Quest_4", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel6Quest_4,"ScenarioDifficulty3",1);

		RandomList scenDifficultyLevel7 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel7", "Scenarios","");
		// Level 7 keeps the same three names at 5 each; the climb at this level is only in the
		// quest slots.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel7,"ScenarioDifficulty1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel7,"ScenarioDifficulty2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel7,"ScenarioDifficulty3",5);

		RandomList scenDifficultyLevel7Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel7Quest_1", "Scenarios","");
		// Level 7 quest slots 1 and 2 name ScenarioDifficulty3.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel7Quest_1,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel7Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel7Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel7Quest_2,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel7Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel7Quest_3", "Scenarios","");
		// Slot 3 of level 7 is where ScenarioDifficulty4 first appears, one level before it joins
		// a level list at level 8; slot 4 names it as well.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel7Quest_3,"ScenarioDifficulty4",1);
		
		RandomList scenDifficultyLevel7Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel7Quest_4", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel7Quest_4,"ScenarioDifficulty4",1);

		RandomList scenDifficultyLevel8 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel8", "Scenarios","");
		// Level 8 adds ScenarioDifficulty4 to the level list: four names at 5, total 20, one
		// quarter each.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel8,"ScenarioDifficulty1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel8,"ScenarioDifficulty2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel8,"ScenarioDifficulty3",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel8,"ScenarioDifficulty4",5);

		RandomList scenDifficultyLevel8Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel8Quest_1", "Scenarios","");
		// Level 8 slot 1 names ScenarioDifficulty3, and slots 2 to 4 name ScenarioDifficulty4.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel8Quest_1,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel8Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel8Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel8Quest_2,"ScenarioDifficulty4",1);
		
		RandomList scenDifficultyLevel8Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel8Quest_3", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel8Quest_3,"ScenarioDifficulty4",1);
		
		RandomList scenDifficultyLevel8Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel8Quest_4", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel8Quest_4,"ScenarioDifficulty4",1);

		RandomList scenDifficultyLevel9 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel9", "Scenarios","");
		// Level 9's level list equals level 8's, with names 1 to 4 at 5 each.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel9,"ScenarioDifficulty1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel9,"ScenarioDifficulty2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel9,"ScenarioDifficulty3",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel9,"ScenarioDifficulty4",5);

		RandomList scenDifficultyLevel9Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel9Quest_1", "Scenarios","");
		// Level 9 slots climb in steps: ScenarioDifficulty3, then 4, then 5 and 5.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel9Quest_1,"ScenarioDifficulty3",1);
		
		RandomList scenDifficultyLevel9Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel9Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel9Quest_2,"ScenarioDifficulty4",1);
		
		RandomList scenDifficultyLevel9Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel9Quest_3", "Scenarios","");
		// ScenarioDifficulty5 first appears here in a quest slot, before level 10 adds it to a
		// level list.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel9Quest_3,"ScenarioDifficulty5",1);
		
		RandomList scenDifficultyLevel9Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel9Quest_4", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel9Quest_4,"ScenarioDifficulty5",1);

		RandomList scenDifficultyLevel10 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel10", "Scenarios","");
		// Level 10's list holds all five names at 5 each, total 25, so each gets one fifth and the
		// lowest name is still as likely as the highest by value.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel10,"ScenarioDifficulty1",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel10,"ScenarioDifficulty2",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel10,"ScenarioDifficulty3",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel10,"ScenarioDifficulty4",5);
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel10,"ScenarioDifficulty5",5);

		RandomList scenDifficultyLevel10Quest_1 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel10Quest_1", "Scenarios","");
		// Level 10 slot 1 names ScenarioDifficulty4, and slots 2 to 4 name ScenarioDifficulty5,
		// the highest name used anywhere in these lists.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel10Quest_1,"ScenarioDifficulty4",1);
		
		RandomList scenDifficultyLevel10Quest_2 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel10Quest_2", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel10Quest_2,"ScenarioDifficulty5",1);
		
		RandomList scenDifficultyLevel10Quest_3 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel10Quest_3", "Scenarios","");
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel10Quest_3,"ScenarioDifficulty5",1);
		
		RandomList scenDifficultyLevel10Quest_4 = GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomList ("ScenarioDifficultyLevel10Quest_4", "Scenarios","");
		// This is the last registration in fillScenarios. Every quest slot list in this method
		// holds exactly one entry at value 1, from level 1 slot 1 through this one.
		GameObject.Find ("GameController").GetComponent <RandomSelection> ().CreateRandomElement (scenDifficultyLevel10Quest_4,"ScenarioDifficulty5",1);
	}
}
