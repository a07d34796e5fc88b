/*
 * Collects the objects, items and other agents whose sprites this trigger box overlaps, but only
 * while the target image's alphaVal is above 50. Unity delivers trigger callbacks during the
 * physics step, and Update then calls TriggerSprite, which picks one object and clears the list.
 * TriggerSprite keeps the agent's current target if one is set, otherwise it takes the nearest
 * collected object. It sends the hover-exit call to the previously highlighted sprite and the
 * hover call to the new one. It marks targetOver for this player at index isPlayer - 1, so the
 * owning agent must be a player.
 */
using UnityEngine;
using System.Collections.Generic;

// The invisible target images for enemies talk to and to interact with objects

public class TargetBox : MonoBehaviour {

	public Transform tr;
	public TargetImage targetImage;
	/// <summary>
	/// Rebuilt from trigger callbacks and cleared each time TriggerSprite runs; OnTriggerStay2D can
	/// add the same object more than once, which does not change which one is nearest.
	/// </summary>
	public List <PlayfieldObject> overObjects = new List<PlayfieldObject>();
	public ObjectSprite curObjectSprite;


	void Start () {
		tr = transform;
		targetImage = GetComponent<TargetImage> ();
	}

	public void SwitchSprite () {
		// Un-highlights the current sprite using the exit call that matches its tag; agents use
		// MouseExitAgent.
		if (curObjectSprite != null) {
			if (curObjectSprite.CompareTag ("ObjectRealSprite")) {
				curObjectSprite.targetOver [targetImage.agent.isPlayer - 1] = false;
				curObjectSprite.MouseOrTargetExit (targetImage.agent);
			} else if (curObjectSprite.CompareTag ("ItemImage")) {
				curObjectSprite.targetOver [targetImage.agent.isPlayer - 1] = false;
				curObjectSprite.MouseOrTargetExit (targetImage.agent);
			} else if (curObjectSprite.CompareTag ("AgentSprite")) {
				curObjectSprite.targetOver [targetImage.agent.isPlayer - 1] = false;
				curObjectSprite.MouseExitAgent (targetImage.agent);
			}
		}
	}


	void OnTriggerEnter2D (Collider2D other) {
		CollectSprites (other, false);
	}

	/// <summary>
	/// Objects still inside keep being re-added, because the list is cleared whenever TriggerSprite
	/// runs.
	/// </summary>
	void OnTriggerStay2D (Collider2D other) {
		CollectSprites (other, true);
	}

	public void CollectSprites (Collider2D other, bool staying) {
		if (other.CompareTag ("ObjectRealSprite")) {
			ObjectSprite objectSpriteScript = other.GetComponent<ObjectSprite> ();
			ObjectReal objectReal = objectSpriteScript.objectReal;
			// Only real, mouseable objects count, and only while the target image is visible
			// enough (alphaVal above 50).
			if (!objectReal.notRealObject && objectReal.mouseable && targetImage.alphaVal > 50) {
					overObjects.Add (objectReal);
			}
		} else if (other.CompareTag ("ItemImage")) {
			ObjectSprite itemSpriteScript = other.GetComponent<ObjectSprite> ();
			Item item = itemSpriteScript.item;
			if (item.mouseable && targetImage.alphaVal > 50) {
					overObjects.Add (item);
			}
		} else if (other.CompareTag ("AgentSprite")) {
			ObjectSprite agentSpriteScript = other.GetComponent<ObjectSprite> ();
			// The agent's own sprite is excluded, so it never targets itself.
			if (targetImage.agent != null && agentSpriteScript != targetImage.agent.objectSprite && targetImage.alphaVal > 50) {
					overObjects.Add (agentSpriteScript.agent);
			}
		}
	}

