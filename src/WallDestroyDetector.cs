using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on a trigger collider under the agent. Velocity above 17 minus breakSpeedModifier lets the
/// agent break wood walls, above 22 minus it breaks normal walls, and it damages breakable objects.
/// Growing to sprite scale 3 or charging forward breaks anything except steel, and charging also
/// stops at border walls.
/// </summary>
public class WallDestroyDetector : MonoBehaviour {

	//Attached to the PCAgent in a separate GameObject collider (not on the agent itself).
	//Mostly deals with breaking through walls when a player has knockback through walls upgrade / ghost form
	//Raycast detection works rarely

	//References
	public GameController gc;
	public Agent agent;
	public Rigidbody2D rb;
	
	//Big flag, whether walls stop the destroy detector
		public bool wallsStop;

	//Determines how fast I need to hit the objects/walls to ignore them
	public int numWallsBroken;
	public int breakSpeedModifier;
	
	//Raycast detection works occasionally, especially in mult
	public Vector3 previousPosition;
	public Vector3 previousPreviousPosition;
	/// <summary>
	/// Fixed buffer of 10, so a single ray reports at most 10 hits and any further hits are
	/// dropped.
	/// </summary>
	RaycastHit2D[] hitsAlloc;
	
	//Take into account impulses
	public float previousMagnitude;
	public float previousPreviousMagnitude;
	
	public CircleCollider2D circleCollider;

	//Just get the last velocity
	public int curFrameCount;
	
	//Mask to ignore itself
	public LayerMask myLayerMask;
	
	// Use this for initialization
	void Awake () {
		//References
		gc = GameController.gameController;
		agent = transform.parent.GetComponent<Agent>();
		rb = GetComponent<Rigidbody2D>();
		hitsAlloc = new RaycastHit2D[10];
		circleCollider = GetComponent<CircleCollider2D>();
		// -1 means no speed recorded yet. Every reader of these two fields checks for -1 before
		// using the value.
		previousMagnitude = -1;
		previousPreviousMagnitude = -1;
		// Throws during Awake if the parent has no child named "WallDestroyDetector2".
		mySmallerDetectorCollider = transform.parent.transform.FindChild("WallDestroyDetector2").GetComponent<CircleCollider2D>();
	}

