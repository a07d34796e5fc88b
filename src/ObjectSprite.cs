/*
 * Drives the highlight and tint overlay for one sprite of a playfield object, which may be an item
 * image, a world object or an agent, chosen by the GameObject's tag. Awake caches the sprite, an
 * optional twin highlight sprite and the owning component from the parent, and Start's coroutines
 * then pick up the shared off and light-up materials and the GUI to report to. Mouse and targeting
 * callbacks decide for each player whether to show cursor text, and they call SetHighlight, which
 * picks a render mode for SetRenderer. State for each player lives in two-slot arrays indexed by
 * isPlayer minus one, and LateUpdate re-applies the highest-priority mode every frame.
 */
using UnityEngine;
using System.Collections;

public class ObjectSprite : MonoBehaviour
{
	public GameController gc;
	public MainGUI mainGUI;
	public InvInterface invInterface;
	public WorldSpaceGUI worldSpaceGUI;
	public PlayfieldObject playFieldObject;
	public ObjectReal objectReal;
	public Agent agent;
	public AgentHitbox agentHitbox;	
	public BoxCollider2D objectHitbox;	
	public CircleCollider2D itemHitbox;	
	public Item item;
	public tk2dSprite spr, sprH;
	public GameObject sprGo, sprGoH;
	public Transform sprTr, sprTrH;
	public Renderer objectRenderer, objectRendererH;
	public Material objectOff;
	public Material objectLightUp;
	public Material itemOff;
	public Material itemLightUp;
	public Transform tr;
	public Rigidbody2D rb;
	public GameObject go;
	/// <summary>
	/// These flags record which local players currently have this sprite highlighted.
	/// SetObjectHighlight and SetAgentHighlight turn the pair into the overlay's render layer.
	/// </summary>
	public bool player1Highlight, player2Highlight;
	/// <summary>
	/// Each array is two-slot state, with one slot per player. curShader records the last render
	/// mode applied so RefreshRenderer can replay it. bigHighlight remembers a "Target" highlight
	/// to fall back to when the hover highlight is removed.
	/// </summary>
	public string[] curHighlight, curShader, bigHighlight;
	public bool flashingRepeatedly;
	public bool flashRepeatedlyOn;
	/// <summary>
	/// Counter that cycles from 0 to 3 and advances on each FlashRepeatedly render call for an
	/// object. The overlay turns on at 2 and off at 0.
	/// </summary>
	public int flashRepeatedlySequence;
	/// <summary>
	/// Seconds left of a one-shot flash, counted down in LateUpdate. A value at or below zero means
	/// no flash is running, and it lets SetRenderer's main switch run.
	/// </summary>
	public float flashTime = -1;
	public string flashType;
	public bool burnt;
	public bool frozen;
	public bool dangerous;
	public bool dangerousOn;
	/// <summary>
	/// Seconds spent in the current half of the Dangerous blink. It is reset each time it reaches
	/// 0.5.
	/// </summary>
	public float dangerousTime;
	/// <summary>
	/// Per-player flags that LateUpdate checks each frame to run the pulsing UseWithItem,
	/// UseWithItemB and UseWithItem2 modes. The brightness array holds each player's current pulse
	/// value, and the brightening array holds its direction.
	/// </summary>
	public bool[] useWithItem;
	public bool[] useWithItemB;
	public bool[] useWithItemBrightening;
	public float[] useWithItemBrightness;
	public bool[] useWithItem2;
	/// <summary>
	/// Per-player flag that lets hover logic run even while the hardware cursor is hidden.
	/// </summary>
	public bool[] targetOver;
	public MeshRenderer meshRenderer;
	public Color32 ghostColor;
	public Color32 hologramColor;
	public Color32 highlightColor;
	public Color32 redHighlightColor;
	public Color32 greenHighlightColor;
	/// <summary>
	/// Name last shown as cursor text for an ObjectReal. Exit handling hides the text only when it
	/// still contains this name.
	/// </summary>
	private string cursorObjectRealRealName = string.Empty;
	

	/// <summary>
	/// Caches components before any Start runs, and the sprite layout depends on the tag. ItemImage
	/// sprites sit in the first child, with an optional "Highlight" child. ObjectRealSprite uses
	/// its own sprite or its first child's, and a "Highlight" child of itself or of its parent.
	/// Otherwise it reuses the main sprite as the overlay. Any other tag keeps only a sprite on
	/// itself, if one exists.
	/// </summary>
	void Awake ()
	{
		// Set pointers
		gc = GameController.gameController;
		mainGUI = GameController.gameController.mainGUI;
		worldSpaceGUI = GameController.gameController.worldSpaceGUI;
		go = gameObject;
		tr = transform;
		rb = GetComponent<Rigidbody2D>();
		
		meshRenderer = GetComponent<MeshRenderer>();
		
		// The parent must carry a PlayfieldObject. Its mouseable, noHighlighting and defaultShader
		// settings are read throughout.
		playFieldObject = tr.parent.GetComponent<PlayfieldObject>();
		
		// Set starting values for variables
		
		curHighlight = new string[2];
		// Slot 0 belongs to player 1 and slot 1 to player 2, matching isPlayer minus one.
		curHighlight[0] = "Off";
		curHighlight[1] = "Off";
		
		curShader = new string[2];
		curShader[0] = "Off";
		curShader[1] = "Off";
		
		bigHighlight = new string[2];
		bigHighlight[0] = "BigHighlightOff";
		bigHighlight[1] = "BigHighlightOff";
		
		useWithItem = new bool[2];
		useWithItemB = new bool[2];
		useWithItemBrightening = new bool[2];
		useWithItemBrightness = new float[2];
		useWithItem2 = new bool[2];
		targetOver = new bool[2];
		
		ghostColor = new Color32(188,252,255,255);
		hologramColor = new Color32(0, 218, 030, 255);
		highlightColor = new Color32(255,226,000,128);
		redHighlightColor = new Color32(199,075,075,255);
		greenHighlightColor = new Color32(000,255,000,128);

		if(CompareTag("ItemImage"))
		{
			spr = tr.GetChild(0).GetComponent<tk2dSprite>();
			objectRenderer = spr.GetComponent<Renderer>();
			sprGo = spr.gameObject;
			sprTr = spr.transform;
			
			if(tr.FindChild("Highlight"))
			{
				sprH = tr.FindChild("Highlight").GetComponent<tk2dSprite>();
				objectRendererH = sprH.GetComponent<Renderer>();
				sprGoH = sprH.gameObject;
				sprTrH = sprH.transform;
			}
		}
		else if(CompareTag("ObjectRealSprite"))
		{
			spr = GetComponent<tk2dSprite>();
			
			if(spr == null)
			{
				spr = tr.GetChild(0).GetComponent<tk2dSprite>();
			}
			
			objectRenderer = spr.GetComponent<Renderer>();
			sprGo = spr.gameObject;
			sprTr = spr.transform;
			
			if(tr.FindChild("Highlight"))
			{
				sprH = tr.FindChild("Highlight").GetComponent<tk2dSprite>();
			}
			else if(tr.parent.transform.FindChild("Highlight"))
			{
				sprH = tr.parent.transform.FindChild("Highlight").GetComponent<tk2dSprite>();
			}
			else
			{
				// With no separate highlight sprite, the main sprite doubles as its own overlay,
				// so the overlay calls act on that same sprite.
				sprH = spr;
			}
			
			objectRendererH = sprH.GetComponent<Renderer>();
			sprGoH = sprH.gameObject;
			sprTrH = sprH.transform;
		}
		else
		{
			spr = GetComponent<tk2dSprite>();
			
			if(spr != null)
			{
				objectRenderer = spr.GetComponent<Renderer>();
			}
		}
		
		// The owner component is found on the parent according to the tag. Agent sprites work
		// through the AgentHitbox lists of per-part sprites instead of spr and sprH.
		if(CompareTag("ObjectRealSprite"))
		{
			objectReal = tr.parent.GetComponent<ObjectReal>();
			objectHitbox = GetComponent<BoxCollider2D>();
		}
		else if(CompareTag("AgentSprite"))
		{
			agent = tr.parent.GetComponent<Agent>();
			agentHitbox = GetComponent<AgentHitbox>();
		}
		else if(CompareTag("ItemImage"))
		{
			item = tr.parent.GetComponent<Item>();
			itemHitbox = GetComponent<CircleCollider2D>();
		}
	}

