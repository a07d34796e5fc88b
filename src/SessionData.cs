using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carries the players (and the followers that come along) from one floor to the next: their
/// inventories, status effects, traits, stats and looks, kept through DontDestroyOnLoad and reached
/// through the static sessionData. Per-player arrays are indexed by player number; followers use
/// the number in their npcFromPreviousLevel.
/// </summary>
public class SessionData : MonoBehaviour
{
	public static SessionData sessionData;

	public bool gotData;
	public bool filled;

	public string randomSeedLetter;
	public int randomSeedNum;
	public Dictionary<string, RandomList> randomListTable;
	public string nextLevelFeeling;

	public string[] agentName;
	public string[] gender;
	public string[] firstName;
	public string[] lastName;

	public float[] health;
	public float[] healthMax;

	public bool[] ghost;
	public bool[] shapeShifter;
	public bool[] inhuman;
	public bool[] enforcer;
	public bool[] shirtless;
	public bool[] pantsless;
	public bool[] scary;
	public bool[] confused;
	public float[] hardToSeeFromDistance;
	public float[] timeSinceLastTookDrugs;

	public int[] enduranceStatDefault;
	public int[] enduranceStatMod;
	public int[] speedMax;
	public int[] speedStatDefault;
	public int[] speedStatMod;
	public int[] strength;
	public int[] strengthMax;
	public int[] strengthStatDefault;
	public int[] strengthStatMod;
	public int[] accuracyStatDefault;
	public int[] accuracyStatMod;
	public int[] critChance;

	public int[] employerNum;
	public int[] debtAmount;

	public int[] modMeleeSkill;
	public int[] modGunSkill;
	public int[] modToughness;
	public int[] modVigilant;

	public List<StatusEffect>[] statusEffectList;
	public List<InvItem>[] invItemList;
	public List<Trait>[] traitList;

	public InvItem[] equippedWeapon;
	public InvItem[] equippedSpecialAbility;
	public InvItem[] equippedArmor;
	public InvItem[] equippedArmorHead;
	public InvItem[] defaultArmorHead;

	public int[] skillPoints;
	public int[] skillLevel;

	public Color32[] skinColor;
	public Color32[] hairColor;
	public Color32[] facialHairColor;
	public Color32[] bodyColor;
	public Color32[] legsColor;
	public Color32[] eyesColor;

	public string[] hairType;
	public string[] facialHairType;
	public string[] headPieceType;
	public bool[] canHaveFacialHair;
	public bool[] cantShowHairUnderHeadPiece;

	public HighScore[] endStats;

	public List<string> syringesIdentified;
	public List<SyringeReference> syringeReferences;
	public List<string> syringeColorsAvailable;

	public List<string> questItemsGiven;

