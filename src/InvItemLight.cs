/*
 * Holds one inventory item's state as public fields of primitive types, strings and lists only, so
 * the [Serializable] attribute lets the whole object be written and read without any reference to
 * a live scene object. Conversion to and from an InvItem happens elsewhere, field by field.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The plain, serializable copy of an InvItem's fields that the session and save data carry
/// (SaveGame.GetItemLight / GetItem convert between the two).
/// </summary>
[Serializable]
public class InvItemLight
{
	/// <summary>
	/// Network identifier of the item, matched against InvItem.itemNetID when the two forms are
	/// converted.
	/// </summary>
	public int itemNetID;
	public int invItemID;
	public string invItemName;
	public string invItemRealName;
	public string invItemDescription;
	public string spriteName;
	/// <summary>
	/// Current stack size, kept apart from initCount, which holds the starting amount.
	/// </summary>
	public int invItemCount;
	public bool equipped;
	public int hierarchy;
	public int itemValue;
	public int slotNum;
	public int autoSortToolbarSlot;
	public int initCount;
	public int rewardCount;
	public int maxAmmo;
	public int lowCountThreshold;
	public bool stackable;
	public bool stackableContents;
	public int specialDamage;
	public int incendiaryDamage;
	public int throwDistance;
	public int throwDamage;
	public int touchDamage;
	public int otherDamage;
	public int meleeDamage;
	public bool nonLethal;
	public bool rapidFire;
	public string itemType;
	public int specificChunk;
	public int specificSector;
	public int healthChange;
	public string statusEffect;
	public bool goesInToolbar;
	public bool cantBeCloned;
	public bool dontAutomaticallySelect;
	public bool isWeapon;
	public bool isArmor;
	public bool isArmorHead;
	public bool questItem;
	public bool permanentHeadPiece;
	public bool behindHair;
	public bool cantShowHair;
	public bool destroyAtLevelEnd;
	public bool specialMeleeTexture;
	public bool doSpill;
	public bool canHaveStartingOwner;
	public bool stealable;
	public int treasureVal;
	public bool used;
	public bool addedToMoneyCount;
	public string hitSoundType;
	public string armorDepletionType;
	public int startingChunk;
	public int ownerID;
	public bool canFix;
	public int tiedToItemCode;
	/// <summary>
	/// The four lists start empty rather than null, so a freshly constructed instance can be
	/// enumerated or appended to at once.
	/// </summary>
	public List<string> Categories = new List<string>();
	public List<string> contents = new List<string>();
	public List<int> chunks = new List<int>();
	public List<int> sectors = new List<int>();
	public int speedMod;
	public int strengthMod;
	public int accuracyMod;
	public int enduranceMod;
	public int shadowOffset;
	public int chanceToWear;
	/// <summary>
	/// Kept as a string rather than a vector, so every field stays a plain serializable type.
	/// </summary>
	public string colliderSize;
}