	// Use this for initialization
	void Start ()
	{
		// invInterface may not be reachable yet. The empty catch leaves it unset, and
		// SetThingsDelay fills it in after a frame.
		try
		{
			invInterface = mainGUI.invInterface;
		}
		catch
		{	
		}
		
		// Both coroutines run side by side. SetMaterials may wait many frames for loading, while
		// SetThingsDelay resumes after one frame.
		StartCoroutine(SetThingsDelay());
		StartCoroutine(SetMaterials());
	}
	
	/// <summary>
	/// Builds the shared off and light-up materials once per kind on the spawner, then copies the
	/// four references onto this sprite. Non-server clients wait for gc.loadComplete first. The
	/// first sprite of each kind sets the default shader on the spawner's material, clones it, and
	/// gives the clone gc.lightUpShader. The flag stops later sprites from repeating this. Agent
	/// sprites take neither branch and only copy what the spawner holds.
	/// </summary>
	IEnumerator SetMaterials()
	{
		if(!gc.serverPlayer)
		{
			while(!gc.loadComplete)
			{
				yield return null;
			}
		}
		
		if(CompareTag("ItemImage"))
		{		
			if(!gc.spawnerMain.setItemMaterials)
			{
				gc.spawnerMain.itemOff = gc.spawnerMain.itemsMaterial;
				gc.spawnerMain.itemOff.shader = playFieldObject.defaultShader;
				gc.spawnerMain.itemLightUp = (Material)Instantiate(gc.spawnerMain.itemOff);
				gc.spawnerMain.itemLightUp.shader = gc.lightUpShader;
				gc.spawnerMain.setItemMaterials = true;
			}
		}
		else if(CompareTag("ObjectRealSprite"))
		{
			if(!gc.spawnerMain.setObjectRealMaterials)
			{				
				gc.spawnerMain.objectOff = gc.spawnerMain.objectRealsMaterial;
				gc.spawnerMain.objectOff.shader = playFieldObject.defaultShader;
				gc.spawnerMain.objectLightUp = (Material)Instantiate(gc.spawnerMain.objectOff);
				gc.spawnerMain.objectLightUp.shader = gc.lightUpShader;
				gc.spawnerMain.setObjectRealMaterials = true;
			}
			
			// Nulling sprGoH makes the highlight code that checks it skip activating or hiding an
			// overlay object for this sprite.
			if(objectReal.notRealObject)
			{
				sprGoH = null;
			}
		}
		
		itemOff = gc.spawnerMain.itemOff;
		itemLightUp = gc.spawnerMain.itemLightUp;
		objectOff = gc.spawnerMain.objectOff;
		objectLightUp = gc.spawnerMain.objectLightUp;
		
		yield break;
	}

	
	/// <summary>
	/// Waits one frame, then points the GUI references at the keyboard player's GUIs when that
	/// player exists. Otherwise it falls back to the game controller's GUIs.
	/// </summary>
	IEnumerator SetThingsDelay()
	{
		yield return null;
		
		if(gc.playerControl.keyboardPlayer != null)
		{
			mainGUI = gc.playerControl.keyboardPlayer.mainGUI;
			invInterface = mainGUI.invInterface;
			worldSpaceGUI = gc.playerControl.keyboardPlayer.worldSpaceGUI;
		}
		else
		{
			if(mainGUI == null)
			{
				mainGUI = gc.mainGUI;
				invInterface = mainGUI.invInterface;
				worldSpaceGUI = gc.worldSpaceGUI;
			}
			else
			{
				invInterface = mainGUI.invInterface;
			}
		}
	}
	
	/// <summary>
	/// Controls the inventory interface's cursorHighlight flag. Turning it on needs targeting mode,
	/// plus a target object, or failing that a target item, whose TargetObject accepts this
	/// playfield object with an empty mode. Turning it off is skipped while
	/// cursorHighlightTargetAnywhere is set.
	/// </summary>
	public void CursorHighlight(MainGUI myMainGUI, bool highlightOn)
	{
		if(highlightOn)
		{
			if (myMainGUI.showingTarget)
			{
				if(myMainGUI.targetObject != null)
				{
					if(myMainGUI.targetObject.TargetObject(playFieldObject, string.Empty))
					{
						myMainGUI.invInterface.cursorHighlight = true;
					}
				}
				else if(myMainGUI.targetItem != null && myMainGUI.targetItem.TargetObject(playFieldObject, string.Empty))
				{
					myMainGUI.invInterface.cursorHighlight = true;
				}
			}
		}
		else
		{		
			if(!myMainGUI.invInterface.cursorHighlightTargetAnywhere)
			{
				myMainGUI.invInterface.cursorHighlight = false;
			}
		}
	}

	void OnMouseEnter()
	{
	}
	
	/// <summary>
	/// Handles hover over world objects and items for one agent. A non-null agent supplies its own
	/// GUI and marks its highlight flag; otherwise the cached GUI is used. It acts only when the
	/// cursor is visible or the player's targetOver flag is set, and not during cinematics. Over a
	/// mouseable object with no interface in the way, it highlights the object and shows its name.
	/// Otherwise it removes only cursor text that this object put there.
	/// </summary>
	public void MouseOrTargetOver(Agent myAgent)
	{
		MainGUI myMainGUI = mainGUI;
		InvInterface myInvInterface = invInterface;
		
		if(myAgent != null)
		{
			myMainGUI = myAgent.mainGUI;
			myInvInterface = myAgent.mainGUI.invInterface;
			
			if(myAgent.isPlayer == 1)
			{
				player1Highlight = true;
			}
			else if(myAgent.isPlayer == 2)
			{
				player2Highlight = true;
			}
		}
		
		if(Cursor.visible || targetOver[myAgent.isPlayer-1])
		{
			if(!gc.cinematic)
			{
				CursorHighlight(myMainGUI, true);
				
				if(!myMainGUI.overInterface && !worldSpaceGUI.overInterface && playFieldObject.mouseable && !myMainGUI.overNonClickableGUI)
				{
					if(CompareTag("ObjectRealSprite"))
					{
						SetHighlight("Normal", myAgent);					
	
						// A non-null objectRealRealName2 takes precedence as the displayed name.
						// Whichever name is shown is remembered for the exit checks.
						if(objectReal.objectRealRealName2 == null)
						{
							myInvInterface.ShowCursorText(objectReal.objectRealRealName, string.Empty, objectReal);

							cursorObjectRealRealName = objectReal.objectRealRealName;
						}
						else
						{
							myInvInterface.ShowCursorText(objectReal.objectRealRealName2, string.Empty, objectReal);
							
							cursorObjectRealRealName = objectReal.objectRealRealName2;
						}
					}
					else if(CompareTag("ItemImage") && item.invItem.itemType != "NonItem")
					{					
						// Reached only for items whose type isn't "NonItem"; those items get
						// neither highlight nor cursor text.
						SetHighlight("Normal", myAgent);
						
						// AddSyringeText's result is appended to the item's name in the cursor
						// text.
						string myCursorString = myInvInterface.AddSyringeText(item.invItem, true);
                        myInvInterface.ShowCursorText(item.invItem.invItemRealName + myCursorString, string.Empty, item);
					}				
				}
				else
				{
					// Matching the current text against this object's name keeps this code from
					// hiding text that another object is showing.
					if(CompareTag("ObjectRealSprite"))
					{
						if(!string.IsNullOrEmpty(cursorObjectRealRealName) && myInvInterface.cursorTextString.text.Contains(cursorObjectRealRealName))
						{
							SetHighlight("Off", myAgent);
							myInvInterface.HideCursorText();
						}
					}
					else if(CompareTag("ItemImage"))
					{
						if(myInvInterface.cursorTextString.text.Contains(item.invItem.invItemRealName))
						{
							SetHighlight("Off", myAgent);
							myInvInterface.HideCursorText();
						}
					}					
				}
			}
		}
	}
	
