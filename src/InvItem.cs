using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item in an inventory (or the description of one lying in the world). Its properties come
/// from its name through the item table in Resources/ItemData.txt (SetupDetails); the rest is the
/// state of this one stack: count, contents, owner, slot. Serializable as in the engine, so an
/// InvItem field of a prefab's component (InvDatabase.money) is copied with it.
/// </summary>
[Serializable]
public class InvItem : IComparable<InvItem>
{
	public GameController gc;
	public Agent agent;
	public ObjectReal objectReal;
	public InvDatabase database;
	public InvInterface invInterface;
	public ItemFunctions itemFunctions;

	public int invItemID;
	public int itemNetID;
	public string invItemName;
	public string invItemRealName;
	public string invItemDescription;
	public string spriteName;
	public Sprite itemIcon;
	public ParticleSystem particleSystem;

	public int invItemCount;
	public bool equipped;
	public int slotNum = -1;
	public int autoSortToolbarSlot = -1;
	public List<string> contents = new List<string>();
	public bool identifiedContents;
	public List<int> chunks = new List<int>();
	public List<int> sectors = new List<int>();
	public int specificChunk;
	public int specificSector;
	public int startingChunk;
	public int ownerID;
	public int tiedToItemCode;
	public bool used;
	public bool addedToMoneyCount;

	public string itemType;
	public List<string> Categories = new List<string>();
	public int itemValue;
	public int hierarchy;
	public int initCount;
	public int initCountAI;
	public int rewardCount;
	public int maxAmmo;
	public int lowCountThreshold;
	public bool stackable;
	public bool stackableContents;
	public int meleeDamage;
	public int throwDamage;
	public int throwDistance;
	public int touchDamage;
	public int otherDamage;
	public int specialDamage;
	public int incendiaryDamage;
	public int healthChange;
	public string statusEffect;
	public bool isWeapon;
	public bool isArmor;
	public bool isArmorHead;
	public bool goesInToolbar;
	public bool rapidFire;
	public bool nonLethal;
	public bool meleeNoHit;
	public bool reactOnTouch;
	public bool questItem;
	public bool cantDrop;
	public bool cantBeCloned;
	public bool canFix;
	public bool dontAutomaticallySelect;
	public bool permanentHeadPiece;
	public bool behindHair;
	public bool cantShowHair;
	public bool destroyAtLevelEnd;
	public bool doSpill = true;
	public bool canHaveStartingOwner = true;
	public bool stealable = true;
	public int treasureVal;
	public int chanceToWear = 100;
	public int speedMod;
	public int strengthMod;
	public int enduranceMod;
	public int accuracyMod;
	public string armorDepletionType;
	public string hitSoundType = "Normal";
	public string colliderSize;
	public int shadowOffset;
	public bool specialMeleeTexture;

	static string[] tableHeader;
	static Dictionary<string, string[]> table;
	static readonly string[] syringeEffects = { "Poisoned", "Drunk", "Dizzy", "Confused", "Invisible", "Fast", "Strength", "RegenerateHealth", "Slow", "Weak" };

	/// <summary>
	/// Full setup of an item that goes into an inventory: its database, its properties and a fresh
	/// id in the game's item dictionary.
	/// </summary>
	public void ItemSetup(bool notNew)
	{
		gc = GameController.gameController;
		if (agent != null)
		{
			database = agent.inventory != null ? agent.inventory : agent.GetComponent<InvDatabase>();
		}
		else if (objectReal != null)
		{
			database = objectReal.objectInvDatabase != null ? objectReal.objectInvDatabase : objectReal.GetComponent<InvDatabase>();
		}
		SetupDetails(notNew);
		if (gc != null)
		{
			invItemID = gc.invItemCount++;
			gc.invItemDic[invItemID] = this;
			if (itemNetID == 0 && gc.serverPlayer)
			{
				itemNetID = invItemID + 1;
			}
		}
	}