	public void RaycastCollisions() {
		//Because of possibly camera jump, subtract the velocity from the previous calculations
		bool alreadyChecked = false;
		// The ray runs back from the current position toward agent.knockBackFrom, so walls skipped
		// between physics steps are still found.
		previousPosition = agent.knockBackFrom;
		Vector2 calculation = previousPosition - agent.tr.position;
		// When the agent sits exactly on knockBackFrom the distance is zero and the direction
		// normalises to zero, so no hits come back.
		int hits = Physics2D.RaycastNonAlloc(agent.tr.position, calculation.normalized, hitsAlloc, Vector2.Distance((Vector2)previousPosition, (Vector2)agent.tr.position), myLayerMask);
		for (int i = 0; i < hits; i++) {
			RaycastHit2D hit = hitsAlloc[i];
			if (hit.collider.CompareTag("Wall") || hit.collider.CompareTag("ObjectReal")) {
				collided(hit.collider, true, false);
				alreadyChecked = true;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other) {		
		//Call (no child6.1 -> Wall)
		collided(other, false, false);
	}

	void OnTriggerStay2D(Collider2D other) {
		// At sprite scale 3 only walls are handled on stay. Other objects are handled once, on
		// enter.
		if (agent.agentSpriteTransform.localScale.x != 3 || other.CompareTag("Wall")) {
			collided(other, false, false);
		}
	}

	/// <summary>
	/// breakSpeedModifier drops each threshold by 8, for example wood 17 to 9 and normal 22 to 14.
	/// It applies only above speed 9, when a player with "MoreKnockingThroughWalls" knocked this
	/// agent with an agent. It is reset to 0 on every call.
	/// </summary>
	public void SetBreakModifier(float magnitude) {
		//Less damage needed when agent is actually killing someone
		breakSpeedModifier = 0;
		if (magnitude > 9 && agent != null && agent.knockedByObject != null && agent.lastHitByAgent != null && agent.knockedByObject.playfieldObjectType == "Agent" && agent.lastHitByAgent.isPlayer > 0 && agent.lastHitByAgent.statusEffects.hasTrait("MoreKnockingThroughWalls")) {
			breakSpeedModifier = 8;
		}
	}
	
	/// <summary>
	/// Runs only for the instance that owns the agent: the server for non-player agents, and the
	/// local client for its own player.
	/// </summary>
	public void collided(Collider2D other, bool isRaycast, bool isSmallerDetector) {
		//We really only want the wall to be broken when the player is de-spawned?
		//We don't want the same player hitting twice accidentally
		if (gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer) {
			return;
		} else if (!gc.serverPlayer && !agent.localPlayer) {
			return;
		}

		//If we've already broken the player's walls, we need to stop, just so we don't try to do the same things multiple times (ex./ multiple tiles)
		//Being a ghost allows us to escape the game bounds sometimes...
		//Shouldn't occur if load incomplete
		if (gc.loadComplete && !agent.ghost) {
			//Dealing with walls
			if (other.CompareTag("Wall")) {
				//Calculate speed first
				float magnitude = agent.rb.velocity.magnitude;

				//Because of a camera jump, need to just get the max velocity from 2 frames prior
				if (isRaycast && previousPreviousMagnitude != -1) {
					// A raycast hit uses the larger of the two speeds stored from earlier frames,
					// because the current velocity may already have dropped after the impact.
					magnitude = previousPreviousMagnitude;
				}

				//Compares magnitudes
				if (isRaycast && previousMagnitude != -1 && previousMagnitude > magnitude) {
					magnitude = previousMagnitude;
				} else if (!isRaycast) {
					//Compares magnitudes - if they they call OnTriggerStay, then we don't want to set it from the current magnitude to break twice, for example
					if (Time.frameCount == curFrameCount) {
						if (magnitude > previousMagnitude) {
							previousMagnitude = magnitude;
						}
					} else {
						curFrameCount = Time.frameCount;
						previousPreviousMagnitude = previousMagnitude;
						previousMagnitude = magnitude;
					}
				}

				//Modifier for speed if there's awareness
				SetBreakModifier(magnitude);
				
				//We'll break the wall if moving fast enough! OR if the player has selected destroy walls
				if (magnitude > 17 - breakSpeedModifier || agent.agentSpriteTransform.localScale.x == 3 || agent.chargingForward) {					
					//Go to the level class to destroy the wall!
					//Normal walls can break only if we're moving really fast
					//Check the tile
					//Increase Collider - two stage? SUPER FAST speed to break through normal walls (normal tile)
					Vector3 pos = other.transform.position;
					TileData tileData = gc.tileInfo.GetTileData(pos);
					//We only have wall destroy on agents
					if (((tileData.wallMaterial == "Normal" && magnitude > 22 - breakSpeedModifier) || tileData.wallMaterial == "Wood" && magnitude > 17 - breakSpeedModifier) && (agent.isPlayer <= 0 || agent.justHitByAgent.isPlayer <= 0) || ((agent.agentSpriteTransform.localScale.x == 3 && tileData.wallMaterial != "Steel") || (agent.chargingForward && tileData.wallMaterial != "Steel" && tileData.wallMaterial != "Border") )) {
						// A trigger from the large detector breaks nothing by speed alone. The ray
						// or the smaller detector has to confirm the hit first.
						if (isRaycast || agent.agentSpriteTransform.localScale.x == 3 || agent.chargingForward || isSmallerDetector) {
							GameObject go = other.gameObject;
							Door.freerAgent = agent.lastHitByAgent;
							//Destroy the wall tile
							gc.tileInfo.DestroyWallTileAtPosition(pos.x, pos.y, true, agent.lastHitByAgent);
	
							//Play a sound
							gc.audioHandler.Play(agent, "WallDestroy");
							
							//Hide this specific game object from a collision
							go.layer = 1;
							other.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
							
							//Spawn noise
							gc.spawnerMain.SpawnNoise(pos, 1, null, null, agent);
							//Stats check
							if (agent.isPlayer > 0) {
								gc.stats.destruction[agent.isPlayer]++;
							}
							if (agent.agentSpriteTransform.localScale.x == 3 || agent.chargingForward) {
								//San Check
								gc.OwnCheck(agent, go, "Normal", 0);
								//Screen shake
								gc.ScreenShake(0.25f, 80, Vector2.zero, agent);
							} else {
								//San Check
								gc.OwnCheck(agent, go, "AgentBody", 1);
								//Screen shake
								gc.ScreenShake(0.25f, 160, Vector2.zero, agent);
								if (agent.knockedByObject != null && agent.knockedByObject.playfieldObjectType == "Agent" && agent.lastHitByAgent != null && agent.lastHitByAgent.isPlayer > 0) {
									gc.stats.destruction[agent.lastHitByAgent.isPlayer]++;
								}
							}

							//Make sure I'm going very fast below...
							if (magnitude > 17 - breakSpeedModifier) {
								numWallsBroken++;
							}
							// ==, not >=, so the stop happens once, on the fifth counted break.
							// Only breaks made above the speed threshold are counted.
							if (numWallsBroken == 5) {
								wallsStop = true;
								//Back to default..
								agent.go.layer = 20;
								//Disable this - it's still from the broken wall
								DisableIfPossible();
								StartCoroutine(RevertWallDestroyDetector());
							}
						}
					} else {
						// A scale-3 agent is stopped only by steel. Any other agent is stopped by
						// the wall it failed to break.
						if (agent.agentSpriteTransform.localScale.x != 3 || tileData.wallMaterial == "Steel") {
							wallsStop = true;
							//Back to default..
							agent.go.layer = 20;
							//Disable this - it's still from the broken wall
							DisableIfPossible();
							StartCoroutine(RevertWallDestroyDetector());
							
							//If agent is charging, cancel charge, show shock, / trip the player!
							if (agent.chargingForward) {
								agent.movement.StopChargingForward();
								agent.agentHelperTr.localPosition = new Vector3(0.32f, 0, 0);
								//Don't want add Charge to not "allocate" (with time limit)
								agent.movement.KnockBackCharge(agent.agentHelperTr.gameObject, 30 * magnitude, null);
								agent.Trip();
								gc.audioHandler.Play(agent, "ChargeIntoSolidWall");
								gc.spawnerMain.SpawnNoise(agent.tr.position, 1, null, null, agent);
								gc.ScreenShake(0.25f, 120, Vector2.zero, agent);
							}
						}
					}
				}
			} else if (other.CompareTag("ObjectReal")) {
				//Calculate speed first
				float magnitude = agent.rb.velocity.magnitude;

				//Modifier for speed if there's awareness
				SetBreakModifier(magnitude);
				
				//Damage a destroyable object like a laser / box. Agents won't be superfast to kill other agents.
				ObjectReal objectReal = other.GetComponent<ObjectReal>();
				//Bullet shells have negative breaktimelimit - don't let it break the wall!
				bool breakTowers = true;
				// objectReal is used without a null check, so anything tagged ObjectReal must
				// carry the component.
				if (objectReal.objectName == "Door") {
					Door doorObj = (Door)objectReal;
					if (doorObj.doorType == "Hard") {
						breakTowers = false;
					}
				} else if (objectReal.objectName == "Laser") {
					Laser laserObject = (Laser)objectReal;
					laserObject.TripLaser(agent.myCollider2D);
				} else if (objectReal.cantBeDestroyed) {
					//Don't want bullet shells to break walls, as well as movable objects like lockers
					breakTowers = false;
				} else if (objectReal.damageThreshold > 30 && !objectReal.damageAccumulates && objectReal.objectName != "Window") {
					breakTowers = false;
				}

				// Objects lying on the floor are always breakable and get collided with, unless
				// the agent is already back on the default layer 20.
				if (objectReal.OnFloor && agent.go.layer != 20) {
					//Don't want to break stuff on the floor?
					breakTowers = true;
					objectReal.ObjectCollide(agent, true);
				}
				
				//We'll break the wall if moving fast enough! OR if the player has selected destroy walls
				if (magnitude > 17 - breakSpeedModifier || agent.agentSpriteTransform.localScale.x == 3 || agent.chargingForward) {		
					if (breakTowers) {
						
						//OR if a ray detected this, we only call the damage once.
						if (isRaycast || agent.agentSpriteTransform.localScale.x == 3 || agent.chargingForward) {
	
							//We'll double damage if a normal wall breaks
							if (agent.agentSpriteTransform.localScale.x == 3 || agent.chargingForward) {
								objectReal.Damage(agent);
							} else {
								//This is important so that you get handed a kill...
								if (agent.lastHitByAgent != null) {
									objectReal.Damage(agent.lastHitByAgent);						
								} else {
									objectReal.Damage(agent);
								}
							}
	
							//Screen shake - a bit flimsy...
							if (objectReal.destroying || objectReal.justDamaged) {
								if (agent.agentSpriteTransform.localScale.x == 3 || agent.chargingForward) {
									gc.ScreenShake(0.25f, 80, Vector2.zero, agent);
								} else {
									gc.ScreenShake(0.25f, 160, Vector2.zero, agent);
								}
							}
	
							//Spawn noise - like a level collider collision
							gc.spawnerMain.SpawnNoise(objectReal.FindDamageNoisePos(objectReal.tr.position), objectReal.noiseHitVol, null, null, agent);
							
							//Check for san
							if (agent.rigidBody2D.velocity.magnitude > 17 - breakSpeedModifier) {
								gc.OwnCheck(agent, other.gameObject, "AgentBody", 1);
							} else {
								gc.OwnCheck(agent, other.gameObject, "Normal", 0);
							}
						}
						// Once a breakable object is handled, the wall-stop code below is skipped.
						return;
					}
				}

				//Can't break the object? Just disable the collider like a normal wall.
				if (agent.agentSpriteTransform.localScale.x != 3 && !breakTowers) {
					wallsStop = true;
					//Back to default..
					agent.go.layer = 20;
					//Disable this - it's still from the broken wall
					DisableIfPossible();
					StartCoroutine(RevertWallDestroyDetector());
					
					//If agent is charging, cancel charge, show shock, and potentially trip the player!
					if (agent.chargingForward) {
						agent.movement.StopChargingForward();
						agent.agentHelperTr.localPosition = new Vector3(0.32f, 0, 0);
						//Don't want add Charge to not "allocate" (with time limit)
						agent.movement.KnockBackCharge(agent.agentHelperTr.gameObject, 30 * magnitude, null);
						agent.Trip();
						gc.audioHandler.Play(agent, "ChargeIntoSolidWall");
						gc.spawnerMain.SpawnNoise(agent.tr.position, 1, null, null, agent);
						gc.ScreenShake(0.25f, 120, Vector2.zero, agent);
					}
				}
			} else if (other.CompareTag("Hole") && agent.chargingForward) {
				agent.go.layer = 20;
				DisableIfPossible();
				StartCoroutine(RevertWallDestroyDetector());
				agent.movement.StopChargingForward();
			}
		}
	}
	
	//Only the server would have wall destroy detector activated.. (thru the second agent)
	public void EnableIfPossible() {
		circleCollider.enabled = true;
	}

	/// <summary>
	/// The collider stays on while the agent charges or is larger than scale 1.
	/// </summary>
	public void DisableIfPossible() {
		if (!agent.chargingForward) {
			if (agent.agentSpriteTransform.localScale.x <= 1) {
				circleCollider.enabled = false;
			}
		}
	}

	public CircleCollider2D mySmallerDetectorCollider;

	/// <summary>
	/// Waits two frames so collisions still pending in those frames can use the stored speeds
	/// before they are reset.
	/// </summary>
	public IEnumerator RevertWallDestroyDetector() {
		yield return null;
		yield return null;
		
		//Set back to default
		previousMagnitude = -1;
		previousPreviousMagnitude = -1;
		
		//Disable the smaller circle collider to allow blood to pass through walls
		mySmallerDetectorCollider.enabled = false;
	}

	/// <summary>
	/// The ray is cast while the current speed or either stored speed is above the threshold, so it
	/// also runs for a frame or two after a sudden stop.
	/// </summary>
	void FixedUpdate() {
		//Don't allow checks on a ghost, since we want to bypass it
		if (!agent.ghost) {
			//Greater than or equal, so we have an extra raycast in case of the camera jump?
			if (agent.rb.velocity.magnitude > 17 - breakSpeedModifier || previousMagnitude > 17 - breakSpeedModifier || previousPreviousMagnitude > 17 - breakSpeedModifier) {
				RaycastCollisions();
			}

			previousPreviousPosition = previousPosition;
			previousPosition = agent.tr.position;
		}
	}
}