	/// <summary>
	/// Unity calls this every frame the mouse is over the collider. Hover is ignored while the
	/// quest sheet or a menu is open.
	/// </summary>
	public void OnMouseOver()
	{
		if(!gc.mainGUI.openedQuestSheet && !gc.menuGUI.onMenu)
		{
			MouseOrTargetOver(gc.playerAgent);
		}
	}
	
	/// <summary>
	/// Undoes MouseOrTargetOver for one agent by clearing its highlight flag and the cursor
	/// highlight. If the cursor text still names this object, it hides the text and turns the
	/// highlight off. A leftover "Normal" shader record becomes "Off" so that RefreshRenderer and
	/// LateUpdate stop reapplying the hover highlight.
	/// </summary>
	public void MouseOrTargetExit(Agent myAgent)
	{
		MainGUI myMainGUI = mainGUI;
		InvInterface myInvInterface = invInterface;
		
		if(myAgent != null)
		{
			myMainGUI = myAgent.mainGUI;
			myInvInterface = myAgent.mainGUI.invInterface;
			
			if(myAgent.isPlayer == 1)
			{
				player1Highlight = false;
			}
			else if(myAgent.isPlayer == 2)
			{
				player2Highlight = false;
			}
		}
		
		CursorHighlight(myMainGUI, false);
		
		if(CompareTag("ObjectRealSprite"))
		{
			if(!string.IsNullOrEmpty(cursorObjectRealRealName) && myInvInterface.cursorTextString.text.Contains(cursorObjectRealRealName))
			{
				SetHighlight("Off", myAgent);
				myInvInterface.HideCursorText();
				if(curShader[myAgent.isPlayer-1] == "Normal")
				{
					curShader[myAgent.isPlayer-1] = "Off";
				}
			}
		}
		else if(CompareTag("ItemImage"))
		{
			if(myInvInterface.cursorTextString.text.Contains(item.invItem.invItemRealName))
			{	
				SetHighlight("Off", myAgent);
				myInvInterface.HideCursorText();
				if(curShader[myAgent.isPlayer-1] == "Normal")
				{
					curShader[myAgent.isPlayer-1] = "Off";
				}
			}
		}
	}
	
	public void OnMouseExit()
	{
		if(!gc.mainGUI.openedQuestSheet && !gc.menuGUI.onMenu)
		{
			MouseOrTargetExit(gc.playerAgent);
		}
	}
	
	/// <summary>
	/// Agent sprites route hover through these methods rather than OnMouseOver and OnMouseExit,
	/// acting for gc.playerAgent.
	/// </summary>
	public void MouseOverAgent()
	{
		if(!gc.mainGUI.openedQuestSheet && !gc.menuGUI.onMenu)
		{
			MouseOverAgent(gc.playerAgent);
		}
	}
	
	/// <summary>
	/// Agent version of MouseOrTargetOver. With a null agent, the keyboard player stands in from
	/// then on, but the cached GUI stays in use and no highlight flag is set up front. A visible
	/// agent, or any player agent, gets its name in the cursor text, plus a second line with its
	/// relationship to the viewing agent while it is alive. An invisible non-player agent instead
	/// has its name removed from the cursor text.
	/// </summary>
	public void MouseOverAgent(Agent myAgent)
	{
		MainGUI myMainGUI = mainGUI;
		InvInterface myInvInterface = invInterface;
		
		if(myAgent != null)
		{
			myMainGUI = myAgent.mainGUI;
			myInvInterface = myAgent.mainGUI.invInterface;
			
			if(myAgent.isPlayer == 1)
			{
				player1Highlight = true;
			}
			else if(myAgent.isPlayer == 2)
			{
				player2Highlight = true;
			}
		}
		else
		{
			myAgent = gc.playerControl.keyboardPlayer;
		}
		
		if(Cursor.visible || targetOver[myAgent.isPlayer-1])
		{		
			if(!gc.cinematic && myAgent != null)
			{
				CursorHighlight(myMainGUI, true);
				
				if(!myMainGUI.overInterface && !worldSpaceGUI.overInterface && playFieldObject.mouseable && !myMainGUI.overNonClickableGUI)
				{			
					if(!agent.invisible || agent.isPlayer != 0)
					{
						if(!agent.dead)
						{
							myInvInterface.ShowCursorText(agent.agentRealName, "\n(" + agent.relationships.GetRel(myAgent) + ")", agent);
						}
						else
						{
							myInvInterface.ShowCursorText(agent.agentRealName, string.Empty, agent);
						}
						SetHighlight("Normal", myAgent);
					}
					else if(myInvInterface.cursorTextString.text.Contains(agent.agentRealName))
					{
						myInvInterface.HideCursorText();
					}
				}
				else if(myInvInterface.cursorTextString.text.Contains(agent.agentRealName))
				{
					myInvInterface.HideCursorText();
				}
			}
		}
	}
	
	public void MouseExitAgent()
	{
		if(!gc.mainGUI.openedQuestSheet && !gc.menuGUI.onMenu)
		{
			MouseExitAgent(gc.playerAgent);
		}
	}

	/// <summary>
	/// Always clears the highlight and resets a "Normal" shader record for this agent. It hides the
	/// cursor text only when the text still names this agent.
	/// </summary>
	public void MouseExitAgent(Agent myAgent)
	{
		MainGUI myMainGUI = mainGUI;
		InvInterface myInvInterface = invInterface;
		
		if(myAgent != null)
		{
			myMainGUI = myAgent.mainGUI;
			myInvInterface = myAgent.mainGUI.invInterface;
			
			if(myAgent.isPlayer == 1)
			{
				player1Highlight = false;
			}
			else if(myAgent.isPlayer == 2)
			{
				player2Highlight = false;
			}
		}
		
		CursorHighlight(myMainGUI, false);
		
		SetHighlight("Off", myAgent);
		
		if(myInvInterface.cursorTextString.text.Contains(agent.agentRealName))
		{
			myInvInterface.HideCursorText();
		}
		
		if(curShader[myAgent.isPlayer-1] == "Normal")
		{
			curShader[myAgent.isPlayer-1] = "Off";
		}
	}
	
	/// <summary>
	/// Applies a highlight for player one and, in co-op, for player two as well.
	/// </summary>
	public void SetHighlight(string newhighlight)
	{
		SetHighlight(newhighlight, gc.playerAgent);
		
		if(gc.coopMode)
		{
			SetHighlight(newhighlight, gc.playerAgent2);
		}
	}
	
