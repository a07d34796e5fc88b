using System.Collections.Generic;

/// <summary>
/// Something the player can unlock (an agent, trait, item, floor, challenge, ...), saved with the
/// unlocks. The static counts tally the unlocks of each type that Unlocks sorts into lists.
/// </summary>
[System.Serializable]
public class Unlock
{
	public static int homeBaseCount;
	public static int agentCount;
	public static int bigQuestCount;
	public static int challengeCount;
	public static int floorCount;
	public static int traitCount;
	public static int itemCount;
	public static int loadoutCount;
	public static int achievementCount;

	public string unlockName;
	public string unlockType;
	public bool unlocked;
	public int cost;
	public string unlockRealName;
	public string unlockDescription;
	public List<string> agents = new List<string>();
	public List<string> prerequisites = new List<string>();

	public Unlock(string unlockName, string unlockType, bool unlocked) : this(unlockName, unlockType, unlocked, 0)
	{
	}

	public Unlock(string unlockName, string unlockType, bool unlocked, int cost)
	{
		this.unlockName = unlockName;
		this.unlockType = unlockType;
		this.unlocked = unlocked;
		this.cost = cost;
	}
}