	/// <summary>
	/// Fills every property of the item from its name. The stack's own state (count, contents,
	/// owner, slot) is kept. Syringes and cocktails always carry an effect in contents[0].
	/// </summary>
	public void SetupDetails(bool notNew)
	{
		if (gc == null)
		{
			gc = GameController.gameController;
		}
		if (itemFunctions == null)
		{
			itemFunctions = new ItemFunctions();
		}
		if (contents == null)
		{
			contents = new List<string>();
		}
		if (chunks == null)
		{
			chunks = new List<int>();
		}
		if (sectors == null)
		{
			sectors = new List<int>();
		}
		ApplyTableRow();
		isWeapon = itemType == "WeaponMelee" || itemType == "WeaponProjectile" || itemType == "WeaponThrown";
		if ((invItemName == "Syringe" || invItemName == "Cocktail") && contents.Count == 0)
		{
			contents.Add(syringeEffects[UnityEngine.Random.Range(0, syringeEffects.Length)]);
		}
		if (!notNew && invItemName == "Syringe" && gc != null && gc.syringesIdentified.Contains(contents[0]))
		{
			identifiedContents = true;
		}
		if (gc != null && gc.nameDB != null)
		{
			invItemRealName = gc.nameDB.GetName(invItemName, "Item");
			invItemDescription = gc.nameDB.GetName(invItemName, "Description");
		}
		else
		{
			invItemRealName = invItemName;
		}
		LoadItemSprite(invItemName);
	}

	void ApplyTableRow()
	{
		LoadTable();
		Categories = new List<string>();
		itemType = "Tool";
		itemValue = 10;
		hierarchy = 0;
		initCount = 1;
		initCountAI = 1;
		rewardCount = 1;
		maxAmmo = 0;
		lowCountThreshold = 0;
		stackable = false;
		stackableContents = false;
		meleeDamage = throwDamage = throwDistance = touchDamage = otherDamage = specialDamage = incendiaryDamage = 0;
		healthChange = 0;
		statusEffect = string.Empty;
		isArmor = isArmorHead = goesInToolbar = rapidFire = nonLethal = meleeNoHit = reactOnTouch = false;
		questItem = cantDrop = cantBeCloned = canFix = dontAutomaticallySelect = false;
		permanentHeadPiece = behindHair = cantShowHair = destroyAtLevelEnd = specialMeleeTexture = false;
		doSpill = canHaveStartingOwner = stealable = true;
		treasureVal = 0;
		chanceToWear = 100;
		speedMod = strengthMod = enduranceMod = accuracyMod = 0;
		armorDepletionType = string.Empty;
		hitSoundType = "Normal";
		colliderSize = string.Empty;
		shadowOffset = 0;
		string[] row;
		if (invItemName == null || !table.TryGetValue(invItemName, out row))
		{
			return;
		}
		for (int i = 1; i < tableHeader.Length && i < row.Length; i++)
		{
			string value = row[i].Trim();
			if (value == string.Empty || value == "-")
			{
				continue;
			}
			if (tableHeader[i] == "flags" || tableHeader[i] == "more")
			{
				foreach (string piece in value.Split(','))
				{
					string[] pair = piece.Split('=');
					SetField(pair[0].Trim(), pair.Length > 1 ? pair[1].Trim() : "true");
				}
			}
			else
			{
				SetField(tableHeader[i], value);
			}
		}
	}

	static void LoadTable()
	{
		if (table != null)
		{
			return;
		}
		table = new Dictionary<string, string[]>();
		TextAsset asset = Resources.Load<TextAsset>("ItemData");
		if (asset == null || asset.text == null)
		{
			tableHeader = new string[0];
			return;
		}
		foreach (string rawLine in asset.text.Split('\n'))
		{
			string line = rawLine.TrimEnd('\r');
			if (line.Trim() == string.Empty || line.StartsWith("#"))
			{
				continue;
			}
			string[] cells = line.Split('\t');
			if (tableHeader == null)
			{
				tableHeader = cells;
				continue;
			}
			table[cells[0].Trim()] = cells;
		}
		if (tableHeader == null)
		{
			tableHeader = new string[0];
		}
	}