	/// <summary>
	/// Turns a requested highlight name into renderer calls for one player. "Off" clears that
	/// player's flag, or both flags when the agent is null. Other names set the flag unless the
	/// object disables highlighting. Item images that can't hit their owner, and any sprite in
	/// mid-flash, are forced to "Off". Only local players with isPlayer 1 or 2 reach the renderer
	/// part.
	/// </summary>
	public void SetHighlight(string newhighlight, Agent myAgent)
	{
		if(newhighlight == "Off")
		{
			if(myAgent != null)
			{
				if(myAgent.isPlayer == 1)
				{
					player1Highlight = false;
				}
				else if(myAgent.isPlayer == 2)
				{
					player2Highlight = false;
				}
			}
			else
			{
				player1Highlight = false;
				player2Highlight = false;
			}
		}
		else if(!playFieldObject.noHighlighting && myAgent != null)
		{
			if(myAgent.isPlayer == 1)
			{
				player1Highlight = true;
			}
			else if(myAgent.isPlayer == 2)
			{
				player2Highlight = true;
			}
		}

		if(!playFieldObject.noHighlighting)
		{
			if(CompareTag("ItemImage") && !item.canHitOwner)
			{
				newhighlight = "Off";
			}
			
			if(flashTime > 0)
			{
				newhighlight = "Off";
			}
			
			// bigHighlight holds a lasting "Target" highlight. For example, with bigHighlight
			// "Target" and curHighlight "Normal", a request for "Off" sets curHighlight to "Off"
			// and swaps the request to "Target". The steps below then set useWithItem2 and render
			// the UseWithItem2 pulse instead of clearing the overlay.
			if((myAgent.isPlayer-1) >= 0 && myAgent.localPlayer)
			{
				if(newhighlight == "Target" || newhighlight == "BigHighlightOff")
				{
					bigHighlight[myAgent.isPlayer-1] = newhighlight;
				}
				
				// "Normal" re-renders on every request, copying the sprite's current frame into
				// the overlay again.
				if(newhighlight == "Normal")
				{
					SetRenderer("Normal", myAgent.isPlayer-1);
					curHighlight[myAgent.isPlayer-1] = "Normal";
				}
				else if(newhighlight == "Off" && curHighlight[myAgent.isPlayer-1] != "Off")
				{
					if(bigHighlight[myAgent.isPlayer-1] == "BigHighlightOff")
					{
						SetRenderer("Off", myAgent.isPlayer-1);
						curHighlight[myAgent.isPlayer-1] = "Off";
					}
					else
					{
						curHighlight[myAgent.isPlayer-1] = "Off";
						newhighlight = bigHighlight[myAgent.isPlayer-1];
					}
				}
				
				if(newhighlight == "Target")
				{
					useWithItem2[myAgent.isPlayer-1] = true;
				}
				
				// A "Target" request starts the pulse only when no hover highlight is showing. A
				// "BigHighlightOff" request clears the overlay under the same condition.
				if(newhighlight == "Target" && curHighlight[myAgent.isPlayer-1] == "Off")
				{
					SetRenderer("UseWithItem2", myAgent.isPlayer-1);
					curHighlight[myAgent.isPlayer-1] = "Off";
				}
				else if(newhighlight == "BigHighlightOff" && curHighlight[myAgent.isPlayer-1] == "Off")
				{
					SetRenderer("Off", myAgent.isPlayer-1);
					curHighlight[myAgent.isPlayer-1] = "Off";
				}
			}
		}
	}
	
	/// <summary>
	/// Prepares highlight part i of an agent. It activates the part's overlay sprite, copies the
	/// frame, rotation and scale from the matching body-part sprite, and applies that part's
	/// light-up material. It also mirrors the part's renderer-enabled and active states. The
	/// overlay moves slightly toward negative z: parts 8 and 9 by 0.000001, parts 6, 7, 10, 11 and
	/// 18 upward by 0.0000011, and all others by 0.000004.
	/// </summary>
	public void SetAgentHighlight(int i, int agentNum)
	{
		agentHitbox.agentSpriteGoListH[i].SetActive(true);
		agentHitbox.agentSpriteListH[i].SetSprite(agentHitbox.agentSpriteList[i].spriteId);
		
		agentHitbox.agentSpriteRendererListH[i].sharedMaterial = agentHitbox.lightUpMaterials[i];
		agentHitbox.agentSpriteTrListH[i].localRotation = agentHitbox.agentSpriteTrList[i].localRotation;
		agentHitbox.agentSpriteTrListH[i].localScale = agentHitbox.agentSpriteTrList[i].localScale;
		
		if(i == 6 || i == 7 || i == 10 || i == 11 || i >= 18)
		{
			agentHitbox.agentSpriteTrListH[i].localPosition = new Vector3(agentHitbox.agentSpriteTrList[i].localPosition.x, agentHitbox.agentSpriteTrList[i].localPosition.y, agentHitbox.agentSpriteTrList[i].localPosition.z-0.0000011f);
		}
		else if(i == 8 || i == 9)
		{
			agentHitbox.agentSpriteTrListH[i].localPosition = new Vector3(agentHitbox.agentSpriteTrList[i].localPosition.x, agentHitbox.agentSpriteTrList[i].localPosition.y, agentHitbox.agentSpriteTrList[i].localPosition.z-0.000001f);
		}
		else
		{
			agentHitbox.agentSpriteTrListH[i].localPosition = new Vector3(agentHitbox.agentSpriteTrList[i].localPosition.x, agentHitbox.agentSpriteTrList[i].localPosition.y, agentHitbox.agentSpriteTrList[i].localPosition.z-0.000004f);
		}
		
		if(agentHitbox.agentSpriteRendererList[i].enabled)
		{
			agentHitbox.agentSpriteRendererListH[i].enabled = true;
		}
		else
		{
			agentHitbox.agentSpriteRendererListH[i].enabled = false;
		}
		
		if(agentHitbox.agentSpriteGoList[i].activeSelf)
		{
			agentHitbox.agentSpriteGoListH[i].SetActive(true);
		}
		else
		{
			agentHitbox.agentSpriteGoListH[i].SetActive(false);
		}
		
		// The render layer depends on which players highlight this agent. One player alone gives
		// layer 4 for player 1 or layer 10 for player 2. It gives layer 5 for either player when
		// the agent's sprite transform has an x scale above 1. Both players, or neither, give
		// layer 0.
		if(agent.agentSpriteTransform.localScale.x > 1)
		{
			if(player1Highlight && !player2Highlight)
			{
				agentHitbox.agentSpriteGoListH[i].layer = 5;
			}
			else if(!player1Highlight && player2Highlight)
			{
				agentHitbox.agentSpriteGoListH[i].layer = 5;
			}
			else if(player1Highlight && player2Highlight)
			{
				agentHitbox.agentSpriteGoListH[i].layer = 0;
			}
			else if(!player1Highlight && !player2Highlight)
			{
				agentHitbox.agentSpriteGoListH[i].layer = 0;
			}
		}
		else
		{
			if(player1Highlight && !player2Highlight)
			{
				agentHitbox.agentSpriteGoListH[i].layer = 4;
			}
			else if(!player1Highlight && player2Highlight)
			{
				agentHitbox.agentSpriteGoListH[i].layer = 10;
			}
			else if(player1Highlight && player2Highlight)
			{
				agentHitbox.agentSpriteGoListH[i].layer = 0;
			}
			else if(!player1Highlight && !player2Highlight)
			{
				agentHitbox.agentSpriteGoListH[i].layer = 0;
			}
		}
	}
	
