/*
 * Builds a level from its spawners. Awake registers each spawner in gc.spawnerDic under an
 * increasing id. DetermineSpawnType rolls the spawn chance and resolves the group rules
 * (scenarios, all-or-nothing, one-of-each, and multiple in chunk or scene) by writing flags and
 * mustSpawn onto the other spawners that have not yet spawned. It then calls the virtual
 * spawn(name) of the subclass and destroys the spawner. The flag fields use 0 for undecided, 1 for
 * forced spawn and 2 for forced skip. The first spawner of a group to run therefore decides for
 * the rest.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class OneOfEachTracker {
	public int chunkOOE = 0;
	public string sceneOOE;
	public string ObjectName;
	public int startingChunk = 0;
}

public class Spawner : MonoBehaviour {
	public GameController gc;
	public RandomSelection rnd;
	public LoadLevel loadLevel;
	public TileInfo tileInfo;
	protected tk2dTileMap tilemapWalls;
	protected tk2dTileMap tilemapFloors;
	protected tk2dTileMap tilemapFloors2;
	protected tk2dTileMap tilemapFloors3;
	protected tk2dTileMap tilemapFloors4;
	protected tk2dTileMap tilemapShadows;
	public GameObject itemPrefab;
	public GameObject objectRealPrefab;
	public GameObject bulletPrefab;
	public GameObject interactionHelperPrefab;
	public string spawnerType;
	public bool skipRotations;
	public bool destroyed;
	public int spawnerID;
	protected string spawnerName;
	public bool spawned = false;
	/// <summary>
	/// The Yes fields are chunk-level group flags and the Yes2 fields are scene-level ones: 0
	/// undecided, 1 spawn, 2 skip.
	/// </summary>
	public int allOrNothingYes = 0;
	public int allOrNothingYes2 = 0;
	public int scenarioYes = 0;
	public int scenarioYes2 = 0;
	public int startingChunk = 0;
	public string type;
	public string _______________;
	public int spawnChance;
	public bool important;
	public int ownerID;
	public int ownedByID;
	public int extraVar;
	public int multipleInChunk;
	public int oneOfEachChunk;
	public int allOrNothingChunk;
	public string mustSpawn = string.Empty;
	public string scenarioChunk = string.Empty;
	public string multipleInScene = string.Empty;
	public string oneOfEachScene = string.Empty;
	public string allOrNothingScene = string.Empty;
	public string scenarioScene = string.Empty;
	public string scenarioChoice = string.Empty;

	/// <summary>
	/// Static, so the count is shared by all spawners. It rises each time a ScenarioDifficulty
	/// spawner in a quest chunk picks a difficulty.
	/// </summary>
	public static int questChunksCreated = 0;

	virtual protected void Awake() {
		gc = GameController.gameController;
		rnd = gc.GetComponent<RandomSelection>();
		loadLevel = gc.GetComponent<LoadLevel>();
		tileInfo = gc.GetComponent<TileInfo>();
		tilemapWalls = tileInfo.tilemapWalls;
		tilemapFloors = tileInfo.tilemapFloors;
		tilemapFloors2 = tileInfo.tilemapFloors2;
		tilemapFloors3 = tileInfo.tilemapFloors3;
		tilemapFloors4 = tileInfo.tilemapFloors4;
		tilemapShadows = tileInfo.tilemapShadows;

		// Post-increment hands out 0, 1, 2 and so on. Dictionary.Add throws if an id is ever
		// reused.
		spawnerID = gc.spawnerCount++;
		gc.spawnerDic.Add(spawnerID, this);
	}

	void Start() {
		// DetermineSpawnType reads the Chunk from transform.parent or parent.parent, so those
		// lookups depend on where the spawner sits in the hierarchy when it is called.
		transform.parent = gc.spawnersNest.transform;
	}

	/// <summary>
	/// These overloads do nothing here. DetermineSpawnType only calls spawn(string), which
	/// subclasses such as SpawnerAgent override.
	/// </summary>
	virtual public void spawn() {
	}

	virtual public void spawn(string name) {
	}

	virtual public void spawn(string name, int count) {
	}

	public void DetermineSpawnType() {
		bool spawnMe = false;
		bool deleteMe = true;
		string tempString;

		// For the story quest
		// If there is a scenarioChunk, we randomly (and in the expected way) select it (which will also select the others by scenarioChoice)
		if (scenarioYes == 0 && scenarioChunk != string.Empty) {
			bool foundChunk = false;
			// The loop ends only once a pick names an existing child of the chunk's parent object.
			do {
				if (scenarioChunk == "Hideout") {
					Chunk hideoutChunk = transform.parent.parent.GetComponent<Chunk>();
				}
				if (scenarioChunk == "ScenarioDifficulty") {
					Chunk difficultyChunk = transform.parent.parent.GetComponent<Chunk>();

					// A quest chunk draws from a quest-specific table: curLevel 3 with giveQuest 2
					// gives the key "ScenarioDifficultyLevel3Quest_2". The result is copied to
					// every playfield object in the same starting chunk and to each of its
					// spawners that has no scenarioChunk.
					if (difficultyChunk.giveQuest > 0) {
						questChunksCreated++;
						tempString = rnd.RandomSelect("ScenarioDifficultyLevel" + gc.sessionDataBig.curLevel + "Quest_" + difficultyChunk.giveQuest, "Scenarios");
					} else if (gc.staticChunk != string.Empty) {
						Debug.Log("Scenario Difficulty: " + gc.staticChunkDifficulty);
						tempString = "ScenarioDifficulty" + gc.staticChunkDifficulty;
					} else {
						tempString = rnd.RandomSelect("ScenarioDifficultyLevel" + gc.sessionDataBig.curLevel, "Scenarios");
					}
					foreach (KeyValuePair<int, PlayfieldObject> entry in gc.playfieldObjectDic) {
						var item = entry.Value;
						if (item.startingChunk == startingChunk) {
							item.scenarioChoice = tempString;
						}
					}
					foreach (KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
						var item = entry.Value;
						if (item.startingChunk == startingChunk) {
							if (item.scenarioChunk == string.Empty) {
								item.scenarioChoice = tempString;
							}
						}
					}
				} else {
					// If RandomSelect throws, the group name itself is used as the choice.
					try {
						tempString = rnd.RandomSelect(scenarioChunk, "Scenarios");
					} catch {
						tempString = scenarioChunk;
					}
				}
				if (transform.parent.parent.transform.FindChild(tempString)) {
					foundChunk = true;
				}
			} while (foundChunk == false);

			// gc.scenario overrides the pick after the loop, so the override does not have to
			// match a child.
			if (gc.scenario != string.Empty)
				tempString = gc.scenario;

			// Every undecided, unspawned spawner in this chunk and group, this one included, gets
			// 1 if its scenarioChoice matches the pick and 2 otherwise.
			foreach (KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
				var item = entry.Value;
				if (!item.spawned && item.scenarioYes == 0 && item.startingChunk == startingChunk && item.scenarioChunk == scenarioChunk) {
					if (item.scenarioChoice == tempString) {
						item.scenarioYes = 1;
					} else {
						item.scenarioYes = 2;
					}
				}
			}
		}

		// For if a scene specifies an entire scenario
		if (scenarioYes2 == 0 && scenarioScene != string.Empty) {
			bool foundChunk = false;
			do {
				try {
					tempString = rnd.RandomSelect(scenarioScene, "Scenarios");
				} catch {
					tempString = scenarioScene;
				}
				if (transform.parent.parent.transform.FindChild(tempString)) {
					foundChunk = true;
				}
			} while (foundChunk == false);
			if (gc.scenario != string.Empty)
				tempString = gc.scenario;
			foreach (KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
				var item = entry.Value;
				if (!item.spawned && item.scenarioYes2 == 0 && item.scenarioScene == scenarioScene) {
					if (item.scenarioChoice == tempString) {
						item.scenarioYes2 = 1;
					} else {
						item.scenarioYes2 = 2;
					}
				}
			}
		}

		// Determine whether to spawn
		int mathResult = UnityEngine.Random.Range(0, 101);
		if (mathResult <= spawnChance && allOrNothingYes != 2 && allOrNothingYes2 != 2 && scenarioYes != 2 && scenarioYes2 != 2) {
			spawnMe = true;
		}
		if (mathResult > spawnChance) {
			// You didn't beat the spawn chance...
			if (scenarioYes == 2 || scenarioYes2 == 2) {
				// Don't delete it, because other spawners depend on it to not spawn
				deleteMe = false;
			}	
		}
		
		// An all-or-nothing group already marked to spawn overrides a failed roll, unless any flag
		// says 2.
		if (allOrNothingYes == 1 || allOrNothingYes2 == 1) {
			if (allOrNothingYes != 2 && allOrNothingYes2 != 2 && scenarioYes != 2 && scenarioYes2 != 2) {
				spawnMe = true;
			}	
		}

		// FakeObject neither spawns nor updates its groups. It is still destroyed at the end.
		if (name == "FakeObject") {
			spawnMe = false;
			deleteMe = false;
		}

		// The first ImportantObject spawner in a chunk becomes ChestGood and the later ones become
		// ImportantObjectNoChests. Assigning name renames the GameObject.
		if (name == "ImportantObject") {
			Chunk chunk = transform.parent.GetComponent<Chunk>();
			if (!chunk.chestAdded) {
				name = "ChestGood";
				chunk.chestAdded = true;
			} else {
				name = "ImportantObjectNoChests";
			}
		}

		string objectName = string.Empty;

		// Determine what to spawn, spawn it, and delete this spawner
		if (name == "SpawnerAgent" || name == "SpawnerFloor" || name == "SpawnerItem" || name == "SpawnerObject" || name == "SpawnerPatrolPoint" || name == "SpawnerWall" || name == "SpawnerLight") {

			type = string.Empty;
		} else {
			type = name;
		}

		if (spawnMe) {
			bool oneOfEachBreak = false;

			if (mustSpawn != string.Empty) {
				objectName = mustSpawn;
			} else {
				bool okayToSpawn = false;
				// Draws up to 100 names. A draw is rejected when the same chunk group or scene
				// group has already recorded that name in oneOfEachList.
				int numTriesPerRandomSelect = 100;
				int numTriesCoincidence = 0;
				while (!okayToSpawn && numTriesCoincidence < numTriesPerRandomSelect) {
					try {
						objectName = rnd.RandomSelect(type, "Objects");
					} catch {
						objectName = type;
					}
					okayToSpawn = true;
					
					if (oneOfEachChunk != 0 || oneOfEachScene != string.Empty) {						
						foreach (OneOfEachTracker entry in loadLevel.oneOfEachList) {							
							if (oneOfEachChunk != 0 && startingChunk == entry.startingChunk && entry.chunkOOE == oneOfEachChunk && entry.ObjectName == objectName) {
								okayToSpawn = false;
							} else if (oneOfEachScene != string.Empty && entry.sceneOOE == oneOfEachScene && entry.ObjectName == objectName) {
								okayToSpawn = false;
							}							
						}						
					}
					numTriesCoincidence++;
				}

				// Reaching the 100-draw limit sets oneOfEachBreak, which skips the spawn calls
				// below. Otherwise the name is recorded so that later spawners in the group reject
				// it.
				if (numTriesCoincidence == numTriesPerRandomSelect) {
					oneOfEachBreak = true;
				} else {
					if (oneOfEachChunk != 0 || oneOfEachScene != string.Empty) {
						OneOfEachTracker oneOfEachTracker = new OneOfEachTracker();
						oneOfEachTracker.ObjectName = objectName;
						oneOfEachTracker.chunkOOE = oneOfEachChunk;
						oneOfEachTracker.sceneOOE = oneOfEachScene;
						oneOfEachTracker.startingChunk = startingChunk;
						loadLevel.oneOfEachList.Add(oneOfEachTracker);
					}
				}
			}

			// Spawning commits the group: every undecided, unspawned spawner in the same chunk and
			// allOrNothingChunk group is marked 1.
			if (allOrNothingChunk != 0 || allOrNothingYes != 0) {
				foreach (KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
					var item = entry.Value;
					if (!item.spawned && item.startingChunk == startingChunk && item.allOrNothingChunk == allOrNothingChunk && item.allOrNothingYes == 0) {
						item.allOrNothingYes = 1;
					}
				}
			}
			if (allOrNothingScene != string.Empty || allOrNothingYes2 != 0) {
				foreach (KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
					var item = entry.Value;
					if (!item.spawned && item.allOrNothingScene == allOrNothingScene && item.allOrNothingYes2 == 0) {
						item.allOrNothingYes2 = 1;
					}
				}
			}

			// Other unspawned spawners of the same type in this chunk and multipleInChunk group
			// receive mustSpawn. They then skip the random pick and spawn this same name.
			if (multipleInChunk == 0) {
				if (!oneOfEachBreak) {
					spawn(objectName);
				}
			} else {
				if (!oneOfEachBreak) {
					foreach (KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
						var item = entry.Value;
						if (!item.spawned && item.startingChunk == startingChunk && item.spawnerID != spawnerID && item.multipleInChunk == multipleInChunk && item.spawnerType == spawnerType) {
							item.mustSpawn = objectName;
						}
					}
					
					spawn(objectName);
				}
			}

			// This is the scene-wide form of the rule above. An empty multipleInScene or "0" means
			// no group.
			foreach (KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
				var item = entry.Value;
				if (!item.spawned && item.multipleInScene != string.Empty && item.multipleInScene != "0" && item.multipleInScene == multipleInScene && item.spawnerType == spawnerType) {
					item.mustSpawn = objectName;
				}
			}
		} else if (deleteMe) {
			// Only delete this spawner if there wasn't a scenario block or all or nothing block, cause we still need it for dependencies
			if (allOrNothingChunk != 0) {
				foreach (KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
					var item = entry.Value;
					if (!item.spawned && item.allOrNothingYes == 0 && item.startingChunk == startingChunk && item.allOrNothingChunk == allOrNothingChunk) {
						item.allOrNothingYes = 2;
					}
				}
			}
			if (allOrNothingScene != string.Empty) {
				foreach (KeyValuePair<int, Spawner> entry in gc.spawnerDic) {
					var item = entry.Value;
					if (!item.spawned && item.allOrNothingYes2 == 0 && item.allOrNothingScene == allOrNothingScene) {
						item.allOrNothingYes2 = 2;
					}
				}
			}
		}

		// Every path ends here, including a spawn that was skipped. Unity destroys the object at
		// the end of the frame.
		Destroy(gameObject);
	}

	void Update() {
	}
}