	void SetField(string field, string value)
	{
		int n;
		int.TryParse(value, out n);
		bool b = value == "true" || value == "1";
		switch (field)
		{
			case "type": itemType = value; break;
			case "categories": Categories.AddRange(value.Split(',')); break;
			case "value": itemValue = n; break;
			case "count": initCount = n; initCountAI = n; rewardCount = n; break;
			case "countAI": initCountAI = n; break;
			case "reward": rewardCount = n; break;
			case "maxAmmo": maxAmmo = n; break;
			case "low": lowCountThreshold = n; break;
			case "melee": meleeDamage = n; break;
			case "throw": throwDamage = n; break;
			case "throwDist": throwDistance = n; break;
			case "health": healthChange = n; break;
			case "effect": statusEffect = value; break;
			case "rank": hierarchy = n; break;
			case "touchDamage": touchDamage = n; break;
			case "otherDamage": otherDamage = n; break;
			case "specialDamage": specialDamage = n; break;
			case "incendiaryDamage": incendiaryDamage = n; break;
			case "treasureVal": treasureVal = n; break;
			case "chanceToWear": chanceToWear = n; break;
			case "speedMod": speedMod = n; break;
			case "strengthMod": strengthMod = n; break;
			case "enduranceMod": enduranceMod = n; break;
			case "accuracyMod": accuracyMod = n; break;
			case "armorDepletionType": armorDepletionType = value; break;
			case "hitSoundType": hitSoundType = value; break;
			case "colliderSize": colliderSize = value; break;
			case "shadowOffset": shadowOffset = n; break;
			case "stackable": stackable = b; break;
			case "stackableContents": stackableContents = b; break;
			case "armor": isArmor = b; break;
			case "armorHead": isArmorHead = b; break;
			case "toolbar": goesInToolbar = b; break;
			case "rapidFire": rapidFire = b; break;
			case "nonLethal": nonLethal = b; break;
			case "meleeNoHit": meleeNoHit = b; break;
			case "reactOnTouch": reactOnTouch = b; break;
			case "questItem": questItem = b; break;
			case "cantDrop": cantDrop = b; break;
			case "cantBeCloned": cantBeCloned = b; break;
			case "canFix": canFix = b; break;
			case "dontAutoSelect": dontAutomaticallySelect = b; break;
			case "permanentHeadPiece": permanentHeadPiece = b; break;
			case "behindHair": behindHair = b; break;
			case "cantShowHair": cantShowHair = b; break;
			case "destroyAtLevelEnd": destroyAtLevelEnd = b; break;
			case "specialMeleeTexture": specialMeleeTexture = b; break;
			case "noSpill": doSpill = !b; break;
			case "noOwner": canHaveStartingOwner = !b; break;
			case "notStealable": stealable = !b; break;
		}
	}

	/// <summary>
	/// Sets the sprite the item shows (in slots, in hands and lying in the world).
	/// </summary>
	public void LoadItemSprite(string newSpriteName)
	{
		spriteName = newSpriteName;
		itemIcon = Resources.Load<Sprite>(newSpriteName);
	}