	/// <summary>
	/// Object and item version of SetAgentHighlight. The overlay copies the main sprite's frame and
	/// transform and sits 0.00001 lower on z. It uses the shared light-up material of its kind and
	/// mirrors the main sprite's enabled and active states. The layer follows the agent rule
	/// without the scale case, and callers tint sprH after this returns.
	/// </summary>
	public void SetObjectHighlight(int agentNum)
	{
		if(sprGoH != null)
		{
			sprGoH.SetActive(true);
		}

		// This still runs when sprGoH is null, so the overlay sprite stays in sync even though its
		// object isn't toggled.
		sprH.SetSprite(spr.spriteId);
		
		if(CompareTag("ItemImage"))
		{
			objectRendererH.sharedMaterial = itemLightUp; 
		}
		else
		{
			objectRendererH.sharedMaterial = objectLightUp; 
		}
		
		sprTrH.localPosition = new Vector3(sprTr.localPosition.x,sprTr.localPosition.y,sprTr.localPosition.z-0.00001f);
		sprTrH.localRotation = sprTr.localRotation;
		sprTrH.localScale = sprTr.localScale;
		
		if(objectRenderer.enabled)
		{
			objectRendererH.enabled = true;
		}
		else
		{
			objectRendererH.enabled = false;
		}
		
		if(sprGoH != null)
		{
			if(sprGo.activeSelf)
			{
				sprGoH.SetActive(true);
			}
			else
			{
				sprGoH.SetActive(false);
			}
			
			if(player1Highlight && !player2Highlight)
			{
				sprGoH.layer = 4;
			}
			else if(!player1Highlight && player2Highlight)
			{
				sprGoH.layer = 10;
			}
			else if(player1Highlight && player2Highlight)
			{
				sprGoH.layer = 0;
			}
			else if(!player1Highlight && !player2Highlight)
			{
				sprGoH.layer = 0;
			}
		}
	}
	
	/// <summary>
	/// Restores an agent's normal look. Each body part gets its regular colour by sprite name, or
	/// the ghost or hologram tint, plus its off material, and its overlay is hidden. Held melee and
	/// gun sprites are reset the same way. Alpha rules: an invisible player agent gets 0.5 on all
	/// sprites, and a ghost or hologram gets 0.8 on body parts but 0.3 on held sprites. An
	/// invisible non-player agent gets 0 on both.
	/// </summary>
	public void SetAgentOff(int agentNum)
	{
		tk2dSprite agentSprite = null;
		Renderer agentRenderer = null;
		bool hologramOn = false;
		
		if(agent.hologram)
		{
			hologramOn = true;
		}
		
		for(int i = 0; i < agentHitbox.agentSpriteList.Count; i++)
		{
			agentSprite = agentHitbox.agentSpriteList[i];
			agentRenderer = agentHitbox.agentSpriteRendererList[i];
			
			if(agent.ghost)
			{
				agentSprite.color = ghostColor;
			}
			else if(hologramOn)
			{
				agentSprite.color = hologramColor;
			}
			else
			{
				switch (agentSprite.name)
				{
				case "Head":
					// Agents using the new head get the clear skin colour on the Head sprite
					// instead of the skin colour.
					if(agent.usesNewHead)
					{
						agentSprite.color = AgentHitbox.skinClear;
					}
					else
					{
						agentSprite.color = agentHitbox.skinColor;
					}
					break;
				case "Arm1":
					agentSprite.color = agentHitbox.skinColor;
					break;
				case "Arm2":
					agentSprite.color = agentHitbox.skinColor;
					break;
				case "Hair":
					agentSprite.color = agentHitbox.hairColor;
					break;
				case "FacialHair":
					agentSprite.color = agentHitbox.facialHairColor;
					break;
				case "Body":
					if(agent.shirtless)
					{
						agentSprite.color = agentHitbox.skinColor;
					}
					else
					{
						agentSprite.color = agentHitbox.bodyColor;
					}
					break;
				case "Leg1":
					if(agent.pantsless)
					{
						agentSprite.color = agentHitbox.skinColor;
					}
					else
					{
						agentSprite.color = agentHitbox.legsColor;
					}
					break;
				case "Leg2":
					if(agent.pantsless)
					{
						agentSprite.color = agentHitbox.skinColor;
					}
					else
					{
						agentSprite.color = agentHitbox.legsColor;
					}
					break;
				case "Eyes":
					agentSprite.color = agentHitbox.eyesColor;
					break;
				// Parts not named above take the game controller's normal colour.
				default: 
					agentSprite.color = playFieldObject.gc.normalColor;
					break;
				}
			}
			
			agentRenderer.sharedMaterial = agentHitbox.offMaterials[i]; 
			
			curShader[agentNum] = "Off";
			
			if(agent.invisible || agent.ghost || agent.hologram)
			{
				float tempAlpha = 0.5f;
				
				if(agent.ghost || agent.hologram)
				{
					tempAlpha = 0.8f;
				}
				
				if(agent.invisible && agent.isPlayer == 0)
				{
					tempAlpha = 0;
				}
				
				agentSprite.color = new Color(agentSprite.color.r, agentSprite.color.g, agentSprite.color.b, tempAlpha);
			}
			
			agentHitbox.agentSpriteGoListH[i].SetActive(false);
		}
		
		if(agent.ghost)
		{
			agent.melee.arm1Sprite.color = ghostColor;
			agent.melee.arm2Sprite.color = ghostColor;
			agent.melee.meleeSprite.color = ghostColor;
			agent.gun.arm1Sprite.color = ghostColor;
			agent.gun.arm2Sprite.color = ghostColor;
			agent.gun.gunSprite.color = ghostColor;
		}
		else if(hologramOn)
		{
			agent.melee.arm1Sprite.color = hologramColor;
			agent.melee.arm2Sprite.color = hologramColor;
			agent.melee.meleeSprite.color = hologramColor;
			agent.gun.arm1Sprite.color = hologramColor;
			agent.gun.arm2Sprite.color = hologramColor;
			agent.gun.gunSprite.color = hologramColor;
		}
		else
		{
			agent.melee.arm1Sprite.color = agentHitbox.skinColor;
			agent.melee.arm2Sprite.color = agentHitbox.skinColor;
			agent.melee.meleeSprite.color = Color.white;
			agent.gun.arm1Sprite.color = agentHitbox.skinColor;
			agent.gun.arm2Sprite.color = agentHitbox.skinColor;
			agent.gun.gunSprite.color = Color.white;
		}
		
		agent.melee.arm1SpriteRenderer.sharedMaterial = agent.melee.arm1Off;
		agent.melee.arm2SpriteRenderer.sharedMaterial = agent.melee.arm2Off;
		agent.melee.meleeSpriteRenderer.sharedMaterial = agent.melee.meleeOff;
		agent.gun.arm1SpriteRenderer.sharedMaterial = agent.gun.arm1Off;
		agent.gun.arm2SpriteRenderer.sharedMaterial = agent.gun.arm2Off;
		agent.gun.gunSpriteRenderer.sharedMaterial = agent.gun.gunOff;

		if(agent.invisible || agent.ghost || agent.hologram)
		{
			float tempAlpha = 0.5f;
			
			if(agent.ghost || agent.hologram)
			{
				tempAlpha = 0.3f;
			}
			
			if(agent.invisible && agent.isPlayer == 0)
			{
				tempAlpha = 0;
			}
			
			agent.melee.arm1Sprite.color = new Color(agent.melee.arm1Sprite.color.r, agent.melee.arm1Sprite.color.g, agent.melee.arm1Sprite.color.b, tempAlpha);
			agent.melee.arm2Sprite.color = new Color(agent.melee.arm2Sprite.color.r, agent.melee.arm2Sprite.color.g, agent.melee.arm2Sprite.color.b, tempAlpha);
			agent.melee.meleeSprite.color = new Color(agent.melee.meleeSprite.color.r, agent.melee.meleeSprite.color.g, agent.melee.meleeSprite.color.b, tempAlpha);
			agent.gun.arm1Sprite.color = new Color(agent.gun.arm1Sprite.color.r, agent.gun.arm1Sprite.color.g, agent.gun.arm1Sprite.color.b, tempAlpha);
			agent.gun.arm2Sprite.color = new Color(agent.gun.arm2Sprite.color.r, agent.gun.arm2Sprite.color.g, agent.gun.arm2Sprite.color.b, tempAlpha);
			agent.gun.gunSprite.color = new Color(agent.gun.gunSprite.color.r, agent.gun.gunSprite.color.g, agent.gun.gunSprite.color.b, tempAlpha);
		}
	}
	
