using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Pathfinding;

/// <summary>
/// Base of everything on the playfield (agents, objects, items, bullets, explosions, fires...).
/// Holds the shared pointers and flags, registers itself in GameController.playfieldObjectDic
/// under a unique UID, and runs the interaction flow: buttons shown through the interacting
/// agent's WorldSpaceGUI, operating bars, chests, use-on, big images and payments.
/// SyncVars here use dirty bits 0 to 9; subclasses use bit 10 and up.
/// </summary>
public class PlayfieldObject : NetworkBehaviour
{
	public GameController gc;
	public Transform tr;
	public GameObject go;
	public Rigidbody2D rb;
	public tk2dSprite spr;
	public ObjectSprite objectSprite;
	public ObjectMult objectMult;
	public MainGUI mainGUI;
	public WorldSpaceGUI worldSpaceGUI;
	public GraphUpdateScene graphUpdateScene;
	public InvDatabase objectInvDatabase;
	public InvDatabase playerInvDatabase;
	public InvDatabase specialInvDatabase;
	public ObjectInfo[] objectInfo = new ObjectInfo[2];
	public TalkText talkText;
	public StateIndicator stateIndicator;
	public Danger danger;
	public Fire fire;
	public LightTemp lightTemp;
	public Shader defaultShader;
	public Color defaultColor;

	public int UID;
	public NetworkInstanceId objectNetID;
	public string playfieldObjectType;
	public string bulletType;
	public string description;
	public Chunk startingChunkReal;
	public int extraVar;
	public string scenarioChoice = string.Empty;
	public bool dontSpawn;
	public bool spawnChanceSpecial;

	public bool bulletsCanPass;
	public bool meleeCanPass;
	public bool mouseable = true;
	public bool notRealObject;
	public bool noHighlighting;
	public bool nonLethal;
	public bool chestReal;
	public bool blocksView;
	public bool burnt;
	public Fire destroyedByFire;
	public bool tempNoInteractions;
	public bool tempNoMeleeHits;
	public bool noMoreObjectActions;
	public bool buttonsHaveTooltips;
	public string hazardType;
	public float observeDistance;

	public float aimAtAngle;
	public float aimAtDistance;
	public int damagedAmount;
	public PlayfieldObject knockedByObject;

	public float timer;
	public int timeCountdownClock;

	public Agent interactingAgent;
	public Agent counterAgent;
	public Agent operatingAgent;
	public InvItem operatingItem;
	public string operatingBarType;
	public OperatingBar operatingBar;
	public string useOnType;
	bool showingBigImage;
	bool showingScrollingMenu;
	bool finishingOperating;
	public List<string> buttons = new List<string>();
	public List<int> buttonPrices = new List<int>();
	public List<string> buttonsExtra = new List<string>();

	[SyncVar] public string objectName;
	[SyncVar] public bool interactable = true;
	[SyncVar] public bool functional = true;
	[SyncVar] public bool hackable;
	[SyncVar] public bool someoneInteracting;
	[SyncVar] public int hazardDamage;
	[SyncVar] public int startingChunk;
	[SyncVar] public int startingSector;
	[SyncVar] public Vector3 startingPosition;
	[SyncVar] public string startingChunkRealDescription;

