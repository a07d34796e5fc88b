/*
 * Draws a marker above a playfield object for quest roles and for some non-quest objects and
 * agents. It uses a world sprite on its first child plus two separate small markers that carry
 * images and text. Start caches sprite ids, loads the small sprites and sets the starting
 * visibility, then chains CheckIfMapFilled and CheckIfSeen to learn when a player comes near.
 * LateUpdate keeps the marker upright above its parent and calls QuestUpdate every frame for quest
 * markers. QuestUpdate picks sprite and alpha from the quest's status and the marker's role, or
 * destroys the marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestMarker : MonoBehaviour
{

	public GameController gc;
	public Transform tr;
	public GameObject go;

	public Quest quest;

	/// <summary>
	/// Set once a player comes within range or either player has the MapFilled trait. It gates
	/// quest discovery and the display of non-quest markers.
	/// </summary>
	public bool playerSeen;

	/// <summary>
	/// Role flags that choose which QuestUpdate branch applies to this marker's quest.
	/// </summary>
	public bool giver;
	public bool ender;
	public bool target;
	/// <summary>
	/// Non-quest markers start hidden and skip QuestUpdate, and CheckIfSeen is what reveals them.
	/// </summary>
	public bool nonQuestObject;
	public bool nonQuestAgent;

	/// <summary>
	/// A non-empty value shows the plain arrow at Start. LateUpdate runs QuestUpdate only when this
	/// is exactly string.Empty, so a null value also skips quest updates.
	/// </summary>
	public string homeBaseMarkerType;

	/// <summary>
	/// These are separate objects that this marker destroys in OnDisable and OnDestroy.
	/// </summary>
	public QuestMarkerSmall questMarkerSmall;
	public QuestMarkerSmall questMarkerSmall2;
	public QuestMarkerText questMarkerText;

	public tk2dSprite mySprite;

	public Image smallImage;
	public Image smallImage2;

	public PlayfieldObject myObject;

	/// <summary>
	/// tk2d sprite ids looked up by name in Start and passed to SetSprite.
	/// </summary>
	public int missionMarker;
	public int missionComplete;
	public int targetSprite;
	public int targetSpriteYellow;
	public int targetSpriteBlue;
	public int targetSpriteMagenta;

	public Sprite missionMarkerSmall;
	public Sprite missionCompleteSmall;
	public Sprite targetSmall;
	public Sprite targetSmallYellow;
	public Sprite targetSmallBlue;
	public Sprite targetSmallMagenta;
	public Sprite nonQuestSprite;
	public Sprite nonQuestAgentSprite;

	/// <summary>
	/// Alpha levels set in Start: vis 255, invis 0, transparent 128, transparentMore 96.
	/// </summary>
	public Color vis;
	public Color invis;
	public Color transparent;
	public Color transparentMore;

	void Awake ()
	{
		gc = GameController.gameController;
		tr = transform;
		go = gameObject;
		// The world sprite must sit on the first child.
		mySprite = tr.GetChild (0).GetComponent<tk2dSprite> ();
	}

	void Start ()
	{
		missionMarker = mySprite.GetSpriteIdByName ("MissionMarker");
		missionComplete = mySprite.GetSpriteIdByName ("MissionCompleteMarker");
		targetSprite = mySprite.GetSpriteIdByName ("Arrow");
		targetSpriteYellow = mySprite.GetSpriteIdByName ("ArrowYellow");
		targetSpriteBlue = mySprite.GetSpriteIdByName ("ArrowBlue");
		targetSpriteMagenta = mySprite.GetSpriteIdByName ("ArrowMagenta");

		missionMarkerSmall = Resources.Load<Sprite> ("MissionMarker");
		missionCompleteSmall = Resources.Load<Sprite> ("MissionCompleteMarker");
		targetSmall = Resources.Load<Sprite> ("Arrow");
		targetSmallYellow = Resources.Load<Sprite> ("ArrowYellow");
		targetSmallBlue = Resources.Load<Sprite> ("ArrowBlue");
		targetSmallMagenta = Resources.Load<Sprite> ("ArrowMagenta");
		// The non-quest object icon is loaded from Resources under the parent's objectName.
		nonQuestSprite = Resources.Load<Sprite> (tr.parent.GetComponent<PlayfieldObject> ().objectName);
		nonQuestAgentSprite = null;

		myObject = tr.parent.GetComponent<PlayfieldObject> ();

		vis = new Color32 (255, 255, 255, 255);
		invis = new Color32 (255, 255, 255, 0);
		transparent = new Color32 (255, 255, 255, 128);
		transparentMore = new Color32 (255, 255, 255, 96);

		if (nonQuestObject || nonQuestAgent) {
			mySprite.color = invis;
			smallImage.color = invis;
			smallImage2.color = invis;

			if (questMarkerText != null) {
				questMarkerText.canvasGroup.alpha = 0;
			}
		}

		if (homeBaseMarkerType != string.Empty && homeBaseMarkerType != null) {
			mySprite.SetSprite (targetSprite);
			mySprite.color = vis;
		}

		StartCoroutine (CheckIfMapFilled ());
	}

	IEnumerator CheckIfMapFilled ()
	{
		// Waits frame by frame for the player agent, because the checks below read it.
		while (gc.playerAgent == null) {
			yield return null;
		}

		// MapFilled on either player counts as already seen, so CheckIfSeen finishes after a
		// single pass.
		if (gc.playerAgent.statusEffects.hasTrait ("MapFilled")) {
			playerSeen = true;
		} else if (gc.coopMode && gc.playerAgent2.statusEffects.hasTrait ("MapFilled")) {
			playerSeen = true;
		}

		StartCoroutine (CheckIfSeen ());
	}

	IEnumerator CheckIfSeen ()
	{
		// firstCheck forces at least one pass, so markers already seen through MapFilled still run
		// the display code below.
		bool firstCheck = false;

		while (!playerSeen || !firstCheck) {
			firstCheck = true;
			yield return new WaitForSeconds (0.1f);

			// The range is 9.6 × 1.4 = 13.44 units, checked every 0.1 seconds. Once playerSeen is
			// set, every later check here passes too.
			if (Vector2.Distance (gc.playerAgent.tr.position, tr.position) < 9.6f * 1.4f || playerSeen) {
				playerSeen = true;

				// For player one, a quest with a giver is discovered only through the giver's
				// marker, while a quest without a giver is discovered through any marker.
				if (quest != null) {
					if (quest.questGiver != null) {
						if (giver) {
							quest.discovered = true;
						}
					} else {
						quest.discovered = true;
					}
				}
			}

			if (gc.coopMode) {
				// Player two discovers the quest from any of its markers, with no giver check.
				if (Vector2.Distance (gc.playerAgent2.tr.position, tr.position) < 9.6f * 1.4f || playerSeen) {
					playerSeen = true;

					if (quest != null) {
						quest.discovered = true;
					}
				}
			}

			// A seen non-quest object shows its icon and real name on the second small marker
			// only, and the first stays invisible.
			if (playerSeen && nonQuestObject) {
				smallImage2.sprite = nonQuestSprite;
				smallImage2.color = vis;
				questMarkerSmall2.myText.text = tr.parent.GetComponent<ObjectReal> ().objectRealRealName;
			} else if (nonQuestAgent) {
				// A Robot shows on both small markers right away, even unseen, because this branch
				// sets playerSeen itself and so ends the loop.
				if (myObject.objectName == "Robot") {
					playerSeen = true;
					nonQuestAgentSprite = Resources.Load<Sprite> ("RobotHead");
					smallImage.sprite = nonQuestAgentSprite;
					smallImage2.sprite = nonQuestAgentSprite;
					smallImage.color = vis;
					smallImage2.color = vis;

					questMarkerSmall.myText.text = tr.parent.GetComponent<Agent> ().agentRealName;
					questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent> ().agentRealName;
				} else if (myObject.objectName == "Shopkeeper" && playerSeen) {
					nonQuestAgentSprite = Resources.Load<Sprite> ("MoneySign");
					smallImage2.sprite = nonQuestAgentSprite;
					smallImage2.color = vis;

					questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent> ().agentRealName;
				} else if (myObject.objectName == "Bartender" && playerSeen) {
					nonQuestAgentSprite = Resources.Load<Sprite> ("Cocktail");
					smallImage2.sprite = nonQuestAgentSprite;
					smallImage2.color = vis;

					questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent> ().agentRealName;
				} else if (myObject.objectName == "DrugDealer" && playerSeen) {
					nonQuestAgentSprite = Resources.Load<Sprite> ("SyringePink");
					smallImage2.sprite = nonQuestAgentSprite;
					smallImage2.color = vis;

					questMarkerSmall2.myText.text = tr.parent.GetComponent<Agent> ().agentRealName;
				}
			}
		}
	}

	/// <summary>
	/// Branches are tested in order and the first match wins. For example, a Completed quest on an
	/// ender shows the complete marker before the Completed-and-target branch is ever reached.
	/// </summary>
	public void QuestUpdate ()
	{
		if (quest.questStatus == "NotAccepted" && giver && playerSeen) {
			mySprite.SetSprite (missionMarker);
			mySprite.color = vis;
			smallImage.sprite = missionMarkerSmall;
			smallImage.color = vis;
			smallImage2.sprite = missionMarkerSmall;
			smallImage2.color = vis;
		} else if (quest.questStatus == "NotAccepted" && target && quest.questGiver != null && gc.quests.questSheet.otherAgent != null) {
			mySprite.SetSprite (targetSpriteYellow);
			mySprite.color = vis;
			smallImage.sprite = targetSmallYellow;
			smallImage.color = vis;
			smallImage2.sprite = targetSmallYellow;
			smallImage2.color = vis;
		} else if (quest.questStatus == "Completed" && ender) {
			mySprite.SetSprite (missionComplete);
			mySprite.color = vis;
			smallImage.sprite = missionCompleteSmall;
			smallImage.color = vis;
			smallImage2.sprite = missionCompleteSmall;
			smallImage2.color = vis;
		} else if (quest.questStatus == "Accepted" && quest.questType == "Deliver" && ender) {
			mySprite.SetSprite (missionComplete);
			mySprite.color = vis;
			smallImage.sprite = missionCompleteSmall;
			smallImage.color = vis;
			smallImage2.sprite = missionCompleteSmall;
			smallImage2.color = vis;
		} else if (quest.questStatus == "Accepted" && quest.questType == "Escort" && ender) {
			mySprite.SetSprite (missionComplete);
			mySprite.color = vis;
			smallImage.sprite = missionCompleteSmall;
			smallImage.color = vis;
			smallImage2.sprite = missionCompleteSmall;
			smallImage2.color = vis;
		} else if (quest.questStatus == "Accepted" && quest.questType == "Rescue" && quest.tookRetrieveTarget && ender) {
			// For a Rescue whose target has been taken, the ender is fully visible when the target
			// is within half a chunk of it and half-transparent otherwise.
			if (Vector2.Distance (quest.questTarget1.transform.position, quest.questEnder.transform.position) < gc.loadLevel.halfChunkSize) {
				mySprite.SetSprite (missionComplete);
				mySprite.color = vis;
				smallImage.sprite = missionCompleteSmall;
				smallImage.color = vis;
				smallImage2.sprite = missionCompleteSmall;
				smallImage2.color = vis;
			} else {
				mySprite.SetSprite (missionComplete);
				mySprite.color = transparent;
				smallImage.sprite = missionCompleteSmall;
				smallImage.color = transparent;
				smallImage2.sprite = missionCompleteSmall;
				smallImage2.color = transparent;
			}
		} else if (quest.questStatus == "Accepted" && target) {
			// The target arrow is tinted by the quest-sheet slot that holds the quest: slot 0 gets
			// the plain arrow, slots 1 and 2 get blue and magenta, and any other quest gets
			// yellow.
			if (quest == gc.quests.questSheet.questSlot [0].myQuest) {
				mySprite.SetSprite (targetSprite);
				smallImage.sprite = targetSmall;
				smallImage2.sprite = targetSmall;
			} else if (quest == gc.quests.questSheet.questSlot [1].myQuest) {
				mySprite.SetSprite (targetSpriteBlue);
				smallImage.sprite = targetSmallBlue;
				smallImage2.sprite = targetSmallBlue;
				if (questMarkerText != null) {
					questMarkerText.myText.color = Color.cyan;
				}
			} else if (quest == gc.quests.questSheet.questSlot [2].myQuest) {
				mySprite.SetSprite (targetSpriteMagenta);
				smallImage.sprite = targetSmallMagenta;
				smallImage2.sprite = targetSmallMagenta;
				if (questMarkerText != null) {
					questMarkerText.myText.color = Color.magenta;
				}
			} else {
				mySprite.SetSprite (targetSpriteYellow);
				smallImage.sprite = targetSmallYellow;
				smallImage2.sprite = targetSmallYellow;
				if (questMarkerText != null) {
					questMarkerText.myText.color = Color.yellow;
				}
			}

			// An undiscovered target is drawn at alpha 96 rather than hidden.
			if (quest.discovered) {
				mySprite.color = vis;
				smallImage.color = vis;
				smallImage2.color = vis;
			} else {
				mySprite.color = transparentMore;
				smallImage.color = transparentMore;
				smallImage2.color = transparentMore;
			}

			if (questMarkerText != null) {
				questMarkerText.canvasGroup.alpha = 1;
			}

		} else if (quest.questStatus == "Accepted") {
			mySprite.SetSprite (missionMarker);
			mySprite.color = transparent;
			smallImage.sprite = missionMarkerSmall;
			smallImage.color = transparent;
			smallImage2.sprite = missionMarkerSmall;
			smallImage2.color = transparent;
		} else if (quest.questStatus == "Failed") {
			// Failed quests, completed targets and done quests remove this marker, but a living
			// agent parent spawns a new map marker first.
			if (myObject.playfieldObjectType == "Agent") {
				Agent a = (Agent)myObject;
				if (!a.dead) {
					myObject.SpawnNewMapMarker ();
				}
			}

			// Destroy waits until the end of the frame, so the check at the end of this method
			// still runs.
			Destroy (gameObject);
		} else if (quest.questStatus == "Completed" && target) {
			if (myObject.playfieldObjectType == "Agent") {
				Agent a = (Agent)myObject;
				if (!a.dead) {
					myObject.SpawnNewMapMarker ();
				}
			}

			Destroy (gameObject);
		} else if (quest.questStatus == "Done") {
			if (myObject.playfieldObjectType == "Agent") {
				Agent a = (Agent)myObject;
				if (!a.dead) {
					myObject.SpawnNewMapMarker ();
				}
			}

			Destroy (gameObject);
		} else {
			// Any other combination hides the marker and its text.
			mySprite.color = invis;
			smallImage.color = invis;
			smallImage2.color = invis;

			if (questMarkerText != null) {
				questMarkerText.canvasGroup.alpha = 0;
			}
		}

		// When the quest's player is not interacting, a fully visible world sprite also forces the
		// small images and text fully visible. This is skipped when the quest is the one open on
		// the player's quest sheet or is not yet accepted.
		if (quest.player != null && quest.player.interactionHelper.interactionObject == null) {
			if ((quest.player.mainGUI.questSheetScript.myQuest == quest && mySprite.color == vis) || (quest.questStatus == "NotAccepted" && mySprite.color == vis)) {
				return;
			}

			if (mySprite.color == vis) {
				mySprite.color = vis;
				smallImage.color = vis;
				smallImage2.color = vis;

				if (questMarkerText != null) {
					questMarkerText.canvasGroup.alpha = 1;
				}
			}
		}
	}

	public void NonQuestUpdate ()
	{

	}

	/// <summary>
	/// Removes the world sprite and the separate small markers and text along with this marker.
	/// </summary>
	void OnDestroy ()
	{
		if (mySprite != null) {
			Destroy (mySprite.gameObject);
		}

		if (questMarkerSmall != null) {
			Destroy (questMarkerSmall.gameObject);
		}

		if (questMarkerSmall2 != null) {
			Destroy (questMarkerSmall2.gameObject);
		}

		if (questMarkerText != null) {
			Destroy (questMarkerText.gameObject);
		}
	}

	/// <summary>
	/// These objects are destroyed rather than hidden, so re-enabling this marker does not bring
	/// them back.
	/// </summary>
	void OnDisable ()
	{
		if (questMarkerSmall != null) {
			Destroy (questMarkerSmall.gameObject);
		}

		if (questMarkerSmall2 != null) {
			Destroy (questMarkerSmall2.gameObject);
		}

		if (questMarkerText != null) {
			Destroy (questMarkerText.gameObject);
		}
	}

	void LateUpdate ()
	{
		// Keeps the marker upright whatever the parent's rotation.
		tr.rotation = Quaternion.identity;

		// Height is parent y + 0.85 + (sprite scale x / 1.6 − 0.625), so scale 1 gives 0.85 and
		// scale 2 gives 1.475, and z is fixed at −6.
		Vector3 newPos = new Vector3 (tr.parent.transform.position.x, tr.parent.transform.position.y + 1.7f / 2f + (myObject.objectSprite.tr.localScale.x / (3.2f / 2f) - 1.25f / 2f), -6);

		tr.position = newPos;

		// Quest markers run QuestUpdate every frame. Non-quest agent markers are only removed here
		// when their agent dies, and non-quest object markers do nothing.
		if (!nonQuestObject && !nonQuestAgent && homeBaseMarkerType == string.Empty) {
			QuestUpdate ();
		} else if (nonQuestAgent) {
			Agent a = (Agent)myObject;
			if (a.dead) {
				Destroy (gameObject);
			}
		}
	}
}
