/*
 * Holds and changes the item list of one agent, chest object or special stash, choosing its
 * behaviour by the GameObject's tag ("Agent", "ObjectReal" or "SpecialInvDatabase"). Awake builds
 * the Fist weapon. Start sizes the slot list through CreateInventory and then fills or restores
 * it, and the Fill methods roll random contents from the shared RandomSelection tables. Most
 * additions go through the long AddItem overload, which stacks onto an entry of the same name or
 * hands the item to AddItemAtEmptySlot; removals go through DestroyItem or SubtractFromItemCount,
 * which unequip first. The Equip and Unequip methods keep the equipped fields, each item's
 * equipped flag and the networked names on objectMult in step, and most changes end with
 * UpdateWeaponList and MoneyCheck so the weapon cycle and the money reference follow the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class InvDatabase : MonoBehaviour {

	/// <summary>
	/// Fixed-length slot list built by CreateInventory. An empty slot holds a blank InvItem whose
	/// name is null or empty, not a null reference, and every free-slot search here tests that
	/// name. In a player's list, the indexes from playerInvSlots up to playerInvSlots+toolbarSlots
	/// form the toolbar range that the toolbar move methods work on.
	/// </summary>
	public List<InvItem> InvItemList = new List<InvItem>();
	GameController gc;
	public Agent agent;
	public Transform tr;
	public GameObject go;
	public ObjectReal objectReal;
	public GameObject itemPrefab;
	public RandomSelection rnd;
	/// <summary>
	/// Display order used while InvSlot.autoSort is on. CreateInventory sizes it to
	/// playerInvSlots+toolbarSlots for every agent, and the add and move methods write the same
	/// InvItem objects into it, so both lists share entries rather than holding copies.
	/// </summary>
	public List<InvItem> sortedItemList = new List<InvItem>();
	public List<InvItem> newUsableItemList = new List<InvItem>();
	/// <summary>
	/// Weapon order walked by cycleWeapon and shown by UpdateWeaponSelectImages. Awake seeds it
	/// with the fist, and UpdateWeaponList rebuilds it only for player agents.
	/// </summary>
	public List<InvItem> weaponList = new List<InvItem>();
	/// <summary>
	/// Filled in Start from the children of the local player's WeaponSelection object. When it has
	/// an image with curPos 0, UpdateWeaponSelectImages indexes it from 0 to 8, so it must then
	/// hold at least nine entries.
	/// </summary>
	public List<WeaponSelectImage> weaponSelectImageList = new List<WeaponSelectImage>();
	public BuffDisplay buffDisplay;
	public bool invItemListCreated;
	public bool usableItemListCreated;
	/// <summary>
	/// Number of toolbar slots that follow the main player slots. With the default of 0, a player's
	/// list has exactly playerInvSlots entries and every toolbar loop runs zero times.
	/// </summary>
	public int toolbarSlots = 0;
	/// <summary>
	/// Slot counts used by CreateInventory: players and the DummyAgent get
	/// playerInvSlots+toolbarSlots, other agents and special stashes get npcInvSlots, and chests
	/// get chestInvSlots.
	/// </summary>
	public int playerInvSlots = 20;
	public int npcInvSlots = 5;
	public int chestInvSlots = 3;
	/// <summary>
	/// equippedWeapon is set to fist by Awake and by UnequipWeapon, and this class reads its name
	/// without a null check. The armor fields below use null to mean that nothing is worn.
	/// </summary>
	public InvItem equippedWeapon;
	public InvItem equippedSpecialAbility;
	public InvItem equippedArmor;
	public InvItem equippedArmorHead;
	/// <summary>
	/// Set only when AddStartingHeadPiece2 rolls a permanent head piece; that piece is kept here
	/// and is not stored in InvItemList.
	/// </summary>
	public InvItem defaultArmorHead;
	/// <summary>
	/// Cleared in Awake, so FillAgent calls AddStartingHeadPiece only when other code has put a
	/// name here after Awake.
	/// </summary>
	public string startingHeadPiece;
	/// <summary>
	/// Set once the wait coroutine for the starting head piece or armor has been started, so a
	/// repeated call does not start a second one; nothing in this class clears them.
	/// </summary>
	public bool addingStartingHeadPiece;
	public bool addingStartingArmor;
	/// <summary>
	/// MoneyCheck points money at the list's Money entry, or at the separate empty moneyEmpty item
	/// when there is none.
	/// </summary>
	public InvItem money;
	public InvItem moneyEmpty;
	/// <summary>
	/// Built in Awake and reused for the life of the component. EquipWeapon clears its equipped
	/// flag when any other weapon is taken, and UnequipWeapon falls back to it.
	/// </summary>
	public InvItem fist;
	public InvInterface invInterface;
	/// <summary>
	/// TossItem throws re-equip lastEquippedWeapon. ChooseWeapon lets a player auto-pick a gun only
	/// when lastEquippedWeaponType is WeaponProjectile.
	/// </summary>
	public InvItem lastEquippedWeapon;
	public string lastEquippedWeaponType;
	/// <summary>
	/// True for 0.05 seconds after a pickup sound (JustPlayedPickupTimer), which mutes further
	/// pickup sounds fired in the same burst.
	/// </summary>
	public bool justPlayedPickup;
	/// <summary>
	/// Set by CreateInventory, so Start does not add a second set of slots when CreateInventory has
	/// already run.
	/// </summary>
	public bool createdInventory;
	/// <summary>
	/// Set by the first cycleWeapon call, which runs one extra Down and Up cycle before the
	/// requested one.
	/// </summary>
	public bool cycledWeapon;
	/// <summary>
	/// One-shot mutes: AddItem clears dontPlayPickupSound on exit and AddItemAtEmptySlot clears
	/// dontPlayPickupSound2. Each therefore silences a single add unless DontPlayPickupSounds sets
	/// it again.
	/// </summary>
	public bool dontPlayPickupSound;
	public bool dontPlayPickupSound2;
	
	/// <summary>
	/// Runs before Start. It caches references, resolves the agent or objectReal by tag, and builds
	/// the Fist item that serves as the unarmed weapon and as the fallback for weapon unequips.
	/// </summary>
	void Awake () {
		gc = GameController.gameController;
		tr = transform;
		go = gameObject;
		
		rnd = gc.rnd;
		
		// The tag decides which owner reference is filled. A SpecialInvDatabase gets its agent
		// later, in Start, from its parent object.
		if (CompareTag ("Agent")) {
			agent = GetComponent<Agent>();
		} else if (CompareTag ("ObjectReal")) {
			objectReal = GetComponent<ObjectReal>();
		}
		equippedWeapon = null;
		equippedSpecialAbility = null;
		equippedArmor = null;
		equippedArmorHead = null;
		defaultArmorHead = null;
		startingHeadPiece = string.Empty;
		
		// The fist gets a count of 1 so that EquipWeapon's count check accepts it later. Here it
		// is made equipped by direct assignment rather than through EquipWeapon, so no sound,
		// animation or network message happens during Awake.
		fist = new InvItem();
		fist.invItemName = "Fist";
		fist.SetupDetails(false);
		fist.invItemCount = 1;
		equippedWeapon = fist;
		lastEquippedWeapon = fist;
		lastEquippedWeaponType = fist.itemType;
		// Only the server writes the networked equipment names. They start as Fist with no armor,
		// matching the local state just set.
		if (agent != null) {
			if (gc.serverPlayer) {
				agent.objectMult.NetworkequippedWeapon = "Fist";
			}
			if (gc.serverPlayer) {
				agent.objectMult.NetworkequippedArmor = string.Empty;
			}
			if (gc.serverPlayer) {
				agent.objectMult.NetworkequippedArmorHead = string.Empty;
			}
		}
		// weaponList starts with only the fist; for players, UpdateWeaponList later rebuilds it
		// with the fist added ahead of the other weapons before sorting.
		weaponList.Add(fist);
		
		moneyEmpty = new InvItem();
		money.invItemName = "Money";
		money.SetupDetails(false);
		money.invItemCount = 0;
	}
	
	/// <summary>
	/// Wires up the weapon wheel for local players, creates the slots if needed, fills special
	/// stashes, restores saved inventories, and finds the buff display that the armor methods
	/// update.
	/// </summary>
	void Start () {
		if (CompareTag ("Agent")) {
			if (agent.isPlayer > 0 && agent.localPlayer) {
				// Only the local player's own weapon wheel is wired. In coop mode its
				// WeaponSelection object is moved under the per-player GUI for player 1 or 2 and
				// takes that GUI's layer.
				GameObject myWeaponSelection = agent.worldSpaceGUI.transform.FindChild("Scaler").transform.FindChild("WeaponSelection").gameObject;
				if (gc.coopMode) {
					if (agent.isPlayer == 1) {
						myWeaponSelection.transform.SetParent(gc.worldSpaceGUIP1Tr.transform.FindChild("Scaler").transform);
						myWeaponSelection.gameObject.layer = gc.worldSpaceGUIP1Tr.gameObject.layer;
					} else if (agent.isPlayer == 2) {
						myWeaponSelection.transform.SetParent(gc.worldSpaceGUIP2Tr.transform.FindChild("Scaler").transform);
						myWeaponSelection.gameObject.layer = gc.worldSpaceGUIP2Tr.gameObject.layer;
					}
				}
				// Each child except the one named WeaponSelectBox is treated as a weapon image and
				// is given this agent.
				foreach (Transform weaponSelect in myWeaponSelection.transform) {
					if (weaponSelect.name != "WeaponSelectBox") {
						weaponSelectImageList.Add(weaponSelect.GetComponent<WeaponSelectImage>());
						weaponSelect.GetComponent<WeaponSelectImage>().agent = agent;
					}
				}
			}
		}
		
		// A special stash has no Agent of its own. It borrows its parent's agent, whose name
		// AddRandItem uses to build the table name.
		if (CompareTag ("SpecialInvDatabase")) {
			agent = tr.parent.GetComponent<Agent>();
		}

		// CreateInventory may already have been called by other code; the flag keeps the list from
		// being doubled.
		if (!createdInventory) {
			CreateInventory();
		}
		
		// With debugMode on, every player agent starts with this fixed test set of items; the
		// counts pass straight to AddItem.
		if (CompareTag ("Agent") && gc.debugMode) {
			if (agent.isPlayer > 0) {
				AddItem("Sword", 100);
				AddItem("Silencer", 1);
				AddItem("Hypnotizer", 3);
				AddItem("FreezeRay", 100);
				AddItem("GhostBlaster", 1000);
				AddItem("Flamethrower", 1000);
				AddItem("BananaPeel", 100);
				AddItem("BearTrap", 10);
				AddItem("FirstAidKit", 10);
				AddItem("Rock", 10);
				AddItem("MachineGun", 100);
				AddItem("Shotgun", 100);
				AddItem("BaseballBat", 100);
				AddItem("RocketLauncher", 100);
				AddItem("ResurrectionShampoo", 100);
				AddItem("Money", 100);
				AddItem("GrenadeDizzy", 10);
				AddItem("QuickEscapeTeleporter", 10);
				AddItem("GrenadeEMP", 10);
				AddItem("LeafBlower", 1000);
				AddItem("WaterPistol", 10);
				AddItem("CardboardBox", 10);
			}
		}
		
		// Filling needs the slots that CreateInventory made above, so this call must come after
		// it.
		if (CompareTag ("SpecialInvDatabase")) {
			FillSpecialInv();
		}
		// Players returning with saved session data, and NPCs carried over from the previous
		// level, have their items restored. For players the second argument is null; for carried
		// NPCs it is this agent.
		if (agent != null) {
			if (agent.isPlayer > 0 && gc.sessionData.gotData) {
				gc.sessionData.RetrieveInventory(agent.isPlayer, null);
			} else if (agent.npcFromPreviousLevel > 0) {
				gc.sessionData.RetrieveInventory(agent.npcFromPreviousLevel, agent);
			}
			// Only the first player, or player 2 in coop, gets a BuffDisplay. EquipArmor and the
			// unequip methods call it for local players, so they rely on this assignment.
			if (agent == gc.playerAgent) {
				buffDisplay = gc.nonClickableGUI.GetComponentInChildren<BuffDisplay>();
			} else if (gc.coopMode) {
				if (agent == gc.playerAgent2) {
					buffDisplay = gc.nonClickableGUI2.GetComponentInChildren<BuffDisplay>();
				}
			}
		}
	}
	
	/// <summary>
	/// Fills InvItemList with blank slots by tag, for example 20+toolbarSlots for a player, 5 for
	/// an NPC or stash, and 3 for a chest. Agents also get a sortedItemList of player size,
	/// whatever their own slot count.
	/// </summary>
	public void CreateInventory () {
		createdInventory = true;
		if (CompareTag ("Agent")) {
			if (agent.isPlayer > 0 || agent.name == "DummyAgent") {
				for (int i=0; i<playerInvSlots+toolbarSlots; i++) {
					InvItemList.Add (new InvItem());
				}
			} else {
				for (int i=0; i<npcInvSlots; i++) {
					InvItemList.Add (new InvItem());
				}
			}
			for (int i=0; i<playerInvSlots+toolbarSlots; i++) {
				sortedItemList.Add (new InvItem());
			}
		} else if (CompareTag ("ObjectReal")) {
			for (int i=0; i<chestInvSlots; i++) {
				InvItemList.Add (new InvItem());
			}
		} else if (CompareTag ("SpecialInvDatabase")) {
			for (int i=0; i<npcInvSlots; i++) {
				InvItemList.Add (new InvItem());
			}
		}
	}
	
	/// <summary>
	/// Replaces slots with blank items rather than removing them, so the list keeps its length.
	/// Player slots whose item is cantDrop are kept, while other owners lose every slot. The loop
	/// bounds assume that the list was sized by CreateInventory for the same tag.
	/// </summary>
	public void ClearInventory () {
		if (CompareTag ("Agent")) {
			if (agent.isPlayer > 0 || agent.name == "DummyAgent") {
				for (int i=0; i<playerInvSlots+toolbarSlots; i++) {
					if (!InvItemList[i].cantDrop) {
						InvItemList[i] = new InvItem();
						UpdateWeaponList();
					}
				}
			} else {
				for (int i=0; i<npcInvSlots; i++) {
					InvItemList[i] = new InvItem();
				}
			}
		} else if (CompareTag ("ObjectReal")) {
			for (int i=0; i<chestInvSlots; i++) {
				InvItemList[i] = new InvItem();
			}
		} else if (CompareTag ("SpecialInvDatabase")) {
			for (int i=0; i<npcInvSlots; i++) {
				InvItemList[i] = new InvItem();
			}
		}
	}
	
	/// <summary>
	/// Gives an NPC its starting items: keys or safe combinations for locked doors and safes placed
	/// with it, one random weapon, up to two random extra items, and money. doorKeysAdded counts
	/// every item given so far, and the extra items and money are added only while it is below 3.
	/// </summary>
	public void FillAgent () {
		int doorKeysAdded = 0;
		// Only owned agents that are not prisoners hand out keys. The loop over every ObjectReal
		// matches objects in the same owner and chunk when levelShape is 0, or in the same sector
		// when levelShape is 2.
		if (agent.ownerID > 0 && agent.prisoner == 0) {
			bool prisonKeyAdded = false;
			bool safeCombinationAdded = false;
			foreach (KeyValuePair<int, ObjectReal> pair in gc.objectRealDic) {
				ObjectReal objectReal = pair.Value;
				if ((gc.levelShape == 0 && objectReal.owner == agent.ownerID && objectReal.startingChunk == agent.startingChunk) || (gc.levelShape == 2 && objectReal.startingSector == agent.startingSector)) {
					if (gc.levelShape == 0 && objectReal.objectName == "Door" && objectReal.prisonObject > 0) {
						Door myDoor = (Door)objectReal;
						if (!myDoor.hasDetonator) {
							// After this agent has received one key, further matching doors only
							// record it as distributedKey, without a second Key item.
							if (prisonKeyAdded) {
								myDoor.distributedKey = agent;
							} else if (myDoor.distributedKey == null && myDoor.locked) {
								// For a Guard or Bouncer, the key is withheld whenever the owner
								// has another non-guard, non-prisoner agent in the same chunk that
								// is not an object agent.
								bool allPrisoners = true;
								if (agent.agentName == "Guard" || agent.agentName == "Bouncer") {
									for (int i= 0; i < gc.agentList.Count; i++) {
										Agent otherAgent = gc.agentList[i];
										if (otherAgent != agent && otherAgent.ownerID == agent.ownerID && otherAgent.startingChunk == agent.startingChunk && otherAgent.agentName != "Guard" && otherAgent.agentName != "Bouncer" && otherAgent.prisoner == 0 && !otherAgent.objectAgent) {
											if (otherAgent.prisoner == 0 || otherAgent.prisoner != myDoor.prisonObject) {
												allPrisoners = false;
											}
										}
									}
								}
								// The key records its door's chunk, sector and chunk description,
								// and the door records this agent. Later agents then see
								// distributedKey set and skip that door.
								if (allPrisoners) {
									InvItem myItem = AddItem("Key", 1);
									myItem.specificChunk = myDoor.startingChunk;
									myItem.specificSector = myDoor.startingSector;
									myItem.chunks.Add(myDoor.startingChunk);
									myItem.sectors.Add(myDoor.startingChunk);
									myItem.contents.Add(myDoor.startingChunkRealDescription);
									myDoor.distributedKey = agent;
									doorKeysAdded += 1;
									prisonKeyAdded = true;
								}
							}
						}
					} else if (gc.levelShape == 2 && objectReal.objectName == "Door" && objectReal.prisonObject == 0) {
						Door myDoor = (Door)objectReal;
						if (prisonKeyAdded) {
							myDoor.distributedKey = agent;
						} else if (myDoor.distributedKey == null && myDoor.locked) {
							// In sector-shaped levels, only an agent whose chunkFunctionType is
							// Key can receive a door key. A Guard or Bouncer with that function
							// loses it if the owner has another non-guard Key-function agent in
							// the same sector.
							bool addKey = false;
							if (agent.chunkFunctionType == "Key") {
								addKey = true;
							}
							if (agent.agentName == "Guard" || agent.agentName == "Bouncer") {
								for (int i= 0; i < gc.agentList.Count; i++) {
									Agent otherAgent = gc.agentList[i];
									if (otherAgent != agent && otherAgent.ownerID == agent.ownerID && otherAgent.startingSector == agent.startingSector && otherAgent.chunkFunctionType == "Key" && otherAgent.agentName != "Guard" && otherAgent.agentName != "Bouncer" && !otherAgent.objectAgent) {
										if (otherAgent.prisoner == 0 || otherAgent.prisoner != myDoor.prisonObject) {
											addKey = false;
										}
									}
								}
							}
							if (addKey) {
								InvItem myItem = AddItem("Key", 1);
								myItem.specificChunk = myDoor.startingChunk;
								myItem.specificSector = myDoor.startingSector;
								myItem.chunks.Add(myDoor.startingChunk);
								myItem.sectors.Add(myDoor.startingChunk);
								myItem.contents.Add(myDoor.startingChunkRealDescription);
								myDoor.distributedKey = agent;
								doorKeysAdded += 1;
								prisonKeyAdded = true;
							}
						}
					} else if (objectReal.objectName == "Safe") {
						Safe mySafe = (Safe)objectReal;
						if (safeCombinationAdded) {
							mySafe.distributedKey = agent;
						} else if (mySafe.distributedKey == null) {
							bool allPrisoners = true;
							if (agent.agentName == "Guard" || agent.agentName == "Bouncer") {
								for (int i= 0; i < gc.agentList.Count; i++) {
									Agent otherAgent = gc.agentList[i];
									if (otherAgent != agent && otherAgent.ownerID == agent.ownerID && otherAgent.startingChunk == agent.startingChunk && otherAgent.agentName != "Guard" && otherAgent.agentName != "Bouncer" && !otherAgent.objectAgent) {
										if (otherAgent.prisoner == 0 || otherAgent.prisoner != mySafe.prisonObject) {
											allPrisoners = false;
										}
									}
								}
							}
							if (allPrisoners) {
								InvItem myItem = AddItem("SafeCombination", 1);
								myItem.specificChunk = mySafe.startingChunk;
								myItem.specificSector = mySafe.startingSector;
								myItem.chunks.Add(mySafe.startingChunk);
								myItem.sectors.Add(mySafe.startingChunk);
								myItem.contents.Add(mySafe.startingChunkRealDescription);
								mySafe.distributedKey = agent;
								doorKeysAdded += 1;
								safeCombinationAdded = true;
							}
						}
					}
				}
			}
			// An agent carrying a key or a combination is marked wontFlee.
			if (safeCombinationAdded || prisonKeyAdded) {
				agent.wontFlee = true;
			}
		}
		// A selected value of 0 grants the extra item. Agents with lowerItemChance roll only for
		// the second item and rand2Chance stays 1, so they never receive a third.
		int randChance = 1;
		int rand2Chance = 1;
		if (agent.lowerItemChance) {
			randChance = int.Parse (rnd.RandomSelect("AgentSecondItemChanceLower", "Others"));
		} else {
			randChance = int.Parse (rnd.RandomSelect("AgentSecondItemChance", "Others"));
			rand2Chance = int.Parse (rnd.RandomSelect("AgentThirdItemChance", "Others"));
		}
		AddRandWeapon();
		// The weapon counts toward the limit even when AddRandWeapon added nothing. Example: with
		// one key, the count is 2 after this line, so a second item may still be added (making 3),
		// but the third item and the money are then skipped.
		doorKeysAdded++;
		// Ghosts get the first extra item whatever the roll or the count.
		if (((randChance == 0) && (doorKeysAdded < 3)) || agent.agentName == "Ghost") {
			AddRandItem("1");
			doorKeysAdded++;
			if ((rand2Chance == 0) && (doorKeysAdded < 3)) {
				AddRandItem("2");
				doorKeysAdded++;
			}
		}
		// Money is added only when the amount rolled is not 0 and fewer than three items were
		// given.
		int moneyAmt = FindMoneyAmt (false);
		if (moneyAmt != 0 && (doorKeysAdded < 3)) {
			AddItem("Money", moneyAmt);
		}
		// The head piece is added last and does not count toward the three-item limit.
		if (startingHeadPiece != string.Empty) {
			AddStartingHeadPiece(startingHeadPiece);
		}
	}
	
	public void FillChest () {
		FillChest(false);
	}
	
	/// <summary>
	/// Rolls up to three random items into a chest, each only when the previous one was added and
	/// its own roll came up 0, and falls back to money when no item was added. With
	/// afterQuestAssigned true the item rolls are skipped and the money is scaled down; the
	/// overload without parameters passes false.
	/// </summary>
	public void FillChest (bool afterQuestAssigned) {
		ObjectReal chest = GetComponent<ObjectReal>();
		int rand2Chance = int.Parse (rnd.RandomSelect("ObjectSecondItemChance", "Others"));
		int rand3Chance = int.Parse (rnd.RandomSelect("ObjectThirdItemChance", "Others"));
		bool addedAllChests = false;
		InvItem myItem1 = null;
		InvItem myItem2 = null;
		InvItem myItem3 = null;

		// Tutorial chests always hold exactly one lockpick and skip every random roll.
		if (gc.levelType == "Tutorial") {
			InvItem tutorialLockpick = new InvItem();
			tutorialLockpick.invItemName = "Lockpick";
			tutorialLockpick.invItemCount = 1;
			tutorialLockpick.SetupDetails(false);
			AddItem(tutorialLockpick);
		} else {
			bool invalidObtainableChest = false;
			// Treasure chests in Bank or Casino chunks get no random items, so they go straight to
			// the money fallback.
			if (chest.startingChunkReal != null && chest.chestType == "Treasure") {
				if (chest.startingChunkRealDescription == "Bank" || chest.startingChunkRealDescription == "Casino") {
					invalidObtainableChest = true;
				}
			}
			if (!afterQuestAssigned && !invalidObtainableChest) {
				myItem1 = AddRandItem("1");
				// Items in owned chests are marked stealable; TakeAll reads this flag to count
				// thefts.
				if (chest.owner > 0 && myItem1 != null) {
					myItem1.stealable = true;
				}
				if (rand2Chance == 0 && myItem1 != null) {
					myItem2 = AddRandItem("2");
					if (chest.owner > 0 && myItem2 != null) {
						myItem2.stealable = true;
					}
					if (rand3Chance == 0 && myItem2 != null) {
						myItem3 = AddRandItem("3");
						if (chest.owner > 0 && myItem3 != null) {
							myItem3.stealable = true;
						}
						addedAllChests = true;
					}
				}
			}
			// One value in the range 2 to 999998 (integer Random.Range excludes its upper bound)
			// is shared by every item of a treasure chest, including the money fallback.
			int treasureVal = Random.Range(2, 999999);
			if (chest.chestType == "Treasure") {
				if (myItem1 != null) {
					myItem1.treasureVal = treasureVal;
				}
				if (myItem2 != null) {
					myItem2.treasureVal = treasureVal;
				}
				if (myItem3 != null) {
					myItem3.treasureVal = treasureVal;
				}
			}
			if (myItem1 != null) {
				myItem1.startingChunk = chest.startingChunk;
				myItem1.ownerID = chest.owner;
			}
			if (myItem2 != null) {
				myItem2.startingChunk = chest.startingChunk;
				myItem2.ownerID = chest.owner;
			}
			if (myItem3 != null) {
				myItem3.startingChunk = chest.startingChunk;
				myItem3.ownerID = chest.owner;
			}
			// addedAllChests can be true only when all three items were added, so money is given
			// exactly when no item was.
			if ((myItem1 == null && myItem2 == null && myItem3 == null) && !addedAllChests) {
				int moneyAmt = FindMoneyAmt (afterQuestAssigned);
				if (moneyAmt != 0) {
					InvItem moneyItem = AddItem("Money", moneyAmt);
					moneyItem.startingChunk = chest.startingChunk;
					moneyItem.ownerID = chest.owner;
					if (chest.owner > 0) {
						moneyItem.stealable = true;
					}
					if (chest.chestType == "Treasure") {
						moneyItem.treasureVal = treasureVal;
					}
				}
			}
		}
	}

	/// <summary>
	/// Tutorial stashes get a laptop and a banana; elsewhere five random items are drawn from the
	/// parent agent's SpecialInv table, each distinct from what is already held.
	/// </summary>
	public void FillSpecialInv () {
		if (gc.levelType == "Tutorial") {
			InvItem tutorialComputer = new InvItem();
			tutorialComputer.invItemName = "Laptop";
			tutorialComputer.invItemCount = 1;
			tutorialComputer.SetupDetails(false);
			AddItem(tutorialComputer);
			
			InvItem banana = new InvItem();
			banana.invItemName = "Banana";
			banana.invItemCount = 1;
			banana.SetupDetails(false);
			AddItem(banana);
		} else {
			AddRandItem(string.Empty);
			AddRandItem(string.Empty);
			AddRandItem(string.Empty);
			AddRandItem(string.Empty);
			AddRandItem(string.Empty);
		}
	}
	
	/// <summary>
	/// Draws an item name from the Items table named after the owner, retries until that name is
	/// not already in the list, applies the challenge swaps, and adds one item with a rolled count.
	/// Returns null when nothing was added.
	/// </summary>
	public InvItem AddRandItem (string itemNum) {
		string weaponSet = string.Empty;
		string randName = string.Empty;
		// For an agent named Guard and itemNum 2, the table is Guard2. Chests use their
		// objectName, and special stashes use the parent agent's name plus SpecialInv, ignoring
		// itemNum.
		if (CompareTag("Agent")) {
			weaponSet = agent.agentName + itemNum;
		} else if (CompareTag("ObjectReal")) {
			weaponSet = objectReal.objectName + itemNum;
		}  else if (CompareTag("SpecialInvDatabase")) {
			weaponSet = agent.agentName + "SpecialInv";
		}
		int failCounter = 0;
		bool itemAdded = false;
		// A lookup that throws gives Empty and leaves itemAdded false, so the loop draws again; at
		// most 100 draws are made.
		do {
			try {
				randName = rnd.RandomSelect(weaponSet, "Items");
				itemAdded = true;
			} catch {
				randName = "Empty";
			}
			// Any name already held marks the draw as failed, so each random item differs from
			// everything in the list.
			foreach (InvItem myItem1 in InvItemList) {
				if (myItem1.invItemName == randName) {
					itemAdded = false;
				}
			}
			failCounter+=1;
		} while (!itemAdded && failCounter < 100);
		if (failCounter == 100) {
			randName = "Empty";
		}
		// The challenge swap runs after the duplicate check, so a swapped name can match an item
		// already held, which then stacks or takes a second slot.
		randName = SwapWeaponTypes(randName);
		if (randName != "Empty") {
			InvItem myItem = AddItem(randName, 1);
			int itemCount = 1;
			// Melee weapons given to agents get a durability from AgentMeleeDurability; every
			// other item starts at its initCount.
			if ((myItem.itemType == "WeaponMelee") && CompareTag("Agent")) {
				itemCount = int.Parse (rnd.RandomSelect("AgentMeleeDurability", "Others"));
			} else {
				itemCount = myItem.initCount;
			}
			myItem.invItemCount = itemCount;
			return myItem;
		}
		return null;
	}
	
	/// <summary>
	/// Adds one random weapon to an agent from the table for its name and scenario level, with a
	/// rolled durability or ammo count; returns null when the table gives Empty.
	/// </summary>
	public InvItem AddRandWeapon () {
		int scenarioDisplay = 1;
		// Owned agents and quest targets use the full scenario difficulty. Others roll from 1 up
		// to one below it, because integer Random.Range excludes the top. Example: difficulty 3
		// gives 1 or 2, so an agent named Thief reads ThiefWeapon1 or ThiefWeapon2.
		if (agent.ownerID > 0 || agent.killForQuest != null) {
			scenarioDisplay = gc.FindScenarioDifficulty (agent);
		} else {
			scenarioDisplay = Random.Range (1, gc.FindScenarioDifficulty (agent));
		}
		string randWeapon = "Empty";
		randWeapon = rnd.RandomSelect (agent.agentName + "Weapon" + scenarioDisplay, "AgentWeapons");
		randWeapon = SwapWeaponTypes(randWeapon);
		if (randWeapon != "Empty") {
			InvItem myItem = AddItem(randWeapon, 1);
			int itemCount = 1;
			if ((myItem.itemType == "WeaponMelee") && CompareTag("Agent")) {
				itemCount = int.Parse (rnd.RandomSelect("AgentMeleeDurability", "Others"));
			} else if ((myItem.itemType == "WeaponProjectile") && CompareTag("Agent")) {
				// Ammo is a tenth-scaled share of initCountAI: a selected 5 gives 0.5, and with
				// initCountAI 20 the count is (int)(20 * 0.5) = 10.
				float bulletsRatio = int.Parse (rnd.RandomSelect("AgentProjectileBullets", "Others"));
				float bulletsPercent = bulletsRatio/10;
				itemCount = (int)(myItem.initCountAI * bulletsPercent);
			} else {
				itemCount = myItem.initCount;
			}
			myItem.invItemCount = itemCount;
			return myItem;
		}
		return null;
	}
	
	/// <summary>
	/// Maps the owner's money tier to a random amount. The tier picks a MoneyAmt bucket from the
	/// MoneyTierN table, and the bucket picks a range. Agents use moneyTier, chests use
	/// chestMoneyTier, and special stashes use an empty tier string.
	/// </summary>
	public int FindMoneyAmt (bool afterQuestAssigned) {
		string moneyString = string.Empty;
		if (CompareTag("Agent")) {
			moneyString = agent.moneyTier.ToString();
		} else if (CompareTag("ObjectReal")) {
			moneyString = objectReal.chestMoneyTier.ToString();
		}
		string moneyRandAmtArr = string.Empty;
		try {
			moneyRandAmtArr = rnd.RandomSelect("MoneyTier" + moneyString, "Items");
		} catch {
			moneyRandAmtArr = "MoneyAmt0";
		}
		// Agents with lowerItemChance lose their money half of the time.
		if (agent != null && agent.lowerItemChance) {
			if (gc.percentChance (50)) {
				moneyRandAmtArr = "MoneyAmt0";
			}
		}
		int outputMoney = 0;
		// Integer Random.Range excludes its maximum, so the buckets give 1–5, 6–15, 16–25, 26–35
		// and 36–49. Any other result, including a failed lookup, gives 0.
		switch (moneyRandAmtArr) {
		case "MoneyAmt0":
			outputMoney = 0;
			break;
		case "MoneyAmt1":
			outputMoney = Random.Range(1, 6);
			break;
		case "MoneyAmt2":
			outputMoney = Random.Range(6, 16);
			break;
		case "MoneyAmt3":
			outputMoney = Random.Range(16, 26);
			break;
		case "MoneyAmt4":
			outputMoney = Random.Range(26, 36);
			break;
		case "MoneyAmt5":
			outputMoney = Random.Range(36, 50);
			break;
		}
		// Money rolled after a quest is assigned is cut to about two thirds and truncated: 15
		// becomes (int)(15 * .66666) = 9.
		if (afterQuestAssigned) {
			outputMoney = (int)(outputMoney * .66666f);
		}
		return outputMoney;
	}
	
	public void PickUpItem () {
		
	}
	
	/// <summary>
	/// Applies the NoGuns and NoMelee challenges to an item name before it is added; names that no
	/// rule covers come back unchanged.
	/// </summary>
	public string SwapWeaponTypes (string originalItem) {
		if (gc.challenges.Contains("NoGuns") && gc.challenges.Contains ("NoMelee")) {
			InvItem tempItem = new InvItem();
			tempItem.invItemName = originalItem;
			tempItem.SetupDetails(false);
			// && binds tighter than ||, so with both challenges every WeaponProjectile is removed,
			// and a WeaponMelee is removed unless it is the StealingGlove. A removed item comes
			// back as an empty string.
			if ((tempItem.itemType == "WeaponProjectile") || (tempItem.itemType == "WeaponMelee") && tempItem.invItemName != "StealingGlove") {
				return string.Empty;
			} else {
				return originalItem;
			}
		} else if (gc.challenges.Contains("NoGuns")) {
			switch (originalItem) {
			case "MachineGun":
				return "Sword";
			case "Pistol":
				return "BaseballBat";
			case "RocketLauncher":
				return "Sledgehammer";
			case "Shotgun":
				return "Sword";
			case "TranquilizerGun":
				return "Knife";
			}
		} else if (gc.challenges.Contains("NoMelee")) {
			switch (originalItem) {
			case "Axe":
				return "Shotgun";
			case "BaseballBat":
				return "Pistol";
			case "Chainsaw":
				return "MachineGun";
			case "ChloroformHankie":
				return "Pistol";
			case "Crowbar":
				return "Pistol";
			case "PlasmaSword":
				return "Shotgun";
			case "FlamingSword":
				return "Shotgun";
			case "Handcuffs":
				return "Pistol";
			case "Knife":
				return "Pistol";
			case "PoliceBaton":
				return "Pistol";
			case "Shovel":
				return "Pistol";
			case "Sledgehammer":
				return "MachineGun";
			case "Sword":
				return "Shotgun";
			case "Wrench":
				return "Pistol";
			}
		}
		return originalItem;
	}
	
	/// <summary>
	/// Tests whether an agent with the TheLaw trait took from innocents; without the trait it
	/// returns false. It returns true when an agent with the same nonzero owner ID and nonzero
	/// starting chunk reports IsInnocent for this agent, or when no such agent exists. It returns
	/// false when such agents exist but none reports innocent.
	/// </summary>
	public bool stoleFromInnocent (int ownerID, int startingChunk) {
		bool chunkFound = false;
		if (agent.statusEffects.hasTrait ("TheLaw")) {
			for (int i=0; i<gc.agentList.Count; i++) {
				if (ownerID == gc.agentList[i].ownerID && ownerID != 0) {
					if (startingChunk == gc.agentList[i].startingChunk && startingChunk != 0) {
						chunkFound = true;
						if (gc.agentList[i].statusEffects.IsInnocent(agent)) {
							return true;
						}
					}
				}
			}
			if (chunkFound) {
				return false;
			} else {
				return true;
			}
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Adds a starting item only for players on Normal levels or for the DummyAgent. Backup agents
	/// and agents that are possessing or transforming are skipped, and challenge swaps are applied
	/// first.
	/// </summary>
	public void AddItemPlayerStart (string itemName, int itemCount) {
		if ((agent.isPlayer >= 1 && gc.levelType == "Normal") || agent.name == "DummyAgent") {
			if (agent.name != "BackupAgent1" && agent.name != "BackupAgent2" && !agent.possessing && !agent.transforming) {
				itemName = SwapWeaponTypes(itemName);
				InvItem newItem = AddItem(itemName, itemCount);
				// A count of 0 means the item's own initCount.
				if (itemCount == 0) {
					newItem.invItemCount = newItem.initCount;
				}
				// Toolbar items are found by reference in the main slots and moved to the first
				// free toolbar slot.
				if (newItem.goesInToolbar && agent.isPlayer > 0) {
					for (int i=0; i<playerInvSlots; i++) {
						if (InvItemList[i] == newItem) {
							MoveItemToToolbar (i);
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// The DummyAgent gets its head piece at once. Other agents start a single wait coroutine; the
	/// DummyAgent can also start it, which makes a second attempt.
	/// </summary>
	public void AddStartingHeadPiece (string itemName) {
		if (GetComponent<Agent>().name == "DummyAgent") {
			AddStartingHeadPiece2 (itemName);
		}
		if (!addingStartingHeadPiece && !agent.possessing && !agent.transforming) {
			addingStartingHeadPiece = true;
			StartCoroutine (AddStartingHeadPieceWait(itemName));
		}
	}
	
	/// <summary>
	/// Waits frame by frame until CreateInventory has filled InvItemList, because adding needs the
	/// slots to exist.
	/// </summary>
	IEnumerator AddStartingHeadPieceWait (string itemName) {
		while (InvItemList.Count == 0) {
			yield return null;
		}
		AddStartingHeadPiece2(itemName);
	}
	
	/// <summary>
	/// Rolls whether a starting head piece is worn and, if so, stores and equips it; the hitbox
	/// direction is reset and the animation updated either way.
	/// </summary>
	public void AddStartingHeadPiece2 (string itemName) {
		InvItem newItem = new InvItem();
		newItem.invItemName = itemName;
		newItem.SetupDetails(false);
		// chanceToWear is the percent chance passed to percentChance; on a failed roll nothing is
		// added or equipped.
		if (gc.percentChance (newItem.chanceToWear)) {
			// A permanent head piece goes to defaultArmorHead instead of the list. A normal piece
			// is added to the list only while the level is loading or for the DummyAgent, and
			// newItem then becomes the stored entry, so the equip below acts on it.
			if (newItem.permanentHeadPiece) {
				defaultArmorHead = newItem;
			} else if (!gc.loadComplete || GetComponent<Agent>().name == "DummyAgent") {
				newItem = AddItem(itemName, 1);
				newItem.invItemCount = newItem.initCount;
			}
			// Equipping happens only while the level is loading. In that case a permanent piece is
			// equipped without being in the list.
			if (!gc.loadComplete) {
				EquipArmorHead(newItem);
			}
		}
		agent.playerDir = "X";
		agent.agentHitboxScript.UpdateAnim ();
	}
	
	/// <summary>
	/// Same pattern as AddStartingHeadPiece for body armor, without the permanent case.
	/// </summary>
	public void AddStartingArmor (string itemName) {
		if (GetComponent<Agent>().name == "DummyAgent") {
			AddStartingArmor2(itemName);
		}
		if (!addingStartingArmor && !agent.possessing && !agent.transforming) {
			addingStartingArmor = true;
			StartCoroutine (AddStartingArmorWait(itemName));
		}
	}
	
	IEnumerator AddStartingArmorWait (string itemName) {
		while (InvItemList.Count == 0) {
			yield return null;
		}
		AddStartingArmor2(itemName);
	}
	
	/// <summary>
	/// Rolls chanceToWear, and on success adds the armor while the level is loading (or for the
	/// DummyAgent) and equips it only while loading.
	/// </summary>
	public void AddStartingArmor2 (string itemName) {
		InvItem newItem = new InvItem();
		newItem.invItemName = itemName;
		newItem.SetupDetails(false);
		if (gc.percentChance(newItem.chanceToWear)) {
			if (!gc.loadComplete || GetComponent<Agent>().name == "DummyAgent") {
				newItem = AddItem(itemName, 1);
				newItem.invItemCount = newItem.initCount;
			}
			if (!gc.loadComplete) {
				EquipArmor(newItem);
			}
		}
	}
	
	/// <summary>
	/// Moves the item in a main slot to the first empty toolbar slot, mirrors it into the display
	/// list under auto-sort, and returns false when the toolbar is full or toolbarSlots is 0.
	/// </summary>
	public bool MoveItemToToolbar (int slotNum) {
		for (int i=playerInvSlots; i<playerInvSlots+toolbarSlots; i++) {
			if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty) {
				InvItemList[i] = InvItemList[slotNum];
				InvItemList[i].agent = agent;
				InvItemList[i].database = this;
				if (InvSlot.autoSort && invInterface != null) {
					for (int j=playerInvSlots; j<playerInvSlots+toolbarSlots; j++) {
						if (sortedItemList[j].invItemName == null || sortedItemList[j].invItemName == string.Empty) {
							sortedItemList[j] = InvItemList[slotNum];
							sortedItemList[j].agent = agent;
							sortedItemList[j].database = this;
							// The toolbar index is stored relative to slot 20, which matches the
							// default playerInvSlots: slot 21 is recorded as 1.
							sortedItemList[j].autoSortToolbarSlot = j-20;
							break;
						}
					}
				}
				StartCoroutine (EquipItemAnim(InvItemList[i]));
				// The source slot is cleared with toolbarMove false, so DestroyItem does not try
				// to refill a toolbar slot. The moved entry is the same object, now in its toolbar
				// slot.
				DestroyItem (slotNum, false);
				MoneyCheck();
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Places the item from one slot into a chosen toolbar slot, with separate paths for the
	/// auto-sort display list and for the real list.
	/// </summary>
	public void MoveItemToToolbarSlot (int slotNum, int toolbarSlotNum) {
		InvItem otherItem = null;
		if (InvSlot.autoSort && invInterface != null) {
			// Quest items, Combine items, and items in the NonUsableTool or Passive categories
			// cannot be put on the toolbar; the call then changes nothing.
			if (!sortedItemList[slotNum].questItem) {
				if (sortedItemList[slotNum].itemType != "Combine" && !sortedItemList[slotNum].Categories.Contains("NonUsableTool") && !sortedItemList[slotNum].Categories.Contains("Passive")) {
					if (sortedItemList[slotNum].invItemName != string.Empty && sortedItemList[slotNum].invItemName != null && !justPlayedPickup && !dontPlayPickupSound) {
						gc.audioHandler.Play (agent, "SelectItem");
						StartCoroutine (JustPlayedPickupTimer());
					}
					if (sortedItemList[toolbarSlotNum].invItemName != null && sortedItemList[toolbarSlotNum].invItemName != string.Empty && (sortedItemList[slotNum].invItemName != null && sortedItemList[slotNum].invItemName != string.Empty)) {
						otherItem = sortedItemList[toolbarSlotNum];
					}
					// In auto-sort mode only the display list is rewritten: the toolbar slot takes
					// the item, and a displaced item just loses its toolbar index (-1).
					sortedItemList[toolbarSlotNum] = sortedItemList[slotNum];
					if (otherItem != null) {
						otherItem.autoSortToolbarSlot = -1;
					}
					sortedItemList[toolbarSlotNum].autoSortToolbarSlot = toolbarSlotNum-20;
				}
			}
		} else {
			if (!InvItemList[slotNum].questItem) {
				if (InvItemList[slotNum].itemType != "Combine" && !InvItemList[slotNum].Categories.Contains("NonUsableTool") && !InvItemList[slotNum].Categories.Contains("Passive")) {
					if (InvItemList[slotNum].invItemName != string.Empty && sortedItemList[slotNum].invItemName != null && !justPlayedPickup) {
						gc.audioHandler.Play (agent, "SelectItem");
						StartCoroutine (JustPlayedPickupTimer());
					}
					if (InvItemList[toolbarSlotNum].invItemName != null && InvItemList[toolbarSlotNum].invItemName != string.Empty && (InvItemList[slotNum].invItemName != null && InvItemList[slotNum].invItemName != string.Empty)) {
						otherItem = InvItemList[toolbarSlotNum];
					}
					// Without auto-sort the item moves within InvItemList itself, and its source
					// slot is cleared with toolbarMove false.
					InvItemList[toolbarSlotNum] = InvItemList[slotNum];
					if (InvSlot.autoSort && invInterface != null) {
						if (otherItem != null) {
							otherItem.autoSortToolbarSlot = -1;
						}
						InvItemList[toolbarSlotNum].autoSortToolbarSlot = toolbarSlotNum-20;
					}
					DestroyItem (slotNum, false);
				}
			}
		}
		// Without auto-sort, a displaced item goes back to the source slot when the source was a
		// toolbar slot, which makes the move a swap. From a main slot it goes to the first empty
		// main slot.
		if (otherItem != null && !InvSlot.autoSort) {
			if (slotNum >= playerInvSlots) {
				InvItemList[slotNum] = otherItem;
				InvItemList[slotNum].agent = agent;
				InvItemList[slotNum].database = this;
				MoneyCheck();
			} else {
				for (int i=0; i<playerInvSlots; i++) {
					if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty) {
						InvItemList[i] = otherItem;
						InvItemList[i].agent = agent;
						InvItemList[i].database = this;
						MoneyCheck();
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves a toolbar item to the first empty slot, scanning from index 0 and through the toolbar
	/// range as well; returns false when no slot is empty.
	/// </summary>
	public bool MoveItemFromToolbar (int slotNum) {
		bool itemMoved = false;
		if (InvSlot.autoSort && invInterface != null) {
			for (int j=0; j<playerInvSlots+toolbarSlots; j++) {
				if (sortedItemList[j].invItemName == null || sortedItemList[j].invItemName == string.Empty) {
					sortedItemList[j] = sortedItemList[slotNum];
					sortedItemList[j].agent = agent;
					sortedItemList[j].database = this;
					itemMoved = true;
					// In auto-sort mode only the display list gets the item. A target index of 20
					// or more gets toolbar index j-20, any other gets -1.
					if (j >= 20) {
						sortedItemList[j].autoSortToolbarSlot = j-20;
					} else {
						sortedItemList[j].autoSortToolbarSlot = -1;
					}
					break;
				}
			}
		} else {
			for (int j=0; j<playerInvSlots+toolbarSlots; j++) {
				if (InvItemList[j].invItemName == null || InvItemList[j].invItemName == string.Empty) {
					InvItemList[j] = InvItemList[slotNum];
					InvItemList[j].agent = agent;
					InvItemList[j].database = this;
					InvItemList[j].autoSortToolbarSlot = -1;
					DestroyItem (slotNum, false);
					MoneyCheck();
					itemMoved = true;
					break;
				}
			}
		}
		return itemMoved;
	}
	
	/// <summary>
	/// Pulls every named item of otherAgent into this inventory. Items with no room here are
	/// dropped to the ground by otherAgent. AddItem builds a new InvItem on this side and leaves
	/// the original in otherAgent's list, with pickup sounds muted for each add.
	/// </summary>
	public void CopyAllFromOtherAgent (Agent otherAgent) {
		// A copy of the list is walked, as dropping an item replaces its slot in the list.
		foreach (InvItem item in new List<InvItem>(otherAgent.inventory.InvItemList)) {
			if (item != null) {
				if (item.invItemName != string.Empty && item.invItemName != null) {
					// hasEmptySlotForItem also counts money found for players, so Money items are
					// counted here before they are added.
					if (!agent.inventory.hasEmptySlotForItem(item)) {
						otherAgent.inventory.DropItem(item);
					} else {
						DontPlayPickupSounds (true);
						AddItem(item);
						DontPlayPickupSounds (false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves every chest slot shown in the agent's interface into the inventory, records thefts and
	/// awards steal or treasure points, then runs the ownership check. Returns false when the
	/// inventory filled up partway.
	/// </summary>
	public bool TakeAll () {
		bool givenWarning = false;
		bool noSpace = false;
		int chestTaken = 0;
		foreach (InvSlot slot in agent.mainGUI.invInterface.Slots) {
			if (slot.slotType == "Chest") {
				if (slot.item != null) {
					// Stops at the first item that does not fit, leaving later chest slots
					// untouched; the method then returns false.
					bool taken = slot.MoveFromChestToInventory();
					if (!taken) {
						noSpace = true;
						break;
					} else {
						agent.objectMult.TakeItemFromChest (agent.interactionHelper.interactionObject.transform.parent.GetComponent<ObjectReal>(), slot.item.invItemName);
						// Items for which CanSteal is false lose stealable and drop to treasureVal
						// 1. Other items that can have an owner trigger the warning path: their
						// treasureVal is capped at 1, and stealable ones raise stoleItems and,
						// unless they are quest items, chestTaken.
						if (!slot.item.CanSteal(agent)) {
							slot.item.stealable = false;
							slot.item.treasureVal = 1;
						} else {
							if (slot.item.canHaveStartingOwner) {
								givenWarning = true;
								if (slot.item.treasureVal > 1) {
									slot.item.treasureVal = 1;
								}
								if (slot.item.stealable) {
									slot.item.stealable = false;
									gc.stats.stoleItems[agent.isPlayer] += 1;
									if (!slot.item.questItem) {
										chestTaken += 1;
									}
								}
							}
						}
					}
				}
			}
		}
		// Steal chests award StealPoints, or StealPointsNegative when stoleFromInnocent holds,
		// equal to chestTaken for one, two or three items. A treasure chest awards FindTreasure
		// once, guarded by tookTreasure.
		if (agent.interactionHelper.interactionObjectReal != null) {
			if (agent.interactionHelper.interactionObjectReal.chestType == "Steal") {
				if (stoleFromInnocent(agent.interactionHelper.interactionObjectReal.owner, agent.interactionHelper.interactionObjectReal.startingChunk)) {
					if (chestTaken == 1) {
						agent.skillPoints.AddPoints ("StealPointsNegative", 1);
					} else if (chestTaken == 2) {
						agent.skillPoints.AddPoints ("StealPointsNegative", 2);
					} else if (chestTaken == 3) {
						agent.skillPoints.AddPoints ("StealPointsNegative", 3);
					}
				} else {
					if (chestTaken == 1) {
						agent.skillPoints.AddPoints ("StealPoints", 1);
					} else if (chestTaken == 2) {
						agent.skillPoints.AddPoints ("StealPoints", 2);
					} else if (chestTaken == 3) {
						agent.skillPoints.AddPoints ("StealPoints", 3);
					}
				}
			} else if (agent.interactionHelper.interactionObjectReal.chestType == "Treasure" && !agent.interactionHelper.interactionObjectReal.tookTreasure && chestTaken > 0) {
				agent.skillPoints.AddPoints ("FindTreasure", 0);
				agent.interactionHelper.interactionObjectReal.tookTreasure = true;
			}
		}
		// When owned items were taken from a chest that is not allowedToSteal and the agent lacks
		// NoStealPenalty, OwnCheck runs against the chest.
		if (givenWarning && chestTaken > 0) {
			if (!invInterface.chestDatabase.gameObject.GetComponent<ObjectReal>().allowedToSteal) {
				if (!agent.statusEffects.hasTrait ("NoStealPenalty")) {  
					gc.OwnCheck (agent, invInterface.chestDatabase.gameObject, "Normal", 0);
				}
			}
		}
		if (noSpace) {
			return false;
		} else {
			return true;
		}
	}
	
	/// <summary>
	/// Stores an existing InvItem object. A stackable item merges its count, chunks and sectors
	/// into the first entry with the same name; otherwise the object itself goes into the first
	/// empty slot. Returns false and leaves the list unchanged when neither is possible.
	/// </summary>
	public bool AddItemAtEmptySlot (InvItem item, bool showAnim, bool puttingBack) {
		bool itemAdded = false;
		bool itemSlotFound = false;
		if (item.stackable || item.stackableContents) {
			for (int i=0; i<InvItemList.Count; i++) {
				if (InvItemList[i].invItemName == item.invItemName) {
					bool stackedItems = false;
					int ammoCount = 0;
					// ammoCount remembers an existing count that is already above maxAmmo, so that
					// stacking cannot change it.
					if (InvItemList[i].invItemCount > InvItemList[i].maxAmmo) {
						ammoCount = InvItemList[i].invItemCount;
					}
					if (item.stackable) {
						InvItemList[i].invItemCount += item.invItemCount;
						for (int j=0; j<item.chunks.Count; j++) {
							InvItemList[i].chunks.Add(item.chunks[j]);
						}
						for (int j=0; j<item.sectors.Count; j++) {
							InvItemList[i].sectors.Add(item.sectors[j]);
						}
						if (item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination") {
							foreach (string contentPiece in item.contents) {
								if (!InvItemList[i].contents.Contains(contentPiece)) {
									InvItemList[i].contents.Add (contentPiece);
								}
							}
						}
						InvItemList[i].autoSortToolbarSlot = item.autoSortToolbarSlot;
						if (agent != null) {
							InvItemList[i].invInterface = agent.mainGUI.invInterface;
						}
						stackedItems = true;
					} else if (item.stackableContents && item.contents[0] == InvItemList[i].contents[0]) {
						InvItemList[i].invItemCount += item.invItemCount;
						for (int j=0; j<item.chunks.Count; j++) {
							InvItemList[i].chunks.Add(item.chunks[j]);
						}
						for (int j=0; j<item.sectors.Count; j++) {
							InvItemList[i].sectors.Add(item.sectors[j]);
						}
						InvItemList[i].autoSortToolbarSlot = item.autoSortToolbarSlot;
						if (agent != null) {
							InvItemList[i].invInterface = agent.mainGUI.invInterface;
						}
						stackedItems = true;
					}
					// Weapon stacks are clamped to maxAmmo: a pistol at 10 with maxAmmo 30 plus 25
					// becomes 35 and is clamped to 30, while one already at 40 is set back to 40.
					if (InvItemList[i].itemType == "WeaponProjectile" || InvItemList[i].itemType == "WeaponMelee") {
						if (ammoCount > 0) {
							InvItemList[i].invItemCount = ammoCount;
						} else if (InvItemList[i].invItemCount > InvItemList[i].maxAmmo) {
							InvItemList[i].invItemCount = InvItemList[i].maxAmmo;
						}
						foreach (string contentPiece in item.contents) {
							if (!InvItemList[i].contents.Contains(contentPiece)) {
								InvItemList[i].contents.Add (contentPiece);
							}
						}
					}
					if (stackedItems) {
						itemAdded = true;
						itemSlotFound = true;
						if (showAnim) {
							StartCoroutine (EquipItemAnim(InvItemList[i]));
						}
						break;
					}
				}
			}
		}
		if (!itemAdded && !itemSlotFound) {
			for (int i=0; i<InvItemList.Count; i++) {
				if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty) {
					InvItemList[i] = item;
					InvItemList[i].agent = agent;
					if (agent != null) {
						InvItemList[i].invInterface = agent.mainGUI.invInterface;
					}
					InvItemList[i].database = this;
					// Under auto-sort, the same object is mirrored into the first empty display
					// slot.
					if (InvSlot.autoSort && invInterface != null) {
						for (int j=0; j<InvItemList.Count; j++) {
							if (sortedItemList[j].invItemName == null || sortedItemList[j].invItemName == string.Empty) {
								sortedItemList[j] = item;
								sortedItemList[j].agent = agent;
								sortedItemList[j].database = this;
								break;
							}
						}
					}
					itemAdded = true;
					StartCoroutine (EquipItemAnim(item));
					UpdateWeaponList();
					// After loading, and unless the item is being put back, ChooseAfterPickup may
					// move it to the toolbar or equip it.
					if (gc.loadComplete && !puttingBack) {
						StartCoroutine (ChooseAfterPickup(InvItemList[i]));
					}
					MoneyCheck();
					break;
				}
			}
		}
		// addedToMoneyCount inside AddToMoneyCount keeps Money from being counted twice when
		// hasEmptySlotForItem already counted it.
		if (itemAdded && item.invItemName == "Money") {
			AddToMoneyCount(item);
		}
		bool isDummy = false;
		if (agent != null && agent.isDummy) {
			isDummy = true;
		}
		// The pickup sound is skipped during loading, within the 0.05 second window, for dummies,
		// and when dontPlayPickupSound2 is set; that flag is then reset for the next add.
		if (itemAdded && gc.loadComplete && !justPlayedPickup && !isDummy && !dontPlayPickupSound2) {
			if (agent != null) {
				gc.audioHandler.Play (agent, "SelectItem");
			} else if (objectReal != null) {
				gc.audioHandler.Play (objectReal, "SelectItem");
			}
			StartCoroutine (JustPlayedPickupTimer());
		}
		dontPlayPickupSound2 = false;
		return itemAdded;
	}
	
	/// <summary>
	/// Opens a 0.05 second window during which the add and move methods skip further pickup sounds.
	/// </summary>
	IEnumerator JustPlayedPickupTimer () {
		justPlayedPickup = true;
		yield return new WaitForSeconds (.05f);
		justPlayedPickup = false;
	}
	
	/// <summary>
	/// Checks for room without placing the item: a stackable item fits when any entry has its name,
	/// and anything fits when a slot is empty. When Money fits, the check also records it as money
	/// found.
	/// </summary>
	public bool hasEmptySlotForItem(InvItem item) {
		bool itemSlotFound = false;
		bool noWeaponPickup = false;
		if (item.stackable) {
			for (int i=0; i<InvItemList.Count; i++) {
				if (InvItemList[i].invItemName == item.invItemName) {
					itemSlotFound = true;
					noWeaponPickup = true;
					break;
				}
			}
		}
		if (!itemSlotFound) {
			for (int i=0; i<InvItemList.Count; i++) {
				if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty) {
					noWeaponPickup = true;
					break;
				}
			}
		}
		if (noWeaponPickup && item.invItemName == "Money") {
			AddToMoneyCount(item);
		}
		return noWeaponPickup;
	}
	
	public bool hasEmptySlot () {
		for (int i=0; i<InvItemList.Count; i++) {
			if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Counts blank slots against numSlots: with 2 empty slots, a request for 3 returns false and a
	/// request for 2 returns true.
	/// </summary>
	public bool hasEmptySlots(int numSlots) {
		int hasEmptySlotsCount = 0;
		for (int i=0; i<InvItemList.Count; i++) {
			if (InvItemList[i].invItemName == null || InvItemList[i].invItemName == string.Empty) {
				hasEmptySlotsCount+= 1;
			}
		}
		if (hasEmptySlotsCount < numSlots) {
			return false;
		} else {
			return true;
		}
	}
	
	public bool isEmpty () {
		for (int i=0; i<InvItemList.Count; i++) {
			if (InvItemList[i].invItemName != null && InvItemList[i].invItemName != string.Empty) {
				return false;
			}
		}
		return true;
	}
	
	public Item DropItem (int slotNum) {
		return DropItem (slotNum, false);
	}
	
	public Item DropItem (int slotNum, bool actionsAfterDrop) {
		return DropItem(InvItemList[slotNum]);
	}
	
	public Item DropItem (InvItem item) {
		return DropItem(item, false);
	}
	
	/// <summary>
	/// Drops a whole stack. It unequips the item, spawns it in the world on the server or asks
	/// objectMult to do so on a client, then clears its slot without refilling the toolbar. Returns
	/// the spawned Item on the server and null on a client.
	/// </summary>
	public Item DropItem (InvItem item, bool actionsAfterDrop) {
		if (item.equipped && item.isWeapon) {
			UnequipWeapon();
		}
		if (item.equipped && item.isArmor) {
			UnequipArmor();
		}
		if (item.equipped && item.isArmorHead) {
			UnequipArmorHead();
		}
		Item droppedItem = null;
		if (gc.serverPlayer) {
			// The item lands at a random offset of 0 to 0.08 on x and y from the owner.
			Vector3 dropPosition = new Vector3(tr.position.x + Random.Range (0f, .08f), tr.position.y + Random.Range (0f, .08f), tr.position.z);
			droppedItem = gc.spawnerMain.SpawnItem(dropPosition, item);
			droppedItem.owner = GetComponent<Agent>();
			droppedItem.SetCantPickUp (false);
			if (actionsAfterDrop) {
				droppedItem.ActionsAfterDrop();
			}
		} else {
			agent.objectMult.DropItem(item, 0, actionsAfterDrop);
		}
		item.autoSortToolbarSlot = -1;
		DestroyItem (item, false);
		MoneyCheck();
		if (gc.serverPlayer && droppedItem.owner != null && droppedItem.owner.isPlayer > 0 && droppedItem.owner.localPlayer) {
			droppedItem.owner.mainGUI.invInterface.justPressedAttackOnInterface = true;
		}
		if (gc.serverPlayer) {
			gc.audioHandler.Play (agent, "DropItem");
		}
		return droppedItem;
	}
	
	public Item DropItemAmount (InvItem item, int amount) {
		return DropItemAmount (item, amount, false);
	}
	
	/// <summary>
	/// Drops part of a stack. On the server the spawned world item gets a fresh InvItem with a
	/// count of 1 that shares the original's contents list. The stack is then reduced by amount,
	/// which destroys the entry when its count falls below 1.
	/// </summary>
	public Item DropItemAmount (InvItem item, int amount, bool actionsAfterDrop) {
		Item droppedItem = null;
		if (gc.serverPlayer) {
			Vector3 dropPosition = new Vector3(tr.position.x + Random.Range (0f, .08f), tr.position.y + Random.Range (0f, .08f), tr.position.z);
			droppedItem = gc.spawnerMain.SpawnItem(dropPosition, item);
			droppedItem.owner = GetComponent<Agent>();
			droppedItem.SetCantPickUp (false);
			InvItem newItem = new InvItem();
			newItem.invItemName = item.invItemName;
			newItem.invItemCount = 1;
			newItem.contents = item.contents;
			newItem.itemType = item.itemType;
			newItem.isWeapon = item.isWeapon;
			newItem.autoSortToolbarSlot = -1;
			newItem.SetupDetails(true);
			droppedItem.invItem = newItem;
			if (actionsAfterDrop) {
				droppedItem.ActionsAfterDrop();
			}
		} else {
			agent.objectMult.DropItem(item, amount, actionsAfterDrop);
		}
	    SubtractFromItemCount (item, amount);
		if (gc.serverPlayer && droppedItem.owner != null && droppedItem.owner.isPlayer > 0 && droppedItem.owner.localPlayer) {
			droppedItem.owner.mainGUI.invInterface.justPressedAttackOnInterface = true;
		}
		if (gc.serverPlayer) {
			gc.audioHandler.Play (agent, "DropItem");
		}
		return droppedItem;
	}
	
	/// <summary>
	/// Spawns an item that is not held in the list, such as one that did not fit in AddItemOrDrop.
	/// Unlike DropItem, it neither unequips nor clears a slot, and it plays no sound.
	/// </summary>
	public Item DropNewItem (InvItem item) {
		Item droppedItem = null;
		if (gc.serverPlayer) {
			Vector3 dropPosition = new Vector3(tr.position.x + Random.Range (0f, .08f), tr.position.y + Random.Range (0f, .08f), tr.position.z);
			droppedItem = gc.spawnerMain.SpawnItem(dropPosition, item);
			droppedItem.owner = GetComponent<Agent>();
			droppedItem.SetCantPickUp (false);
		} else {
			agent.objectMult.DropItem(item, 0, false);
		}
		item.autoSortToolbarSlot = -1;
		if (gc.serverPlayer && droppedItem.owner != null && droppedItem.owner.isPlayer > 0 && droppedItem.owner.localPlayer) {
			droppedItem.owner.mainGUI.invInterface.justPressedAttackOnInterface = true;
		}
		return droppedItem;
	}
	
	/// <summary>
	/// Hands an item to another agent, unequipping it first; an agent employed by this one then
	/// reacts to what it received.
	/// </summary>
	public void GiveItem (InvItem myItem, Agent otherAgent) {
		InvItem giveItem = null;
		if (myItem.equipped && myItem.isWeapon) {
			UnequipWeapon();
		}
		if (myItem.equipped && myItem.isArmor) {
			UnequipArmor();
		}
		if (myItem.equipped && myItem.isArmorHead) {
			UnequipArmorHead();
		}
		// A Cocktail given to an agent whose employer is not this agent is used on the spot. Its
		// contents apply to the receiver, its first content is marked as identified, and one unit
		// is spent.
		if (myItem.invItemName == "Cocktail" && (otherAgent.employer != agent)) {
			myItem.addStatusEffectFromContents(otherAgent, agent);
			gc.syringesIdentified.Add (myItem.contents[0]);

			gc.audioHandler.Play (otherAgent, "UseDrink");
			SubtractFromItemCount (myItem, 1);
			agent.mainGUI.HideInventory();
		} else {
			if (myItem.itemType != "WeaponProjectile" && myItem.itemType != "WeaponMelee" && !myItem.isArmor && !myItem.isArmorHead) {
				// Non-weapon, non-armor stackables pass one unit with their contents, chunks and
				// sectors. Anything else moves whole: a new InvItem is created on the receiver and
				// this one is destroyed.
				if (myItem.stackable || myItem.stackableContents) {
	               giveItem = otherAgent.inventory.AddItem(myItem.invItemName, 1, myItem.contents, myItem.chunks, myItem.sectors, -1, false, false);
					giveItem.autoSortToolbarSlot = -1;
	                SubtractFromItemCount (myItem, 1);
	            } else {
	               	giveItem = otherAgent.inventory.AddItem(myItem);
	                DestroyItem (myItem);
	            }
			} else {
				giveItem = otherAgent.inventory.AddItem(myItem);
	            DestroyItem (myItem);
			}
		}
		MoneyCheck();
		// When the receiver is employed by this agent, a different weapon or armor makes it choose
		// again, food and consumables are used at once, and otherwise this agent plays the select
		// sound.
		if (otherAgent.employer == agent) {
			bool playedPickupSound = true;
			if (myItem.isWeapon && myItem.invItemName != otherAgent.inventory.equippedWeapon.invItemName) {
				otherAgent.inventory.ChooseWeapon();
			} else if (myItem.isArmor && myItem.invItemName != otherAgent.inventory.equippedArmor.invItemName) {
				otherAgent.inventory.ChooseArmor();
			} else if (myItem.isArmorHead && myItem.invItemName != otherAgent.inventory.equippedArmorHead.invItemName) {
				otherAgent.inventory.ChooseArmorHead();
			} else if (myItem.itemType == "Food" || myItem.itemType == "Consumable") {
				giveItem.UseItem();
			} else {
				for (int i=0; i<gc.soundHelperList.Count; i++) {  // Probably not necessary
					if (gc.soundHelperList[i].clipName == "EquipWeapon" || gc.soundHelperList[i].clipName == "EquipArmor") {
						if (gc.soundHelperList[i].clipTicks == 0) {
							playedPickupSound = false;
						}
					}
				}
				if (playedPickupSound && !justPlayedPickup) {
					gc.audioHandler.Play (agent, "SelectItem");
					StartCoroutine (JustPlayedPickupTimer());
				}
			}
			if (playedPickupSound) {
				gc.audioHandler.Play (agent, "SelectItem");
			}
		}
	}
	
	public void SubtractFromItemCount (int slotNum, int amount) {
		SubtractFromItemCount (slotNum, amount, true);
	}
	
	/// <summary>
	/// Spends amount from a slot's count. When the count falls below 1, the item is unequipped, an
	/// emptied WaterPistol is converted, the tutorial is told about an empty WallBypasser, and the
	/// slot is cleared.
	/// </summary>
	public void SubtractFromItemCount (int slotNum, int amount, bool toolbarMove) {
		InvItemList[slotNum].invItemCount -= amount;			
		if (InvItemList[slotNum].invItemCount < 1) {
			if (InvItemList[slotNum].equipped && InvItemList[slotNum].isWeapon) {
				UnequipWeapon();
				WaterPistolOut(InvItemList[slotNum]);
			}
			if (InvItemList[slotNum].equipped && InvItemList[slotNum].isArmor) {
				UnequipArmor();
			}
			if (InvItemList[slotNum].equipped && InvItemList[slotNum].isArmorHead) {
				UnequipArmorHead();
			}
			if (gc.levelType == "Tutorial") {
				if (InvItemList[slotNum].invItemName == "WallBypasser") {
					gc.tutorial.OutOfWallBypassers();
				}
			}
			// toolbarMove decides whether an emptied toolbar slot is refilled from the main slots.
			DestroyItem (slotNum, toolbarMove);
			MoneyCheck();
		}
	}
	
	public void SubtractFromItemCount (InvItem invItem, int amount) {
		SubtractFromItemCount (invItem, amount, true);
	}
	
	/// <summary>
	/// Same steps as the slot overload, applied to the InvItem object, which DestroyItem then finds
	/// by reference.
	/// </summary>
	public void SubtractFromItemCount (InvItem invItem, int amount, bool toolbarMove) {
		invItem.invItemCount -= amount;			
		if (invItem.invItemCount < 1) {
			if (invItem.equipped && invItem.isWeapon) {
				UnequipWeapon();
				WaterPistolOut(invItem);
			}
			if (invItem.equipped && invItem.isArmor) {
				UnequipArmor();
			}
			if (invItem.equipped && invItem.isArmorHead) {
				UnequipArmorHead();
			}
			if (gc.levelType == "Tutorial") {
				if (invItem.invItemName == "WallBypasser") {
					gc.tutorial.OutOfWallBypassers();
				}
			}
			DestroyItem (invItem, toolbarMove);
			MoneyCheck();
		}
	}
	
	/// <summary>
	/// An emptied water pistol becomes a Combine item with no contents and stops counting as a
	/// weapon.
	/// </summary>
	public void WaterPistolOut (InvItem myItem) {
		if (myItem.invItemName == "WaterPistol") {
			myItem.contents.Clear();
			myItem.itemType = "Combine";
			myItem.isWeapon = false;
		}
	}
	
	/// <summary>
	/// Chooses one item to steal, never a weapon or a worn armor type.
	/// </summary>
	public InvItem StealItem () {
		InvItem theItem = null;
		List<InvItem> itemsToSteal = new List<InvItem>();
		string questItem = null;
		bool foundSafe = false;
		bool foundDoor = false;
		foreach (InvItem item in InvItemList) {
			if (item.isWeapon) {

			} else if (item.isArmor || item.isArmorHead) {

			} else if (item.questItem) {
				questItem = item.invItemName;
			} else if (item.invItemName == "SafeCombination") {
				foundSafe = true;
			} else if (item.invItemName == "Key") {
				foundDoor = true; 
			} else if (item.invItemName != string.Empty && item.invItemName != null) {
				itemsToSteal.Add(item);
			}
		}
		// Priority goes to the last quest item found, then a safe combination, then a key, then a
		// random other item. FindItem returns the first entry with that name, and a null result
		// means nothing can be stolen.
		if (questItem != null) {
			theItem = FindItem (questItem);
		} else if (foundSafe) {
			theItem = FindItem ("SafeCombination");
		} else if (foundDoor) {
			theItem = FindItem ("Key");
		} else if (itemsToSteal.Count > 0) {
			string keyName = itemsToSteal[Random.Range(0, itemsToSteal.Count)].invItemName;
			theItem = FindItem (keyName);
		}
		return theItem;
	}
	
	/// <summary>
	/// Wears down the body armor (armorType Normal) or the head armor (Head). At zero, a fixable
	/// piece is unequipped and kept at a count of 0, and any other piece is destroyed. A break
	/// sound and a status text follow, and the best remaining piece is equipped.
	/// </summary>
	public void DepleteArmor (string armorType, int amount) {
		InvItem armor = null;
		if (armorType == "Normal") {
			armor = equippedArmor;
		} else if (armorType == "Head") {
			armor = equippedArmorHead;
		}
		armor.invItemCount-= amount;
		if (armor.invItemCount <= 0) {
			armor.invItemCount = 0;
			if (armorType == "Normal") {
				if (armor.canFix) {
					UnequipArmor();
				} else {
					DestroyItem (armor);
				}
			} else if (armorType == "Head") {
				if (armor.canFix) {
					UnequipArmorHead();
				} else {
					DestroyItem (armor);
				}
			}
			gc.audioHandler.Play (agent, "ArmorBreak");
			gc.spawnerMain.SpawnStatusText (agent, "OutOfArmor", armor.invItemRealName);
			// A player on a client also asks the server to show the status text.
			if (!gc.serverPlayer && agent.isPlayer > 0) {
				agent.objectMult.CallCmdSpawnStatusText ("OutOfArmor", armor.invItemRealName, agent.objectNetID);
			}
			if (armorType == "Normal") {
				ChooseArmor();
			} else if (armorType == "Head") {
				ChooseArmorHead();
			}
		}
	}
	
	/// <summary>
	/// Wears down the equipped melee weapon and replaces it when it breaks.
	/// </summary>
	public void DepleteMelee (int amount) {
		InvItem thisItem = null;
		thisItem = equippedWeapon;
		// Fist, ChloroformHankie, StealingGlove and Handcuffs do not wear out, and
		// depletedDuringThisAttack limits wear to once per attack.
		if (thisItem.invItemName != "Fist" && thisItem.invItemName != "ChloroformHankie" && thisItem.invItemName != "StealingGlove" && thisItem.invItemName != "Handcuffs" && !agent.melee.depletedDuringThisAttack) {
			if (thisItem.itemType == "WeaponMelee" && thisItem.invItemCount != 0) {
				// MeleeLastLonger scales wear by 0.6 and truncates: 5 becomes 3, and 1 becomes 0,
				// so a single point of wear costs nothing.
				float fAmount = (float)amount;
				if (agent.statusEffects.hasTrait ("MeleeLastLonger")) {
					fAmount = fAmount * .6f;
				}
				amount = (int)fAmount;
				thisItem.invItemCount -= amount;
				agent.melee.depletedDuringThisAttack = true;
				if (thisItem.invItemCount <= 0) {
					thisItem.invItemCount = 0;
					gc.audioHandler.Play (agent, "MeleeWeaponBreak");
					gc.spawnerMain.SpawnStatusText (agent, "OutOfAmmo", thisItem.invItemRealName);
					if (!gc.serverPlayer && agent.isPlayer > 0) {
						agent.objectMult.CallCmdSpawnStatusText ("OutOfAmmo", thisItem.invItemRealName, agent.objectNetID);
					}
					DestroyItem (thisItem);
					if (thisItem.canFix) {
						ChooseWeapon();
					} else {
						ChooseWeapon();
						DestroyItem (thisItem);
					}
					if (gc.levelType == "Tutorial") {
						gc.tutorial.OutOfMelee();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Waits for the melee animation to end, then equips a replacement; the old weapon is also
	/// destroyed unless it can be fixed.
	/// </summary>
	public IEnumerator ChooseWeaponAfterMeleeAttack () {
		do {
			yield return null;
		} while (agent.melee.attackAnimPlaying);
		InvItem myMelee = equippedWeapon;
		if (myMelee.canFix) {
			ChooseWeapon();
		} else {
			ChooseWeapon();
			DestroyItem (myMelee);
		}
	}
	
	/// <summary>
	/// Throws an item by hand: it unequips the item, spawns it as a moving Item owned by this
	/// agent, aims it, and starts the throw.
	/// </summary>
	public void ThrowItem (InvItem item, bool gamepadChanges) {
		if (item.equipped && item.isWeapon) {
			UnequipWeapon();
		}
		if (item.equipped && item.isArmor) {
			UnequipArmor();
		}
		if (item.equipped && item.isArmorHead) {
			UnequipArmorHead();
		}
		agent.agentHitboxScript.prevDir = "X";
		Item thrown = null;
		// With gamepadChanges, a one-count copy is thrown and one unit is taken from the
		// interface's thrownItem; otherwise the item object itself is spawned.
		if (gamepadChanges) {
			InvItem newItem = new InvItem();
			newItem.invItemName = item.invItemName;
			newItem.invItemCount = 1;
			newItem.contents = item.contents;
			newItem.itemType = item.itemType;
			newItem.isWeapon = item.isWeapon;
			newItem.autoSortToolbarSlot = -1;
			newItem.SetupDetails(true);
			SubtractFromItemCount (agent.mainGUI.invInterface.thrownItem, 1);
			thrown = gc.spawnerMain.SpawnItem(tr.position, newItem);
		} else {
	        thrown = gc.spawnerMain.SpawnItem(tr.position, item);
		}
		MoneyCheck();
		thrown.owner = GetComponent<Agent>();
		thrown.thrower = thrown.owner;
		thrown.beingThrown = true;
		thrown.throwerReal = thrown.owner;
		thrown.canHitOwner = false;
		thrown.go.layer = 19;
		thrown.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
		Movement movementScript = thrown.GetComponent<Movement>();
		// Players aim at the mouse or the gamepad target and NPCs at their opponent; the throw
		// distance comes from the mouse or target distance.
		if (agent.isPlayer > 0) {
			if (agent.controllerType == "Keyboard") {
				movementScript.RotateToMouse(agent.agentCamera.actualCamera);
			} else {
				movementScript.RotateToObjectOffset(agent.target.gameObject);
			}
		} else {
			movementScript.RotateToObject(agent.opponent.go);
		}
		float maxThrow = 0;
		if (agent.controllerType == "Keyboard") {
			maxThrow = movementScript.GetDistanceMouse(go, agent.agentCamera.actualCamera);
		} else {
			maxThrow = Vector2.Distance(tr.position, agent.targetImage.transform.position);
		}
		// Collisions between the thrown item and the thrower's body and item colliders are turned
		// off, so the item does not strike the thrower as it leaves.
		Physics2D.IgnoreCollision(thrown.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), agent.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), true);
		Physics2D.IgnoreCollision(thrown.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), agent.tr.FindChild ("AgentItemCollider").GetComponent<BoxCollider2D>().GetComponent<Collider2D>(), true);
		movementScript.Throw(maxThrow);
		agent.melee.Throw();
		if (agent.isPlayer > 0) {
			agent.interactionHelper.justThrewItem = true;
		}
		if (item.itemType == "WeaponThrown") {
			thrown.ThrowAsWeapon();
		}
	}
	
	/// <summary>
	/// Throws the equipped weapon or special ability as an item, spends one unit, and returns the
	/// thrown Item (null on clients).
	/// </summary>
	public Item ThrowWeapon (bool gamepadChanges, bool specialAbility, float clientDist, string thrownItemName) {
		InvItem thisItem = null;
		bool destroyItem = false;
		if (specialAbility) {
			thisItem = equippedSpecialAbility;
		} else {
			thisItem = equippedWeapon;
		}
		if (gamepadChanges) {
			InvItem newItem = new InvItem();
			newItem.invItemName = thisItem.invItemName;
			newItem.invItemCount = 1;
			newItem.contents = thisItem.contents;
			newItem.itemType = thisItem.itemType;
			newItem.isWeapon = thisItem.isWeapon;
			newItem.autoSortToolbarSlot = -1;
			newItem.SetupDetails(true);
		}
		Item thrown = null;
		int throwDistance = 0;
		// Only the server spawns and launches the projectile item; clients still spend the unit
		// and call melee.Throw below. A non-empty thrownItemName spawns that item instead of the
		// equipped one and uses its throwDistance.
		if (gc.serverPlayer) {
			if (thrownItemName != string.Empty) {
				InvItem newItem = new InvItem();
				newItem.invItemName = thrownItemName;
				newItem.invItemCount = 1;
				newItem.SetupDetails(true);
				thrown = gc.spawnerMain.SpawnItemWeapon(tr.position, newItem, agent.hoistingObject, GetComponent<Agent>());
				throwDistance = newItem.throwDistance;
			} else {
				thrown = gc.spawnerMain.SpawnItemWeapon(tr.position, thisItem, agent.hoistingObject, GetComponent<Agent>());
				throwDistance = thisItem.throwDistance;
			}
			thrown.thrower = thrown.owner;
			thrown.beingThrown = true;
			thrown.throwerReal = thrown.owner;
			thrown.canHitOwner = false;
			thrown.go.layer = 19;
			thrown.rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
		}
		bool destroyAllItem = false;
		bool firstOfTossItems = false;
		// The last unit (a count of 1 or less) shows an out-of-ammo message and is subtracted,
		// which destroys it; ChooseWeapon then picks a replacement below.
		if (thisItem.invItemCount <= 1) {
			if (thisItem.invItemName != "TossItem") {
				gc.spawnerMain.SpawnStatusText (agent, "OutOfAmmo", thisItem.invItemRealName);
				if (!gc.serverPlayer && agent.isPlayer > 0) {
					agent.objectMult.CallCmdSpawnStatusText ("OutOfAmmo", thisItem.invItemRealName, agent.objectNetID);
				}
				destroyItem = true;
				SubtractFromItemCount(thisItem, 1);
				destroyAllItem = true;
			} else {
				firstOfTossItems = true;
				lastEquippedWeapon.equipped = false;
				EquipWeapon (lastEquippedWeapon, false);
				if (gc.serverPlayer) {
					thrown.itemObject = agent.hoistingObject;
					thrown.mouseable = false;
				}
				agent.hoistingObject = null;
				agent.agentHitboxScript.heldItem2Renderer.sharedMaterial = gc.spawnerMain.itemsMaterial;
				agent.agentHitboxScript.heldItem2.SetSprite(gc.spawnerMain.itemSprites,agent.melee.meleeSprite.GetSpriteIdByName(thisItem.spriteName));
				if (thisItem.particleSystem != null && gc.serverPlayer) {
					Vector3 particleLocalPos = thisItem.particleSystem.transform.localPosition;
					thisItem.particleSystem.transform.SetParent(thrown.transform);
					thisItem.particleSystem.transform.localPosition = particleLocalPos;
					thisItem.particleSystem.transform.localEulerAngles = Vector3.zero;
				}
			}
		} else {
			// With more than one unit left, one is spent; a TossItem stack is not reduced.
			if (thisItem.invItemName != "TossItem") {
				SubtractFromItemCount(thisItem, 1);
				destroyAllItem = true;
			}
		}
		if (destroyItem) {
			ChooseWeapon ();
		}
		if (gc.serverPlayer) {
			float distance2 = 0f;
			Movement movementScript = thrown.GetComponent<Movement>();
			// A throw from a remote client player uses the aim position and distance that client
			// sent; local players and NPCs compute both here.
			if (agent.isPlayer > 0 && !agent.localPlayer) {
				movementScript.RotateToPositionOffset(agent.melee.attackPosition);
				distance2 = clientDist;
			} else {
				if (agent.isPlayer > 0) {
					if (agent.controllerType == "Keyboard") {
						movementScript.RotateToMouse(agent.agentCamera.actualCamera);
					} else {
						if (agent.target.AttackTowardTarget()) {
							thrown.transform.rotation = Quaternion.Euler(0, 0, agent.target.transform.eulerAngles.z);
						} else {
							thrown.transform.rotation = Quaternion.Euler(0, 0, agent.gun.FindWeaponAngleGamepad() - 90);
						}
					}
				} else {
					movementScript.RotateToObjectOffset(agent.opponent.go);
				}
				if (agent.controllerType == "Keyboard") {
					distance2 = movementScript.GetDistanceMouse(go, agent.agentCamera.actualCamera);
				} else if (agent.isPlayer > 0) {
					if (agent.target.AttackTowardTarget()) {
						distance2 = Vector2.Distance(tr.position, agent.targetImage.transform.position);
					} else {
						distance2 = throwDistance;
					}
				} else {
					// NPCs aim 2 units past their opponent, or use the full throwDistance when
					// they have none.
					if (agent.opponent != null) {
						distance2 = Vector2.Distance(agent.tr.position, agent.opponent.tr.position)+2;
					} else {
						distance2 = throwDistance;
					}
				}
			}
			// Distance is capped at throwDistance before the TossItem bonus: throwDistance 8 with
			// an aim distance of 11 gives 8, and 11 for a TossItem.
			if (distance2 > throwDistance) {
				distance2 = throwDistance;
			}
			if (firstOfTossItems) {
				distance2 += 3;
			}
			Physics2D.IgnoreCollision(thrown.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), agent.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), true);
			Physics2D.IgnoreCollision(thrown.GetComponent<CircleCollider2D>().GetComponent<Collider2D>(), agent.tr.FindChild ("AgentItemCollider").GetComponent<BoxCollider2D>().GetComponent<Collider2D>(), true);
			movementScript.Throw(distance2);
		}
		agent.melee.Throw(destroyAllItem, thisItem);
		return thrown;
	}
	
	public void DestroyItem (int slotNum) {
		DestroyItem (slotNum, true);
	}
	
	/// <summary>
	/// Blanks one slot after unequipping its item, then updates the weapon list and the money
	/// reference.
	/// </summary>
	public void DestroyItem (int slotNum, bool toolbarMove) {
		InvItem oldItem = InvItemList[slotNum];
		if (oldItem.equipped && oldItem.isWeapon) {
			UnequipWeapon();
		}
		if (oldItem.equipped && oldItem.isArmor) {
			UnequipArmor();
		}
		if (oldItem.equipped && oldItem.isArmorHead) {
			UnequipArmorHead();
		}
		InvItemList[slotNum] = new InvItem();
		UpdateWeaponList();
		// Emptying a toolbar slot pulls the first toolbar item from the main slots into the
		// toolbar when toolbarMove is true.
		if (toolbarMove && slotNum >= playerInvSlots && slotNum < playerInvSlots+toolbarSlots) {
			for (int i= 0; i<playerInvSlots; i++) {
				if (InvItemList[i].goesInToolbar) {
					MoveItemToToolbar (i);
					break;
				}
			}
		}
		MoneyCheck();
	}
	
	public void DestroyItem (InvItem item) {
		DestroyItem (item, true);
	}
	
	/// <summary>
	/// Finds the item by reference. If it is not in the list, num stays 0, a main slot, so no
	/// toolbar refill happens.
	/// </summary>
	public void DestroyItem (InvItem item, bool toolbarMove) {
		if (item.equipped && item.isWeapon) {
			UnequipWeapon();
		}
		if (item.equipped && item.isArmor) {
			UnequipArmor();
		}
		if (item.equipped && item.isArmorHead) {
			UnequipArmorHead();
		}
		int num = 0;
		for (int i=0; i<InvItemList.Count; i++) {
			if (InvItemList[i] == item) {
				InvItemList[i] = new InvItem();
				UpdateWeaponList();
				num = i;
				break;
			}
		}
		// Auto-sorting players look for the toolbar candidate in the display list; other owners
		// use InvItemList.
		List<InvItem> myList = null;
		if (agent != null) {
			if (InvSlot.autoSort && agent.isPlayer > 0) {
				myList = sortedItemList;
			} else {
				myList = InvItemList;
			}
		} else {
			myList = InvItemList;
		}
		if (toolbarMove && num >= playerInvSlots && num < playerInvSlots+toolbarSlots) {
			for (int i= 0; i<playerInvSlots; i++) {
				if (myList[i].goesInToolbar) {
					MoveItemToToolbar (i);
					break;
				}
			}
		}
		MoneyCheck();
	}
	
	/// <summary>
	/// Blanks every slot and keeps the list's length.
	/// </summary>
	public void DestroyAllItems () {
		for (int i=0; i<InvItemList.Count; i++) {
			InvItemList[i] = new InvItem();
			UpdateWeaponList();
		}
	}
	
	/// <summary>
	/// Puts the item into the slot and ties it to this database and agent, with no unequip or
	/// weapon list update.
	/// </summary>
	public void ReplaceItem (InvItem item, int slotNum) {
		InvItemList[slotNum] = item;
		InvItemList[slotNum].agent = agent;
		InvItemList[slotNum].database = this;
	}
	
	/// <summary>
	/// countChange may be negative; a result of 0 or less destroys the entry.
	/// </summary>
	public void ChangeItemCount (InvItem item, int countChange) {
		item.invItemCount += countChange;
		if (item.invItemCount<= 0) {
			DestroyItem (item);
		}
	}
	
	public void EquipWeapon (InvItem item) {
		EquipWeapon(item, true);
	}
	
	/// <summary>
	/// Equips a weapon (null means the fist), checking trait bans, swapping out the current weapon
	/// and sending the change to the network.
	/// </summary>
	public void EquipWeapon (InvItem item, bool sfx) {
		if (item == null) {
			item = fist;
		}
		// Three trait gates apply. CantUseGuns blocks projectiles. CantUseWeapons blocks
		// everything except the fist and thrown weapons. CantUseWeapons2 blocks everything except
		// the fist, and some agents say a line when it does.
		if (!(item.itemType == "WeaponProjectile") || !agent.statusEffects.hasTrait ("CantUseGuns")) {
			if (!(item.invItemName != "Fist") || !(item.itemType != "WeaponThrown") || !agent.statusEffects.hasTrait("CantUseWeapons")) {
				if (!(item.invItemName != "Fist") || !agent.statusEffects.hasTrait("CantUseWeapons2")) {
					// An item that is already equipped, or one with a count of 0, is ignored.
					// UnequipWeapon runs with dontUnequipMulti true, so only the EquipItem message
					// below reaches the network. EnsureEquippedWeapon sets the flag on
					// equippedWeapon again one frame later.
					if (!item.equipped && item.invItemCount > 0) {
						UnequipWeapon (sfx, true);
						item.equipped = true;
						StartCoroutine (EnsureEquippedWeapon());
						equippedWeapon = item;
						if (gc.serverPlayer) {
							agent.objectMult.NetworkequippedWeapon = item.invItemName;
						}
						bool doNotPlayPickupSound = false;
						// The equip sound is skipped when an AmmoOut sound helper shows clipTicks
						// of 0, during loading, or when sfx is false.
						for (int i=0; i<gc.soundHelperList.Count; i++) {  // Maybe not necessary
							if (gc.soundHelperList[i].clipName == "AmmoOut") {
								if (gc.soundHelperList[i].clipTicks == 0) {
									doNotPlayPickupSound = true;
								}
							}
						}
						if (doNotPlayPickupSound == false && gc.loadComplete && sfx) {
							gc.audioHandler.Play (agent, "EquipWeapon");
						}
						if (equippedWeapon != fist) {
							fist.equipped = false;
						}
						StartCoroutine (EquipItemAnim(item));
						// TossItem is never remembered as the last weapon, so throwing a hoisted
						// object can return to the weapon held before it.
						if (item.invItemName != "TossItem") {
							lastEquippedWeapon = item;
							lastEquippedWeaponType = item.itemType;
						}
						if (gc.multiplayerMode) {
							agent.objectMult.EquipItem (item);
						}
					}
				} else {
					if (agent.agentName == "Gorilla") {
						agent.SayDialogue ("CantUseGuns");
					} else if (agent.agentName == "Doctor" || agent.agentName == "WerewolfB") {
						agent.SayDialogue ("CantUseWeapons");
					}
				}
			}
		}
	}
	
	public void EquipArmor (InvItem item) {
		EquipArmor(item, true);
	}
	
	/// <summary>
	/// Null is ignored. Otherwise this follows EquipWeapon without trait gates: it silently
	/// replaces the current armor, sets the flags, applies the item's armor functions and updates
	/// the local player's buff display.
	/// </summary>
	public void EquipArmor (InvItem item, bool sfx) {
		if (item == null) {
			return;
		}
		if (!item.equipped && item.invItemCount > 0) {
			UnequipArmor (sfx, true);
			item.equipped = true;
			equippedArmor = item;
			if (gc.serverPlayer) {
				agent.objectMult.NetworkequippedArmor = item.invItemName;
			}
			StartCoroutine (EnsureEquippedArmor());
			bool doNotPlayPickupSound = false;
			for (int i=0; i<gc.soundHelperList.Count; i++) {  // Maybe not necessary
				if (gc.soundHelperList[i].clipName == "ArmorBreak") {
					if (gc.soundHelperList[i].clipTicks == 0) {
						doNotPlayPickupSound = true;
					}
				}
			}
			if (doNotPlayPickupSound == false && gc.loadComplete && sfx) {
				gc.audioHandler.Play (agent, "EquipArmor");
			}
			item.itemFunctions.EquipArmor(item, agent);
			agent.agentHitboxScript.prevDir = "X";
			if (agent.isPlayer > 0 && agent.localPlayer) {
				buffDisplay.AddArmor("Armor");
			}
			StartCoroutine (EquipItemAnim(item));
			if (gc.multiplayerMode) {
				agent.objectMult.EquipItem (item);
			}
		}
	}
	
	public void EquipArmorHead (InvItem item) {
		EquipArmorHead(item, true);
	}
	
	/// <summary>
	/// Head armor version of EquipArmor, with the same steps and the ArmorHead buff entry.
	/// </summary>
	public void EquipArmorHead (InvItem item, bool sfx) {
		if (item == null) {
			return;
		}
		if (!item.equipped && item.invItemCount > 0) {
			UnequipArmorHead (sfx, true);
			item.equipped = true;
			equippedArmorHead = item;
			if (gc.serverPlayer) {
				agent.objectMult.NetworkequippedArmorHead = item.invItemName;
			}
			StartCoroutine (EnsureEquippedArmorHead());
			bool doNotPlayPickupSound = false;
			for (int i=0; i<gc.soundHelperList.Count; i++) {  // Maybe not necessary
				if (gc.soundHelperList[i].clipName == "ArmorBreak") {
					if (gc.soundHelperList[i].clipTicks == 0) {
						doNotPlayPickupSound = true;
					}
				}
			}
			if (doNotPlayPickupSound == false && gc.loadComplete && sfx) {
				gc.audioHandler.Play (agent, "EquipArmor");
			}
			item.itemFunctions.EquipArmor(item, agent);
			agent.agentHitboxScript.prevDir = "X";
			if (agent.isPlayer > 0 && agent.localPlayer) {
				buffDisplay.AddArmor("ArmorHead");
			}
			StartCoroutine (EquipItemAnim(item));
			if (gc.multiplayerMode) {
				agent.objectMult.EquipItem (item);
			}
		}
	}

	/// <summary>
	/// Sets the equipped flag again on whatever is equipped, one frame after an equip.
	/// </summary>
	IEnumerator EnsureEquippedWeapon () {
		yield return null;
		if (equippedWeapon != null) {
			equippedWeapon.equipped = true;
		}
	}

	IEnumerator EnsureEquippedArmor () {
		yield return null;
		if (equippedArmor != null) {
			equippedArmor.equipped = true;
		}
	}

	IEnumerator EnsureEquippedArmorHead () {
		yield return null;
		if (equippedArmorHead != null) {
			equippedArmorHead.equipped = true;
		}
	}

	public void UnequipWeapon () {
		UnequipWeapon(true, false);
	}
	
	public void UnequipWeapon (bool sfx) {
		UnequipWeapon(sfx, false);
	}
    
	/// <summary>
	/// Clears the equipped flag on each equipped weapon in the list that belongs to this agent and
	/// resets equippedWeapon to the fist. The sound plays first, even when nothing was equipped.
	/// </summary>
	public void UnequipWeapon (bool sfx, bool dontUnequipMulti) {
        if (agent != null) {
            bool doNotPlayPickupSound = false;
            for (int i=0; i<gc.soundHelperList.Count; i++) {  // Maybe not necessary
                if (gc.soundHelperList[i].clipName == "AmmoOut") {
                    if (gc.soundHelperList[i].clipTicks == 0) {
                        doNotPlayPickupSound = true;
                    }
                }
            }
            if (doNotPlayPickupSound == false && gc.loadComplete && sfx) {
                gc.audioHandler.Play (agent, "EquipWeapon");
            }
			foreach (InvItem item in InvItemList) {
				if (item.equipped && item.isWeapon) {
					if (item.agent == agent) {
						item.equipped = false;
						if (gc.multiplayerMode && !dontUnequipMulti) {
							agent.objectMult.UnequipItem (item);
						}
					}
					equippedWeapon = fist;
					if (gc.serverPlayer) {
                        agent.objectMult.NetworkequippedWeapon = "Fist";
					}
				}
			}
			// The local player's dragged item gets the same treatment when it is an equipped
			// weapon.
			if (agent.isPlayer > 0 && agent.localPlayer) {
				if (invInterface.draggedItem.activeSelf && invInterface.draggedInvItem.equipped && invInterface.draggedInvItem.isWeapon) {
					invInterface.draggedInvItem.equipped = false;
	                equippedWeapon = fist;
	                if (gc.serverPlayer) {
	                    agent.objectMult.NetworkequippedWeapon = "Fist";
	                }
					if (gc.multiplayerMode && !dontUnequipMulti) {
						agent.objectMult.UnequipItem (invInterface.draggedInvItem);
					}
				}
			}
		}
	}

	public void UnequipArmor () {
		UnequipArmor(true, false);
	}
	
	public void UnequipArmor (bool sfx) {
		UnequipArmor(sfx, false);
	}
	
	/// <summary>
	/// For each equipped body armor in the list, this resets equippedArmor to null, runs the item's
	/// UnequipArmor function, updates the buff display and the sound, and tells the network unless
	/// dontUnequipMulti is set.
	/// </summary>
	public void UnequipArmor (bool sfx, bool dontUnequipMulti) {
		if (agent != null) {
			foreach (InvItem item in InvItemList) {
				if (item.equipped && item.isArmor) {
					if (item.agent == agent) {
						item.equipped = false;
					}
					equippedArmor = null;
					if (gc.serverPlayer) {
						agent.objectMult.NetworkequippedArmor = string.Empty;
					}
					item.itemFunctions.UnequipArmor(item, agent);
					agent.agentHitboxScript.prevDir = "X";
					if (agent.isPlayer > 0 && agent.localPlayer) {
						buffDisplay.RemoveArmor("Armor");
					}
					bool doNotPlayPickupSound = false;
					for (int i=0; i<gc.soundHelperList.Count; i++) {  // Maybe not necessary
						if (gc.soundHelperList[i].clipName == "ArmorBreak") {
							if (gc.soundHelperList[i].clipTicks == 0) {
								doNotPlayPickupSound = true;
							}
						}
					}
					if (doNotPlayPickupSound == false && gc.loadComplete && sfx) {
						gc.audioHandler.Play (agent, "EquipArmor");
					}
					if (gc.multiplayerMode && !dontUnequipMulti) {
						agent.objectMult.UnequipItem (item);
					}
				}
			}
			// The local player's dragged item is handled the same way when it is equipped body
			// armor.
			if (agent.isPlayer > 0 && agent.localPlayer) {
				if (invInterface.draggedItem.activeSelf && invInterface.draggedInvItem.equipped && invInterface.draggedInvItem.isArmor) {
					if (gc.multiplayerMode && !dontUnequipMulti) {
						agent.objectMult.UnequipItem (invInterface.draggedInvItem);
					}
					invInterface.draggedInvItem.equipped = false;
					equippedArmor = null;
					if (gc.serverPlayer) {
						agent.objectMult.NetworkequippedArmor = string.Empty;
					}
					bool doNotPlayPickupSound = false;
					for (int i=0; i<gc.soundHelperList.Count; i++) {  // Maybe not necessary
						if (gc.soundHelperList[i].clipName == "ArmorBreak") {
							if (gc.soundHelperList[i].clipTicks == 0) {
								doNotPlayPickupSound = true;
							}
						}
					}
					if (doNotPlayPickupSound == false && gc.loadComplete && sfx) {
						gc.audioHandler.Play (agent, "EquipArmor");
					}
					invInterface.draggedInvItem.itemFunctions.UnequipArmor(invInterface.draggedInvItem, agent);
					if (agent.isPlayer > 0) {
						buffDisplay.RemoveArmor("Armor");
					}
				}
			}
		}
	}
	
	public void UnequipArmorHead () {
		UnequipArmorHead(true, false);
	}
	
	public void UnequipArmorHead (bool sfx) {
		UnequipArmorHead(sfx, false);
	}
	
	/// <summary>
	/// Head armor version of UnequipArmor, clearing equippedArmorHead and the ArmorHead buff entry.
	/// </summary>
	public void UnequipArmorHead (bool sfx, bool dontUnequipMulti) {
		if (agent != null) {
			foreach (InvItem item in InvItemList) {
				if (item.equipped && item.isArmorHead) {
					if (item.agent == agent) {
						item.equipped = false;
					}
					equippedArmorHead = null;
					if (gc.serverPlayer) {
						agent.objectMult.NetworkequippedArmorHead = string.Empty;
					}
					item.itemFunctions.UnequipArmor(item, agent);
					agent.agentHitboxScript.prevDir = "X";
					if (agent.isPlayer > 0 && agent.localPlayer) {
						buffDisplay.RemoveArmor("ArmorHead");
					}
					bool doNotPlayPickupSound = false;
					for (int i=0; i<gc.soundHelperList.Count; i++) {  // Maybe not necessary
						if (gc.soundHelperList[i].clipName == "ArmorBreak") {
							if (gc.soundHelperList[i].clipTicks == 0) {
								doNotPlayPickupSound = true;
							}
						}
					}
					if (doNotPlayPickupSound == false && gc.loadComplete && sfx) {
						gc.audioHandler.Play (agent, "EquipArmor");
					}
					if (gc.multiplayerMode && !dontUnequipMulti) {
						agent.objectMult.UnequipItem (item);
					}
				}
			}
			if (agent.isPlayer > 0 && agent.localPlayer) {
				if (invInterface.draggedItem.activeSelf && invInterface.draggedInvItem.equipped && invInterface.draggedInvItem.isArmorHead) {
					if (gc.multiplayerMode && !dontUnequipMulti) {
						agent.objectMult.UnequipItem (invInterface.draggedInvItem);
					}
					invInterface.draggedInvItem.equipped = false;
					equippedArmorHead = null;
					if (gc.serverPlayer) {
						agent.objectMult.NetworkequippedArmorHead = string.Empty;
					}
					bool doNotPlayPickupSound = false;
					for (int i=0; i<gc.soundHelperList.Count; i++) {  // Maybe not necessary
						if (gc.soundHelperList[i].clipName == "ArmorBreak") {
							if (gc.soundHelperList[i].clipTicks == 0) {
								doNotPlayPickupSound = true;
							}
						}
					}
					if (doNotPlayPickupSound == false && gc.loadComplete && sfx) {
						gc.audioHandler.Play (agent, "EquipArmor");
					}
					invInterface.draggedInvItem.itemFunctions.UnequipArmor(invInterface.draggedInvItem, agent);
					if (agent.isPlayer > 0) {
						buffDisplay.RemoveArmor("ArmorHead");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Waits one frame, so the slot number has been assigned, then plays the equip flash over the
	/// item's slot. Main-inventory slots animate only while the inventory is open. For non-keyboard
	/// players, a slot numbered 20 or higher also animates slot slotNum+5. During loading it only
	/// yields.
	/// </summary>
	public IEnumerator EquipItemAnim(InvItem item) {
		if (gc.loadComplete) {
			yield return null;
			if (item.slotNum != -1) {
				InvSlot mySlot = agent.mainGUI.invInterface.Slots[item.slotNum];
				if (mySlot.slotType != "Player" || agent.mainGUI.openedInventory) {
					agent.gc.spawnerMain.SpawnUIAnim("EquipItem", mySlot.tr.position, mySlot.itemImage.sprite, agent.mainGUI);
				}
				if (item.slotNum >= 20 && agent.controllerType != "Keyboard" && !agent.mainGUI.openedInventory) {
					InvSlot mySlot2 = agent.mainGUI.invInterface.Slots[item.slotNum+5];
					agent.gc.spawnerMain.SpawnUIAnim("EquipItem", mySlot2.tr.position, mySlot2.itemImage.sprite, agent.mainGUI);
				}
			}
		} else {
			yield return null;
		}
	}
	
	/// <summary>
	/// Refreshes the nine wheel images around the equipped weapon for the first image at curPos 0,
	/// wrapping through weaponList in both directions.
	/// </summary>
	public void UpdateWeaponSelectImages () {
		if (gc.loadComplete) {
			foreach (WeaponSelectImage weaponImage in weaponSelectImageList) {
				if (weaponImage.curPos == 0) {
					int weaponIndex = 0;
					foreach (InvItem weapon in weaponList) {
						if (weapon == equippedWeapon) {
							break;
						}
						weaponIndex += 1;
					}
					// Images 4 to 8 get the equipped weapon and the next four, and images 3 down
					// to 0 get the previous four. Example: with weaponList [Fist, Pistol, Sword]
					// and Pistol equipped, images 4–8 show Pistol, Sword, Fist, Pistol, Sword and
					// images 3–0 show Fist, Sword, Pistol, Fist.
					int weaponSelectIndex = 4;
					int tempWeaponIndex = weaponIndex;
					weaponSelectImageList.Sort();
					for (int i=0; i<5; i++) {
						if (weaponSelectIndex > 8) {
							weaponSelectIndex = 0;
						}
						if (weaponIndex >= weaponList.Count) {
							weaponIndex = 0;
						}
						weaponSelectImageList[weaponSelectIndex].item = weaponList[weaponIndex];
						weaponSelectImageList[weaponSelectIndex].SwitchImage();
						weaponSelectIndex+= 1;
						weaponIndex+= 1;
					}
					weaponSelectIndex = 3;
					weaponIndex = tempWeaponIndex-1;
					for (int i=8; i>4; i--) {
						if (weaponSelectIndex < 0) {
							weaponSelectIndex = 8;
						}
						if (weaponIndex < 0) {
							weaponIndex = weaponList.Count-1;
						}
						weaponSelectImageList[weaponSelectIndex].item = weaponList[weaponIndex];
						weaponSelectImageList[weaponSelectIndex].SwitchImage();
						weaponSelectIndex-=1;
						weaponIndex-= 1;
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Steps the equipped weapon up or down weaponList with wrap-around, for living, non-ghost
	/// agents.
	/// </summary>
	public void cycleWeapon (string type) {
		// Nothing happens while hoisting an object; during a melee animation the cycle waits for
		// the animation to end.
		if (agent.hoistingObject != null) {
			// Nothing
		} else if (agent.melee.attackAnimPlaying) {
			StartCoroutine (CycleWeaponAfterAttack(type));
		} else {
			// The first call runs one Down and one Up cycle, which normally lands back on the
			// starting weapon, before the requested cycle.
			if (!cycledWeapon) {
				cycledWeapon = true;
				cycleWeapon ("Down");
				cycleWeapon ("Up");
			}
			if (!agent.dead && !agent.ghost) {
				UpdateWeaponList();
				gc.audioHandler.Play (agent, "EquipWeapon");
				int index = 0;
				// The current position is found by matching the equipped weapon's name.
				foreach (InvItem item in weaponList) {
					if (item.invItemName == equippedWeapon.invItemName) {
						break;
					}
					index += 1;
				}
				if (type == "Up") {
					foreach (WeaponSelectImage image in weaponSelectImageList) {
						image.SelectUp();
					}
					// Example: with [Fist, Knife, Pistol] and the fist equipped, Up wraps to
					// Pistol; from Pistol, Down wraps back to Fist.
					if (index == 0) {
						EquipWeapon(weaponList[weaponList.Count-1]);
					} else {
						EquipWeapon(weaponList[index-1]);
					}
					UpdateWeaponSelectImages();
				}
				if (type == "Down") {
					foreach (WeaponSelectImage image in weaponSelectImageList) {
						image.SelectDown();
					}
					if (index == weaponList.Count-1) {
						EquipWeapon(weaponList[0]);
					} else { 
						try {
							EquipWeapon(weaponList[index+1]);
						} catch {
							Debug.LogError ("weaponIndex: " + index + " weaponList.Count: " + weaponList.Count);
							Debug.LogError ("Current weapon: " + weaponList[index]); 
						} 
					}
					UpdateWeaponSelectImages();
				}
				if (gc.levelType == "Tutorial") {
					gc.tutorial.CycleWeapon();
				}
			}
		}
	}
	
	public IEnumerator CycleWeaponAfterAttack (string type) {
		do {
			yield return null;
		} while (agent.melee.attackAnimPlaying);
		yield return null;
		cycleWeapon (type);
	}
	
	/// <summary>
	/// Runs after a pickup. A toolbar item held by a player or the DummyAgent moves to the toolbar,
	/// and a weapon, body armor or head armor is equipped when nothing of that kind is in use (the
	/// fist for weapons), unless a player's item is dontAutomaticallySelect or traits forbid it.
	/// Since the only yield comes last, StartCoroutine does all this during the calling add.
	/// </summary>
	public IEnumerator ChooseAfterPickup (InvItem newItem) {
		if (agent != null) {
			if (newItem.goesInToolbar) {
				if (agent.isPlayer > 0 || agent.name == "DummyAgent") {
					for (int i=0; i<playerInvSlots; i++) {
						if (InvItemList[i] == newItem) {
							MoveItemToToolbar (i);
							break;
						}
					}
				}
			}
			if (newItem.isWeapon && equippedWeapon.invItemName == "Fist") {
				if (!newItem.dontAutomaticallySelect || agent.isPlayer <= 0) {
					if (gc.loadComplete) {
						if (!(newItem.itemType == "WeaponProjectile") || !agent.statusEffects.hasTrait ("CantUseGuns")) {
							if (!agent.statusEffects.hasTrait ("CantUseWeapons") && !agent.statusEffects.hasTrait ("CantUseWeapons2")) {
								EquipWeapon(newItem);
							}
						}
					}
				}
			}
			if (newItem.isArmor && equippedArmor == null && gc.loadComplete) {
				if (!newItem.dontAutomaticallySelect || agent.isPlayer <= 0) {
					EquipArmor(newItem);
				}
			}
			if (newItem.isArmorHead &&  equippedArmorHead == null && gc.loadComplete) {
				if (!newItem.dontAutomaticallySelect || agent.isPlayer <= 0) {
					EquipArmorHead(newItem);
				}
			}
		}
		yield return null;
	}
	
	public void ChooseWeapon () {
		ChooseWeapon(false);
	}
	
	/// <summary>
	/// Equips the best usable weapon by hierarchy; noGuns and the weapon traits narrow the
	/// candidates.
	/// </summary>
	public void ChooseWeapon (bool noGuns) {
		if (agent.isPlayer > 0) {
			UpdateWeaponList();
		}
		InvItem bestGun = null;
		InvItem bestMelee = null;
		float bestGunHierarchy = 0;
		float bestMeleeHierarchy = 0;
		bool noMelee = false;
		bool noGuns2 = false;
		if (agent.statusEffects.hasTrait ("CantUseGuns")) {
			noGuns = true;
		}
		if (agent.statusEffects.hasTrait ("CantUseWeapons") || agent.statusEffects.hasTrait ("CantUseWeapons2")) {
			noGuns = true;
			noMelee = true;
		}
		if (agent.statusEffects.hasTrait ("CantUseWeapons2")) {
			noGuns = true;
			noMelee = true;
			noGuns2 = true;
		}
		foreach (InvItem item in InvItemList) {
			if (item.itemType == "WeaponProjectile" && item.hierarchy > bestGunHierarchy && !noGuns && item.invItemCount > 0) {
				if (!item.dontAutomaticallySelect || agent.isPlayer <= 0) {
					// Players get a gun automatically only when their last equipped weapon type
					// was WeaponProjectile. An item needs a hierarchy above 0 to be picked at all.
					if (agent.isPlayer <= 0 || item.itemType == lastEquippedWeaponType) {
						bestGun = item;
						bestGunHierarchy = item.hierarchy;
					}
				}
			}
			if (item.itemType == "WeaponMelee" && item.hierarchy > bestMeleeHierarchy && !noMelee && item.invItemCount > 0) {
				if (!item.dontAutomaticallySelect || agent.isPlayer <= 0) {
					bestMelee = item;
					bestMeleeHierarchy = item.hierarchy;
				}
			}
		}
		// A gun wins over melee unless a player is holding a non-fist melee weapon; with neither
		// available, the fist is equipped.
		if (bestGun != null && (agent.isPlayer <= 0 || equippedWeapon.itemType != "WeaponMelee" || equippedWeapon == fist)) {
			EquipWeapon(bestGun);
		} else if (bestMelee != null) {
			EquipWeapon(bestMelee);
		} else {
			EquipWeapon(fist);
		}
	}
	
	/// <summary>
	/// Equips the usable body armor with the highest hierarchy above 0, skipping a player's
	/// dontAutomaticallySelect pieces. Nothing changes when no piece qualifies.
	/// </summary>
	public void ChooseArmor () {
		InvItem bestArmor = null;
		float bestArmorHierarchy = 0;
		foreach (InvItem item in InvItemList) {
			if (item.isArmor && item.hierarchy > bestArmorHierarchy && item.invItemCount > 0) {
				if (!item.dontAutomaticallySelect || agent.isPlayer <= 0) {
					bestArmor = item;
					bestArmorHierarchy = item.hierarchy;
				}
			}
		}
		if (bestArmor != null) {
			EquipArmor(bestArmor);
		}
	}
	
	/// <summary>
	/// Head armor version of ChooseArmor.
	/// </summary>
	public void ChooseArmorHead () {
		InvItem bestArmor = null;
		float bestArmorHierarchy = 0;
		foreach (InvItem item in InvItemList) {
			if (item.isArmorHead && item.hierarchy > bestArmorHierarchy && item.invItemCount > 0) {
				if (!item.dontAutomaticallySelect || agent.isPlayer <= 0) {
					bestArmor = item;
					bestArmorHierarchy = item.hierarchy;
				}
			}
		}
		if (bestArmor != null) {
			EquipArmorHead(bestArmor);
		}
	}
	
	/// <summary>
	/// Uses one health item that would not overheal the agent, unless the agent has
	/// BloodRestoresHealth or CantInteract.
	/// </summary>
	public void ChooseHealthItem () {
		if (!agent.statusEffects.hasTrait ("BloodRestoresHealth") && !agent.statusEffects.hasTrait ("CantInteract")) {
			List<InvItem> healthItems = new List<InvItem>();
			foreach (InvItem item in InvItemList) {
				if (item.itemType == "Food" || item.Categories.Contains("Health")) {
					healthItems.Add(item);
				}
			}
			InvItem bestHealthItem = null;
			int bestHealthItemVal = 0;
			foreach (InvItem item in healthItems) {
				int itemHealthChange = item.itemFunctions.DetermineHealthChange (item, agent);
				// An item qualifies only when its full heal fits: at health 80 of 100, an item
				// healing 30 fails (80 <= 70 is false), while one healing 15 passes.
				if (agent.health <= agent.healthMax-itemHealthChange) {
					if (item.healthChange > bestHealthItemVal) {
						bestHealthItem = item;
						bestHealthItemVal = itemHealthChange;
					}
				}
			}
			if (bestHealthItem != null) {
				gc.spawnerMain.SpawnStatusText (agent, "UseItem", bestHealthItem.invItemRealName);
				bestHealthItem.UseItem();
				if (gc.levelType == "Tutorial") {
					gc.tutorial.QuickHealth();
				}
			}
		}
	}
	
	/// <summary>
	/// Makes the given agent say InventoryFull and play the CantDo sound.
	/// </summary>
	public void PlayerFullResponse (Agent myAgent) {
		myAgent.SayDialogue("InventoryFull");
		gc.audioHandler.Play (myAgent, "CantDo");
	}
	
	/// <summary>
	/// Points money at the last Money entry in the list, or at moneyEmpty when none is left, so
	/// money stops referring to an entry that has left the list.
	/// </summary>
	public void MoneyCheck () {
		bool foundMoney = false;
		foreach (InvItem item in InvItemList) {
			if (item.invItemName == "Money") {
				money = item;
				foundMoney = true;
			}
		}
		if (!foundMoney) {
			money = moneyEmpty;
		}
	}
	
	/// <summary>
	/// Adds an item's count to the local player's moneyFound statistic once, guarded by
	/// addedToMoneyCount, and only after loading. Money whose item.agent is a player is not
	/// counted, which is why AddItem clears newItem.agent around its call.
	/// </summary>
	public void AddToMoneyCount (InvItem item) {
		if (agent != null) {
			if (!item.addedToMoneyCount && gc.loadComplete) {
				bool counted = false;
				if (agent.isPlayer > 0) {
					if (item.agent == null) {
						counted = true;
					} else if (item.agent.isPlayer == 0) {
						counted = true;
					}
				}
				if (counted) {
					if (agent.localPlayer) {
						gc.sessionData.endStats[agent.isPlayer].moneyFound += item.invItemCount;
						item.addedToMoneyCount = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Compares names exactly, so a blank slot matches only a null or empty itemName.
	/// </summary>
	public bool HasItem (string itemName) {
		for (int i=0; i<InvItemList.Count; i++) {
			if (InvItemList[i].invItemName == itemName) {
				return true;
			}
		}
		return false;
	}

	public InvItem FindItem (string itemName) {
		for (int i=0; i<InvItemList.Count; i++) {
			if (InvItemList[i].invItemName == itemName) {
				return InvItemList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Rebuilds the cycle for players only. It takes the fist plus each weapon with a count above 0
	/// that the traits allow: CantUseGuns drops projectiles, CantUseWeapons drops projectile and
	/// melee weapons, and CantUseWeapons2 drops every item weapon. It then sorts the list and
	/// refreshes the wheel.
	/// </summary>
	public void UpdateWeaponList () {
		bool noGuns = false;
		if (agent != null) {
			bool noMelee = false;
			bool noGuns2 = false;
			if (agent.statusEffects.hasTrait ("CantUseGuns")) {
				noGuns = true;
			}
			if (agent.statusEffects.hasTrait ("CantUseWeapons")) {
				noGuns = true;
				noMelee = true;
			}
			if (agent.statusEffects.hasTrait ("CantUseWeapons2")) {
				noGuns2 = true;
			}
			if (agent.isPlayer > 0) {
				weaponList.Clear ();
				weaponList.Add(fist);
				foreach (InvItem gun in InvItemList) {
					if (gun.isWeapon && gun.invItemCount > 0) {
						if (!noGuns || gun.itemType != "WeaponProjectile") {
							if (!noMelee || gun.itemType != "WeaponMelee") {
								if (!noGuns2) {
									weaponList.Add (gun);
								}
							}
						}
					}
				}
				weaponList.Sort();
				UpdateWeaponSelectImages();
			}
		}
	}
	
	/// <summary>
	/// Builds an item by name with empty contents, then adds it when there is room or drops it at
	/// the owner's feet otherwise.
	/// </summary>
	public void AddItemOrDrop (string itemName, int itemCount) {
		InvItem newItem = new InvItem();
		newItem.invItemName = itemName;
		newItem.invItemCount = itemCount;
		newItem.contents.Clear();
		newItem.SetupDetails(false);
		if (hasEmptySlotForItem(newItem)) {
			AddItem (newItem);
		} else {
			DropNewItem(newItem);
		}
	}
	
	public void AddItemOrDrop (InvItem item) {
		if (hasEmptySlotForItem(item)) {
			AddItem(item);
		} else {
			DropNewItem(item);
		}
	}
	
	/// <summary>
	/// Adds a copy of an existing InvItem through the name-based AddItem, then copies over the
	/// fields that path does not carry (network ID, equipped flag, type, codes, chunks and sectors,
	/// key contents, toolbar index).
	/// </summary>
	public InvItem AddItem (InvItem item) {
		InvItem returnItem = AddItem (item.invItemName, item.invItemCount, item.contents, item.chunks, item.sectors, -1, true, false);
		returnItem.itemNetID = item.itemNetID;
		returnItem.equipped = item.equipped;
		returnItem.itemType = item.itemType;
		returnItem.isWeapon = item.isWeapon;
		returnItem.tiedToItemCode = item.tiedToItemCode;
		returnItem.identifiedContents = item.identifiedContents;
		returnItem.specificChunk = item.specificChunk;
		returnItem.specificSector = item.specificSector;
		for (int i=0; i<item.chunks.Count; i++) {
			returnItem.chunks.Add(item.chunks[i]);
		}
		for (int i=0; i<item.sectors.Count; i++) {
			returnItem.sectors.Add(item.sectors[i]);
		}
		if (item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination") {
			foreach (string contentPiece in item.contents) {
				if (!returnItem.contents.Contains(contentPiece)) {
					returnItem.contents.Add (contentPiece);
				}
			}
		}
		returnItem.autoSortToolbarSlot = item.autoSortToolbarSlot;
		return returnItem;
	}
	
	/// <summary>
	/// Same as AddItem(InvItem), but targets a given slot and passes puttingBack on, which skips
	/// the auto-choose step.
	/// </summary>
	public InvItem AddItem (InvItem item, int slotNum, bool puttingBack) {
		InvItem returnItem = AddItem (item.invItemName, item.invItemCount, item.contents, item.chunks, item.sectors, slotNum, true, puttingBack);
		returnItem.itemNetID = item.itemNetID;
		returnItem.equipped = item.equipped;
		returnItem.itemType = item.itemType;
		returnItem.isWeapon = item.isWeapon;
		returnItem.tiedToItemCode = item.tiedToItemCode;
		returnItem.identifiedContents = item.identifiedContents;
		returnItem.specificChunk = item.specificChunk;
		returnItem.specificSector = item.specificSector;
		for (int i=0; i<item.chunks.Count; i++) {
			returnItem.chunks.Add(item.chunks[i]);
		}
		for (int i=0; i<item.sectors.Count; i++) {
			returnItem.sectors.Add(item.sectors[i]);
		}
		if (item.invItemName == "Key" || item.invItemName == "KeyCard" || item.invItemName == "SafeCombination") {
			foreach (string contentPiece in item.contents) {
				if (!returnItem.contents.Contains(contentPiece)) {
					returnItem.contents.Add (contentPiece);
				}
			}
		}
		returnItem.autoSortToolbarSlot = item.autoSortToolbarSlot;
		return returnItem;
	}
	
	public InvItem AddItem (string itemName, int itemCount) {
		return AddItem (itemName, itemCount, null, null, null, -1, false, false);
	}
	
	/// <summary>
	/// Sets both one-shot pickup mutes, which AddItem and AddItemAtEmptySlot each clear after one
	/// add.
	/// </summary>
	public void DontPlayPickupSounds (bool yesNo) {
		dontPlayPickupSound = yesNo;
		dontPlayPickupSound2 = yesNo;
	}
	
	/// <summary>
	/// Main add path. It builds a fresh InvItem, stacks it onto an existing entry of the same name
	/// when the item type allows, or else places it through AddItemAtEmptySlot or directly into
	/// slotNumber. It then refreshes the weapon list and money, records money found, auto-chooses,
	/// and plays the pickup sound.
	/// </summary>
	public InvItem AddItem (string itemName, int itemCount, List<string> contents, List<int> chunks, List<int> sectors, int slotNumber, bool notNew, bool puttingBack) {
		InvItem newItem = new InvItem ();
		newItem.invItemName = itemName;
		newItem.invItemCount = itemCount;
		if (contents != null) {
			newItem.contents = contents;
		}
		if (CompareTag ("Agent")) {
			newItem.agent = agent;
		} else if (CompareTag ("ObjectReal")) {
			newItem.objectReal = objectReal;
		}
		if (agent != null) {
			newItem.invInterface = agent.mainGUI.invInterface;
		} else if (objectReal != null) {
			newItem.invInterface = objectReal.mainGUI.invInterface;
		}
		// ItemSetup runs before the stack test, because stackable and stackableContents are read
		// from the set-up item.
		newItem.ItemSetup (notNew);
		bool itemSlotFound = false;
		if (newItem.stackable || newItem.stackableContents) {
			for (int i=0; i<InvItemList.Count; i++) {
				if (InvItemList[i].invItemName == itemName) {
					bool stackedItems = false;
					int ammoCount = 0;
					// An existing count already above maxAmmo is remembered so that stacking
					// leaves it unchanged.
					if (InvItemList[i].invItemCount > InvItemList[i].maxAmmo) {
						ammoCount = InvItemList[i].invItemCount;
					}
					if (newItem.stackable) {
						InvItemList[i].invItemCount += newItem.invItemCount;
						if (chunks != null) {
							for (int j=0; j<chunks.Count; j++) {
								InvItemList[i].chunks.Add(chunks[j]);
							}
						}
						if (sectors != null) {
							for (int j=0; j<sectors.Count; j++) {
								InvItemList[i].sectors.Add(sectors[j]);
							}
						}
						if (newItem.invItemName == "Key" || newItem.invItemName == "KeyCard" || newItem.invItemName == "SafeCombination") {
							foreach (string contentPiece in newItem.contents) {
								if (!InvItemList[i].contents.Contains(contentPiece)) {
									InvItemList[i].contents.Add (contentPiece);
								}
							}
						}
						stackedItems = true;
					} else if (newItem.stackableContents && newItem.contents[0] == InvItemList[i].contents[0]) {
						InvItemList[i].invItemCount += newItem.invItemCount;
						if (chunks != null) {
							for (int j=0; j<chunks.Count; j++) {
								InvItemList[i].chunks.Add(chunks[j]);
							}
						}
						if (sectors != null) {
							for (int j=0; j<sectors.Count; j++) {
								InvItemList[i].sectors.Add(sectors[j]);
							}
						}
						stackedItems = true;
					}
					// Weapon stacks are clamped to maxAmmo; when the old count was above maxAmmo,
					// it is restored instead and no contents are merged.
					if (InvItemList[i].itemType == "WeaponProjectile" || InvItemList[i].itemType == "WeaponMelee") {
						if (ammoCount > 0) {
							InvItemList[i].invItemCount = ammoCount;
						} else {
							if (InvItemList[i].invItemCount > InvItemList[i].maxAmmo) {
								InvItemList[i].invItemCount = InvItemList[i].maxAmmo;
							}
							foreach (string contentPiece in newItem.contents) {
								if (!InvItemList[i].contents.Contains(contentPiece)) {
									InvItemList[i].contents.Add (contentPiece);
								}
							}
						}
					}
					if (stackedItems) {
						itemSlotFound = true;
						if (agent != null) {
							if (agent.isPlayer > 0 && InvSlot.autoSort) {
								if (!agent.worldSpaceGUI.openedUseOn) {
									StartCoroutine (EquipItemAnim(InvItemList[i]));
								}
							}
						}
						// A target slot that differs from the matched stack moves the stack there
						// and blanks its old slot.
						if (slotNumber != i && slotNumber != -1) {
							InvItemList[slotNumber] = InvItemList[i];
							DestroyItem(i, false);
						}
						break;
					}
				}
			}
		}
		// Items that were not stacked go to the first empty slot, or straight into slotNumber,
		// replacing whatever was there.
		if (!(newItem.stackable || newItem.stackableContents) || !itemSlotFound) {
			if (slotNumber == -1) {
				AddItemAtEmptySlot (newItem, true, puttingBack);
			} else {
				InvItemList[slotNumber] = newItem;
			}
		}
		UpdateWeaponList();
		MoneyCheck();
		// agent is cleared for the call so that AddToMoneyCount counts money picked up by a
		// player, then set back.
		if (itemName == "Money" && agent != null) {
			newItem.agent = null;
			AddToMoneyCount(newItem);
			newItem.agent = agent;
		}
		// Unless the item is being put back, ChooseAfterPickup may move it to the toolbar or equip
		// it once loading is complete.
		if (gc.loadComplete && !puttingBack) {
			StartCoroutine (ChooseAfterPickup(newItem));
		}
		if (gc.loadComplete && !justPlayedPickup && (agent == null || !agent.isDummy) && !dontPlayPickupSound) {
			if (agent != null) {
				gc.audioHandler.Play (agent, "SelectItem");
			} else if (objectReal != null) {
				gc.audioHandler.Play (objectReal, "SelectItem");
			}
			StartCoroutine (JustPlayedPickupTimer());
		}
		dontPlayPickupSound = false;
		// When the item stacked, the returned newItem is not the list entry that received the
		// count, so changes made to the returned object do not reach the stored stack.
		return newItem;
	}
}