	/// <summary>
	/// The owning agent uses the item: food and medicine heal and give their effect, syringes and
	/// cocktails give their contents, weapons and armour are equipped (taken off again when
	/// worn), a wall bypasser takes its user through the wall in front. Using an item with none
	/// left does nothing but say so.
	/// </summary>
	public void UseItem()
	{
		if (agent == null)
		{
			return;
		}
		if (gc == null)
		{
			gc = GameController.gameController;
		}
		if (database == null)
		{
			database = agent.inventory;
		}
		if (invItemCount <= 0 && invItemName != "Fist")
		{
			agent.SayDialogue("CantUseItem");
			gc.audioHandler.Play(agent, "CantDo");
			return;
		}
		if (isWeapon)
		{
			if (equipped)
			{
				database.UnequipWeapon();
			}
			else
			{
				database.EquipWeapon(this);
			}
			return;
		}
		if (isArmor)
		{
			if (equipped)
			{
				database.UnequipArmor();
			}
			else
			{
				database.EquipArmor(this);
			}
			return;
		}
		if (isArmorHead)
		{
			if (equipped)
			{
				database.UnequipArmorHead();
			}
			else
			{
				database.EquipArmorHead(this);
			}
			return;
		}
		if (invItemName == "Syringe" || invItemName == "Cocktail")
		{
			addStatusEffectFromContents(agent, agent);
			if (!gc.syringesIdentified.Contains(contents[0]))
			{
				gc.syringesIdentified.Add(contents[0]);
			}
			gc.audioHandler.Play(agent, invItemName == "Syringe" ? "UseSyringe" : "UseDrink");
			database.SubtractFromItemCount(this, 1);
			used = true;
			return;
		}
		if (itemType == "Food" || itemType == "Consumable")
		{
			int change = itemFunctions.DetermineHealthChange(this, agent);
			if (healthChange > 0 && agent.health >= agent.healthMax && string.IsNullOrEmpty(statusEffect))
			{
				agent.SayDialogue("HealthFullCantUseItem");
				gc.audioHandler.Play(agent, "CantDo");
				return;
			}
			if (change != 0)
			{
				agent.statusEffects.ChangeHealth(change);
			}
			if (!string.IsNullOrEmpty(statusEffect))
			{
				agent.statusEffects.AddStatusEffect(statusEffect, true, agent);
			}
			gc.audioHandler.Play(agent, Categories.Contains("Drugs") || invItemName == "Beer" || invItemName == "Whiskey" ? "UseDrink" : "UseFood");
			database.SubtractFromItemCount(this, 1);
			used = true;
			return;
		}
		if (invItemName == "WallBypasser")
		{
			// The wall right in front is passed, to the first free tile beyond it, in half-tile steps.
			bool passingWall = false;
			for (int i = 1; i <= 16; i++)
			{
				Vector3 pos = agent.tr.position + agent.tr.right * (0.32f * i);
				TileData tileData = gc.tileInfo.GetTileData(pos);
				if (gc.tileInfo.WallExist(tileData.posX, tileData.posY))
				{
					passingWall = true;
				}
				else if (!passingWall && i >= 2)
				{
					break;
				}
				else if (passingWall && gc.tileInfo.FloorExist(tileData.posX, tileData.posY) && gc.tileInfo.PossibleToWalk(agent, pos))
				{
					agent.Teleport(new Vector3(tileData.posX * 0.64f, tileData.posY * 0.64f, 0f));
					database.SubtractFromItemCount(this, 1);
					used = true;
					return;
				}
			}
		}
		if (itemType == "Combine")
		{
			agent.mainGUI.invInterface.ShowTarget(this);
			return;
		}
		agent.SayDialogue("CantUseItem");
		gc.audioHandler.Play(agent, "CantDo");
	}

	/// <summary>
	/// Gives each effect in contents to the target, as caused by causerAgent.
	/// </summary>
	public void addStatusEffectFromContents(Agent target, Agent causerAgent)
	{
		foreach (string effect in contents)
		{
			if (!string.IsNullOrEmpty(effect))
			{
				target.statusEffects.AddStatusEffect(effect, true, causerAgent);
			}
		}
		identifiedContents = true;
	}

