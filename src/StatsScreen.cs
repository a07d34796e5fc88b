using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stats page beside the character sheet, for the sheet's agent. At a floor's end it shows the
/// floor's counts (gc.stats) and the bonuses they earn, which are awarded as skill points.
/// </summary>
public class StatsScreen : MonoBehaviour
{
	GameController gc;
	public Agent agent;
	public Text statsText;

	void Awake()
	{
		gc = GameController.gameController;
		statsText = transform.FindChild("Text").GetComponent<Text>();
	}

	/// <summary>
	/// A bonus for each main quest done without angering or killing anyone on it; for no kills or
	/// a massacre (10 kills), no one angered, 5 knocked out, no destruction or much of it (20), 10
	/// things stolen, the floor done within 5 minutes, and no damage taken.
	/// </summary>
	public void ShowFloorTally()
	{
		int num = agent.isPlayer;
		Stats stats = gc.stats;
		List<string> bonuses = new List<string>();

		foreach (Quest quest in gc.quests.mainQuestList)
		{
			if (quest.questStatus == "Done" && !quest.angeredOnQuest[num])
				bonuses.Add("NotAlertedBonus");

			if (quest.questStatus == "Done" && !quest.killedOnQuest[num])
				bonuses.Add("NoKillBonus");
		}

		if (stats.killed[num] + stats.indirectlyKilled[num] == 0)
			bonuses.Add("NoKillLevel");
		else if (stats.killed[num] + stats.indirectlyKilled[num] >= 10)
			bonuses.Add("Massacre");

		if (stats.angered[num] == 0)
			bonuses.Add("NoAngerLevel");

		if (stats.knockedOut[num] >= 5)
			bonuses.Add("ManySleeping");

		if (stats.destruction[num] == 0)
			bonuses.Add("NoDestruction");
		else if (stats.destruction[num] >= 20)
			bonuses.Add("Destruction");

		if (stats.stoleItems[num] >= 10)
			bonuses.Add("StoleLots");

		if (gc.timeSinceLoad < 300f)
			bonuses.Add("TimeBonus");

		if (stats.damageTaken[num] == 0)
			bonuses.Add("NoDamageTaken");

		statsText.text = "<color=yellow>- " + gc.nameDB.GetName("FloorStats", "Interface") + " - </color>\n"
			+ gc.nameDB.GetName("Killed", "Interface") + ": " + stats.killed[num] + "\n"
			+ gc.nameDB.GetName("KnockedOut", "Interface") + ": " + stats.knockedOut[num] + "\n"
			+ gc.nameDB.GetName("IndirectlyKilled", "Interface") + ": " + stats.indirectlyKilled[num] + "\n"
			+ gc.nameDB.GetName("InnocentsKilled", "Interface") + ": " + stats.innocentsKilled[num] + "\n"
			+ gc.nameDB.GetName("Angered", "Interface") + ": " + stats.angered[num] + "\n"
			+ gc.nameDB.GetName("DamageTaken", "Interface") + ": " + stats.damageTaken[num] + "\n"
			+ gc.nameDB.GetName("Destruction", "Interface") + ": " + stats.destruction[num] + "\n"
			+ gc.nameDB.GetName("StoleItems", "Interface") + ": " + stats.stoleItems[num] + "\n"
			+ gc.nameDB.GetName("TreasuresFound", "Interface") + ": " + stats.treasuresFound[num] + "\n"
			+ "\n<color=yellow>- " + gc.nameDB.GetName("Bonuses", "Interface") + " - </color>\n";

		foreach (string bonus in bonuses)
		{
			agent.skillPoints.AddPoints(bonus);
			statsText.text += "<color=cyan>" + gc.nameDB.GetName(bonus, "Interface") + "</color>\n";
		}
	}
}