	/// <summary>
	/// The first caller becomes the singleton and allocates every array and list; a later copy
	/// (the one the next floor's scene brings) destroys its own GameObject.
	/// </summary>
	public void RealAwake()
	{
		if (sessionData == null)
		{
			DontDestroyOnLoad(gameObject);
			sessionData = this;

			randomListTable = new Dictionary<string, RandomList>();
			nextLevelFeeling = string.Empty;

			agentName = new string[20];
			gender = new string[20];
			firstName = new string[20];
			lastName = new string[20];
			health = new float[20];
			healthMax = new float[20];
			ghost = new bool[20];
			shapeShifter = new bool[20];
			inhuman = new bool[20];
			enforcer = new bool[20];
			shirtless = new bool[20];
			pantsless = new bool[20];
			scary = new bool[20];
			confused = new bool[20];
			hardToSeeFromDistance = new float[20];
			timeSinceLastTookDrugs = new float[20];
			enduranceStatDefault = new int[20];
			enduranceStatMod = new int[20];
			speedMax = new int[20];
			speedStatDefault = new int[20];
			speedStatMod = new int[20];
			strength = new int[20];
			strengthMax = new int[20];
			strengthStatDefault = new int[20];
			strengthStatMod = new int[20];
			accuracyStatDefault = new int[20];
			accuracyStatMod = new int[20];
			critChance = new int[20];
			employerNum = new int[20];
			debtAmount = new int[20];
			modMeleeSkill = new int[20];
			modGunSkill = new int[20];
			modToughness = new int[20];
			modVigilant = new int[20];

			statusEffectList = new List<StatusEffect>[20];
			invItemList = new List<InvItem>[20];
			traitList = new List<Trait>[20];

			equippedWeapon = new InvItem[20];
			equippedSpecialAbility = new InvItem[20];
			equippedArmor = new InvItem[20];
			equippedArmorHead = new InvItem[20];
			defaultArmorHead = new InvItem[20];

			skillPoints = new int[20];
			skillLevel = new int[20];
			for (int i = 0; i < skillLevel.Length; i++)
				skillLevel[i] = 1;

			skinColor = new Color32[20];
			hairColor = new Color32[20];
			facialHairColor = new Color32[20];
			bodyColor = new Color32[20];
			legsColor = new Color32[20];
			eyesColor = new Color32[20];

			hairType = new string[20];
			facialHairType = new string[20];
			headPieceType = new string[20];
			canHaveFacialHair = new bool[20];
			cantShowHairUnderHeadPiece = new bool[20];

			endStats = new HighScore[20];
			for (int i = 0; i < endStats.Length; i++)
				endStats[i] = new HighScore();

			syringesIdentified = new List<string>();
			syringeReferences = new List<SyringeReference>();
			syringeColorsAvailable = new List<string>();
			questItemsGiven = new List<string>();
		}
		else if (sessionData != this)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The agent that stored data number num belongs to: the given follower, or player num.
	/// </summary>
	private Agent FindAgent(int num, Agent myAgent)
	{
		if (myAgent != null)
			return myAgent;

		if (num == 2)
			return GameController.gameController.playerAgent2;

		return GameController.gameController.playerAgent;
	}

	/// <summary>
	/// Keeps what the next floor's Agent.Start, RetrieveInventory and RetrieveStatusEffects read
	/// back: name, health, stats, items (with their slots), equipment, status effects and traits,
	/// and the random lists that RandomSelection.LoadRandomness then reuses.
	/// </summary>
	public void Store(int num, Agent myAgent)
	{
		agentName[num] = myAgent.agentName;
		health[num] = myAgent.health;
		healthMax[num] = myAgent.healthMax;
		strengthStatMod[num] = myAgent.strengthStatMod;
		enduranceStatMod[num] = myAgent.enduranceStatMod;
		accuracyStatMod[num] = myAgent.accuracyStatMod;
		speedStatMod[num] = myAgent.speedStatMod;
		critChance[num] = myAgent.critChance;
		modMeleeSkill[num] = myAgent.modMeleeSkill;
		modGunSkill[num] = myAgent.modGunSkill;
		modToughness[num] = myAgent.modToughness;
		modVigilant[num] = myAgent.modVigilant;

		InvDatabase inventory = myAgent.inventory;
		invItemList[num] = new List<InvItem>();
		for (int i = 0; i < inventory.InvItemList.Count; i++)
		{
			if (inventory.InvItemList[i].invItemName != null)
			{
				inventory.InvItemList[i].slotNum = i;
				invItemList[num].Add(inventory.InvItemList[i]);
			}
		}
		equippedWeapon[num] = inventory.equippedWeapon;
		equippedArmor[num] = inventory.equippedArmor;
		equippedArmorHead[num] = inventory.equippedArmorHead;
		equippedSpecialAbility[num] = inventory.equippedSpecialAbility;

		statusEffectList[num] = new List<StatusEffect>(myAgent.statusEffects.StatusEffectList);
		traitList[num] = new List<Trait>(myAgent.statusEffects.TraitList);
		randomListTable = GameController.gameController.rnd.randomListTable;
		gotData = true;
	}

	/// <summary>
	/// Keeps the leader's followers that go along to the next floor (those that can go between
	/// levels and want to exit) as numbers 3 and up, with the leader's number in employerNum;
	/// the leader's followers of the floor before are dropped.
	/// </summary>
	public void StoreFollowers(Agent leader)
	{
		for (int num = 3; num < employerNum.Length; num++)
		{
			if (employerNum[num] == leader.isPlayer)
				employerNum[num] = 0;
		}

		int followerNum = 3;
		foreach (Agent follower in GameController.gameController.agentList)
		{
			if (follower.employer == leader && follower.canGoBetweenLevels && follower.wantsToExit && !follower.dead)
			{
				while (employerNum[followerNum] != 0)
					followerNum++;

				Store(followerNum, follower);
				employerNum[followerNum] = leader.isPlayer;
			}
		}
	}

	/// <summary>
	/// Puts the stored items back into their slots and equips what was equipped.
	/// </summary>
	public void RetrieveInventory(int num, Agent myAgent)
	{
		myAgent = FindAgent(num, myAgent);
		InvDatabase inventory = myAgent.inventory;

		if (invItemList[num] == null)
			return;

		foreach (InvItem item in invItemList[num])
		{
			item.agent = myAgent;
			item.database = inventory;
			item.equipped = false;

			if (item.invItemName == "Money")
				inventory.money = item;

			if (item.slotNum >= 0 && item.slotNum < inventory.InvItemList.Count)
				inventory.InvItemList[item.slotNum] = item;
			else
				inventory.AddItemAtEmptySlot(item, false, false);
		}

		InvItem weapon = FindStoredItem(inventory, equippedWeapon[num]);
		if (weapon != null)
			inventory.EquipWeapon(weapon, false);

		InvItem armor = FindStoredItem(inventory, equippedArmor[num]);
		if (armor != null)
			inventory.EquipArmor(armor, false);

		InvItem armorHead = FindStoredItem(inventory, equippedArmorHead[num]);
		if (armorHead != null)
			inventory.EquipArmorHead(armorHead, false);

		InvItem specialAbility = equippedSpecialAbility[num];
		if (specialAbility != null)
		{
			specialAbility.agent = myAgent;
			specialAbility.database = inventory;
			inventory.equippedSpecialAbility = specialAbility;
		}
	}

	private InvItem FindStoredItem(InvDatabase inventory, InvItem storedItem)
	{
		if (storedItem == null)
			return null;

		foreach (InvItem item in inventory.InvItemList)
		{
			if (item.invItemName == storedItem.invItemName && item.slotNum == storedItem.slotNum)
				return item;
		}

		return null;
	}

	/// <summary>
	/// Gives the agent back its traits and the status effects that were kept between floors, with
	/// the time they had left.
	/// </summary>
	public void RetrieveStatusEffects(int num, Agent myAgent)
	{
		myAgent = FindAgent(num, myAgent);
		StatusEffects statusEffects = myAgent.statusEffects;

		if (traitList[num] != null)
		{
			foreach (Trait trait in traitList[num])
			{
				if (!statusEffects.hasTrait(trait.traitName))
					statusEffects.AddTrait(trait.traitName);
			}
		}

		if (statusEffectList[num] != null)
		{
			foreach (StatusEffect storedEffect in statusEffectList[num])
			{
				statusEffects.AddStatusEffect(storedEffect.statusEffectName, false);

				foreach (StatusEffect statusEffect in statusEffects.StatusEffectList)
				{
					if (statusEffect.statusEffectName == storedEffect.statusEffectName)
					{
						statusEffect.curTime = storedEffect.curTime;
						statusEffect.infiniteTime = storedEffect.infiniteTime;
						statusEffect.keepBetweenLevels = storedEffect.keepBetweenLevels;
					}
				}
			}
		}
	}
}
