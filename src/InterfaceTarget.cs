/*
 * Drives a gamepad crosshair over the quest sheet. A coroutine moves it each frame using the stick
 * of the player who last opened the sheet, and keeps it inside a ±960 by ±540 local box. It then
 * picks the nearest quest marker or inventory slot within an 8-unit circle. Over a marker it shows
 * the marker's name and either allows a teleport on interact or plays a refusal sound. Over a slot
 * it shows the item tooltip and/or the owner's name. The loop runs while either player has the
 * sheet open, and each frame it hides any tooltip or cursor text that was not set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Rewired;

public class InterfaceTarget : MonoBehaviour 
{
	public GameController gc;
	public GameObject go;
	public Transform tr;
	public Image myImage;
	public Text myText;
	public Text myText2;
	public MainGUI mainGUI;
	
	public static bool spritesLoaded;
	/// <summary>
	/// Shared by every instance and loaded once from Resources in Awake; the loop swaps myImage
	/// between them to show whether a teleport is possible.
	/// </summary>
	public static Sprite normalSprite;
	public static Sprite highlightedSprite;
	public static Sprite negativeSprite;
	
	void Awake ()
	{
		gc = GameController.gameController;
		go = gameObject;
		tr = transform;
		myImage = GetComponent<Image>();
		myText = tr.FindChild("InterfaceTargetText").GetComponent<Text>();
		myText2 = tr.FindChild("InterfaceTargetText2").GetComponent<Text>();
		
		// Tooltips go through the first player's GUI stored here, while marker cursor text goes
		// through gc.mainGUI.
		mainGUI = gc.playerAgent.mainGUI;
		
		if (spritesLoaded == false)
		{
			normalSprite = Resources.Load<Sprite>("Target");
			highlightedSprite = Resources.Load<Sprite>("TargetHighlight");
			negativeSprite = Resources.Load<Sprite>("Target2");
		}
    }

	void Start () 
	{
	}
	
	public IEnumerator UpdateCoroutine ()
	{
		// Checked before the loop, so if neither player's sheet is open the body never runs and
		// only the final HideTooltip happens.
		bool canContinue = false;
		
		
		if (gc.playerAgent.mainGUI.openedQuestSheet == true)
		{
			canContinue = true;
		}
		
		else if (gc.playerAgent2 != null)
		{
			if (gc.playerAgent2.mainGUI.openedQuestSheet == true)
			{
				canContinue = true;
			}
		}
		
		// The start position is set once per run, offset when the sheet shows another agent.
		if (gc.mainGUI.questSheetScript.otherAgent != null)
		{
			tr.localPosition = new Vector2(764,114);
		}
		
		else
		{
			tr.localPosition = Vector2.zero;
		}
		
		while (canContinue == true)
		{
			
			// isPlayer is 1-based, so player 2 reads rewiredPlayer[1].
			float vectorX = gc.playerControl.rewiredPlayer[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1].GetAxis("MoveXJ");
			float vectorY = gc.playerControl.rewiredPlayer[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1].GetAxis("MoveYJ");
			Vector2 stickInput = new Vector2(vectorX, vectorY);
			
			// Full stick deflection moves 10 world units per frame; the clamps below then work in
			// local space, so an overshoot to x = 975 snaps back to 960.
			tr.position = tr.position + new Vector3(stickInput.x * 10, stickInput.y * 10, 0);
			
			if (tr.localPosition.x > 960)
			{
				tr.localPosition = new Vector3(960, tr.localPosition.y, tr.localPosition.z);
			}
			
			else if (tr.localPosition.x < -960)
			{
				tr.localPosition = new Vector3(-960, tr.localPosition.y, tr.localPosition.z);
			}
			
			if (tr.localPosition.y > 540)
			{
				tr.localPosition = new Vector3(tr.localPosition.x, 540, tr.localPosition.z);
			}
			
			else if (tr.localPosition.y < -540)
			{
				tr.localPosition = new Vector3(tr.localPosition.x, -540, tr.localPosition.z);
			}
			
			// Rechecked after moving. If the sheet closed this frame, the hit test is skipped, so
			// the hide steps clear the UI on this last pass.
			canContinue = false;
			
			
			if (gc.playerAgent.mainGUI.openedQuestSheet == true)
			{
				canContinue = true;
			}
			
			else if (gc.playerAgent2 != null)
			{
				if (gc.playerAgent2.mainGUI.openedQuestSheet == true)
				{
					canContinue = true;
				}
			}
			
			Collider2D[] myCollider = Physics2D.OverlapCircleAll(tr.position, 8f);
			
			myText.text = string.Empty;
			myText2.text = string.Empty;
			
			bool showingTooltip = false;
			bool showingCursorText = false;
			
			// Reset every frame, so a highlighted or negative sprite only lasts while its
			// condition holds.
			myImage.sprite = normalSprite;
		
			if (myCollider.Length > 0 && canContinue == true)
			{
				Collider2D closestCollider = null;
				// Only colliders tagged as markers or slots can win. A closer untagged collider is
				// skipped and does not lower the threshold.
				float closestDistance = 100000;
				
				for (int i = 0; i < myCollider.Length; i++)
				{
					if (Vector2.Distance (tr.position, myCollider[i].transform.position) < closestDistance)
					{
						if (myCollider[i].tag == "QuestMarkerSmall" || myCollider[i].tag == "QuestInvSlot")
						{
							closestCollider = myCollider[i];
							closestDistance = Vector2.Distance(tr.position, myCollider[i].transform.position);
						}
					}
				}
				
				if (closestCollider != null)
				{
					if (closestCollider.tag == "QuestMarkerSmall")
					{
						QuestMarkerSmall myQuestMarkerSmall = closestCollider.GetComponent<QuestMarkerSmall>();
						
						gc.mainGUI.invInterface.ShowCursorText(myQuestMarkerSmall.markerName);
						showingCursorText = true;
						
						myQuestMarkerSmall.highlighted = true;
						
						if (gc.mainGUI.questSheetScript.teleportMessage == "Yes")
						{
							// The call with true yields a message that is compared to "Yes". The
							// call with false is made only when interact is pressed on an allowed
							// marker.
							string myTeleportMessage = myQuestMarkerSmall.TeleportToMarker (gc.mainGUI.questSheetScript.lastOpenedByPlayer, true);
							
							if (myTeleportMessage == "Yes")
							{
								myImage.sprite = highlightedSprite;
								
								if (gc.playerControl.pressButtonDown(gc.playerControl.interactStr[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1],gc.mainGUI.questSheetScript.lastOpenedByPlayer) == true)
								{
									myQuestMarkerSmall.TeleportToMarker (gc.mainGUI.questSheetScript.lastOpenedByPlayer, false);
								}
							}
							
							else
							{
								myImage.sprite = negativeSprite;
								// Overwrites the name-only text set above with the marker name
								// plus the refusal message.
								gc.mainGUI.invInterface.ShowCursorText(myQuestMarkerSmall.markerName, myTeleportMessage);
								showingCursorText = true;
								
								if (gc.playerControl.pressButtonDown(gc.playerControl.interactStr[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1],gc.mainGUI.questSheetScript.lastOpenedByPlayer) == true)
								{
									gc.audioHandler.Play (gc.playerAgent, "CantDo");
								} 
							}
						}
						
						else
						{
							// When the sheet's own teleportMessage is not "Yes", the target is
							// always negative, and interact plays a refusal sound and flashes the
							// sheet's message.
							myImage.sprite = negativeSprite;
							
							if (gc.playerControl.pressButtonDown(gc.playerControl.interactStr[gc.mainGUI.questSheetScript.lastOpenedByPlayer.isPlayer-1],gc.mainGUI.questSheetScript.lastOpenedByPlayer) == true)
							{
								gc.audioHandler.Play (gc.playerAgent, "CantDo");
								gc.mainGUI.questSheetScript.FlashTeleportMessage();
							} 
						}
					}
					
					else if (closestCollider.tag == "QuestInvSlot")
					{
						InvSlot myInvSlot = closestCollider.GetComponent<InvSlot>();
						
						bool foundItem = false;
						
						if (myInvSlot.item != null && myInvSlot.item.invItemName != string.Empty)
						{
							// The tooltip is anchored at the crosshair's world position and
							// refreshed at once.
							mainGUI.invInterface.ShowTooltip(tr.position, myInvSlot);
							mainGUI.invInterface.TooltipUpdate();
							showingTooltip = true;
						}
						
						if (foundItem == false)
						{
							if (myInvSlot.slotAgent != null)
							{
								myInvSlot.invInterface.ShowCursorText(myInvSlot.slotAgent.agentRealName);
								showingCursorText = true;
							}
							
							else if (myInvSlot.slotObject != null)
							{
								myInvSlot.invInterface.ShowCursorText(myInvSlot.slotObject.objectRealRealName);
								showingCursorText = true;
							}
						}
					}
				}
			}
			
			// Each hide is called only when that element is active, so nothing happens on frames
			// where it is already hidden.
			if (showingTooltip == false)
			{
				if (mainGUI.invInterface.tooltip.activeSelf == true)
				{
					mainGUI.invInterface.HideTooltip();
				}
			}
			
			if (showingCursorText == false)
			{
				if (mainGUI.invInterface.cursorText.activeSelf == true)
				{
					mainGUI.invInterface.HideCursorText();
				}
			}
			
			yield return null;
		}
		
		// The last pass already hid the cursor text, since nothing is shown once canContinue is
		// false; this also hides the tooltip when the loop never ran.
		mainGUI.invInterface.HideTooltip();
	}
}
