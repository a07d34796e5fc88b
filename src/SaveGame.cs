/*
 * Saves the current run's session data to a single binary file under
 * Application.persistentDataPath, loads it back, and can mark that file as invalid. Save copies
 * fields from GameController's sessionData (and curLevel from sessionDataBig) into a SaveGameData
 * object. Along the way it turns Unity-side objects (InvItem, StatusEffect, Color32) into the
 * serializable "Light" classes, then writes the result with BinaryFormatter. Load reverses this
 * path: it deserializes SaveGameData and converts each Light object back before writing it into
 * sessionData. Invalidate and IsValid share the same file: Invalidate overwrites it with a flagged
 * record, and IsValid reads that flag back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;


/// <summary>
/// Holds Color32's four byte channels in a class marked [System.Serializable], so colors can be
/// written by BinaryFormatter as plain fields and rebuilt through GetColor32.
/// </summary>
[System.Serializable]
public class Color32Light {
	public byte r;
	public byte g;
	public byte b;
	public byte a;
	
}

/// <summary>
/// Serializable twin of StatusEffect that holds only the eight values GetStatusEffectLight and
/// GetStatusEffect copy across, so status effects can go into SaveGameData.
/// </summary>
[System.Serializable]
public class StatusEffectLight{
	public string statusEffectName;
	public int curTime;
	public int prevTime;
	public bool onDisplay;
	public int startTime;
	public bool infiniteTime;
	/// <summary>
	/// The mappers below always assign this field from the source effect, so this default of true
	/// only holds for instances built some other way.
	/// </summary>
	public bool keepBetweenLevels = true;
	public bool dontRemoveOnDeath;
	
}


public class SaveGame : MonoBehaviour {
	
	/// <summary>
	/// Shared game controller whose sessionData and sessionDataBig are the source for Save and the
	/// target for Load.
	/// </summary>
	private GameController gc;
	

	
	// Use this for initialization
	void Awake () {
		
		// Caches the controller's static instance when this component wakes; Save uses this cached
		// reference as it stands.
		gc = GameController.gameController;
	}
	
	/// <summary>
	/// Rebuilds a live InvItem from its saved light form by copying every field one by one; a field
	/// added to both classes but not listed here comes back at its default after a load.
	/// </summary>
	public InvItem GetItem(InvItemLight myItem)
	{
		InvItem createdItem = new InvItem();
		
		createdItem.itemNetID = myItem.itemNetID;
		createdItem.invItemID = myItem.invItemID;
		createdItem.invItemName = myItem.invItemName;
		createdItem.invItemRealName = myItem.invItemRealName;
		createdItem.invItemDescription = myItem.invItemDescription;
		createdItem.spriteName = myItem.spriteName;
		createdItem.invItemCount = myItem.invItemCount;
		createdItem.equipped = myItem.equipped;
		createdItem.hierarchy = myItem.hierarchy;
		createdItem.itemValue = myItem.itemValue;
		createdItem.slotNum = myItem.slotNum;
		createdItem.autoSortToolbarSlot = myItem.autoSortToolbarSlot;
		createdItem.initCount = myItem.initCount;
		createdItem.rewardCount = myItem.rewardCount;
		createdItem.maxAmmo = myItem.maxAmmo;
		createdItem.lowCountThreshold = myItem.lowCountThreshold;
		createdItem.stackable = myItem.stackable;
		createdItem.stackableContents = myItem.stackableContents;
		createdItem.specialDamage = myItem.specialDamage;
		createdItem.incendiaryDamage = myItem.incendiaryDamage;
		createdItem.throwDistance = myItem.throwDistance;
		createdItem.throwDamage = myItem.throwDamage;
		createdItem.touchDamage = myItem.touchDamage;
		createdItem.otherDamage = myItem.otherDamage;
		createdItem.meleeDamage = myItem.meleeDamage;
		createdItem.nonLethal = myItem.nonLethal;
		createdItem.rapidFire = myItem.rapidFire;
		createdItem.itemType = myItem.itemType;
		createdItem.specificChunk = myItem.specificChunk;
		createdItem.specificSector = myItem.specificSector;
		createdItem.healthChange = myItem.healthChange;
		createdItem.statusEffect = myItem.statusEffect;
		createdItem.goesInToolbar = myItem.goesInToolbar;
		createdItem.cantBeCloned = myItem.cantBeCloned;
		createdItem.dontAutomaticallySelect = myItem.dontAutomaticallySelect;
		createdItem.isWeapon = myItem.isWeapon;
		createdItem.isArmor = myItem.isArmor;
		createdItem.isArmorHead = myItem.isArmorHead;
		createdItem.questItem = myItem.questItem;
		createdItem.permanentHeadPiece = myItem.permanentHeadPiece;
		createdItem.behindHair = myItem.behindHair;
		createdItem.cantShowHair = myItem.cantShowHair;
		createdItem.destroyAtLevelEnd = myItem.destroyAtLevelEnd;
		createdItem.specialMeleeTexture = myItem.specialMeleeTexture;
		createdItem.doSpill = myItem.doSpill;
		createdItem.canHaveStartingOwner = myItem.canHaveStartingOwner;
		createdItem.stealable = myItem.stealable;
		createdItem.treasureVal = myItem.treasureVal;
		createdItem.used = myItem.used;
		createdItem.addedToMoneyCount = myItem.addedToMoneyCount;
		createdItem.hitSoundType = myItem.hitSoundType;
		createdItem.armorDepletionType = myItem.armorDepletionType;
		createdItem.startingChunk = myItem.startingChunk;
		createdItem.ownerID = myItem.ownerID;
		createdItem.canFix = myItem.canFix;
		createdItem.tiedToItemCode = myItem.tiedToItemCode;
		createdItem.Categories = myItem.Categories;
		createdItem.contents = myItem.contents;
		createdItem.chunks = myItem.chunks;
		createdItem.sectors = myItem.sectors;
		createdItem.speedMod = myItem.speedMod;
		createdItem.strengthMod = myItem.strengthMod;
		createdItem.accuracyMod = myItem.accuracyMod;
		createdItem.enduranceMod = myItem.enduranceMod;
		createdItem.shadowOffset = myItem.shadowOffset;
		createdItem.chanceToWear = myItem.chanceToWear;
		createdItem.colliderSize = myItem.colliderSize;
		
		// Runs after spriteName is assigned, because the sprite is looked up from that name; the
		// light form stores only the name, so this is how a loaded item gets its image back.
		createdItem.LoadItemSprite(createdItem.spriteName);
		
		return createdItem;
		
	}
	
	/// <summary>
	/// Field-for-field mirror of GetItem, run in the other direction. No sprite is copied, so the
	/// two lists must be kept in step when a field is added.
	/// </summary>
	public InvItemLight GetItemLight(InvItem myItem)
	{
		InvItemLight createdItem = new InvItemLight();
		
		createdItem.itemNetID = myItem.itemNetID;
		createdItem.invItemID = myItem.invItemID;
		createdItem.invItemName = myItem.invItemName;
		createdItem.invItemRealName = myItem.invItemRealName;
		createdItem.invItemDescription = myItem.invItemDescription;
		createdItem.spriteName = myItem.spriteName;
		createdItem.invItemCount = myItem.invItemCount;
		createdItem.equipped = myItem.equipped;
		createdItem.hierarchy = myItem.hierarchy;
		createdItem.itemValue = myItem.itemValue;
		createdItem.slotNum = myItem.slotNum;
		createdItem.autoSortToolbarSlot = myItem.autoSortToolbarSlot;
		createdItem.initCount = myItem.initCount;
		createdItem.rewardCount = myItem.rewardCount;
		createdItem.maxAmmo = myItem.maxAmmo;
		createdItem.lowCountThreshold = myItem.lowCountThreshold;
		createdItem.stackable = myItem.stackable;
		createdItem.stackableContents = myItem.stackableContents;
		createdItem.specialDamage = myItem.specialDamage;
		createdItem.incendiaryDamage = myItem.incendiaryDamage;
		createdItem.throwDistance = myItem.throwDistance;
		createdItem.throwDamage = myItem.throwDamage;
		createdItem.touchDamage = myItem.touchDamage;
		createdItem.otherDamage = myItem.otherDamage;
		createdItem.meleeDamage = myItem.meleeDamage;
		createdItem.nonLethal = myItem.nonLethal;
		createdItem.rapidFire = myItem.rapidFire;
		createdItem.itemType = myItem.itemType;
		createdItem.specificChunk = myItem.specificChunk;
		createdItem.specificSector = myItem.specificSector;
		createdItem.healthChange = myItem.healthChange;
		createdItem.statusEffect = myItem.statusEffect;
		createdItem.goesInToolbar = myItem.goesInToolbar;
		createdItem.cantBeCloned = myItem.cantBeCloned;
		createdItem.dontAutomaticallySelect = myItem.dontAutomaticallySelect;
		createdItem.isWeapon = myItem.isWeapon;
		createdItem.isArmor = myItem.isArmor;
		createdItem.isArmorHead = myItem.isArmorHead;
		createdItem.questItem = myItem.questItem;
		createdItem.permanentHeadPiece = myItem.permanentHeadPiece;
		createdItem.behindHair = myItem.behindHair;
		createdItem.cantShowHair = myItem.cantShowHair;
		createdItem.destroyAtLevelEnd = myItem.destroyAtLevelEnd;
		createdItem.specialMeleeTexture = myItem.specialMeleeTexture;
		createdItem.doSpill = myItem.doSpill;
		createdItem.canHaveStartingOwner = myItem.canHaveStartingOwner;
		createdItem.stealable = myItem.stealable;
		createdItem.treasureVal = myItem.treasureVal;
		createdItem.used = myItem.used;
		createdItem.addedToMoneyCount = myItem.addedToMoneyCount;
		createdItem.hitSoundType = myItem.hitSoundType;
		createdItem.armorDepletionType = myItem.armorDepletionType;
		createdItem.startingChunk = myItem.startingChunk;
		createdItem.ownerID = myItem.ownerID;
		createdItem.canFix = myItem.canFix;
		createdItem.tiedToItemCode = myItem.tiedToItemCode;
		createdItem.Categories = myItem.Categories;
		createdItem.contents = myItem.contents;
		createdItem.chunks = myItem.chunks;
		createdItem.sectors = myItem.sectors;
		createdItem.speedMod = myItem.speedMod;
		createdItem.strengthMod = myItem.strengthMod;
		createdItem.accuracyMod = myItem.accuracyMod;
		createdItem.enduranceMod = myItem.enduranceMod;
		createdItem.shadowOffset = myItem.shadowOffset;
		createdItem.chanceToWear = myItem.chanceToWear;
		createdItem.colliderSize = myItem.colliderSize;
		
		return createdItem;
		
	}
	
	/// <summary>
	/// Copies the four channels into the serializable class; for example, (255, 128, 0, 255)
	/// becomes a Color32Light with r=255, g=128, b=0, a=255.
	/// </summary>
	public Color32Light GetColor32Light(Color32 myColor)
	{
		return new Color32Light{r = myColor.r, g = myColor.g, b = myColor.b, a = myColor.a};
	}
	
	/// <summary>
	/// Always returns a value, because Color32 is a struct; Load checks the light object for null
	/// before it calls this.
	/// </summary>
	public Color32 GetColor32(Color32Light myColor)
	{
		return new Color32{r = myColor.r, g = myColor.g, b = myColor.b, a = myColor.a};
	}
	
	/// <summary>
	/// Copies exactly the eight fields StatusEffectLight declares; any other state on StatusEffect
	/// is not saved.
	/// </summary>
	public StatusEffectLight GetStatusEffectLight(StatusEffect myStatusEffect)
	{
		return new StatusEffectLight{statusEffectName = myStatusEffect.statusEffectName, curTime = myStatusEffect.curTime,
			prevTime = myStatusEffect.prevTime, onDisplay = myStatusEffect.onDisplay, startTime = myStatusEffect.startTime,
				infiniteTime = myStatusEffect.infiniteTime, keepBetweenLevels = myStatusEffect.keepBetweenLevels,
					dontRemoveOnDeath = myStatusEffect.dontRemoveOnDeath};
	}
	
	
	/// <summary>
	/// Inverse of GetStatusEffectLight, built from those same eight fields, so a save-and-load
	/// round trip keeps only them.
	/// </summary>
	public StatusEffect GetStatusEffect(StatusEffectLight myStatusEffect)
	{
		return new StatusEffect{statusEffectName = myStatusEffect.statusEffectName, curTime = myStatusEffect.curTime,
			prevTime = myStatusEffect.prevTime, onDisplay = myStatusEffect.onDisplay, startTime = myStatusEffect.startTime,
				infiniteTime = myStatusEffect.infiniteTime, keepBetweenLevels = myStatusEffect.keepBetweenLevels,
					dontRemoveOnDeath = myStatusEffect.dontRemoveOnDeath};
	}
	

	
	/// <summary>
	/// Replaces the save file with an otherwise empty SaveGameData whose invalidate flag is set, so
	/// IsValid reports false until the next Save.
	/// </summary>
	public void Invalidate()
	{
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create truncates an existing file, so the previous save data is gone once this
		// runs.
		FileStream file = File.Create (Application.persistentDataPath + "/SavedGame.dat");
		SaveGameData data = new SaveGameData();
		data.invalidate = true;
		
		bf.Serialize(file, data);
		file.Close();
	}
	
	/// <summary>
	/// Returns true only if the save file exists and the record read from it does not have
	/// invalidate set; a missing file gives false without any read.
	/// </summary>
	public bool IsValid()
	{
		if(File.Exists(Application.persistentDataPath + "/SavedGame.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			// Reading goes through SettingsSerializationBinder here and in Load, while the writers
			// use a plain BinaryFormatter.
			bf.Binder = new SettingsSerializationBinder();
			FileStream file = File.Open (Application.persistentDataPath + "/SavedGame.dat", FileMode.Open);
			SaveGameData data = (SaveGameData)bf.Deserialize(file);
			file.Close();
			
			// Save never sets invalidate, so a file it writes passes this check as long as
			// SaveGameData's own default leaves the flag unset.
			if(data.invalidate != true)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Snapshots sessionData into a fresh SaveGameData and overwrites the save file. Per-slot
	/// collections are converted element by element into light forms, while the remaining fields
	/// are assigned directly.
	/// </summary>
	public void Save()
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create (Application.persistentDataPath + "/SavedGame.dat");
		
		SaveGameData data = new SaveGameData();
		
		data.randomSeedLetter = gc.sessionData.randomSeedLetter;
		data.randomSeedNum = gc.sessionData.randomSeedNum;
		
		data.filled = gc.sessionData.filled;
				
		data.agentName = gc.sessionData.agentName;
		data.gender = gc.sessionData.gender;
		data.firstName = gc.sessionData.firstName;
		data.lastName = gc.sessionData.lastName;
		
		data.health = gc.sessionData.health;
		data.healthMax = gc.sessionData.healthMax;
		
		data.ghost = gc.sessionData.ghost;
		data.shapeShifter = gc.sessionData.shapeShifter;
		data.inhuman = gc.sessionData.inhuman;
		data.enforcer = gc.sessionData.enforcer;
		data.shirtless = gc.sessionData.shirtless;
		data.pantsless = gc.sessionData.pantsless;
		data.scary = gc.sessionData.scary;
		data.confused = gc.sessionData.confused;
		
		data.hardToSeeFromDistance = gc.sessionData.hardToSeeFromDistance;
		data.timeSinceLastTookDrugs = gc.sessionData.timeSinceLastTookDrugs;
		
		data.enduranceStatDefault = gc.sessionData.enduranceStatDefault;
		data.enduranceStatMod = gc.sessionData.enduranceStatMod;
		
		data.speedMax = gc.sessionData.speedMax;
		
		data.speedStatDefault = gc.sessionData.speedStatDefault;
		data.speedStatMod = gc.sessionData.speedStatMod;
		
		data.strength = gc.sessionData.strength;
		data.strengthMax = gc.sessionData.strengthMax;
		
		data.strengthStatDefault = gc.sessionData.strengthStatDefault;
		data.strengthStatMod = gc.sessionData.strengthStatMod;
		
		data.accuracyStatDefault = gc.sessionData.accuracyStatDefault;
		data.accuracyStatMod = gc.sessionData.accuracyStatMod;
		
		data.critChance = gc.sessionData.critChance;
		
		data.employerNum = gc.sessionData.employerNum;
		data.debtAmount = gc.sessionData.debtAmount;
		
		data.modMeleeSkill = gc.sessionData.modMeleeSkill;
		data.modGunSkill = gc.sessionData.modGunSkill;
		data.modToughness = gc.sessionData.modToughness;
		data.modVigilant = gc.sessionData.modVigilant;
		
		// The saved arrays have a fixed 20 slots; each of the loops below indexes slot x in both
		// the source and this array.
		data.statusEffectList = new List<StatusEffectLight>[20];
		
		// Every source slot gets a list, even when the source slot is null, so the saved data
		// holds an empty list there rather than null.
		for(int x = 0; x < gc.sessionData.statusEffectList.Length; x++)
		{
			data.statusEffectList[x] = new List<StatusEffectLight>();
			if(gc.sessionData.statusEffectList[x] != null)
			{
				for(int y = 0; y < gc.sessionData.statusEffectList[x].Count;y ++)
				{
					StatusEffectLight myStatusEffect = GetStatusEffectLight(gc.sessionData.statusEffectList[x][y]);
					data.statusEffectList[x].Add(myStatusEffect);
				}
				
			}
		}
		
		data.invItemList = new List<InvItemLight>[20];
		
		for(int x = 0; x < gc.sessionData.invItemList.Length; x++)
		{
			data.invItemList[x] = new List<InvItemLight>();
			if(gc.sessionData.invItemList[x] != null)
			{
				for(int y = 0; y < gc.sessionData.invItemList[x].Count;y ++)
				{
					InvItemLight myInvItem = GetItemLight(gc.sessionData.invItemList[x][y]);
					data.invItemList[x].Add(myInvItem);
				}

				
			}
		}
		
		
		// Trait, skill, stat and syringe fields are assigned as they stand, with no conversion, so
		// their types must already serialize with BinaryFormatter.
		data.traitList = gc.sessionData.traitList;
		
		// Equipment arrays start all null; only slots that hold an item in sessionData get a light
		// copy, so an empty slot stays null in the file.
		data.equippedWeapon = new InvItemLight[20];
		data.equippedSpecialAbility = new InvItemLight[20];
		data.equippedArmor = new InvItemLight[20];
		data.equippedArmorHead = new InvItemLight[20];
		data.defaultArmorHead = new InvItemLight[20];
		
		
		// Loops over the 20 saved slots and reads the same index from each of the five sessionData
		// equipment arrays.
		for(int x = 0; x < data.equippedWeapon.Length; x++)
		{
			if(gc.sessionData.equippedWeapon[x] != null)
				data.equippedWeapon[x] = GetItemLight(gc.sessionData.equippedWeapon[x]);
			
			if(gc.sessionData.equippedSpecialAbility[x] != null)
				data.equippedSpecialAbility[x] = GetItemLight(gc.sessionData.equippedSpecialAbility[x]);
			
			if(gc.sessionData.equippedArmor[x] != null)
				data.equippedArmor[x] = GetItemLight(gc.sessionData.equippedArmor[x]);
			
			if(gc.sessionData.equippedArmorHead[x] != null)
				data.equippedArmorHead[x] = GetItemLight(gc.sessionData.equippedArmorHead[x]);
			
			if(gc.sessionData.defaultArmorHead[x] != null)
				data.defaultArmorHead[x] = GetItemLight(gc.sessionData.defaultArmorHead[x]);
		}
		
		data.skillPoints = gc.sessionData.skillPoints;
		data.skillLevel = gc.sessionData.skillLevel;
		
		
		// Six parallel color arrays of 20 slots each, filled side by side by the loop below.
		data.skinColor = new Color32Light[20];
		data.hairColor = new Color32Light[20];
		data.facialHairColor = new Color32Light[20];
		data.bodyColor = new Color32Light[20];
		data.legsColor = new Color32Light[20];
		data.eyesColor = new Color32Light[20];

			// Every slot is converted without a null check, because Color32 is a value type; all
			// 20 entries of each saved color array are therefore non-null.
			for(int x = 0; x < data.skinColor.Length; x++)
			{
				data.skinColor[x] = GetColor32Light(gc.sessionData.skinColor[x]);
				data.hairColor[x] = GetColor32Light(gc.sessionData.hairColor[x]);
				data.facialHairColor[x] = GetColor32Light(gc.sessionData.facialHairColor[x]);
				data.bodyColor[x] = GetColor32Light(gc.sessionData.bodyColor[x]);
				data.legsColor[x] = GetColor32Light(gc.sessionData.legsColor[x]);
				data.eyesColor[x] = GetColor32Light(gc.sessionData.eyesColor[x]);
				
			}

		
		data.hairType = gc.sessionData.hairType;
		data.facialHairType = gc.sessionData.facialHairType;
		data.headPieceType = gc.sessionData.headPieceType;
		data.canHaveFacialHair = gc.sessionData.canHaveFacialHair;
		data.cantShowHairUnderHeadPiece = gc.sessionData.cantShowHairUnderHeadPiece;
		
		data.endStats = gc.sessionData.endStats;
		
		data.syringesIdentified = gc.sessionData.syringesIdentified;
		data.syringeReferences = gc.sessionData.syringeReferences;
		data.syringeColorsAvailable = gc.sessionData.syringeColorsAvailable;
		
		data.questItemsGiven = gc.sessionData.questItemsGiven;
	
	
		// The only field taken from sessionDataBig rather than sessionData.
		data.curLevel = gc.sessionDataBig.curLevel;
		
		
		// Writes the whole graph in one call; the file was already truncated by File.Create at the
		// start of Save.
		bf.Serialize(file, data);
		file.Close();
	}
	
	
	/// <summary>
	/// Reads the save file and writes its contents back into sessionData and sessionDataBig,
	/// turning light objects into live ones. If no file exists, nothing is changed.
	/// </summary>
	public void Load()
	{
		
		
		// Fetches the controller again instead of relying on Awake, so a call made before this
		// component's Awake has run still has a reference.
		gc = GameController.gameController;
		
		// With no save file this whole block is skipped and the current session data is left
		// untouched.
		if(File.Exists(Application.persistentDataPath + "/SavedGame.dat"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SettingsSerializationBinder();
			FileStream file = File.Open (Application.persistentDataPath + "/SavedGame.dat", FileMode.Open);
			SaveGameData data = (SaveGameData)bf.Deserialize(file);
			file.Close();
			
			gc.sessionData.randomSeedLetter = data.randomSeedLetter;
			gc.sessionData.randomSeedNum = data.randomSeedNum;
			
			gc.sessionData.filled = data.filled;
			
			
			gc.sessionData.agentName = data.agentName;
			gc.sessionData.gender = data.gender;
			gc.sessionData.firstName = data.firstName;
			gc.sessionData.lastName = data.lastName;
			
			gc.sessionData.health = data.health;
			gc.sessionData.healthMax = data.healthMax;
			
			
			gc.sessionData.health = data.health;
			gc.sessionData.ghost = data.ghost;
			gc.sessionData.shapeShifter = data.shapeShifter;
			gc.sessionData.inhuman = data.inhuman;
			gc.sessionData.enforcer = data.enforcer;
			gc.sessionData.shirtless = data.shirtless;
			gc.sessionData.pantsless = data.pantsless;
			gc.sessionData.scary = data.scary;
			gc.sessionData.confused = data.confused;
			
			gc.sessionData.hardToSeeFromDistance = data.hardToSeeFromDistance;
			gc.sessionData.timeSinceLastTookDrugs = data.timeSinceLastTookDrugs;
			
			gc.sessionData.enduranceStatDefault = data.enduranceStatDefault;
			gc.sessionData.enduranceStatMod = data.enduranceStatMod;
			
			gc.sessionData.speedMax = data.speedMax;
			
			gc.sessionData.speedStatDefault = data.speedStatDefault;
			gc.sessionData.speedStatMod = data.speedStatMod;
			
			
			gc.sessionData.strength = data.strength;
			gc.sessionData.strengthMax = data.strengthMax;
			
			gc.sessionData.strengthStatDefault = data.strengthStatDefault;
			gc.sessionData.strengthStatMod = data.strengthStatMod;
			
			gc.sessionData.accuracyStatDefault = data.accuracyStatDefault;
			gc.sessionData.accuracyStatMod = data.accuracyStatMod;
			
			gc.sessionData.critChance = data.critChance;
			
			
			gc.sessionData.employerNum = data.employerNum;
			gc.sessionData.debtAmount = data.debtAmount;
			
			
			gc.sessionData.modMeleeSkill = data.modMeleeSkill;
			gc.sessionData.modGunSkill = data.modGunSkill;
			gc.sessionData.modToughness = data.modToughness;
			gc.sessionData.modVigilant = data.modVigilant;
			
			// Slot count comes from the saved array (20 when written by Save), and each index
			// replaces the matching sessionData slot with a new list, dropping whatever that slot
			// held before.
			for(int x = 0; x < data.statusEffectList.Length; x++)
			{
				gc.sessionData.statusEffectList[x] = new List<StatusEffect>();
				if(data.statusEffectList[x] != null)
				{
					for(int y = 0; y < data.statusEffectList[x].Count;y ++)
					{
						StatusEffect myStatusEffect = GetStatusEffect(data.statusEffectList[x][y]);
						gc.sessionData.statusEffectList[x].Add(myStatusEffect);
					}
					
				}
			}
			
			
			for(int x = 0; x < data.invItemList.Length; x++)
			{
				// As with status effects, GetItem rebuilds each item, including its sprite, before
				// it is added to the fresh list.
				gc.sessionData.invItemList[x] = new List<InvItem>();
				if(data.invItemList[x] != null)
				{
					for(int y = 0; y < data.invItemList[x].Count;y ++)
					{
						InvItem myInvItem = GetItem(data.invItemList[x][y]);
						gc.sessionData.invItemList[x].Add(myInvItem);
					}
					
					
				}
			}


			gc.sessionData.traitList = data.traitList;
			
			// New arrays clear any current equipment; a slot that was null in the file stays null
			// here.
			gc.sessionData.equippedWeapon = new InvItem[20];
			gc.sessionData.equippedSpecialAbility = new InvItem[20];
			gc.sessionData.equippedArmor = new InvItem[20];
			gc.sessionData.equippedArmorHead = new InvItem[20];
			gc.sessionData.defaultArmorHead = new InvItem[20];

			for(int x = 0; x < gc.sessionData.equippedWeapon.Length; x++)
			{
				if(data.equippedWeapon[x] != null)
					gc.sessionData.equippedWeapon[x] = GetItem(data.equippedWeapon[x]);
				
				if(data.equippedSpecialAbility[x] != null)
					gc.sessionData.equippedSpecialAbility[x] = GetItem(data.equippedSpecialAbility[x]);
				
				if(data.equippedArmor[x] != null)
					gc.sessionData.equippedArmor[x] = GetItem(data.equippedArmor[x]);
				
				if(data.equippedArmorHead[x] != null)
					gc.sessionData.equippedArmorHead[x] = GetItem(data.equippedArmorHead[x]);
				
				if(data.defaultArmorHead[x] != null)
					gc.sessionData.defaultArmorHead[x] = GetItem(data.defaultArmorHead[x]);
			}
			
			
			
			
			
			gc.sessionData.skillPoints = data.skillPoints;
			gc.sessionData.skillLevel = data.skillLevel;
			
			
			// Fresh color arrays start at default Color32 (0, 0, 0, 0); a slot keeps that value
			// only if its saved entry is null.
			gc.sessionData.skinColor = new Color32[20];
			gc.sessionData.hairColor = new Color32[20];
			gc.sessionData.facialHairColor = new Color32[20];
			gc.sessionData.bodyColor = new Color32[20];
			gc.sessionData.legsColor = new Color32[20];
			gc.sessionData.eyesColor = new Color32[20];
				for(int x = 0; x < gc.sessionData.skinColor.Length; x++)
				{
					// Each channel array is checked on its own, so one missing entry leaves only
					// that color at its default.
					if(data.skinColor[x] != null)
						gc.sessionData.skinColor[x] = GetColor32(data.skinColor[x]);
					
					if(data.hairColor[x] != null)
						gc.sessionData.hairColor[x] = GetColor32(data.hairColor[x]);
					
					if(data.facialHairColor[x] != null)
						gc.sessionData.facialHairColor[x] = GetColor32(data.facialHairColor[x]);
					
					if(data.bodyColor[x] != null)
						gc.sessionData.bodyColor[x] = GetColor32(data.bodyColor[x]);
					
					if(data.legsColor[x] != null)
						gc.sessionData.legsColor[x] = GetColor32(data.legsColor[x]);
					
					if(data.eyesColor[x] != null)
						gc.sessionData.eyesColor[x] = GetColor32(data.eyesColor[x]);
					
				}

			
			
			gc.sessionData.hairType = data.hairType;
			gc.sessionData.facialHairType = data.facialHairType;
			gc.sessionData.headPieceType = data.headPieceType;
			gc.sessionData.canHaveFacialHair = data.canHaveFacialHair;
			
			gc.sessionData.cantShowHairUnderHeadPiece = data.cantShowHairUnderHeadPiece;
			
			gc.sessionData.endStats = data.endStats;
			
			gc.sessionData.syringesIdentified = data.syringesIdentified;
			gc.sessionData.syringeReferences = data.syringeReferences;
			gc.sessionData.syringeColorsAvailable = data.syringeColorsAvailable;
			
			gc.sessionData.questItemsGiven = data.questItemsGiven;
			
			// Restores the level index last, after all sessionData fields are in place.
			gc.sessionDataBig.curLevel = data.curLevel;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}


/// <summary>
/// Serializable holder for a single health value.
/// </summary>
[System.Serializable]
class PlayerSaveData{
	
	public int health;
	
}