	public void TriggerSprite () {
		// Selection runs when something was collected or a target is already set; otherwise the
		// target is cleared below.
		if (overObjects.Count > 0
		
		|| targetImage.agent.target.playfieldObject != null) {
			// Right after a revive, selection is skipped and falls through to clearing the target.
			if (!targetImage.agent.statusEffects.justRevived) {
				float smallestDist = 100000;
				PlayfieldObject closestObject = null;
				// An existing target takes precedence over anything nearer, so it stays selected
				// until a trigger exit or a revive clears it.
				if (targetImage.agent.target.playfieldObject != null) { // follow what this says
					closestObject = targetImage.agent.target.playfieldObject;
				} else { // an object, item or agent we are walking over
					for (int i = 0; i < overObjects.Count; i++) {
						float curDist = Vector2.Distance (tr.position, overObjects [i].tr.position);
						if (curDist < smallestDist) {
							smallestDist = curDist;
							closestObject = overObjects [i];
						}
					}
				}

				if (closestObject.playfieldObjectType == "ObjectReal") {
					ObjectSprite objectSpriteScript = closestObject.objectSprite;
					// The old sprite gets its exit call before the new one is stored. Re-selecting
					// the same sprite on a later frame runs the exit and then the over call again.
					SwitchSprite ();
					curObjectSprite = objectSpriteScript;
					targetImage.agent.target.playfieldObject = closestObject;
					objectSpriteScript.targetOver [targetImage.agent.isPlayer - 1] = true;
					objectSpriteScript.MouseOrTargetOver (targetImage.agent);
				} else if (closestObject.playfieldObjectType == "Item") {
					ObjectSprite itemSpriteScript = closestObject.objectSprite;
					SwitchSprite ();
					curObjectSprite = itemSpriteScript;
					targetImage.agent.target.playfieldObject = closestObject;
					itemSpriteScript.targetOver [targetImage.agent.isPlayer - 1] = true;
					itemSpriteScript.MouseOrTargetOver (targetImage.agent);
				} else if (closestObject.playfieldObjectType == "Agent") {
					ObjectSprite agentSpriteScript = closestObject.objectSprite;
					SwitchSprite ();
					curObjectSprite = agentSpriteScript;
					targetImage.agent.target.playfieldObject = closestObject;
					agentSpriteScript.targetOver [targetImage.agent.isPlayer - 1] = true;
					agentSpriteScript.MouseOverAgent (targetImage.agent);
				}
				// Cleared after choosing, so the next frame's choice uses only fresh trigger
				// contacts.
				overObjects.Clear ();
				return;
			}
		}
		// Nothing to pick, or just revived: the agent has no target.
		targetImage.agent.target.playfieldObject = null;
		overObjects.Clear ();
	}

	void OnTriggerExit2D (Collider2D other) {
		if (other.CompareTag ("ObjectRealSprite")) {
				ObjectSprite objectSpriteScript = other.GetComponent<ObjectSprite> ();
				// Only the sprite currently highlighted is un-hovered when it leaves; other exits
				// change nothing.
				if (objectSpriteScript == curObjectSprite) {
					objectSpriteScript.targetOver[targetImage.agent.isPlayer - 1] = false;
					objectSpriteScript.MouseOrTargetExit (targetImage.agent);
					if (curObjectSprite == objectSpriteScript) {
					curObjectSprite = null;
					targetImage.agent.target.playfieldObject = null;
					}
				}
		} else if (other.CompareTag ("ItemImage")) {
				ObjectSprite itemSpriteScript = other.GetComponent<ObjectSprite> ();
				if (itemSpriteScript == curObjectSprite) {
					itemSpriteScript.targetOver[targetImage.agent.isPlayer - 1] = false;
					itemSpriteScript.MouseOrTargetExit (targetImage.agent);
					if (curObjectSprite == itemSpriteScript) {
						curObjectSprite = null;
					targetImage.agent.target.playfieldObject = null;
					}
				}
		} else if (other.CompareTag ("AgentSprite")) {
				ObjectSprite agentSpriteScript = other.GetComponent<ObjectSprite> ();
				if (agentSpriteScript == curObjectSprite) {
					agentSpriteScript.targetOver[targetImage.agent.isPlayer - 1] = false;
					agentSpriteScript.MouseExitAgent (targetImage.agent);
					if (curObjectSprite == agentSpriteScript) {
					curObjectSprite = null;
					targetImage.agent.target.playfieldObject = null;
					}
				}
		}
	}

	void Update () {
		if (targetImage.agent != null) {
			TriggerSprite ();
		}
		// When the target image fades to 50 or below, the current sprite is un-highlighted.
		if (targetImage.alphaVal <= 50) {
			if (curObjectSprite != null) {
				SwitchSprite ();
			}
		}
	}
}
