/*
 * Keeps the game's unlock catalogue in shared session data and saves it, along with high scores,
 * tips, death totals and diamond counts, to one binary file under Unity's persistent data path.
 * LoadUnlockData reads that file into tempUnlocks, or writes a default file first and then reads
 * it back. LoadInitialUnlocks then rebuilds the session list from a fixed catalogue, reusing saved
 * entries that match by name and type so their unlocked flag survives, and sorts the result into
 * per-type lists and static counters. DoUnlock, IsUnlocked and UnlockEverything work on that
 * rebuilt list, and DoUnlock writes it back through SaveUnlockData. For listed versions to have
 * their saved unlocks discarded, SetBuildsToBeCleared has to run before LoadUnlockData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Unity component holding the unlock logic; gc is set in Awake, and DoUnlock, IsUnlocked and
/// UnlockEverything rely on that cached reference rather than fetching it themselves.
/// </summary>
public class Unlocks : MonoBehaviour
{
	private void Awake()
	{
		// Caches the controller singleton. SaveUnlockData reads gc.debugMode before it refreshes
		// gc, so this assignment, or an earlier load call, must already have happened.
		this.gc = GameController.gameController;
	}

	/// <summary>
	/// Marks one locked entry, matched by both name and type, as unlocked, then saves. If the entry
	/// is missing or already unlocked, the list is unchanged but a save still runs.
	/// </summary>
	public void DoUnlock(string unlockName, string unlockType)
	{
		foreach (Unlock unlock in this.gc.sessionDataBig.unlocks)
		{
			// Entries that are already unlocked are skipped, so calling this twice for the same
			// unlock shows no second notification.
			if (unlock.unlockName == unlockName && unlock.unlockType == unlockType && !unlock.unlocked)
			{
				unlock.unlocked = true;
				// Only Agent and Challenge unlocks start a notification coroutine; Floor, Trait,
				// Item and the other types change silently.
				if (unlock.unlockType == "Agent" || unlock.unlockType == "Challenge")
				{
					base.StartCoroutine(this.gc.mainGUI.questNotification.Unlock(unlock.unlockType, unlock.unlockName));
					break;
				}
				// Both branches stop at the first entry changed, so at most one entry flips per
				// call.
				break;
			}
		}
		// Runs whether or not anything changed; in debug mode SaveUnlockData writes nothing, so
		// the unlock lasts only for the session.
		this.SaveUnlockData();
	}

	/// <summary>
	/// Returns the unlocked flag of the first entry whose name and type both match. Any later entry
	/// with the same pair is ignored, and no match returns false.
	/// </summary>
	public bool IsUnlocked(string unlockName, string unlockType)
	{
		foreach (Unlock unlock in this.gc.sessionDataBig.unlocks)
		{
			if (unlock.unlockName == unlockName && unlock.unlockType == unlockType)
			{
				if (unlock.unlocked)
				{
					return true;
				}
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Writes the current session state to GameUnlocks.dat. The whole body is skipped while
	/// gc.debugMode is set.
	/// </summary>
	public void SaveUnlockData()
	{
		if (!this.gc.debugMode)
		{
			// Refreshes gc after the debugMode check, so that check still uses the cached
			// reference.
			this.gc = GameController.gameController;
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			// File.Create truncates an existing file, so each save replaces the previous one
			// completely.
			FileStream fileStream = File.Create(Application.persistentDataPath + "/GameUnlocks.dat");
			UnlockSaveData unlockSaveData = new UnlockSaveData();
			unlockSaveData.unlocks = this.gc.sessionDataBig.unlocks;
			unlockSaveData.highScores = this.gc.sessionDataBig.highScores;
			unlockSaveData.proTips = this.gc.sessionDataBig.proTips;
			unlockSaveData.earlyProTips = this.gc.sessionDataBig.earlyProTips;
			unlockSaveData.finishedEarlyProTips = this.gc.sessionDataBig.finishedEarlyProTips;
			unlockSaveData.totalDeaths = this.gc.sessionDataBig.totalDeaths;
			unlockSaveData.diamonds = this.gc.sessionDataBig.diamonds;
			// The stored version is what LoadUnlockData later compares against gc.version to
			// decide whether to clear unlocks and re-save.
			unlockSaveData.currentVersion = this.gc.version;
			binaryFormatter.Serialize(fileStream, unlockSaveData);
			fileStream.Close();
		}
	}

	/// <summary>
	/// Fills the list of saved-version strings whose unlocks LoadUnlockData discards. A second call
	/// adds duplicates, which has no effect on the Contains check.
	/// </summary>
	public void SetBuildsToBeCleared()
	{
		this.buildsToBeCleared.Add("IGF Alpha");
		this.buildsToBeCleared.Add("Alpha 2");
		this.buildsToBeCleared.Add("Alpha 3");
		this.buildsToBeCleared.Add("Alpha 4");
		this.buildsToBeCleared.Add("Alpha 5");
		this.buildsToBeCleared.Add("Alpha 6");
		this.buildsToBeCleared.Add("Alpha 7");
		this.buildsToBeCleared.Add("Alpha 8");
		this.buildsToBeCleared.Add("Alpha 9");
		this.buildsToBeCleared.Add("Alpha 10");
		this.buildsToBeCleared.Add("Alpha 11");
		this.buildsToBeCleared.Add("Alpha 12");
		this.buildsToBeCleared.Add("Alpha 13");
	}

	/// <summary>
	/// Loads saved data if the file exists, otherwise creates it from catalogue defaults and loads
	/// it again. Either way, LoadInitialUnlocks ends up rebuilding the session list.
	/// </summary>
	public void LoadUnlockData()
	{
		this.gc = GameController.gameController;
		if (File.Exists(Application.persistentDataPath + "/GameUnlocks.dat"))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			// Deserialization resolves types through SettingsSerializationBinder, while
			// SaveUnlockData serializes with no binder.
			binaryFormatter.Binder = new SettingsSerializationBinder();
			FileStream fileStream = File.Open(Application.persistentDataPath + "/GameUnlocks.dat", FileMode.Open);
			UnlockSaveData unlockSaveData = (UnlockSaveData)binaryFormatter.Deserialize(fileStream);
			// Saved entries are kept aside in tempUnlocks rather than used directly; AddUnlock
			// later matches catalogue entries against them to carry over unlocked flags.
			this.tempUnlocks = unlockSaveData.unlocks;
			string currentVersion = unlockSaveData.currentVersion;
			// Saved unlocks are dropped only when the versions differ and the saved version is
			// listed or missing. For example, if the file says "Alpha 5" and the game version
			// differs, the unlocks are cleared; if the file's version equals gc.version, they are
			// kept even when that version is listed.
			if (currentVersion != this.gc.version && (this.buildsToBeCleared.Contains(currentVersion) || currentVersion == null))
			{
				this.tempUnlocks.Clear();
			}
			// A file with no stored version keeps the session's existing scores, deaths, diamonds
			// and tips instead of taking the file's values.
			if (currentVersion != null)
			{
				this.gc.sessionDataBig.highScores = unlockSaveData.highScores;
				this.gc.sessionDataBig.totalDeaths = unlockSaveData.totalDeaths;
				this.gc.sessionDataBig.diamonds = unlockSaveData.diamonds;
				this.gc.sessionDataBig.proTips = unlockSaveData.proTips;
				this.gc.sessionDataBig.earlyProTips = unlockSaveData.earlyProTips;
				this.gc.sessionDataBig.finishedEarlyProTips = unlockSaveData.finishedEarlyProTips;
			}
			fileStream.Close();
			// Runs after the stream is closed. It relies on tempUnlocks having been filled, and
			// possibly cleared, just above.
			this.LoadInitialUnlocks();
			// Re-saving stamps the file with the current version, so a listed old version clears
			// unlocks only once and not on every later load.
			if (currentVersion != this.gc.version)
			{
				this.SaveUnlockData();
				return;
			}
		}
		else
		{
			// No save file exists, so defaults are built from whatever tempUnlocks holds, which is
			// an empty list on a fresh component. This path writes the file even in debug mode,
			// because it does not go through SaveUnlockData.
			BinaryFormatter binaryFormatter2 = new BinaryFormatter();
			FileStream fileStream2 = File.Create(Application.persistentDataPath + "/GameUnlocks.dat");
			UnlockSaveData unlockSaveData2 = new UnlockSaveData();
			this.LoadInitialUnlocks();
			unlockSaveData2.unlocks = this.gc.sessionDataBig.unlocks;
			unlockSaveData2.highScores = this.gc.sessionDataBig.highScores;
			unlockSaveData2.proTips = this.gc.sessionDataBig.proTips;
			unlockSaveData2.earlyProTips = this.gc.sessionDataBig.earlyProTips;
			unlockSaveData2.finishedEarlyProTips = this.gc.sessionDataBig.finishedEarlyProTips;
			unlockSaveData2.totalDeaths = this.gc.sessionDataBig.totalDeaths;
			unlockSaveData2.diamonds = this.gc.sessionDataBig.diamonds;
			unlockSaveData2.currentVersion = this.gc.version;
			binaryFormatter2.Serialize(fileStream2, unlockSaveData2);
			fileStream2.Close();
			// The recursive call now finds the file and takes the read branch. It fills
			// tempUnlocks from what was just written and runs LoadInitialUnlocks a second time.
			this.LoadUnlockData();
		}
	}

	/// <summary>
	/// Convenience overload with cost 0 and no prebuilt object, so an unmatched entry is created
	/// fresh.
	/// </summary>
	public Unlock AddUnlock(string myName, string myType, bool isUnlocked)
	{
		return this.AddUnlock(myName, myType, isUnlocked, 0, null);
	}

	/// <summary>
	/// Passes the object's own fields along with the object itself, so when no saved entry matches,
	/// that exact object is what enters the session list.
	/// </summary>
	public Unlock AddUnlock(Unlock myUnlock)
	{
		return this.AddUnlock(myUnlock.unlockName, myUnlock.unlockType, myUnlock.unlocked, myUnlock.cost, myUnlock);
	}

	/// <summary>
	/// Reuses every saved entry with the same name and type, otherwise adds createdUnlock or a new
	/// Unlock, and returns the entry that was added. The loop does not break, so a duplicated saved
	/// pair is added more than once and the last match is returned.
	/// </summary>
	public Unlock AddUnlock(string myName, string myType, bool isUnlocked, int myCost, Unlock createdUnlock)
	{
		bool flag = true;
		Unlock unlock = null;
		foreach (Unlock unlock2 in this.tempUnlocks)
		{
			if (unlock2.unlockName == myName && unlock2.unlockType == myType)
			{
				// The catalogue adds agents and prerequisites again after this returns. Without
				// clearing, those lists on a saved entry would gain another copy on every load.
				unlock2.agents.Clear();
				unlock2.prerequisites.Clear();
				// Cost always takes the catalogue value, so a cost stored in the file never
				// survives a rebuild.
				unlock2.cost = myCost;
				// The flag is only ever set, never cleared. A saved unlocked entry stays unlocked
				// even if the catalogue default is false, and a catalogue default of true forces
				// the entry unlocked. For example, a saved Actor that is unlocked stays unlocked
				// despite its false default.
				if (isUnlocked)
				{
					unlock2.unlocked = true;
				}
				unlock = unlock2;
				this.gc.sessionDataBig.unlocks.Add(unlock);
				flag = false;
			}
		}
		// Reached only when no saved entry matched. A prebuilt object takes priority over
		// constructing a new one from the arguments.
		if (createdUnlock != null && flag)
		{
			unlock = createdUnlock;
			this.gc.sessionDataBig.unlocks.Add(unlock);
		}
		else if (flag)
		{
			unlock = new Unlock(myName, myType, isUnlocked, myCost);
			this.gc.sessionDataBig.unlocks.Add(unlock);
		}
		return unlock;
	}

	/// <summary>
	/// Clears the session list and re-adds the fixed catalogue in order, letting AddUnlock merge in
	/// saved state. It then regroups everything by type and schedules display-name lookups.
	/// </summary>
	public void LoadInitialUnlocks()
	{
		this.gc = GameController.gameController;
		this.gc.sessionDataBig.unlocks.Clear();
		// Only the first floor and the entries below marked true start unlocked; a false default
		// becomes unlocked only through a saved entry.
		this.AddUnlock("Floor1", "Floor", true);
		this.AddUnlock("Floor2", "Floor", false);
		this.AddUnlock("Floor3", "Floor", false);
		this.AddUnlock("Floor4", "Floor", false);
		this.AddUnlock("Floor5", "Floor", false);
		this.AddUnlock("ShootingGallery", "HomeBase", true);
		this.AddUnlock("NoGuns", "Challenge", true);
		this.AddUnlock("NoMelee", "Challenge", true);
		this.AddUnlock("LowHealth", "Challenge", true);
		this.AddUnlock("EveryoneHatesYou", "Challenge", true);
		this.AddUnlock("TimeLimit", "Challenge", true);
		this.AddUnlock("TimeLimit2", "Challenge", true);
		this.AddUnlock("SpeedUp", "Challenge", true);
		this.AddUnlock("Actor", "Agent", false);
		this.AddUnlock("Alien", "Agent", true);
		this.AddUnlock("Artist", "Agent", true);
		this.AddUnlock("Assassin", "Agent", true);
		this.AddUnlock("Athlete", "Agent", true);
		this.AddUnlock("Bartender", "Agent", true);
		this.AddUnlock("Bouncer", "Agent", true);
		this.AddUnlock("Businessman", "Agent", true);
		this.AddUnlock("Cannibal", "Agent", true);
		this.AddUnlock("Caveman", "Agent", true);
		this.AddUnlock("Celebrity", "Agent", true);
		this.AddUnlock("Comedian", "Agent", true);
		this.AddUnlock("Cop", "Agent", true);
		this.AddUnlock("Cop2", "Agent", true);
		this.AddUnlock("Doctor", "Agent", true);
		this.AddUnlock("DrugDealer", "Agent", true);
		this.AddUnlock("Farmer", "Agent", true);
		this.AddUnlock("Firefighter", "Agent", true);
		this.AddUnlock("Gangbanger", "Agent", true);
		this.AddUnlock("GangbangerB", "Agent", true);
		this.AddUnlock("Ghost", "Agent", true);
		this.AddUnlock("Gorilla", "Agent", true);
		this.AddUnlock("Guard", "Agent", true);
		this.AddUnlock("Hacker", "Agent", true);
		this.AddUnlock("Hobo", "Agent", true);
		this.AddUnlock("Janitor", "Agent", true);
		this.AddUnlock("Judge", "Agent", true);
		this.AddUnlock("Lawyer", "Agent", true);
		this.AddUnlock("Magician", "Agent", true);
		this.AddUnlock("Mortician", "Agent", true);
		this.AddUnlock("Musician", "Agent", true);
		this.AddUnlock("OfficeDrone", "Agent", true);
		this.AddUnlock("Pastor", "Agent", true);
		this.AddUnlock("Pimp", "Agent", true);
		this.AddUnlock("Politician", "Agent", true);
		this.AddUnlock("Prostitute", "Agent", true);
		this.AddUnlock("Reporter", "Agent", true);
		this.AddUnlock("Robot", "Agent", true);
		this.AddUnlock("Scientist", "Agent", true);
		this.AddUnlock("ShapeShifter", "Agent", true);
		this.AddUnlock("Shopkeeper", "Agent", true);
		this.AddUnlock("Slave", "Agent", true);
		this.AddUnlock("Slavemaster", "Agent", true);
		this.AddUnlock("Soldier", "Agent", true);
		this.AddUnlock("Thief", "Agent", true);
		this.AddUnlock("Vampire", "Agent", true);
		this.AddUnlock("Werewolf", "Agent", true);
		this.AddUnlock("Worker", "Agent", true);
		this.AddUnlock("Wrestler", "Agent", true);
		this.AddUnlock("Zombie", "Agent", true);
		this.AddUnlock("Actor_Q", "BigQuest", true);
		this.AddUnlock("Alien_Q", "BigQuest", true);
		this.AddUnlock("Artist_Q", "BigQuest", true);
		this.AddUnlock("Assassin_Q", "BigQuest", true);
		this.AddUnlock("Athlete_Q", "BigQuest", true);
		this.AddUnlock("Bartender_Q", "BigQuest", true);
		this.AddUnlock("Bouncer_Q", "BigQuest", true);
		this.AddUnlock("Businessman_Q", "BigQuest", true);
		this.AddUnlock("Cannibal_Q", "BigQuest", true);
		this.AddUnlock("Caveman_Q", "BigQuest", true);
		this.AddUnlock("Celebrity_Q", "BigQuest", true);
		this.AddUnlock("Comedian_Q", "BigQuest", true);
		this.AddUnlock("Cop_Q", "BigQuest", true);
		this.AddUnlock("Cop2_Q", "BigQuest", true);
		this.AddUnlock("Doctor_Q", "BigQuest", true);
		this.AddUnlock("DrugDealer_Q", "BigQuest", true);
		this.AddUnlock("Farmer_Q", "BigQuest", true);
		this.AddUnlock("Firefighter_Q", "BigQuest", true);
		this.AddUnlock("Gangbanger_Q", "BigQuest", true);
		this.AddUnlock("GangbangerB_Q", "BigQuest", true);
		this.AddUnlock("Ghost_Q", "BigQuest", true);
		this.AddUnlock("Gorilla_Q", "BigQuest", true);
		this.AddUnlock("Guard_Q", "BigQuest", true);
		this.AddUnlock("Hacker_Q", "BigQuest", true);
		this.AddUnlock("Hobo_Q", "BigQuest", true);
		this.AddUnlock("Janitor_Q", "BigQuest", true);
		this.AddUnlock("Judge_Q", "BigQuest", true);
		this.AddUnlock("Lawyer_Q", "BigQuest", true);
		this.AddUnlock("Magician_Q", "BigQuest", true);
		this.AddUnlock("Mortician_Q", "BigQuest", true);
		this.AddUnlock("Musician_Q", "BigQuest", true);
		this.AddUnlock("OfficeDrone_Q", "BigQuest", true);
		this.AddUnlock("Pastor_Q", "BigQuest", true);
		this.AddUnlock("Pimp_Q", "BigQuest", true);
		this.AddUnlock("Politician_Q", "BigQuest", true);
		this.AddUnlock("Prostitute_Q", "BigQuest", true);
		this.AddUnlock("Reporter_Q", "BigQuest", true);
		this.AddUnlock("Robot_Q", "BigQuest", true);
		this.AddUnlock("Scientist_Q", "BigQuest", true);
		this.AddUnlock("ShapeShifter_Q", "BigQuest", true);
		this.AddUnlock("Shopkeeper_Q", "BigQuest", true);
		this.AddUnlock("Slave_Q", "BigQuest", true);
		this.AddUnlock("Slavemaster_Q", "BigQuest", true);
		this.AddUnlock("Soldier_Q", "BigQuest", true);
		this.AddUnlock("Thief_Q", "BigQuest", true);
		this.AddUnlock("Vampire_Q", "BigQuest", true);
		this.AddUnlock("Werewolf_Q", "BigQuest", true);
		this.AddUnlock("Worker_Q", "BigQuest", true);
		this.AddUnlock("Wrestler_Q", "BigQuest", true);
		this.AddUnlock("Zombie_Q", "BigQuest", true);
		// Agent names are added to the returned entry, not to myUnlock, because the returned
		// object may be the reused saved entry.
		Unlock myUnlock = new Unlock("Backstabber", "Trait", true);
		Unlock unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Thief");
		myUnlock = new Unlock("BigBullets", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Soldier");
		myUnlock = new Unlock("BloodyMess", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Thief");
		myUnlock = new Unlock("DontTriggerFloorHazards", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Thief");
		myUnlock = new Unlock("FastMelee", "Trait", false);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Gorilla");
		myUnlock = new Unlock("GoodTrader", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Shopkeeper");
		myUnlock = new Unlock("IncreasedCritChance", "Trait", true);
		// Some traits, such as this one, get no agents, which leaves their agent list empty after
		// AddUnlock cleared it.
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("IdentifyScience", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Scientist");
		unlock.agents.Add("DrugDealer");
		myUnlock = new Unlock("IgnoreLasers", "Trait", false);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Thief");
		unlock.agents.Add("Scientist");
		myUnlock = new Unlock("KnockbackLess", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Gorilla");
		myUnlock = new Unlock("LowCostJobs", "Trait", false);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Bartender");
		myUnlock = new Unlock("MedicalProfessional", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Doctor");
		myUnlock = new Unlock("MoreFollowers", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("RegenerateHealthWhenLow", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Doctor");
		unlock.agents.Add("Soldier");
		myUnlock = new Unlock("SleepKiller", "Trait", false);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("Thief");
		myUnlock = new Unlock("StatusEffectsLonger", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		unlock.agents.Add("DrugDealer");
		myUnlock = new Unlock("MoreKnockingThroughWalls", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("StrongFists", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("StartWithFollowers", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("NoOwnCheckOnBreak", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("GenericAgentsAligned", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("LongLunge", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("HardToShoot", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("DontHitAligned", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("MeleeMobility", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("MeleeLastLonger", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("MapFilled", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("OperateQuickly", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("MoreSkillPoints", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("FastWhenHealthLow", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("MoreDamageWhenHealthLow", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("ScareEnemiesEasier", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("FollowersExtraHealth", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("ChanceToSlowEnemies", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("NoStealPenalty", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("HardToSeeFromDistance", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		myUnlock = new Unlock("ChanceToKnockWeapons", "Trait", true);
		unlock = this.AddUnlock(myUnlock);
		this.AddUnlock("DidSomethingCool", "Achievement", false);
		this.AddUnlock("DidSomethingCool2", "Achievement", false);
		// Loadout entries are matched on type as well as name, so the Pistol, Shotgun and
		// MachineGun loadouts are separate from the Item entries of the same name.
		Unlock myUnlock2 = new Unlock("Pistol", "Loadout", true);
		Unlock unlock2 = this.AddUnlock(myUnlock2);
		myUnlock2 = new Unlock("ChloroformHankie", "Loadout", true);
		unlock2 = this.AddUnlock(myUnlock2);
		myUnlock2 = new Unlock("StealingGlove", "Loadout", true);
		unlock2 = this.AddUnlock(myUnlock2);
		myUnlock2 = new Unlock("Shotgun", "Loadout", true);
		unlock2 = this.AddUnlock(myUnlock2);
		myUnlock2 = new Unlock("MachineGun", "Loadout", true);
		unlock2 = this.AddUnlock(myUnlock2);
		// Only a profile with no saved unlocks starts with these; a saved count is kept.
		if (this.tempUnlocks.Count == 0)
		{
			this.gc.sessionDataBig.diamonds[1] = 6;
		}
		// Items use the four-argument constructor with cost 2, and AddUnlock copies that cost onto
		// any matching saved entry.
		Unlock myUnlock3 = new Unlock("HearingBlocker", "Item", true, 2);
		Unlock unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Haterator", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		// Prerequisites form a chain: Haterator lists HearingBlocker, and SkeletonKey lists
		// Haterator.
		unlock3.prerequisites.Add("HearingBlocker");
		myUnlock3 = new Unlock("SkeletonKey", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		unlock3.prerequisites.Add("Haterator");
		myUnlock3 = new Unlock("RocketLauncher", "Item", false, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("MachineGun", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Flamethrower", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Shotgun", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Grenade", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("LandMine", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Sledgehammer", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Sword", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("BulletproofVest", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("HardHat", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("BraceletStrength", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("HackingTool", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Lockpick", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("AccuracyMod", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Silencer", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("CritterUpper", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("ElectroPill", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Giantizer", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("KillerThrower", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("RagePoison", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("ResurrectionShampoo", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("AmmoProcessor", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("AmmoStealer", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("ArmorDurabilityDoubler", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Boombox", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("CubeOfLampey", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("FoodProcessor", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("FourLeafClover", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("FreeItemVoucher", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("HologramItem", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Hypnotizer", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Hypnotizer2", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("KillProfiter", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("MeleeDurabilityDoubler", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("MiniFridge", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("QuickEscapeTeleporter", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("SafeBuster", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("SlaveHelmetRemover", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("TimeBomb", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("WallBypasser", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("WarpZoner", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("WindowCutter", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Cologne", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Shrinker", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("ShrinkRay", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("BodyVanisher", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("DoorDetonator", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("FriendPhone", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("BearTrap", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("CardboardBox", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("IdentifyWand", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("GrenadeEMP", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("GrenadeDizzy", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("PlasmaSword", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Necronomicon", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("ForceField", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("HiringVoucher", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("CyanidePill", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("KillProfiterAmmo", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("KillProfiterHealth", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("Blindenizer", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("ParalyzerTrap", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("WaterPistol", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		myUnlock3 = new Unlock("LeafBlower", "Item", true, 2);
		unlock3 = this.AddUnlock(myUnlock3);
		// The per-type lists and static counters are reset before regrouping. LoadUnlockData can
		// call this method twice in one load, and without the reset the second call would double
		// every list and count.
		GameController.gameController.sessionDataBig.agentUnlocks.Clear();
		GameController.gameController.sessionDataBig.homeBaseUnlocks.Clear();
		GameController.gameController.sessionDataBig.bigQuestUnlocks.Clear();
		GameController.gameController.sessionDataBig.challengeUnlocks.Clear();
		GameController.gameController.sessionDataBig.floorUnlocks.Clear();
		GameController.gameController.sessionDataBig.traitUnlocks.Clear();
		GameController.gameController.sessionDataBig.itemUnlocks.Clear();
		GameController.gameController.sessionDataBig.loadoutUnlocks.Clear();
		GameController.gameController.sessionDataBig.achievementUnlocks.Clear();
		Unlock.homeBaseCount = 0;
		Unlock.agentCount = 0;
		Unlock.bigQuestCount = 0;
		Unlock.challengeCount = 0;
		Unlock.floorCount = 0;
		Unlock.traitCount = 0;
		Unlock.itemCount = 0;
		Unlock.loadoutCount = 0;
		Unlock.achievementCount = 0;
		// Each entry in the rebuilt list lands in at most one per-type list. An unrecognised type
		// matches no case and is left out of all of them, but it still gets a name lookup.
		foreach (Unlock unlock4 in this.gc.sessionDataBig.unlocks)
		{
			switch (unlock4.unlockType)
			{
			case "HomeBase":
				GameController.gameController.sessionDataBig.homeBaseUnlocks.Add(unlock4);
				Unlock.homeBaseCount++;
				break;
			case "Agent":
				GameController.gameController.sessionDataBig.agentUnlocks.Add(unlock4);
				Unlock.agentCount++;
				break;
			case "BigQuest":
				GameController.gameController.sessionDataBig.bigQuestUnlocks.Add(unlock4);
				Unlock.bigQuestCount++;
				break;
			case "Challenge":
				GameController.gameController.sessionDataBig.challengeUnlocks.Add(unlock4);
				Unlock.challengeCount++;
				break;
			case "Floor":
				GameController.gameController.sessionDataBig.floorUnlocks.Add(unlock4);
				Unlock.floorCount++;
				break;
			case "Trait":
				GameController.gameController.sessionDataBig.traitUnlocks.Add(unlock4);
				Unlock.traitCount++;
				break;
			case "Item":
				GameController.gameController.sessionDataBig.itemUnlocks.Add(unlock4);
				Unlock.itemCount++;
				break;
			case "Loadout":
				GameController.gameController.sessionDataBig.loadoutUnlocks.Add(unlock4);
				Unlock.loadoutCount++;
				break;
			case "Achievement":
				GameController.gameController.sessionDataBig.achievementUnlocks.Add(unlock4);
				Unlock.achievementCount++;
				break;
			}
			// One coroutine per entry; the names are filled in a frame later, not before this
			// method returns.
			base.StartCoroutine(this.SetRealNames(unlock4));
		}
	}

	/// <summary>
	/// Waits one frame, then sets the display name and description through nameDB, choosing the
	/// lookup category from the unlock type.
	/// </summary>
	private IEnumerator SetRealNames(Unlock myUnlock)
	{
		yield return null;
		if (myUnlock.unlockType == "Trait")
		{
			// Traits are looked up under "StatusEffect" for the name and "Description" for the
			// text.
			myUnlock.unlockRealName = this.gc.nameDB.GetName(myUnlock.unlockName, "StatusEffect");
			myUnlock.unlockDescription = this.gc.nameDB.GetName(myUnlock.unlockName, "Description");
		}
		else if (myUnlock.unlockType == "Item" || myUnlock.unlockType == "Loadout")
		{
			// Items and loadouts share the "Item" category for names, so a loadout and an item
			// with the same name get the same name.
			myUnlock.unlockRealName = this.gc.nameDB.GetName(myUnlock.unlockName, "Item");
			myUnlock.unlockDescription = this.gc.nameDB.GetName(myUnlock.unlockName, "Description");
		}
		else
		{
			// All other types use the "Unlock" category for both lookups, with a "D_" prefix on
			// the description key. For example, Floor2 takes its description from "D_Floor2".
			myUnlock.unlockRealName = this.gc.nameDB.GetName(myUnlock.unlockName, "Unlock");
			myUnlock.unlockDescription = this.gc.nameDB.GetName("D_" + myUnlock.unlockName, "Unlock");
		}
		yield break;
	}

	/// <summary>
	/// Builds the catalogue first if the session list is empty, then marks every entry unlocked.
	/// Nothing here saves, so the change lasts only until something calls SaveUnlockData.
	/// </summary>
	public void UnlockEverything()
	{
		if (this.gc.sessionDataBig.unlocks.Count == 0)
		{
			this.LoadInitialUnlocks();
		}
		foreach (Unlock unlock in this.gc.sessionDataBig.unlocks)
		{
			unlock.unlocked = true;
		}
	}

	/// <summary>
	/// Cached controller reference; the load and rebuild methods reassign it from the singleton
	/// each time they run.
	/// </summary>
	private GameController gc;

	/// <summary>
	/// Saved-version strings whose unlocks are cleared on load; this list stays empty until
	/// SetBuildsToBeCleared fills it.
	/// </summary>
	public List<string> buildsToBeCleared = new List<string>();

	/// <summary>
	/// Entries read from the save file. AddUnlock places these same objects into the session list,
	/// so changes made through either list affect the same entries.
	/// </summary>
	public List<Unlock> tempUnlocks = new List<Unlock>();
}