	/// <summary>
	/// With this item held as the target tool, tells whether otherObject can take it; with
	/// combineType "Combine" it is also used on it.
	/// </summary>
	public bool TargetObject(PlayfieldObject otherObject, string combineType)
	{
		if (otherObject == null || agent == null)
		{
			return false;
		}
		if (otherObject is ObjectReal)
		{
			ObjectReal targetObject = (ObjectReal)otherObject;
			Agent previousAgent = targetObject.interactingAgent;
			targetObject.interactingAgent = agent;
			targetObject.playerInvDatabase = agent.inventory;
			bool hack = (invItemName == "Laptop" || invItemName == "HackingTool") && targetObject.hackable;
			bool usable = hack || targetObject.UseItemOnObject(this, slotNum, combineType, "UseItem");
			if (combineType != "Combine" || !usable)
			{
				targetObject.interactingAgent = previousAgent;
			}
			else if (hack)
			{
				Hack(targetObject);
			}
			else
			{
				agent.mainGUI.invInterface.HideTarget();
			}
			return usable;
		}
		if (otherObject is Agent)
		{
			Agent targetAgent = (Agent)otherObject;
			if (targetAgent == agent || targetAgent.dead)
			{
				return false;
			}
			if (invItemName == "Syringe" || invItemName == "Cocktail")
			{
				if (combineType == "Combine")
				{
					addStatusEffectFromContents(targetAgent, agent);
					gc.audioHandler.Play(targetAgent, "UseSyringe");
					agent.inventory.SubtractFromItemCount(this, 1);
				}
				return true;
			}
			if (itemType == "Food" || itemType == "Consumable")
			{
				if (combineType == "Combine")
				{
					agent.inventory.GiveItem(this, targetAgent);
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A laptop or hacking tool hacks the machine from afar: the agent works on it under an operating
	/// bar (its InteractFar) and its hack buttons show when that is done. A hacking tool is used up
	/// one at a time.
	/// </summary>
	void Hack(ObjectReal targetObject)
	{
		agent.mainGUI.invInterface.HideTarget();
		agent.interactingUsingItem = this;
		agent.interactionHelper.interactionObject = targetObject.objectSprite.gameObject;
		agent.interactionHelper.interactionObjectReal = targetObject;
		agent.interactionHelper.interactingFar = true;
		if (!gc.serverPlayer)
		{
			agent.objectMult.CallCmdInteractFar(targetObject.objectNetID);
		}
		targetObject.InteractFar(agent);
		if (invItemName == "Laptop")
		{
			targetObject.LaptopHack(agent);
		}
		else
		{
			targetObject.HackingToolHack(agent);
			database.SubtractFromItemCount(this, 1);
		}
	}

	/// <summary>
	/// This item, held as the target tool, is put onto otherItem in the inventory: a weapon mod goes
	/// onto a gun (once) and is used up. False when they don't go together.
	/// </summary>
	public bool CombineItems(InvItem otherItem)
	{
		if (invItemName != "AccuracyMod" || otherItem.itemType != "WeaponProjectile" || otherItem.contents.Contains(invItemName))
		{
			return false;
		}
		otherItem.contents.Add(invItemName);
		database.SubtractFromItemCount(this, 1);
		agent.mainGUI.invInterface.HideTarget();
		if (gc.levelType == "Tutorial")
		{
			gc.tutorial.CombineItems();
		}
		return true;
	}

	/// <summary>
	/// Whether taking this item counts as stealing for the agent: only stealable things that
	/// belong to someone else do.
	/// </summary>
	public bool CanSteal(Agent myAgent)
	{
		if (!stealable || !canHaveStartingOwner)
		{
			return false;
		}
		if (objectReal != null)
		{
			return objectReal.owner != 0 && objectReal.owner != myAgent.ownerID;
		}
		if (agent != null && agent != myAgent)
		{
			return true;
		}
		return ownerID != 0 && ownerID != myAgent.ownerID;
	}

	/// <summary>
	/// Weapon lists sort in inventory order, so fists (in no inventory list) come first.
	/// </summary>
	public int CompareTo(InvItem other)
	{
		return InventoryIndex().CompareTo(other.InventoryIndex());
	}

	int InventoryIndex()
	{
		return database != null ? database.InvItemList.IndexOf(this) : -1;
	}

	/// <summary>
	/// Floating text over the agent naming what it picked up.
	/// </summary>
	public void ShowPickingUpText(Agent myAgent)
	{
		if (gc == null)
		{
			gc = GameController.gameController;
		}
		string text = invItemRealName;
		if (invItemCount > 1 && (stackable || invItemName == "Money"))
		{
			text = invItemName == "Money" ? "$" + invItemCount : invItemRealName + " (" + invItemCount + ")";
		}
		gc.spawnerMain.SpawnStatusText(myAgent, "ItemPickedUp", text);
	}
}