	/// <summary>
	/// Applies a render mode for slot 0 and, in co-op, for slot 1 as well.
	/// </summary>
	public void SetRenderer(string renderType)
	{
		SetRenderer(renderType, 0);
		
		if(gc.coopMode)
		{
			SetRenderer(renderType, 1);
		}		
	}
	
	/// <summary>
	/// Applies one render mode for one player slot. A "Flash" request paints the overlay with the
	/// flash colour, or red for the GhostBlaster flash type, whether or not a flash timer is
	/// running. Every other mode goes through the switch only while flashTime is at or below zero,
	/// so an active flash holds them back. Most branches record their mode in curShader for
	/// RefreshRenderer to replay.
	/// </summary>
	public void SetRenderer(string renderType, int agentNum)
	{
		if(renderType == "Flash")
		{
			if(CompareTag("AgentSprite"))
			{
				for(int i = 0; i < agentHitbox.agentSpriteList.Count; i++)
				{
					if(flashType == "GhostBlaster")
					{
						SetAgentHighlight(i, agentNum);
						agentHitbox.agentSpriteListH[i].color = redHighlightColor;
					}
					else
					{
						SetAgentHighlight(i, agentNum);
						agentHitbox.agentSpriteListH[i].color = playFieldObject.gc.flashColor;
					}
				}
				
				curShader[agentNum] = "Flash";
			}
			else
			{
				if(flashType == "GhostBlaster")
				{
					SetObjectHighlight(agentNum);
					sprH.color = redHighlightColor;
				}
				else
				{
					SetObjectHighlight(agentNum);
					sprH.color = playFieldObject.gc.flashColor;
				}

				// Object flashes record "Normal" rather than "Flash" and set both players' flags.
				// As a result, RefreshRenderer later replays a normal highlight.
				curShader[agentNum] = "Normal";
				player1Highlight = true;
				player2Highlight = true;
			}
		}
		
		if(flashTime <= 0)
		{
			switch (renderType)
			{
			case "Off":
				if(CompareTag("AgentSprite"))
				{
					SetAgentOff(agentNum);
					
				}
				else if(CompareTag("ItemImage"))
				{
					curShader[agentNum] = "Off";
					sprGoH.SetActive(false);
				}
				else
				{
					curShader[agentNum] = "Off";
					
					if(sprGoH != null)
					{
						sprGoH.SetActive(false);
					}
				}
				break;
			case "Normal":
				// A normal highlight belongs to one player at a time. The other player's flag is
				// cleared before the overlay's layer is chosen.
				if(agentNum == 0)
				{
					player1Highlight = true;
					player2Highlight = false;
				}
				else
				{
					player1Highlight = false;
					player2Highlight = true;
				}
				
				if(CompareTag("AgentSprite"))
				{
					for(int i = 0; i < agentHitbox.agentSpriteList.Count; i++)
					{
						SetAgentHighlight(i, agentNum);
						agentHitbox.agentSpriteListH[i].color = highlightColor;
					}
						
						curShader[agentNum] = "Normal";
				}
				else
				{
					SetObjectHighlight(agentNum);
					sprH.color = highlightColor;
					curShader[agentNum] = "Normal";
				}
				break;
			case "Burnt":
				if(CompareTag("AgentSprite"))
				{
					for(int i = 0; i < agentHitbox.agentSpriteList.Count; i++)
					{
						// Agent parts 3 and 15 keep the normal colour while the rest take the
						// burnt colour. Burnt and frozen tint the agent's own sprites, whereas
						// objects tint their overlay.
						if(i == 3 || i == 15)
						{
							agentHitbox.agentSpriteList[i].color = playFieldObject.gc.normalColor;
						}
						else
						{
							agentHitbox.agentSpriteList[i].color = playFieldObject.gc.burntColor;
						}
						
						curShader[agentNum] = "Burnt";
					}
				}
				else
				{
					SetObjectHighlight(agentNum);
					sprH.color = playFieldObject.gc.burntColor;
					curShader[agentNum] = "Burnt";
				}
				break;
			case "Frozen":
				if(CompareTag("AgentSprite"))
				{
					for(int i = 0; i < agentHitbox.agentSpriteList.Count; i++)
					{
						agentHitbox.agentSpriteList[i].color = playFieldObject.gc.frozenColor;
						curShader[agentNum] = "Frozen";
					}
				}
				else
				{
					SetObjectHighlight(agentNum);
					sprH.color = playFieldObject.gc.frozenColor;
					curShader[agentNum] = "Frozen";
				}
				break;
			case "Flash":
				break;
			// Agents light every part red and clear flashingRepeatedly, so each request gives them
			// one call. Objects follow the counter across four calls: the overlay turns on red at
			// count 2, stays on at 3, turns off at 0 and stays off at 1. The counter advances once
			// per call, so a co-op frame that renders both slots moves it by two.
			case "FlashRepeatedly":
				if(CompareTag("AgentSprite"))
				{
					for(int i = 0; i < agentHitbox.agentSpriteList.Count; i++)
					{
						SetAgentHighlight(i, agentNum);
						agentHitbox.agentSpriteListH[i].color = redHighlightColor;					
					}
						
						curShader[agentNum] = "FlashRepeatedly";
				}
				else
				{
					if(flashRepeatedlyOn && flashRepeatedlySequence == 0)
					{
						flashRepeatedlyOn = false;
						
						if(sprGoH != null)
						{
							sprGoH.SetActive(false);
						}
					}
					else if(flashRepeatedlySequence == 2)
					{
						flashRepeatedlyOn = true;
						SetObjectHighlight(agentNum);
						sprH.color = Color.red;
					}
					
					curShader[agentNum] = "FlashRepeatedly";
				}
				flashRepeatedlySequence++;
				if(flashRepeatedlySequence == 4)
				{
					flashRepeatedlySequence = 0;
				}
				
				if(CompareTag("AgentSprite"))
				{
					flashingRepeatedly = false;
				}
				break;
			case "Dangerous":
				if(CompareTag("AgentSprite"))
				{
					for(int i = 0; i < agentHitbox.agentSpriteList.Count; i++)
					{
						SetAgentHighlight(i, agentNum);
						agentHitbox.agentSpriteListH[i].color = playFieldObject.gc.flashColor;
						curShader[agentNum] = "Dangerous";
					}
				}
				else
				{
					// Objects blink on scaled time. The overlay shows red for about 0.5 s while
					// dangerousOn is false, then stays hidden for about 0.5 s while it is true.
					if(dangerousOn)
					{
						dangerousTime += Time.deltaTime;
						
						if(dangerousTime >= 0.5f)
						{
							dangerousOn = false;
							dangerousTime = 0;
						}
						
						if(sprGoH != null)
						{
							sprGoH.SetActive(false);
						}
					}
					else
					{
						dangerousTime += Time.deltaTime;
						
						if(dangerousTime >= 0.5f)
						{
							dangerousOn = true;
							dangerousTime = 0;
						}
						
						SetObjectHighlight(agentNum);
						sprH.color = Color.red;
					}
					
					curShader[agentNum] = "Dangerous";
				}
				break;
			case "UseWithItem":
				if(CompareTag("ObjectRealSprite"))
				{
					curShader[agentNum] = "UseWithItem";
					
					// Brightness ping-pongs: it rises until it passes 0.25, then falls to 0 and is
					// clamped there. Dividing deltaTime by timeScale gives unscaled time, and a
					// paused game with timeScale 0 freezes the pulse instead of dividing by zero.
					// At this half rate, a rise from 0 to 0.25 takes about 0.5 s of real time.
					if(useWithItemBrightness[agentNum] <= 0 && !useWithItemBrightening[agentNum])
					{
						useWithItemBrightening[agentNum] = true;
					}
					else if(useWithItemBrightness[agentNum] > 0.25f && useWithItemBrightening[agentNum])
					{
						useWithItemBrightening[agentNum] = false;
					}
					
					if(useWithItemBrightening[agentNum] && Time.timeScale != 0)
					{
						useWithItemBrightness[agentNum] += Time.deltaTime*(1/Time.timeScale)/2;
					}
					else if(Time.timeScale != 0)
					{
						useWithItemBrightness[agentNum] -= Time.deltaTime*(1/Time.timeScale)/2;
					}
					
					if(useWithItemBrightness[agentNum] < 0)
					{
						useWithItemBrightness[agentNum] = 0;
					}
					
					SetObjectHighlight(agentNum);
					// Alpha is brightness times 500. A brightness of 0.25 gives 125 out of 255,
					// and 0 makes the overlay invisible.
					sprH.color = new Color32((byte)(greenHighlightColor.r),(byte)(greenHighlightColor.g),(byte)(greenHighlightColor.b),(byte)(useWithItemBrightness[agentNum]*500));
				}
				break;
			case "UseWithItemB":
				// Same pulse as UseWithItem but in the highlight colour, and item images take it
				// too.
				if(CompareTag("ObjectRealSprite") || CompareTag("ItemImage"))
				{
					curShader[agentNum] = "UseWithItemB";
					
					if(useWithItemBrightness[agentNum] <= 0 && !useWithItemBrightening[agentNum])
					{
						useWithItemBrightening[agentNum] = true;
					}
					else if(useWithItemBrightness[agentNum] > 0.25f && useWithItemBrightening[agentNum])
					{
						useWithItemBrightening[agentNum] = false;
					}
					
					if(useWithItemBrightening[agentNum] && Time.timeScale != 0)
					{
						useWithItemBrightness[agentNum] += Time.deltaTime*(1/Time.timeScale)/2;
					}
					else if(Time.timeScale != 0)
					{
						useWithItemBrightness[agentNum] -= Time.deltaTime*(1/Time.timeScale)/2;
					}
					
					if(useWithItemBrightness[agentNum] < 0)
					{
						useWithItemBrightness[agentNum] = 0;
					}
					
					SetObjectHighlight(agentNum);
					sprH.color = new Color32((byte)(highlightColor.r),(byte)(highlightColor.g),(byte)(highlightColor.b),(byte)(useWithItemBrightness[agentNum]*500));
				}
				break;
			case "UseWithItem2":
				// Runs only while neither slot shows a normal highlight. It pulses at twice the
				// UseWithItem rate, so a rise from 0 to 0.25 takes about 0.25 s of real time.
				if(curShader[0] != "Normal" && curShader[1] != "Normal")
				{
					if(useWithItemBrightness[agentNum] <= 0 && !useWithItemBrightening[agentNum])
					{
						useWithItemBrightening[agentNum] = true;
					}
					else if(useWithItemBrightness[agentNum] > 0.25f && useWithItemBrightening[agentNum])
					{
						useWithItemBrightening[agentNum] = false;
					}
					
					if(useWithItemBrightening[agentNum] && Time.timeScale != 0)
					{
						useWithItemBrightness[agentNum] += Time.deltaTime*(1/Time.timeScale);
					}
					else if(Time.timeScale != 0)
					{
						useWithItemBrightness[agentNum] -= Time.deltaTime*(1/Time.timeScale);
					}
					
					if(useWithItemBrightness[agentNum] < 0)
					{
						useWithItemBrightness[agentNum] = 0;
					}
					
					if(CompareTag("AgentSprite"))
					{
						// Agents pulse only while their brain is active.
						if(agent.brain.active)
						{
							tk2dSprite agentSpriteH = null;
							
							for(int i = 0; i < agentHitbox.agentSpriteList.Count; i++)
							{
								SetAgentHighlight(i, agentNum);
								
								agentSpriteH = agentHitbox.agentSpriteListH[i];
								
								curShader[agentNum] = "UseWithItem2";
								agentSpriteH.color = new Color32((byte)(highlightColor.r),(byte)(highlightColor.g),(byte)(highlightColor.b),(byte)(useWithItemBrightness[agentNum]*500));
							}
						}
					}
					else if(CompareTag("ObjectRealSprite"))
					{
						SetObjectHighlight(agentNum);
						sprH.color = new Color32((byte)(highlightColor.r),(byte)(highlightColor.g),(byte)(highlightColor.b),(byte)(useWithItemBrightness[agentNum]*500));
						curShader[agentNum] = "UseWithItem2";
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// In co-op, the second slot is refreshed only when the first slot isn't showing a normal
	/// highlight.
	/// </summary>
	public void RefreshRenderer()
	{
		RefreshRenderer(0);
		
		if(gc.coopMode)
		{
			if(curShader[0] != "Normal")
			{
				RefreshRenderer(1);
			}
		}
	}
	
	/// <summary>
	/// Replays the render mode stored in curShader for one slot. ObjectReal sprites are skipped
	/// until gc.loadComplete is set.
	/// </summary>
	public void RefreshRenderer(int agentNum)
	{
		bool refresh = true;
		
		if(CompareTag("ObjectRealSprite") && !gc.loadComplete)
		{
			refresh = false;
		}
		
		if(refresh)
		{	
			if(curShader[agentNum] == "Off")
			{
				SetRenderer("Off", agentNum);
			}
			else if(curShader[agentNum] == "Normal")
			{
				SetRenderer("Normal", agentNum);
				// Resetting curHighlight to "Normal" lets a later "Off" request in SetHighlight
				// take effect, because that branch acts only when curHighlight isn't already
				// "Off".
				curHighlight[agentNum] = "Normal";
			}
			else if(curShader[agentNum] == "Flash")
			{
				SetRenderer("Flash", agentNum);
			}
			else if(curShader[agentNum] == "FlashRepeatedly")
			{
				SetRenderer("FlashRepeatedly", agentNum);
			}
			else if(curShader[agentNum] == "Dangerous")
			{
				SetRenderer("Dangerous", agentNum);
			}
			else if(curShader[agentNum] == "UseWithItem2")
			{
				SetRenderer("UseWithItem2", agentNum);
			}
			else if(curShader[agentNum] == "UseWithItemB")
			{
				SetRenderer("UseWithItemB", agentNum);
			}
			else if(curShader[agentNum] == "UseWithItem")
			{
				SetRenderer("UseWithItem", agentNum);
			}
			else if(curShader[agentNum] == "Burnt")
			{
				SetRenderer("Burnt", agentNum);
			}
			else if(curShader[agentNum] == "Frozen")
			{
				SetRenderer("Frozen", agentNum);
			}
		}
	}
	
	public void Flash()
	{
		Flash(string.Empty);
	}
	
	/// <summary>
	/// Starts a one-shot flash unless the agent has just died. SetRenderer("Flash") paints the
	/// overlay at once. flashTime is then set to 0.075 s for agents or 0.05 s for others, and
	/// LateUpdate counts it down until it goes negative and switches to "Off". The type is kept in
	/// flashType, where "GhostBlaster" selects red.
	/// </summary>
	public void Flash(string type)
	{
		bool flash = true;
		
		if(agent != null && agent.justDied)
		{
			flash = false;
		}
		
		if(flash)
		{
			flashType = type;
			SetRenderer("Flash");
			
			if(CompareTag("AgentSprite"))
			{
				flashTime = 0.075f;
			}
			else
			{
				flashTime = 0.05f;
			}
		}
	}

	/// <summary>
	/// Handles clicks in targeting mode for the keyboard player. The active target object, or else
	/// the target item, is asked to apply "Combine" to this playfield object, and a refusal plays
	/// the "CantDo" sound. Either way, preventClicks is set on the player's GUI.
	/// </summary>
	public virtual void OnMouseDown()
	{
		if(gc.playerControl.keyboardPlayer != null)
		{
			MainGUI myMainGUI = gc.playerControl.keyboardPlayer.mainGUI;

			if(myMainGUI.showingTarget)
			{
			   	if(myMainGUI.targetObject != null)
				{
					if(myMainGUI.targetObject.TargetObject(playFieldObject, "Combine"))
					{
					}
					else
					{
						gc.audioHandler.Play(gc.playerControl.keyboardPlayer, "CantDo");
					}

					gc.playerControl.keyboardPlayer.mainGUI.preventClicks = true;
				}
				else if(myMainGUI.targetItem != null)
				{
					if(myMainGUI.targetItem.TargetObject(playFieldObject, "Combine"))
					{
					}
					else
					{
						gc.audioHandler.Play(gc.playerControl.keyboardPlayer, "CantDo");
					}

					gc.playerControl.keyboardPlayer.mainGUI.preventClicks = true;
				}
			}
	    }
	}
	
	public void MouseDownAgent()
	{
		OnMouseDown();
	}

	/// <summary>
	/// Per-frame render driver. While a menu or the quest sheet is open and time is running, any
	/// highlight is dropped through MouseOrTargetExit. Then the first matching mode in priority
	/// order is applied: flash, repeated flash, dangerous, the three use-with-item pulses, normal
	/// highlight, burnt and frozen.
	/// </summary>
	void LateUpdate ()
	{	
		if(player1Highlight || player2Highlight)
		{
			if(Time.timeScale != 0)
			{
				if(gc.menuGUI.onMenu)
				{
					MouseOrTargetExit(gc.playerAgent);
				}
				else if(gc.mainGUI.openedQuestSheet)
				{
					MouseOrTargetExit(gc.playerAgent);
				}
			}
		}
			
		if(!gc.coopMode)
		{	
			if(flashTime >= 0 && Time.timeScale > 0)
			{
				// Counts down in unscaled time and re-renders the flash while it stays
				// non-negative. With a 0.02 s frame at timeScale 1, 0.05 becomes 0.03, then 0.01,
				// then -0.01, and "Off" is rendered on that third frame.
				flashTime -= Time.deltaTime*(1/Time.timeScale);
			
				if(flashTime < 0)
				{
					SetRenderer("Off");
				}
				else
				{
					SetRenderer("Flash");
				}
			}
			else if(flashingRepeatedly)
			{
				SetRenderer("FlashRepeatedly");
			}
			else if(dangerous)
			{
				SetRenderer("Dangerous");
			}			
			else if(useWithItem2[0] && curShader[0] != "Normal")
			{
				SetRenderer("UseWithItem2", 0);
			}
			else if(useWithItemB[0] && curShader[0] != "Normal")
			{
				SetRenderer("UseWithItemB", 0);
			}
			else if(useWithItem[0] && curShader[0] != "Normal")
			{
				SetRenderer("UseWithItem", 0);
			}		
			else if(curShader[0] == "Normal")
			{
				RefreshRenderer(0);
			}
			else if(burnt && curShader[0] != "Burnt")
			{
				// Burnt and frozen are applied only when they aren't already the recorded mode, so
				// they are set once rather than every frame.
				SetRenderer("Burnt");
			}
			else if(frozen && curShader[0] != "Frozen")
			{
				SetRenderer("Frozen");
			}
		}
		else if(gc.coopMode)
		{	
			// Co-op keeps the same priorities, but the flash isn't re-rendered during the
			// countdown; only the final switch to "Off" happens. For each pulse mode, slot 0, slot
			// 1 or both are rendered, and the player flags are set to match, provided neither slot
			// shows a normal highlight.
			if(flashTime >= 0 && Time.timeScale > 0)
			{
				flashTime -= Time.deltaTime*(1/Time.timeScale);
			
				if(flashTime < 0)
				{
					SetRenderer("Off");
				}
			}
			else if(flashingRepeatedly)
			{
				SetRenderer("FlashRepeatedly");
			}
			else if(dangerous)
			{
				SetRenderer("Dangerous");
			}			
			else if(useWithItem2[0] && !useWithItem2[1] && curShader[0] != "Normal" && curShader[1] != "Normal")
			{
				player1Highlight = true;
				player2Highlight = false;
				SetRenderer("UseWithItem2", 0);			  	
			}
			else if(!useWithItem2[0] && useWithItem2[1] && curShader[0] != "Normal" && curShader[1] != "Normal")
			{
				player1Highlight = false;
				player2Highlight = true;
				SetRenderer("UseWithItem2", 1);			  	
			}
			else if(useWithItem2[0] && useWithItem2[1] && curShader[0] != "Normal" && curShader[1] != "Normal")
			{
				player1Highlight = true;
				player2Highlight = true;
				SetRenderer("UseWithItem2", 0);		
				SetRenderer("UseWithItem2", 1);				  	
			}
			else if(useWithItemB[0] && curShader[0] != "Normal" && !useWithItemB[1] && curShader[1] != "Normal")
			{
				player1Highlight = true;
				player2Highlight = false;
				SetRenderer("UseWithItemB", 0);			  	
			}
			else if(useWithItemB[1] && curShader[1] != "Normal" && !useWithItemB[0] && curShader[0] != "Normal")
			{
				player1Highlight = false;
				player2Highlight = true;
				SetRenderer("UseWithItemB", 1);			  	
			}
			else if(useWithItemB[0] && curShader[0] != "Normal" && useWithItemB[1] && curShader[1] != "Normal")
			{
				player1Highlight = true;
				player2Highlight = true;
				SetRenderer("UseWithItemB", 0);		
				SetRenderer("UseWithItemB", 1);				  	
			}
			else if(useWithItem[0] && curShader[0] != "Normal" && !useWithItem[1] && curShader[1] != "Normal")
			{
				player1Highlight = true;
				player2Highlight = false;
				SetRenderer("UseWithItem", 0);			  	
			}
			else if(useWithItem[1] && curShader[1] != "Normal" && !useWithItem[0] && curShader[0] != "Normal")
			{
				player1Highlight = false;
				player2Highlight = true;
				SetRenderer("UseWithItem", 1);			  	
			}
			else if(useWithItem[0] && curShader[0] != "Normal" && useWithItem[1] && curShader[1] != "Normal")
			{
				player1Highlight = true;
				player2Highlight = true;
				SetRenderer("UseWithItem", 0);		
				SetRenderer("UseWithItem", 1);				  	
			}
			else if(curShader[0] == "Normal" && curShader[1] != "Normal")
			{
				// Normal highlights are refreshed for whichever slots hold them, with the player
				// flags set to match.
				player1Highlight = true;
				player2Highlight = false;
				RefreshRenderer(0);	
			}
			else if(curShader[0] != "Normal" && curShader[1] == "Normal")
			{
				player1Highlight = false;
				player2Highlight = true;
				RefreshRenderer(1);	
			}
			else if(curShader[0] == "Normal" && curShader[1] == "Normal")
			{
				player1Highlight = true;
				player2Highlight = true;
				RefreshRenderer(0);	
				RefreshRenderer(1);	
			}
			else if(burnt && curShader[0] != "Burnt")
			{
				SetRenderer("Burnt");
			}
			else if(frozen && curShader[0] != "Frozen")
			{
				SetRenderer("Frozen");
			}
		}
	}
}
