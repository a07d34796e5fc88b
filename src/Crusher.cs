/*
 * Runs a wall-mounted crusher that, once triggered, slides its block outward until just short of
 * the next wall, holds it there, then pulls it back and hides it. Start measures the travel with
 * FindFinalPosition and fits the danger marker and colliders to it. Crush shows the parts, enables
 * collision and sets state 1. Update then extends the block (state 1), holds it for two seconds
 * (state 2) and retracts it (state 3), and it calls StopCrushing when the block is home again.
 * MyCollision handles whatever the block touches, and myCollisionObjects stops an agent from being
 * damaged more than once per cycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class Crusher : ObjectReal {

	private string movementDirection;
	public Agent causerAgent;

	public bool crushing;
	/// <summary>
	/// 0 is idle at originalPosition, 1 is extending, 2 is holding at finalPosition and 3 is
	/// retracting. Awake, Crush and Update set it.
	/// </summary>
	public int state;
	/// <summary>
	/// Adds up seconds only while in state 2 and is set back to 0 when state 3 begins, so each new
	/// hold starts counting from zero.
	/// </summary>
	float stateTime;
	public Vector3 originalPosition;
	public Vector3 finalPosition;
	/// <summary>
	/// Set at the end of Start. During movement, Update writes this back to the danger helper every
	/// frame, because the helper is parented to the moving coil and would otherwise drift with it.
	/// </summary>
	public Vector3 dangerHelperPosition;
	/// <summary>
	/// In Update it is repositioned and stretched to span from originalPosition to the block's
	/// current position.
	/// </summary>
	public Transform crusherCoil;

	public Collider2D movingObjectItemCollider;
	/// <summary>
	/// World units per second along the crush axis. Awake sets it to 12.
	/// </summary>
	float crushSpeed;
	/// <summary>
	/// The wall found by FindFinalPosition. MyCollision damages agents only when this is non-null.
	/// </summary>
	public GameObject myBlocker;

	/// <summary>
	/// Number of 0.64-unit steps FindFinalPosition took, counting the step that hit the wall. It
	/// also scales the danger helper to stepCount - 2 along the travel axis.
	/// </summary>
	public int stepCount;

	/// <summary>
	/// Objects already handled in the current cycle. MyCollision ignores anything in this list,
	/// only damaged agents are added, and StopCrushing clears it.
	/// </summary>
	List<PlayfieldObject> myCollisionObjects = new List <PlayfieldObject>();

	public Crusher () {
	}

	protected override void Awake () {
		base.Awake ();
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		Networkinteractable = false;
		Networkhackable = true;
		noInterest = true;
		attachedToWall = true;
		noWreckage = true;
		fireProof = true;
		noLight = true;
		NetworkhazardDamage = 40;
		NetworkdamageThreshold = 100;
		damageAccumulates = false;
		collidersDontDisappear = true;

		movingObjectItemCollider = tr.FindChild("MovingObjectItemCollider").GetComponent<BoxCollider2D>();
		NetworkcantMakeFollowersAttack = true;	

		state = 0;
		dangerHelper = tr.FindChild("DangerHelper").GetComponent<PlayfieldObject>();
		crusherCoil = tr.FindChild("CrusherCoil").transform;
		// The coil is moved under the shared objectReals nest so translating the crusher does not
		// drag it. The danger helper then hangs from the coil instead of the crusher.
		crusherCoil.parent = gc.objectRealsNest.transform;
		dangerHelper.transform.parent = crusherCoil;
		crushSpeed = 12f;

	}
	protected override void Start () {
		base.Start ();
		// The resting position the block returns to in state 3, and the fixed end the coil
		// stretches from.
		originalPosition = tr.position; 
		FindFinalPosition();

		// Centres the danger helper halfway along the path. For example, original x 0 and final x
		// 2.04 put it at x 1.02.
		dangerHelper.tr.position = new Vector3 ((originalPosition.x + finalPosition.x) / 2, (originalPosition.y + finalPosition.y) / 2, dangerHelper.tr.position.z);

		// North/south crushers use a 1.28 by 0.64 box, and east/west ones swap the sides and turn
		// the coil 90 degrees. With stepCount 6, the helper spans 4 tiles along the travel axis.
		if (direction == "N" || direction == "S") {
			crusherCoil.GetComponent<BoxCollider2D>().size = new Vector2(1.28f, 0.64f);
			crusherCoil.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
			objectCollider.size = new Vector2(1.28f, 0.64f);
			objectCollider.offset = new Vector2(0, 0);
			objectHitbox.size = new Vector2(1.28f, 0.64f);
			objectHitbox.offset = new Vector2(0f, 0f);
			dangerHelper.tr.localScale = new Vector3(1f, stepCount - 2, 1f);

		} else {
			crusherCoil.GetComponent<BoxCollider2D>().size = new Vector2(0.64f, 1.28f);
			crusherCoil.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
			objectCollider.size = new Vector2(0.64f, 1.28f);
			objectCollider.offset = new Vector2(0, 0);
			objectHitbox.size = new Vector2(0.64f, 1.28f);
			objectHitbox.offset = new Vector2(0f, 0f);
			dangerHelper.tr.localScale = new Vector3(stepCount - 2, 1f, 1f);
			crusherCoil.transform.localEulerAngles = new Vector3(0,0,90);
			if (direction == "E") {
				objectSprite.spr.SetSprite ("CrusherE");
			} else {
				objectSprite.spr.SetSprite ("CrusherW");
			}
		}
		dangerHelperPosition = dangerHelper.tr.position;
		// Original and current positions still match here, so the coil sits on the crusher, placed
		// just in front of it on z.
		crusherCoil.position = new Vector3 ((originalPosition.x + tr.position.x) / 2, (originalPosition.y + tr.position.y) / 2, tr.position.z - 0.001f);

		// Until Crush runs, the block, coil and their colliders stay off and hidden.
		objectCollider.enabled = false;
		movingObjectItemCollider.enabled = false;
		crusherCoil.GetComponent<BoxCollider2D>().enabled = false;
		objectSprite.go.SetActive (false);
		crusherCoil.gameObject.SetActive(false);
	}

	void UpdateDanger () {
		// Gives the danger area a large pathfinding penalty so paths avoid the strip while it
		// moves. StopCrushing sets it back to 0.
		dangerHelper.danger.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 100000;
		StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(dangerHelper.danger));
	}

	/// <summary>
	/// Walks outward one 0.64-unit tile per loop and tests a point for a wall. The first hit sets
	/// finalPosition one step short of it. For example, facing east at x 0, a wall at step 4
	/// (tested x 2.68) gives final x 3*0.64+0.12 = 2.04. The loop stops after 100 steps, and if no
	/// wall is found finalPosition is not set and myBlocker stays null. stepCount is not reset
	/// here. The z value is -2 plus y/1000, the same depth rule Update applies.
	/// </summary>
	public void FindFinalPosition () {
		bool found = false;
		while (!found && stepCount < 100) {
			stepCount++;
			Vector2 myDirection = Vector2.zero;
			if (direction == "E") {
			myDirection = new Vector2(tr.position.x + (stepCount * 0.64f) +0.12f, tr.position.y);
			} else if (direction == "W") {
			myDirection = new Vector2(tr.position.x - (stepCount * 0.64f)  - 0.12f, tr.position.y);
			} else if (direction == "N"){
			myDirection = new Vector2(tr.position.x, tr.position.y + (stepCount * 0.64f)  + 0.08f);
			} else if (direction == "S"){
			myDirection = new Vector2(tr.position.x, tr.position.y - (stepCount * 0.64f));
			}
			myBlocker = gc.tileInfo.IsOverlapping(myDirection, "Wall");
			if (myBlocker != null) {
				found = true;


				if (direction == "E") {
					finalPosition = new Vector3(tr.position.x +((stepCount-1) * 0.64f) +0.12f, tr.position.y, -2f + (tr.position.y)*100/100000);
				} else if (direction == "W") {
					finalPosition = new Vector3(tr.position.x - ((stepCount-1) * 0.64f)- 0.12f, tr.position.y, -2f + (tr.position.y)*100/100000);
				} else if (direction == "N"){
					finalPosition = new Vector3(tr.position.x, tr.position.y + ((stepCount-1) * 0.64f)+ 0.08f, -2f + (tr.position.y - ((stepCount-1) * 0.64f) - 0.08f)*100/100000);
				} else if (direction == "S"){
					finalPosition = new Vector3(tr.position.x, tr.position.y - ((stepCount-1) * 0.64f)- 0.08f, -2f + (tr.position.y - ((stepCount-1) * 0.64f) - 0.08f)* 100/100000);
				}
			}
		}

	}

	public override void Trap (Agent myAgent){
		// When sprung as a trap, the crush is credited to the triggering agent.
		base.Trap(myAgent);
		Crush (myAgent);
	}

	public override void Interact (Agent agent) {
		base.Interact (agent);
	}
	
	public override void InteractFar (Agent agent) {
		// A remote interaction crushes at once, without showing the button menu.
		base.InteractFar (agent);
		Crush(interactingAgent);
		StopInteraction ();
	}

	public override void DetermineButtons () {
		base.DetermineButtons();
		buttons.Add ("Crush");
	}
	
	/// <summary>
	/// Any button other than "Crush" just ends the interaction.
	/// </summary>
	public override void PressedButton (string buttonText) {
		base.PressedButton (buttonText);
		switch (buttonText) {	
		case "Crush":
			Crush(interactingAgent);
			StopInteraction ();
			break;
			
		default:
			StopInteraction();
			break;
		}
	}

	public override void ObjectCollide (PlayfieldObject collidingObject, bool isTrigger) {
		base.ObjectCollide(collidingObject, isTrigger);
		MyCollision(collidingObject, isTrigger);

	}

	public override void ObjectCollideStay (PlayfieldObject collidingObject, bool isTrigger) {
		base.ObjectCollide (collidingObject, isTrigger);
		MyCollision(collidingObject, isTrigger);
	}

	public override void ObjectCollideWall(GameObject collidingObject, bool isTrigger) {
		base.ObjectCollideWall(collidingObject, isTrigger);
		// Passing null makes MyCollision treat the contact as a wall, which leads to no further
		// action.
		MyCollision(null, isTrigger);
	}

	/// <summary>
	/// Chooses a reaction by the touched object's tag. Moving real objects are passed the collision
	/// if they are on the floor and destroyed otherwise. Items are damaged, knocked back with force
	/// 200 and make a hit sound. Agents are handled according to state.
	/// </summary>
	public void MyCollision (PlayfieldObject collidingObject, bool isTrigger) {
		bool wallObject = false;
		if (!myCollisionObjects.Contains(collidingObject)) {
			if (collidingObject == null) {
				wallObject = true;
			} else if (collidingObject.CompareTag("ObjectReal")) {
				ObjectReal collidingObjectReal = (ObjectReal)collidingObject; 
				if (!collidingObjectReal.notRealObject && collidingObjectReal.movingObject) {
					if (collidingObjectReal.OnFloor) {
						collidingObjectReal.ObjectCollide(this, isTrigger);
					} else {
						collidingObjectReal.DestroyMeGeneric(this);
					}
				}
			} else if (collidingObject.CompareTag("Item")) {
				Item collidingItem = (Item)collidingObject;
				collidingItem.Damage(this);
				collidingItem.movement.KnockBack(gameObject, 200, this);
				gc.audioHandler.Play (collidingItem, "ItemHitItem");
			} else if (collidingObject.CompareTag("Agent")) {
				// An agent is hurt only within the first 0.1 s after the block reaches a wall,
				// that is while pinned. Adding it to the list keeps repeated contact events from
				// hurting it again this cycle.
				if (state == 2 && stateTime < 0.1f && myBlocker != null){

					Agent collidingAgent = (Agent)collidingObject;
					if (!collidingAgent.objectAgent) {
						gc.audioHandler.Play(this, "PushTrapHit");
						collidingAgent.Damage(this);
						myCollisionObjects.Add(collidingObject);
					}
				} else if (state == 1) {
					// While extending, an agent within 0.32 of the block's centreline is moved to
					// 0.16 ahead of the block's centre. For example, with the block at x 5 facing
					// north, agents with x between 4.68 and 5.32 move to the block's y plus 0.16.
					Agent collidingAgent = (Agent)collidingObject;
					if (direction == "N") {
						if (collidingAgent.tr.position.x > tr.position.x - 0.32f ) {
							if (collidingAgent.tr.position.x < tr.position.x + 0.32f ) {
								collidingAgent.tr.position = new Vector3(collidingAgent.tr.position.x, tr.position.y + 0.16f, collidingAgent.tr.position.z);
							}
						}
					} 
					if (direction == "E") {
						if (collidingAgent.tr.position.y > tr.position.y - 0.32f ) {
							if (collidingAgent.tr.position.y < tr.position.y + 0.32f ) {
								collidingAgent.tr.position = new Vector3(tr.position.x + 0.16f, collidingAgent.tr.position.y, collidingAgent.tr.position.z);
							}
						}
					} 
					if (direction == "W") {
						if (collidingAgent.tr.position.y > tr.position.y - 0.32f ) {
							if (collidingAgent.tr.position.y < tr.position.y + 0.32f ) {
								collidingAgent.tr.position = new Vector3(tr.position.x - 0.16f, collidingAgent.tr.position.y, collidingAgent.tr.position.z);
							}
						}
					} 
				}
				
			}
		}
	}
	
	public void Crush(Agent myAgent) {
		// Ignored while a crush is already running or after the crusher is destroyed.
		if (!crushing && !destroyed) {
			objectCollider.enabled = true;
			movingObjectItemCollider.enabled = true;
			crusherCoil.GetComponent<BoxCollider2D>().enabled = true;
			objectSprite.go.SetActive (true);
			crusherCoil.gameObject.SetActive(true);
			causerAgent = myAgent;

			Networkinteractable = false;
			Networkhackable = false;
			movingObject = true;
			// Static flag and layer change while the block moves. StopCrushing restores them.
			go.isStatic = false;
			go.layer = 23;
			noBrokenSprite = true;

			crushing = true;
			state = 1;
			// The danger is spawned first, so UpdateDanger can reach it through
			// dangerHelper.danger.
			gc.spawnerMain.SpawnDanger(dangerHelper, "Major", "Varied");
			gc.audioHandler.Play (this, "PushTrap");
			UpdateDanger ();

		}
	}

	/// <summary>
	/// Undoes Crush once the block is home. It removes the path penalty and refreshes it at the
	/// danger's position before destroying the danger. It also clears myCollisionObjects so the
	/// next cycle can hit the same agents.
	/// </summary>
	public void StopCrushing () {
		objectCollider.enabled = false;
		movingObjectItemCollider.enabled = false;
		crusherCoil.GetComponent<BoxCollider2D>().enabled = false;

		Networkhackable = true;
		movingObject = false;
		go.isStatic = true;
		go.layer = 21;
		noBrokenSprite = true;
		crushing = false;

		dangerHelper.danger.GetComponent<Pathfinding.GraphUpdateScene>().penaltyDelta = 0;
		dangerHelper.danger.GetComponent<Pathfinding.GraphUpdateScene>().Apply();
		gc.tileInfo.RefreshPenalties (dangerHelper.danger.tr.position);
		dangerHelper.danger.DestroyMe(false);
		myCollisionObjects.Clear ();
		objectSprite.go.SetActive (false);
		crusherCoil.gameObject.SetActive(false);
		gc.audioHandler.Fade(this, "PushTrapRetract");

	}

	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount) {
		base.DamagedObject(damagerObject, damageAmount);
		// A single hit at or above damageThreshold destroys the crusher. Awake sets that threshold
		// to 100.
		if (damageAmount >= damageThreshold) {
			foreach (PlayfieldObject anObject in myCollisionObjects) {
				if (anObject.playfieldObjectType == "Agent") {
				Agent anAgent = (Agent)anObject;
				}
			}


			DestroyMe(damagerObject);
		}
	}
	
	void Update () {
		if (state == 0) {
		} else if (state == 1) {

			Vector2 crushDirection = new Vector2(0,0);
			if (direction == "N") {
			crushDirection += Vector2.up;
			} else if (direction == "S"){
			crushDirection -= Vector2.up;
			} else if (direction == "E"){
			crushDirection += Vector2.right;
			} else if (direction == "W"){
			crushDirection -= Vector2.right;
			} else {}
			
			// Moves crushSpeed * deltaTime per frame, about 0.2 units at 60 frames per second.
			tr.Translate(crushDirection * Time.deltaTime * crushSpeed);
			tr.position = new Vector3(tr.position.x, tr.position.y, -2f + (tr.position.y)*100/100000);
			dangerHelper.tr.position = dangerHelperPosition; 

			if (direction == "N") {
				// An overshoot past the wall stop is snapped back to finalPosition, and the extend
				// sound is swapped for the impact sound.
				if (tr.position.y >= finalPosition.y) {
					tr.position = finalPosition;
					state = 2;
					gc.audioHandler.Stop(this, "PushTrap");
					gc.audioHandler.Play (this, "PushTrapHitWall");
				}
			} else if (direction == "S") {
				if (tr.position.y <= finalPosition.y) {
					tr.position = finalPosition;
					state = 2;
					gc.audioHandler.Stop(this, "PushTrap");
					gc.audioHandler.Play (this, "PushTrapHitWall");
				}
			} else if (direction == "E") {
				if (tr.position.x >= finalPosition.x) {
					tr.position = finalPosition;
					state = 2;
					gc.audioHandler.Stop(this, "PushTrap");
					gc.audioHandler.Play (this, "PushTrapHitWall");
				}
			} else if (direction == "W") {
				if (tr.position.x <= finalPosition.x) {
					tr.position = finalPosition;
					state = 2;
					gc.audioHandler.Stop(this, "PushTrap");
					gc.audioHandler.Play (this, "PushTrapHitWall");
				}
			}

			// Stretches the coil between the two ends. Facing north, with original y 0 and current
			// y 1.28, its centre goes to 0.64 - 0.16 = 0.48 and its y scale to 1.28/0.64 + 0.64 =
			// 2.64.
			if (direction == "N") {
				crusherCoil.position = new Vector3 ((originalPosition.x + tr.position.x) / 2, (originalPosition.y + tr.position.y) / 2 - 0.16f, tr.position.z - 0.001f);
				crusherCoil.localScale = new Vector3 (1, (tr.position.y - originalPosition.y) / 0.64f + 0.64f, 1);
			} else if (direction == "E") {
				crusherCoil.position = new Vector3 ((originalPosition.x + tr.position.x) / 2 - 0.16f, (originalPosition.y + tr.position.y) / 2, tr.position.z + 0.001f);
				crusherCoil.localScale = new Vector3 (1, (tr.position.x - originalPosition.x) / 0.64f + 0.96f, 1);
			} else if (direction == "W") {
				crusherCoil.position = new Vector3 ((originalPosition.x + tr.position.x) / 2 + 0.16f, (originalPosition.y + tr.position.y) / 2, tr.position.z + 0.001f);
				crusherCoil.localScale = new Vector3 (1, (tr.position.x - originalPosition.x) / 0.64f - 0.96f, 1);
			}

			// For north and south, the coil's y scale is kept at 1 or more.
			if (direction == "N" || direction == "S") {
				if (crusherCoil.localScale.y < 1) {
					crusherCoil.localScale = new Vector3(1,1,1);
				}
			} else if (crusherCoil.localScale.x < 1) {
				crusherCoil.localScale = new Vector3(1,1,1);
			}

		} else if (state == 2) {
			stateTime +=Time.deltaTime;
			// The block holds against the wall for two seconds, then starts retracting.
			if (stateTime > 2) {
				state = 3;
				stateTime = 0;
				gc.audioHandler.Play (this, "PushTrapRetract");
				foreach (PlayfieldObject anObject in myCollisionObjects) {
					if (anObject.playfieldObjectType == "Agent") {
					Agent anAgent = (Agent)anObject;
					}
				}
			}
		} else if (state == 3) {

			// Retracts at the same speed in the opposite direction. Passing originalPosition snaps
			// the block there and sets state 0.
			Vector2 crushDirection = new Vector2(0,0);
			if (direction == "N") {
			crushDirection -= Vector2.up;
			} else if (direction == "S"){
			crushDirection += Vector2.up;
			} else if (direction == "E"){
			crushDirection -= Vector2.right;
			} else if (direction == "W"){
			crushDirection += Vector2.right;
			} else {}
			
			tr.Translate(crushDirection * Time.deltaTime * crushSpeed);
			tr.position = new Vector3(tr.position.x, tr.position.y, -2f + (tr.position.y)*100/100000);
			dangerHelper.tr.position = dangerHelperPosition; 

			if (direction == "N") {
				if (tr.position.y <= originalPosition.y) {
					tr.position = originalPosition;
					state = 0;
				}
			} else if (direction == "S") {
				if (tr.position.y >= originalPosition.y) {
					tr.position = originalPosition;
					state = 0;
				}
			} else if (direction == "E") {
				if (tr.position.x <= originalPosition.x) {
					tr.position = originalPosition;
					state = 0;
				}
			} else if (direction == "W") {
				if (tr.position.x >= originalPosition.x) {
					tr.position = originalPosition;
					state = 0;
				}
			}

			if (direction == "N") {
				crusherCoil.position = new Vector3 ((originalPosition.x + tr.position.x) / 2, (originalPosition.y + tr.position.y) / 2 - 0.16f, tr.position.z - 0.001f);
				crusherCoil.localScale = new Vector3 (1, (tr.position.y - originalPosition.y) / 0.64f + 0.64f, 1);
			} else if (direction == "E") {
				crusherCoil.position = new Vector3 ((originalPosition.x + tr.position.x) / 2 - 0.16f, (originalPosition.y + tr.position.y) / 2, tr.position.z + 0.001f);
				crusherCoil.localScale = new Vector3 (1, (tr.position.x - originalPosition.x) / 0.64f + 0.96f, 1);
			} else if (direction == "W") {
				crusherCoil.position = new Vector3 ((originalPosition.x + tr.position.x) / 2 + 0.16f, (originalPosition.y + tr.position.y) / 2, tr.position.z + 0.001f);
				crusherCoil.localScale = new Vector3 (1, (tr.position.x - originalPosition.x) / 0.64f - 0.96f, 1);
			}
			if (direction == "N" || direction == "S") {
				if (crusherCoil.localScale.y < 1) {
					crusherCoil.localScale = new Vector3(1,1,1);
				}
			} else if (crusherCoil.localScale.x < 1) {
				crusherCoil.localScale = new Vector3(1,1,1);
			}

			// Runs after the coil update, so everything is hidden in the same frame the block
			// arrives home.
			if (state == 0 ) {
				StopCrushing();
			}
		}
	}

	void UNetVersion () {}

	/// <summary>
	/// Writes nothing of its own and returns only what the base class wrote.
	/// </summary>
	public override bool OnSerialize (UnityEngine.Networking.NetworkWriter writer, bool forceAll) {
		bool wroteSomething = false;
		wroteSomething |= base.OnSerialize(writer, forceAll);
		return wroteSomething;
	}
	public override void OnDeserialize (UnityEngine.Networking.NetworkReader reader, bool initialState) {
		base.OnDeserialize(reader, initialState);
	}

}