	protected virtual void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		go = gameObject;
		rb = GetComponent<Rigidbody2D>();
		objectMult = GetComponent<ObjectMult>();
		graphUpdateScene = GetComponent<GraphUpdateScene>();
		objectSprite = GetComponentInChildren<ObjectSprite>();
		if (objectSprite != null)
		{
			spr = objectSprite.GetComponent<tk2dSprite>();
			if (spr == null && objectSprite.transform.childCount > 0)
			{
				spr = objectSprite.transform.GetChild(0).GetComponent<tk2dSprite>();
			}
		}
		if (spr == null)
		{
			spr = GetComponentInChildren<tk2dSprite>();
		}
		if (gc != null)
		{
			mainGUI = gc.mainGUI;
			worldSpaceGUI = gc.worldSpaceGUI;
			UID = gc.playfieldObjectCount++;
			gc.playfieldObjectDic[UID] = this;
		}
	}

	/// <summary>
	/// Keeps moving objects drawn in y order: a higher y sits further back.
	/// </summary>
	protected virtual void LateUpdate()
	{
		// An object runs (traps, cameras, turrets...) while a player is within inactiveDistanceObjects.
		ObjectReal objectReal = this as ObjectReal;
		if (objectReal != null && gc != null)
		{
			objectReal.activeObject = gc.playerAgentList.Exists(player => player != null && Vector2.Distance(player.tr.position, tr.position) < Consts.inactiveDistanceObjects);
		}
		if (rb != null && tr != null)
		{
			Vector3 pos = tr.position;
			float z = -2f + (pos.y - 1.28f) * 100f / 100000f;
			if (pos.z != z)
			{
				tr.position = new Vector3(pos.x, pos.y, z);
			}
		}
	}

	public virtual void Interact(Agent agent)
	{
		StartInteraction(agent);
	}

	public virtual void InteractFar(Agent agent)
	{
		StartInteraction(agent);
	}

	void StartInteraction(Agent agent)
	{
		interactingAgent = agent;
		if (agent != null && agent.isPlayer > 0)
		{
			mainGUI = agent.mainGUI;
			worldSpaceGUI = agent.worldSpaceGUI;
		}
		if (gc.serverPlayer)
		{
			NetworksomeoneInteracting = true;
		}
	}

	/// <summary>
	/// Subclasses call this first and then add their buttons (and prices or extras) in order.
	/// </summary>
	public virtual void DetermineButtons()
	{
		buttons.Clear();
		buttonPrices.Clear();
		buttonsExtra.Clear();
	}

	/// <summary>
	/// Builds the buttons for the interacting agent and shows them (the GUI adds "Done" last).
	/// With nothing to offer the interaction ends.
	/// </summary>
	public void ShowObjectButtons()
	{
		if (interactingAgent == null)
		{
			return;
		}
		DetermineButtons();
		if (interactingAgent == null || buttons.Count == 0)
		{
			StopInteraction();
			return;
		}
		DisplayObjectButtons();
	}

	/// <summary>
	/// Rebuilds the buttons after an action while the menu stays open.
	/// </summary>
	public void RefreshButtons()
	{
		if (interactingAgent == null)
		{
			return;
		}
		DetermineButtons();
		DisplayObjectButtons();
	}

	void DisplayObjectButtons()
	{
		while (buttonsExtra.Count < buttons.Count)
		{
			buttonsExtra.Add(string.Empty);
		}
		while (buttonPrices.Count < buttons.Count)
		{
			buttonPrices.Add(0);
		}
		if (interactingAgent.isPlayer > 0 && interactingAgent.worldSpaceGUI != null)
		{
			interactingAgent.worldSpaceGUI.ShowObjectButtons(this, buttons, buttonsExtra, buttonPrices);
		}
	}

	public virtual void PressedButton(string buttonText, int buttonPrice)
	{
		PressedButton(buttonText);
	}

	public virtual void PressedButton(string buttonText)
	{
		if (interactingAgent != null)
		{
			gc.audioHandler.Play(interactingAgent, "ClickButton");
		}
	}

	/// <summary>
	/// With tooltips on, the hovered button's name and description go to the tooltip.
	/// </summary>
	public virtual void EnteredButton(string buttonText)
	{
		if (buttonsHaveTooltips && interactingAgent != null && interactingAgent.mainGUI != null)
		{
			interactingAgent.mainGUI.invInterface.ShowTooltip(Vector3.zero, null, buttonText);
		}
	}

	/// <summary>
	/// Ends the interaction: hides the buttons and any open chest or use-on screen, stops
	/// operating and forgets the interacting agent.
	/// </summary>
	public virtual void StopInteraction()
	{
		Agent myAgent = interactingAgent;
		StopOperatingBar();
		if (myAgent != null && myAgent.isPlayer > 0)
		{
			if (myAgent.worldSpaceGUI != null)
			{
				myAgent.worldSpaceGUI.HideObjectButtons();
				myAgent.worldSpaceGUI.openedUseOn = false;
			}
			if (myAgent.mainGUI != null && myAgent.mainGUI.invInterface != null && objectInvDatabase != null
				&& myAgent.mainGUI.invInterface.chestDatabase == objectInvDatabase)
			{
				myAgent.mainGUI.invInterface.chestDatabase = null;
				myAgent.mainGUI.HideInventory();
			}
			else if (myAgent.mainGUI != null && useOnType != null && myAgent.mainGUI.openedInventory)
			{
				myAgent.mainGUI.HideInventory();
			}
			if (showingBigImage && myAgent.mainGUI.openedBigImage)
			{
				myAgent.mainGUI.HideBigImage();
			}
			if (showingScrollingMenu && myAgent.mainGUI.openedScrollingMenu)
			{
				myAgent.mainGUI.HideScrollingMenu();
			}
		}
		useOnType = null;
		showingBigImage = false;
		showingScrollingMenu = false;
		interactingAgent = null;
		if (!finishingOperating)
		{
			operatingAgent = null;
		}
		if (gc != null && gc.serverPlayer && someoneInteracting)
		{
			NetworksomeoneInteracting = false;
		}
	}

	/// <summary>
	/// The agent works on this object for timeToUnlock seconds under an operating bar; moving
	/// off, dying or stopping the interaction cancels it. At the end FinishedOperating runs.
	/// </summary>
	public IEnumerator Operating(Agent agent, InvItem item, float timeToUnlock, bool makeNoise, string barType)
	{
		operatingAgent = agent;
		operatingItem = item;
		operatingBarType = barType;
		agent.NetworkisOperating = true;
		if (!gc.serverPlayer && agent.localPlayer)
		{
			agent.objectMult.CallCmdStartOperating();
		}
		if (agent.isPlayer > 0 && agent.worldSpaceGUI != null)
		{
			agent.worldSpaceGUI.HideObjectButtons();
		}
		operatingBar = GetOperatingBar(agent);
		float elapsed = 0f;
		float noiseTime = 0f;
		Vector3 startPos = agent.tr.position;
		while (elapsed < timeToUnlock)
		{
			if (operatingAgent != agent || agent.dead || agent.knockedOut || this == null)
			{
				EndOperatingState(agent);
				yield break;
			}
			if (Vector2.Distance(agent.tr.position, startPos) > 0.32f)
			{
				StopInteraction();
				yield break;
			}
			elapsed += Time.deltaTime;
			noiseTime += Time.deltaTime;
			if (makeNoise && noiseTime >= 0.5f)
			{
				noiseTime = 0f;
				gc.spawnerMain.SpawnNoise(tr.position, 0.5f, null, null, agent);
			}
			UpdateOperatingBar(agent, Mathf.Clamp(elapsed / timeToUnlock, 0f, 1f));
			yield return null;
		}
		EndOperatingState(agent);
		if (interactingAgent == null)
		{
			interactingAgent = agent;
		}
		// The operating agent is kept while FinishedOperating runs, which may stop the interaction.
		finishingOperating = true;
		FinishedOperating();
		finishingOperating = false;
		if (interactingAgent == null)
		{
			operatingAgent = null;
		}
	}

	public virtual void FinishedOperating()
	{
		StopInteraction();
	}

	void EndOperatingState(Agent agent)
	{
		if (operatingBar != null)
		{
			operatingBar.isActive = false;
			operatingBar.gameObject.SetActive(false);
		}
		if (agent != null)
		{
			agent.NetworkisOperating = false;
			if (!gc.serverPlayer && agent.localPlayer)
			{
				agent.objectMult.CallCmdStopOperating();
			}
		}
	}

	void StopOperatingBar()
	{
		if (operatingAgent != null)
		{
			EndOperatingState(operatingAgent);
		}
	}

	/// <summary>
	/// One bar per agent, kept under the OperatingBarNest and made on first use.
	/// </summary>
	OperatingBar GetOperatingBar(Agent agent)
	{
		Transform nest = gc.operatingBarNest != null ? gc.operatingBarNest.transform : null;
		if (nest != null)
		{
			for (int i = 0; i < nest.childCount; i++)
			{
				OperatingBar existing = nest.GetChild(i).GetComponent<OperatingBar>();
				if (existing != null && existing.agent == agent)
				{
					existing.gameObject.SetActive(true);
					existing.playfieldObject = this;
					existing.isActive = true;
					return existing;
				}
			}
		}
		GameObject barGo = new GameObject("OperatingBar");
		if (nest != null)
		{
			barGo.transform.SetParent(nest);
		}
		barGo.AddComponent<Canvas>();
		barGo.AddComponent<CanvasGroup>();
		GameObject inner = new GameObject("OperatingBarInner");
		inner.transform.SetParent(barGo.transform);
		string[] imageNames = { "OperatingBarStatic", "OperatingBarDynamic", "PanelEdges" };
		foreach (string imageName in imageNames)
		{
			GameObject child = new GameObject(imageName);
			child.transform.SetParent(inner.transform);
			child.AddComponent<Image>();
		}
		GameObject textGo = new GameObject("Text");
		textGo.transform.SetParent(inner.transform);
		textGo.AddComponent<Text>();
		OperatingBar bar = barGo.AddComponent<OperatingBar>();
		bar.agent = agent;
		bar.playfieldObject = this;
		bar.isActive = true;
		return bar;
	}

	void UpdateOperatingBar(Agent agent, float progress)
	{
		if (operatingBar == null)
		{
			return;
		}
		operatingBar.activeTime = progress;
		operatingBar.transform.position = new Vector3(agent.tr.position.x, agent.tr.position.y + 0.64f, agent.tr.position.z);
		if (operatingBar.dTr != null)
		{
			operatingBar.dTr.localScale = new Vector3(progress, 1f, 1f);
		}
		if (operatingBar.myText != null && gc.nameDB != null)
		{
			operatingBar.myText.text = gc.nameDB.GetName(operatingBarType, "Interface");
		}
	}

	/// <summary>
	/// Opens the inventory so the player picks an item to use on this object; the inventory then
	/// calls UseItemOnObject(item, slot, "Combine", useOnType).
	/// </summary>
	public void ShowUseOn(string useOnType)
	{
		if (interactingAgent == null)
		{
			return;
		}
		this.useOnType = useOnType;
		if (interactingAgent.isPlayer > 0)
		{
			interactingAgent.worldSpaceGUI.HideObjectButtons();
			interactingAgent.worldSpaceGUI.openedUseOn = true;
			interactingAgent.mainGUI.targetObject = this;
			interactingAgent.mainGUI.ShowInventory();
		}
	}

	/// <summary>
	/// Opens this object's inventory as a chest beside the interacting player's inventory.
	/// </summary>
	public void ShowChest()
	{
		if (interactingAgent == null || objectInvDatabase == null)
		{
			StopInteraction();
			return;
		}
		ObjectReal myObjectReal = this as ObjectReal;
		if (myObjectReal != null)
		{
			myObjectReal.lookedInChest = true;
		}
		if (interactingAgent.isPlayer > 0)
		{
			interactingAgent.worldSpaceGUI.HideObjectButtons();
			if (interactingAgent.mainGUI.openedInventory)
			{
				interactingAgent.mainGUI.HideInventory();
			}
			interactingAgent.mainGUI.invInterface.chestDatabase = objectInvDatabase;
			interactingAgent.mainGUI.ShowInventory();
		}
		gc.audioHandler.Play(this, "OpenChest");
	}

	public void MakeChestNonInteractable()
	{
		Networkinteractable = false;
		mouseable = false;
	}

	/// <summary>
	/// Opens the interacting player's scrolling menu of the given type for this object.
	/// </summary>
	public void ShowScrollingMenu(string menuType)
	{
		if (interactingAgent == null || interactingAgent.isPlayer == 0)
		{
			return;
		}
		interactingAgent.worldSpaceGUI.HideObjectButtons();
		ScrollingMenu menu = interactingAgent.mainGUI.GetComponentInChildren<ScrollingMenu>(true);
		if (menu == null)
		{
			menu = FindObjectOfType<ScrollingMenu>();
		}
		if (menu != null)
		{
			interactingAgent.mainGUI.ShowScrollingMenu();
			menu.OpenScrollingMenu(menuType, this, interactingAgent);
			showingScrollingMenu = true;
		}
	}

	/// <summary>
	/// Shows a full-screen text (and optional image) to the interacting player.
	/// </summary>
	public void ShowBigImage(string bigText, string imageName, Sprite image)
	{
		if (interactingAgent == null || interactingAgent.isPlayer == 0)
		{
			return;
		}
		interactingAgent.worldSpaceGUI.HideObjectButtons();
		BigImage bigImage = interactingAgent.mainGUI.GetComponentInChildren<BigImage>(true);
		if (bigImage == null)
		{
			bigImage = FindObjectOfType<BigImage>();
		}
		if (bigImage != null)
		{
			bigImage.gameObject.SetActive(true);
			bigImage.otherObject = this;
			if (bigImage.myText != null)
			{
				bigImage.myText.text = bigText;
			}
			if (bigImage.myImage != null)
			{
				if (image == null && !string.IsNullOrEmpty(imageName))
				{
					image = Resources.Load<Sprite>(imageName);
				}
				bigImage.myImage.sprite = image;
			}
		}
		interactingAgent.mainGUI.openedBigImage = true;
		interactingAgent.mainGUI.showingInterface = true;
		showingBigImage = true;
	}

	/// <summary>
	/// Takes price from the interacting agent's money when it has enough; otherwise the agent says
	/// so and nothing is taken.
	/// </summary>
	public bool moneySuccess(int price)
	{
		Agent myAgent = interactingAgent;
		if (myAgent == null)
		{
			return false;
		}
		if (price <= 0)
		{
			return true;
		}
		InvDatabase inv = myAgent.inventory;
		inv.MoneyCheck();
		if (inv.money != null && inv.money.invItemName == "Money" && inv.money.invItemCount >= price)
		{
			inv.SubtractFromItemCount(inv.money, price);
			inv.MoneyCheck();
			gc.audioHandler.Play(myAgent, "BuyItem");
			return true;
		}
		myAgent.SayDialogue("NeedCash");
		gc.audioHandler.Play(myAgent, "CantDo");
		return false;
	}

	/// <summary>
	/// The price the interacting agent pays: likeable agents pay 10% less, unlikeable ones 10% more.
	/// </summary>
	public int determineMoneyCost(int cost)
	{
		float price = cost;
		if (interactingAgent != null && interactingAgent.statusEffects != null)
		{
			if (interactingAgent.statusEffects.hasTrait("Likeable"))
			{
				price *= 0.9f;
			}
			else if (interactingAgent.statusEffects.hasTrait("Unlikeable"))
			{
				price *= 1.1f;
			}
		}
		return System.Math.Max(0, (int)price);
	}

	/// <summary>
	/// What an item sells for: the value of one unit, or for a gun the share of its ammo.
	/// </summary>
	public int determineMoneyCostSelling(InvItem item, int cost)
	{
		float price = cost;
		if (item.itemType == "WeaponProjectile" && item.maxAmmo > 0)
		{
			price = cost * Mathf.Clamp((float)item.invItemCount / item.maxAmmo, 0f, 1f);
		}
		return System.Math.Max(0, (int)price);
	}

	public virtual void Damage(PlayfieldObject damagerObject)
	{
		Damage(damagerObject, false);
	}

	public virtual void Damage(PlayfieldObject damagerObject, bool fromClient)
	{
		destroyedByFire = damagerObject as Fire;
	}

	public int FindDamage(Melee myMelee, bool generic, bool fromClient)
	{
		return FindDamageFrom(myMelee, generic);
	}

	/// <summary>
	/// The damage damagerObject does to this object, and who caused it. With generic false an
	/// object notes the causer (lastHitByAgent, damagerExplosion) and 9999 is returned when it
	/// cannot be damaged any more.
	/// </summary>
	public int FindDamage(PlayfieldObject damagerObject, bool generic, bool fromClient)
	{
		return FindDamageFrom(damagerObject, generic);
	}

	int FindDamageFrom(object damager, bool generic)
	{
		float dmg = 0f;
		Agent causer = null;
		if (damager is Bullet)
		{
			Bullet bullet = (Bullet)damager;
			dmg = bullet.damage;
			causer = bullet.agent;
		}
		else if (damager is Melee)
		{
			Melee melee = (Melee)damager;
			causer = melee.agent;
			dmg = melee.invItem != null ? melee.invItem.meleeDamage : 5;
			if (causer != null)
			{
				dmg *= 1f + 0.1f * causer.strengthStatMod;
			}
		}
		else if (damager is Explosion)
		{
			Explosion explosion = (Explosion)damager;
			dmg = explosion.damage;
			causer = explosion.agent;
			if (this is ObjectReal)
			{
				((ObjectReal)this).damagerExplosion = explosion;
			}
		}
		else if (damager is Fire)
		{
			Fire myFire = (Fire)damager;
			dmg = myFire.damage;
			causer = myFire.agent;
		}
		else if (damager is Item)
		{
			Item item = (Item)damager;
			causer = item.thrower;
			if (item.invItem != null)
			{
				dmg = item.go.layer == 19 ? item.invItem.throwDamage : System.Math.Min(item.invItem.throwDamage, 5);
			}
		}
		else if (damager is Agent)
		{
			causer = (Agent)damager;
			dmg = 10f;
		}
		else if (damager is ObjectReal)
		{
			// An object hit by an object (DestroyMeGeneric: a crusher's or a running fridge's hit, or
			// the fridge's own at a wall) is broken outright; an agent takes the hazard's damage.
			dmg = this is ObjectReal ? ((ObjectReal)this).damageThreshold : ((ObjectReal)damager).hazardDamage;
		}
		int result = (int)Mathf.Round(dmg);
		if (!generic)
		{
			if (this is ObjectReal)
			{
				ObjectReal myObjectReal = (ObjectReal)this;
				if (causer != null)
				{
					myObjectReal.lastHitByAgent = causer;
				}
				if (myObjectReal.destroyed || myObjectReal.destroying || myObjectReal.cantBeDestroyed)
				{
					return 9999;
				}
				if (damager is Fire && myObjectReal.fireProof)
				{
					return 9999;
				}
			}
			damagedAmount = result;
		}
		return result;
	}

	/// <summary>
	/// Where the noise of a hit on this object is heard: at the object itself, or at hitPos when the
	/// object is a helper part of something bigger.
	/// </summary>
	public Vector3 FindDamageNoisePos(Vector3 hitPos)
	{
		if (notRealObject || tr == null)
		{
			return hitPos;
		}
		return tr.position;
	}

	/// <summary>
	/// Starts every action clean; a subclass that handled the action sets noMoreObjectActions.
	/// </summary>
	public virtual void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
	{
		noMoreObjectActions = false;
		if (myAction == "StopInteraction")
		{
			StopInteraction();
			noMoreObjectActions = true;
		}
	}

	public virtual bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		return false;
	}

	public virtual bool playerHasUsableItem(InvItem myItem)
	{
		return false;
	}

	/// <summary>
	/// Used while this object is the one picking a target (an agent told to attack something).
	/// </summary>
	public bool TargetObject(PlayfieldObject otherObject, string combineType)
	{
		if (this is Agent)
		{
			return new PlayfieldObjectInteractions().TargetObject(this, interactingAgent, otherObject, combineType);
		}
		return false;
	}

	/// <summary>
	/// Ticks the countdown started with InvokeRepeating("TimeCountdown", ...), showing each number,
	/// and calls countdownReachedZero at the end.
	/// </summary>
	public void TimeCountdown()
	{
		if (timeCountdownClock > 0)
		{
			gc.spawnerMain.SpawnStatusText(this, "NPCHealthDown", timeCountdownClock.ToString());
		}
		timeCountdownClock--;
		if (timeCountdownClock <= 0)
		{
			CancelInvoke("TimeCountdown");
			countdownReachedZero();
		}
	}

	public virtual void countdownReachedZero()
	{
		timer = 0f;
		timeCountdownClock = 0;
	}

	/// <summary>
	/// Removes the key item (a key or safe combination) tied to this object's chunk from every
	/// agent that carries one.
	/// </summary>
	public void DestroyKeyItem(string itemName)
	{
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent myAgent = gc.agentList[i];
			if (myAgent == null || myAgent.inventory == null)
			{
				continue;
			}
			for (int j = myAgent.inventory.InvItemList.Count - 1; j >= 0; j--)
			{
				InvItem item = myAgent.inventory.InvItemList[j];
				if (item.invItemName == itemName && (item.specificChunk == startingChunk || item.chunks.Contains(startingChunk)))
				{
					item.chunks.Remove(startingChunk);
					if (item.chunks.Count == 0 || item.specificChunk == startingChunk)
					{
						myAgent.inventory.DestroyItem(item);
					}
				}
			}
		}
	}

	public void DestroyLightReal()
	{
		foreach (LightReal lightReal in GetComponentsInChildren<LightReal>())
		{
			gc.lightRealsList.Remove(lightReal);
			gc.lightRealsAmbientList.Remove(lightReal);
			Destroy(lightReal.gameObject);
		}
		if (gc.multiplayerMode && gc.serverPlayer && objectMult != null)
		{
			objectMult.CallRpcDestroyLightReal();
		}
	}

	/// <summary>
	/// Strips a broken object: light, shadows, colliders, and the ability to interact.
	/// </summary>
	public void DestroyObjectExtras()
	{
		DestroyLightReal();
		Networkinteractable = false;
		mouseable = false;
		ObjectReal myObjectReal = this as ObjectReal;
		if (myObjectReal != null)
		{
			if (myObjectReal.objectShadow != null)
			{
				Destroy(myObjectReal.objectShadow.gameObject);
			}
			if (myObjectReal.objectShadowCustom != null)
			{
				Destroy(myObjectReal.objectShadowCustom.gameObject);
			}
			if (!myObjectReal.collidersDontDisappear)
			{
				foreach (Collider2D myCollider in GetComponentsInChildren<Collider2D>())
				{
					myCollider.enabled = false;
				}
			}
		}
		if (spr != null)
		{
			spr.SetSprite("Clear");
		}
	}

	public virtual void DestroyMe(PlayfieldObject damagerObject)
	{
		DestroyMe();
	}

	/// <summary>
	/// An object broken by something that is not an agent (a crusher...): the blame goes to
	/// whoever set that thing off.
	/// </summary>
	public void DestroyMeGeneric(PlayfieldObject damagerObject)
	{
		ObjectReal myObjectReal = this as ObjectReal;
		if (myObjectReal == null)
		{
			Damage(damagerObject);
			return;
		}
		Agent causerAgent = damagerObject as Agent;
		if (causerAgent == null && damagerObject is ObjectReal)
		{
			ObjectReal damagerObjectReal = (ObjectReal)damagerObject;
			causerAgent = damagerObjectReal.interactingAgent != null ? damagerObjectReal.interactingAgent : damagerObjectReal.lastHitByAgent;
		}
		myObjectReal.DestroyMeGeneric(damagerObject, causerAgent);
	}

	/// <summary>
	/// Final removal. Broken objects stay listed as destroyed without their extras; everything
	/// else leaves the game's lists, pooled things (bullets, explosions, fires, bombs) going back
	/// to their pool.
	/// </summary>
	public virtual void DestroyMe()
	{
		if (this is ObjectReal)
		{
			ObjectReal myObjectReal = (ObjectReal)this;
			myObjectReal.Networkdestroyed = true;
			DestroyObjectExtras();
			if (graphUpdateScene != null)
			{
				graphUpdateScene.Apply();
			}
			if (gc.importantObjectList.Contains(this))
			{
				gc.importantObjectList.Remove(this);
			}
			return;
		}
		gc.playfieldObjectDic.Remove(UID);
		gc.importantObjectList.Remove(this);
		if (this is Bullet)
		{
			Bullet bullet = (Bullet)this;
			gc.bulletDic.Remove(bullet.bulletID);
			gc.bulletList.Remove(bullet);
			go.Recycle();
			return;
		}
		if (this is Explosion)
		{
			gc.explosionList.Remove((Explosion)this);
			go.Recycle();
			return;
		}
		if (this is Fire || this is BombFalling)
		{
			go.Recycle();
			return;
		}
		if (this is Item)
		{
			Item item = (Item)this;
			gc.itemDic.Remove(item.itemID);
			gc.itemList.Remove(item);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Shows this object on the minimap once the level has loaded.
	/// </summary>
	public void MinimapDisplay()
	{
		StartCoroutine(MinimapDisplayWait());
	}

	IEnumerator MinimapDisplayWait()
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		SpawnNewMapMarker();
	}

	/// <summary>
	/// Marks this object for the map: it joins the game's list of important objects that the map
	/// shows, once.
	/// </summary>
	public void SpawnNewMapMarker()
	{
		if (!gc.importantObjectList.Contains(this))
		{
			gc.importantObjectList.Add(this);
		}
	}

	void UNetVersion()
	{
	}

	public string NetworkobjectName
	{
		get { return objectName; }
		set { SetSyncVar(value, ref objectName, 1u); }
	}

	public bool Networkinteractable
	{
		get { return interactable; }
		set { SetSyncVar(value, ref interactable, 2u); }
	}

	public bool Networkfunctional
	{
		get { return functional; }
		set { SetSyncVar(value, ref functional, 4u); }
	}

	public bool Networkhackable
	{
		get { return hackable; }
		set { SetSyncVar(value, ref hackable, 8u); }
	}

	public bool NetworksomeoneInteracting
	{
		get { return someoneInteracting; }
		set { SetSyncVar(value, ref someoneInteracting, 16u); }
	}

	public int NetworkhazardDamage
	{
		get { return hazardDamage; }
		set { SetSyncVar(value, ref hazardDamage, 32u); }
	}

	public int NetworkstartingChunk
	{
		get { return startingChunk; }
		set { SetSyncVar(value, ref startingChunk, 64u); }
	}

	public int NetworkstartingSector
	{
		get { return startingSector; }
		set { SetSyncVar(value, ref startingSector, 128u); }
	}

	public Vector3 NetworkstartingPosition
	{
		get { return startingPosition; }
		set { SetSyncVar(value, ref startingPosition, 256u); }
	}

	public string NetworkstartingChunkRealDescription
	{
		get { return startingChunkRealDescription; }
		set { SetSyncVar(value, ref startingChunkRealDescription, 512u); }
	}

	/// <summary>
	/// Same shape as the subclasses: everything without a mask on the first write, else the
	/// dirty mask and then each dirty field in bit order. OnDeserialize reads in this order.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		if (forceAll)
		{
			writer.Write(objectName);
			writer.Write(interactable);
			writer.Write(functional);
			writer.Write(hackable);
			writer.Write(someoneInteracting);
			writer.WritePackedUInt32((uint)hazardDamage);
			writer.WritePackedUInt32((uint)startingChunk);
			writer.WritePackedUInt32((uint)startingSector);
			writer.Write(startingPosition);
			writer.Write(startingChunkRealDescription);
			return true;
		}
		writer.WritePackedUInt32(syncVarDirtyBits);
		bool wrote = false;
		if ((syncVarDirtyBits & 1u) != 0) { writer.Write(objectName); wrote = true; }
		if ((syncVarDirtyBits & 2u) != 0) { writer.Write(interactable); wrote = true; }
		if ((syncVarDirtyBits & 4u) != 0) { writer.Write(functional); wrote = true; }
		if ((syncVarDirtyBits & 8u) != 0) { writer.Write(hackable); wrote = true; }
		if ((syncVarDirtyBits & 16u) != 0) { writer.Write(someoneInteracting); wrote = true; }
		if ((syncVarDirtyBits & 32u) != 0) { writer.WritePackedUInt32((uint)hazardDamage); wrote = true; }
		if ((syncVarDirtyBits & 64u) != 0) { writer.WritePackedUInt32((uint)startingChunk); wrote = true; }
		if ((syncVarDirtyBits & 128u) != 0) { writer.WritePackedUInt32((uint)startingSector); wrote = true; }
		if ((syncVarDirtyBits & 256u) != 0) { writer.Write(startingPosition); wrote = true; }
		if ((syncVarDirtyBits & 512u) != 0) { writer.Write(startingChunkRealDescription); wrote = true; }
		return wrote;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		if (initialState)
		{
			objectName = reader.ReadString();
			interactable = reader.ReadBoolean();
			functional = reader.ReadBoolean();
			hackable = reader.ReadBoolean();
			someoneInteracting = reader.ReadBoolean();
			hazardDamage = (int)reader.ReadPackedUInt32();
			startingChunk = (int)reader.ReadPackedUInt32();
			startingSector = (int)reader.ReadPackedUInt32();
			startingPosition = reader.ReadVector3();
			startingChunkRealDescription = reader.ReadString();
			return;
		}
		uint dirty = reader.ReadPackedUInt32();
		if ((dirty & 1u) != 0) { objectName = reader.ReadString(); }
		if ((dirty & 2u) != 0) { interactable = reader.ReadBoolean(); }
		if ((dirty & 4u) != 0) { functional = reader.ReadBoolean(); }
		if ((dirty & 8u) != 0) { hackable = reader.ReadBoolean(); }
		if ((dirty & 16u) != 0) { someoneInteracting = reader.ReadBoolean(); }
		if ((dirty & 32u) != 0) { hazardDamage = (int)reader.ReadPackedUInt32(); }
		if ((dirty & 64u) != 0) { startingChunk = (int)reader.ReadPackedUInt32(); }
		if ((dirty & 128u) != 0) { startingSector = (int)reader.ReadPackedUInt32(); }
		if ((dirty & 256u) != 0) { startingPosition = reader.ReadVector3(); }
		if ((dirty & 512u) != 0) { startingChunkRealDescription = reader.ReadString(); }
	}
}
