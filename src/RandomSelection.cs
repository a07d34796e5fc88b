/*
 * Keeps a table of named weighted bags and draws names from them without replacement. Filler
 * classes register lists through CreateRandomList and CreateRandomElement, and LoadRandomness runs
 * fillObjects plus those fillers once, unless gc.sessionData already holds a table. RandomSelect
 * pops the front of a list's shuffled bag and refills the bag from its definitions when it runs
 * dry. It then recurses, so an entry that names another list is resolved through that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomSelection : MonoBehaviour
{
	public GameController gc;
	public bool setupRandomness;
	public int tier1Standard;
	public int tier2Standard;
	public int tier3Standard;
	public int emptyStandard2;
	public int emptyStandard3;
	public Dictionary<string, RandomList> randomListTable = new Dictionary<string, RandomList>();

	private void Awake()
	{
		// Needed by LoadRandomness, which reads gc.sessionData, so Awake must run first.
		this.gc = base.GetComponent<GameController>();
		this.tier1Standard = 10;
		this.tier2Standard = 7;
		this.tier3Standard = 3;
		this.emptyStandard2 = 5;
		this.emptyStandard3 = 8;
	}

	public void LoadRandomnessEarly()
	{
		RandomFloorsWalls randomFloorsWalls = new RandomFloorsWalls();
		RandomScenarios randomScenarios = new RandomScenarios();
		randomFloorsWalls.fillFloorsWalls();
		randomScenarios.fillScenarios();
	}

	public void LoadRandomness()
	{
		// Reuses the saved table, bags included, and skips every filler.
		if (this.gc.sessionData.gotData)
		{
			this.randomListTable = this.gc.sessionData.randomListTable;
			return;
		}
		// Filling twice would re-add existing keys, and Dictionary.Add throws on a duplicate.
		if (!this.setupRandomness)
		{
			RandomItems randomItems = new RandomItems();
			RandomObjectItems randomObjectItems = new RandomObjectItems();
			RandomAgentItems randomAgentItems = new RandomAgentItems();
			RandomAgentWeapons randomAgentWeapons = new RandomAgentWeapons();
			RandomAgents randomAgents = new RandomAgents();
			RandomObjects randomObjects = new RandomObjects();
			RandomQuests randomQuests = new RandomQuests();
			RandomWalls randomWalls = new RandomWalls();
			RandomSkinHair randomSkinHair = new RandomSkinHair();
			RandomLights randomLights = new RandomLights();
			RandomOther randomOther = new RandomOther();
			this.fillObjects();
			randomItems.fillItems();
			randomObjectItems.fillObjectItems();
			randomAgentItems.fillAgentItems();
			randomAgentWeapons.fillAgentWeapons();
			randomAgents.fillAgents();
			randomObjects.fillObjects();
			randomQuests.fillQuests();
			randomWalls.fillWalls();
			randomSkinHair.fillSkinHair();
			randomLights.fillLights();
			randomOther.fillOther();
			this.setupRandomness = true;
		}
	}

	private void Start()
	{
	}

	public string RandomSelect(string rName, string rCategory)
	{
		string text = string.Empty;
		string text2 = string.Empty;
		RandomList randomList = this.randomListTable[rName];
		// An Items list whose object type is not Item, requested outside the Items category, is
		// returned by its own name without drawing.
		if (rCategory != "Items" && randomList.rCategory == "Items" && randomList.rObjectType != "Item")
		{
			text = rName;
		}
		else
		{
			// The bag is already shuffled, so taking index 0 is a random draw without replacement.
			text = randomList.elementList[0].rName;
			text2 = randomList.elementList[0].rName;
			randomList.elementList.RemoveAt(0);
			// Once empty, the bag is rebuilt from the definitions: TrashCan 30 and Computer 30
			// give 60 entries again, 30 of each per cycle.
			if (randomList.elementList.Count == 0)
			{
				foreach (RandomElement element in randomList.elementListDefinition)
				{
					for (int i = 0; i < element.rChance; i++)
					{
						randomList.elementList.Insert(UnityEngine.Random.Range(0, randomList.elementList.Count + 1), element);
					}
				}
			}
			// A drawn name that is itself a key is resolved further; for a plain name the lookup
			// throws, and the catch keeps the drawn name.
			try
			{
				text = this.RandomSelect(text2, rCategory);
			}
			catch
			{
			}
		}
		if (text2 == string.Empty)
		{
			text = rName;
		}
		return text;
	}

	public RandomList CreateRandomList(string rName, string rCategory, string rObjectType)
	{
		RandomList randomList = new RandomList();
		this.randomListTable.Add(rName, randomList);
		randomList.rName = rName;
		randomList.rCategory = rCategory;
		randomList.rObjectType = rObjectType;
		return randomList;
	}

	public RandomElement CreateRandomElement(RandomList rList, string rName, int rChance)
	{
		RandomElement randomElement = new RandomElement();
		randomElement.rName = rName;
		randomElement.rChance = rChance;
		if (!rList.elementListDefinition.Contains(randomElement))
		{
			rList.elementListDefinition.Add(randomElement);
		}
		// Inserting at a random index in 0..Count builds the bag already shuffled, with the
		// element appearing rChance times.
		for (int i = 0; i < rChance; i++)
		{
			rList.elementList.Insert(UnityEngine.Random.Range(0, rList.elementList.Count + 1), randomElement);
		}
		return randomElement;
	}

	public void fillObjects()
	{
		RandomList randomList = this.CreateRandomList("Test", "Objects", "Object");
		this.CreateRandomElement(randomList, "TrashCan", 30);
		this.CreateRandomElement(randomList, "Computer", 30);
		randomList = this.CreateRandomList(string.Empty, "Objects", "Object");
		this.CreateRandomElement(randomList, "Normal", 30);
	}

	private void Update()
	{
	}
}
