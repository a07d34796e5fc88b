using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The floor's quests: the main quests the players have taken (mainQuestList), taking and handing
/// in a quest, and whether the floor is complete, which the exit asks before it lets a player go.
/// oneQuest names a single quest type that a level feeling forces on the floor.
/// </summary>
public class Quests : MonoBehaviour
{
	GameController gc;
	public QuestSheet questSheet;
	public List<Quest> mainQuestList = new List<Quest>();
	public string oneQuest = string.Empty;
	public bool floorComplete;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void RealStart()
	{
		gc = GameController.gameController;
		questSheet = gc.mainGUI.questSheetScript;
		mainQuestList.Clear();
		floorComplete = false;
	}

	void Update()
	{
		if (gc.loadComplete)
			floorComplete = IsFloorComplete();
	}

	/// <summary>
	/// A floor is complete once none of its main quests is left open.
	/// </summary>
	public bool IsFloorComplete()
	{
		foreach (Quest quest in mainQuestList)
		{
			if (quest.questStatus != "Done" && quest.questStatus != "Failed")
				return false;
		}

		return true;
	}

	public void AddQuest(Agent agent, Quest quest)
	{
		quest.player = agent;
		quest.questStatus = "Accepted";
		quest.wasAccepted = true;

		if (!mainQuestList.Contains(quest))
			mainQuestList.Add(quest);

		questSheet.UpdateQuest();
	}

	/// <summary>
	/// Hands in a completed quest: its rewards go to the player, who gains the points for it.
	/// </summary>
	public void CompleteQuest(Agent agent, Quest quest)
	{
		quest.questStatus = "Done";

		foreach (InvItem reward in new InvItem[] { quest.reward1, quest.reward2 })
		{
			if (reward != null && reward.invItemName != null)
				agent.inventory.AddItem(reward.invItemName, reward.invItemCount);
		}

		agent.skillPoints.AddPoints("CompleteMission", mainQuestList.IndexOf(quest) + 1);
		floorComplete = IsFloorComplete();
		questSheet.UpdateQuest();
	}
}
