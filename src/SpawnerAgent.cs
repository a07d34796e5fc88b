/*
 * Spawns an agent for a level chunk. DetermineSpawnType reaches it through spawn(string). It
 * builds an agent from loadLevel.agentPrefab at the spawner's position and copies the spawner's
 * settings and chunk data onto the Agent. It then picks a facing, either from the direction field
 * or from open tiles around it, and adjusts that facing for chunk mirroring and rotation. In
 * multiplayer it registers the agent with the network server, then marks itself spawned and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.Networking;

public class SpawnerAgent : Spawner {
	public string defaultGoal;
	public int protectsProperty;
	public int patrolNum;
	public string direction;

	override protected void Awake() {
		base.Awake();
		spawnerType = "Agent";
	}

	override public void spawn(string agentName) {
		// The Chunk may be the parent or the grandparent. It is used without a null check below.
		Chunk chunk = transform.parent.GetComponent<Chunk>();
		if (chunk == null)
			chunk = transform.parent.parent.GetComponent<Chunk>();

		// There are these two gangbanger outfits that I want equal chance of spawning.  This code accomplishes that, and hasn't been tested with multiple ones
		if (agentName == "Gangbanger" || agentName == "GangbangerB") {
			// Only the first agent in the same chunk wearing the other outfit is considered; the
			// loop breaks after it.
			for (int i = 0; i < gc.agentList.Count; i++) {
				var agent = gc.agentList[i];
				if ((agentName == "Gangbanger" && agent.agentName == "GangbangerB") || (agentName == "GangbangerB" && agent.agentName == "Gangbanger")) {
					if (agent.startingChunk == startingChunk) {
						if (gc.percentChance(66)) { // This is 66% because it gets fulfilled after the chance to spawn is hit
							if (agentName == "Gangbanger") {
								agentName = "GangbangerB";
							} else {
								agentName = "Gangbanger";
							}
						}
						break;
					}
				}
			}
		}

		Vector3 position = new Vector3(transform.position.x, transform.position.y, -1.5f);
		var go = Instantiate(loadLevel.agentPrefab, position, Quaternion.Euler(0, 0, 0)) as GameObject;

		Agent agent2 = go.GetComponent<Agent>();
		go.name = (agentName + " (" + agent2.UID + ")");		
		agent2.NetworkagentName = agentName;
		agent2.NetworkobjectName = agentName;
		agent2.mult_NotPlayer = false;
		// ownedByID is used only when ownerID is 0.
		if (ownedByID != 0 && ownerID == 0) {
			agent2.ownerID = ownedByID;
		} else {
			agent2.ownerID = ownerID;
		}
		agent2.defaultGoal = defaultGoal;
		agent2.patrolNum = patrolNum;
		agent2.NetworkstartingChunk = startingChunk;
		agent2.curChunk = startingChunk;
		agent2.startingChunkReal = chunk;
		agent2.NetworkstartingChunkRealDescription = chunk.description;
		agent2.NetworkstartingSector = chunk.sector;
		agent2.chunkFunctionType = chunk.functionType;
		agent2.NetworkstartingPosition = transform.position;
		agent2.scenarioChoice = scenarioChoice;
		agent2.extraVar = extraVar;
		agent2.modProtectsProperty = protectsProperty;
		agent2.important = important;
		agent2.SetTraversable("Normal");
		if (gc.scaledDown) {
			agent2.tr.localScale = new Vector3(0.66f, 0.66f, 1f);
		}

		int startingAngle = 0;

		string startingDirection = string.Empty;

		// Determine which direction the agent should be facing
		if (direction == string.Empty) {
			skipRotations = true;
			int tileX;
			int tileY;
			tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out tileX, out tileY);

			// The neighbour checks below read up to two tiles out; below 2 or past 157 the agent and the
			// spawner are both destroyed.
			if (tileX < 2 || tileY < 2 || tileX > 157 || tileY > 157) {
				Debug.LogError(agent2 + " out of bounds in " + agent2.startingChunkReal);
				spawned = true;
				Destroy(gameObject); // Destroy the spawner
				agent2.DestroyMe(); // Destroy the agent
				return;
			}

			// A letter is added for each side whose next two tiles have no wall, always in N, S,
			// E, W order, so the result matches the cases below. Example: open only to the north
			// and east gives "NE".
			if (tileInfo.tileArray[tileX, tileY + 1].wallMaterial == string.Empty && tileInfo.tileArray[tileX, tileY + 2].wallMaterial == string.Empty) {
				direction += "N";
			}
			if (tileInfo.tileArray[tileX, tileY - 1].wallMaterial == string.Empty && tileInfo.tileArray[tileX, tileY - 2].wallMaterial == string.Empty) {
				direction += "S";
			}
			if (tileInfo.tileArray[tileX + 1, tileY].wallMaterial == string.Empty && tileInfo.tileArray[tileX + 2, tileY].wallMaterial == string.Empty) {
				direction += "E";
			}
			if (tileInfo.tileArray[tileX - 1, tileY].wallMaterial == string.Empty && tileInfo.tileArray[tileX - 2, tileY].wallMaterial == string.Empty) {
				direction += "W";
			}
			if (direction == string.Empty) {
				// If it couldn't find the true open space (i.e. 2+ tiles), just go with the first wall you find that isn't adjacent to other walls on both sides
				if (tileInfo.tileArray[tileX, tileY + 1].wallMaterial == string.Empty) {
					direction += "N";
				}
				if (tileInfo.tileArray[tileX, tileY - 1].wallMaterial == string.Empty) {
					direction += "S";
				}
				if (tileInfo.tileArray[tileX + 1, tileY].wallMaterial == string.Empty) {
					direction += "E";
				}
				if (tileInfo.tileArray[tileX - 1, tileY].wallMaterial == string.Empty) {
					direction += "W";
				}
			}
		}

		// One letter is picked uniformly from the combination. Random.Range with ints excludes its
		// maximum, so the inner default cases are never reached. Strings without a case, such as
		// "NSEW" or an empty string, fall to the outer default and pick among all four.
		switch (direction) {
			case "N":
				startingDirection = "N";
				break;
			case "S":
				startingDirection = "S";
				break;
			case "E":
				startingDirection = "E";
				break;
			case "W":
				startingDirection = "W";
				break;
			case "NSE":
				int mathResult = Random.Range(0, 3);
				switch (mathResult) {
					case 0: startingDirection = "N"; break;
					case 1: startingDirection = "S"; break;
					case 2: startingDirection = "E"; break;
					default: startingDirection = "N"; break;
				}
				break;
			case "NSW":
				mathResult = Random.Range(0, 3);
				switch (mathResult) {
					case 0: startingDirection = "N"; break;
					case 1: startingDirection = "S"; break;
					case 2: startingDirection = "W"; break;
					default: startingDirection = "N"; break;
				}
				break;
			case "NEW":
				mathResult = Random.Range(0, 3);
				switch (mathResult) {
					case 0: startingDirection = "N"; break;
					case 1: startingDirection = "E"; break;
					case 2: startingDirection = "W"; break;
					default: startingDirection = "N"; break;
				}
				break;
			case "SEW":
				mathResult = Random.Range(0, 3);
				switch (mathResult) {
					case 0: startingDirection = "S"; break;
					case 1: startingDirection = "E"; break;
					case 2: startingDirection = "W"; break;
					default: startingDirection = "S"; break;
				}
				break;
			case "NE":
				mathResult = Random.Range(0, 2);
				switch (mathResult) {
					case 0: startingDirection = "N"; break;
					case 1: startingDirection = "E"; break;
					default: startingDirection = "N"; break;
				}
				break;
			case "NW":
				mathResult = Random.Range(0, 2);
				switch (mathResult) {
					case 0: startingDirection = "N"; break;
					case 1: startingDirection = "W"; break;
					default: startingDirection = "N"; break;
				}
				break;
			case "SE":
				mathResult = Random.Range(0, 2);
				switch (mathResult) {
					case 0: startingDirection = "S"; break;
					case 1: startingDirection = "E"; break;
					default: startingDirection = "S"; break;
				}
				break;
			case "SW":
				mathResult = Random.Range(0, 2);
				switch (mathResult) {
					case 0: startingDirection = "S"; break;
					case 1: startingDirection = "W"; break;
					default: startingDirection = "S"; break;
				}
				break;
			case "NS":
				mathResult = Random.Range(0, 2);
				switch (mathResult) {
					case 0: startingDirection = "N"; break;
					case 1: startingDirection = "S"; break;
					default: startingDirection = "N"; break;
				}
				break;
			case "EW":
				mathResult = Random.Range(0, 2);
				switch (mathResult) {
					case 0: startingDirection = "E"; break;
					case 1: startingDirection = "W"; break;
					default: startingDirection = "E"; break;
				}
				break;
			default:
				mathResult = Random.Range(0, 4);
				switch (mathResult) {
					case 0: startingDirection = "N"; break;
					case 1: startingDirection = "S"; break;
					case 2: startingDirection = "E"; break;
					case 3: startingDirection = "W"; break;
					default: startingDirection = "N"; break;
				}
				break;
		}

		// The flips run in order: X reversal swaps E and W, Y reversal swaps N and S, and
		// chunkRotate 1 maps N to W, S to E, E to N and W to S. Example: N with X reversal and
		// rotation stays N, then becomes W.
		if (chunk.chunkDirX == "Reverse" && !skipRotations) {
			switch (startingDirection) {
				case "N":
					startingDirection = "N";
					break;
				case "S":
					startingDirection = "S";
					break;
				case "E":
					startingDirection = "W";
					break;
				case "W":
					startingDirection = "E";
					break;
			}
		}
		if (chunk.chunkDirY == "Reverse" && !skipRotations) {
			switch (startingDirection) {
				case "N":
					startingDirection = "S";
					break;
				case "S":
					startingDirection = "N";
					break;
				case "E":
					startingDirection = "E";
					break;
				case "W":
					startingDirection = "W";
					break;
			}
		}
		if (chunk.chunkRotate == 1 && !skipRotations) {
			switch (startingDirection) {
				case "N":
					startingDirection = "W";
					break;
				case "S":
					startingDirection = "E";
					break;
				case "E":
					startingDirection = "N";
					break;
				case "W":
					startingDirection = "S";
					break;
			}
		}

		// Angles in degrees: E 0, N 90, W 180, S 270.
		switch (startingDirection) {
			case "N":
				startingAngle = 90;
				break;
			case "S":
				startingAngle = 270;
				break;
			case "E":
				startingAngle = 0;
				break;
			case "W":
				startingAngle = 180;
				break;
		}

		agent2.transform.GetComponent<Movement>().RotateToAngleTransform(startingAngle);
		agent2.startingAngle = startingAngle;

		// In multiplayer the agent is also registered with NetworkServer so clients receive it.
		if (gc.multiplayerMode) {
			NetworkServer.Spawn(go);
		}

		// spawned is set before the destroy, so group passes by other spawners ignore this one.
		spawned = true;

		Destroy(gameObject);
	}

	void Update() {
	}
}
