using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The floor's quests (mainQuestList, at most three): each is offered by a quest giver (an agent
/// with a quest table, RandomQuests) and aims at a target in another chunk. Taking, finishing,
/// failing and handing in a quest, and whether the floor is complete, which the exit asks before
/// it lets a player go. oneQuest names a single quest type that a level feeling forces on the floor.
/// </summary>
public class Quests : MonoBehaviour
{
	GameController gc;
	public QuestSheet questSheet;
	public List<Quest> mainQuestList = new List<Quest>();
	public string oneQuest = string.Empty;
	public bool floorComplete;
	public GameObject questMarkerPrefab;
	// The quest items of the item names (planted, retrieved).
	static readonly string[] questItems = { "CircuitBoard", "HardDrive", "Tooth", "Will", "Blueprints", "Evidence", "IncriminatingPhoto", "SignedBaseball", "MacguffinMuffin", "Briefcase" };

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

	/// <summary>
	/// Draws the floor's quests before it finishes loading. A drawn type that this floor cannot set
	/// up (no target for it, or a type whose completion nothing checks) is drawn again.
	/// </summary>
	public void SetupQuests()
	{
		if (gc.levelType != "Normal")
			return;

		if (oneQuest == "FindBombs")
		{
			SetupFindBombs();
			return;
		}

		foreach (Agent giver in new List<Agent>(gc.agentList))
		{
			if (mainQuestList.Count == 3 || giver.isPlayer != 0 || !gc.rnd.randomListTable.ContainsKey(giver.agentName + "Quests"))
				continue;

			Quest quest = new Quest { questGiver = giver, questEnder = giver, chunkQuestGiver = giver.startingChunk, chunkQuestEnder = giver.startingChunk,
				totalTargets = 1, playerTally = new int[2], killedOnQuest = new bool[3], angeredOnQuest = new bool[3] };

			for (int tries = 0; tries < 13 && quest.questTarget1 == null; tries++)
			{
				quest.questType = oneQuest != string.Empty ? oneQuest : gc.rnd.RandomSelect(giver.agentName + "Quests", "Quests");
				List<PlayfieldObject> targets = new List<PlayfieldObject>();

				if (quest.questType == "Kill" || quest.questType == "KillAndRetrieve")
					targets.AddRange(gc.agentList.FindAll(a => a.isPlayer == 0 && !a.objectAgent && !a.dead && a.startingChunk != giver.startingChunk && a.killForQuest == null && a.questGiverQuest == null && a.ownerID == 0));
				else if (quest.questType == "Destroy" || quest.questType == "DestroyAndRetrieve")
					targets.AddRange(gc.objectRealList.FindAll(o => o.destroyableForQuest && o.destroyForQuest == null && o.objectInvDatabase != null && o.startingChunk != giver.startingChunk));
				else if (quest.questType == "Rescue")
					targets.AddRange(gc.agentList.FindAll(a => a.isPlayer == 0 && !a.objectAgent && !a.dead && (a.prisoner > 0 || a.slaveOwners.Count > 0) && a.startingChunk != giver.startingChunk && a.rescueForQuest == null && a.killForQuest == null));
				else if (quest.questType == "Retrieve" || quest.questType == "RetrieveDontKill")
					targets.AddRange(gc.objectRealList.FindAll(o => o.chestReal && !o.destroyableForQuest && o.objectInvDatabase != null && o.startingChunk != giver.startingChunk && !mainQuestList.Exists(q => q.questTarget1 == o)));
				else if (quest.questType == "UseObject")
					targets.AddRange(gc.objectRealList.FindAll(o => (o is SwitchBasic || o is WasteBasket) && o.useForQuest == null && o.startingChunk != giver.startingChunk));

				if (targets.Count > 0)
					quest.questTarget1 = targets[Random.Range(0, targets.Count)];
			}

			if (quest.questTarget1 == null)
				continue;

			if (quest.questType == "Rescue")
				((Agent)quest.questTarget1).rescueForQuest = quest;
			else if (quest.questTarget1 is Agent)
				((Agent)quest.questTarget1).killForQuest = quest;
			else if (quest.questType == "UseObject")
				((ObjectReal)quest.questTarget1).useForQuest = quest;
			else if (quest.questType.StartsWith("Destroy"))
				((ObjectReal)quest.questTarget1).destroyForQuest = ((ObjectReal)quest.questTarget1).useForQuest = quest;

			// The item to retrieve is held by the target: the container, or the one to kill.
			if (quest.questType.Contains("Retrieve"))
				quest.targetItem = (quest.questTarget1 is Agent ? ((Agent)quest.questTarget1).inventory : quest.questTarget1.objectInvDatabase).AddItem(questItems[Random.Range(0, questItems.Length)], 1);

			// Killing anyone in the chunk of a quest that says not to is marked on the chunk's quest.
			if (quest.questType == "RetrieveDontKill")
				quest.questTarget1.startingChunkReal.finalQuest = quest;

			// A waste basket is used by planting in it the item the quest starts the player with.
			if (quest.questTarget1 is WasteBasket)
				quest.startingItem1 = new InvItem { invItemName = questItems[Random.Range(0, questItems.Length)], invItemCount = 1 };

			quest.chunkTarget = quest.questTarget1.startingChunk;
			quest.questTargetName1 = quest.questTarget1 is Agent ? ((Agent)quest.questTarget1).agentRealName : ((ObjectReal)quest.questTarget1).objectRealRealName;
			quest.questText = gc.nameDB.GetName(quest.questType + "Marker", "Interface") + " " + quest.questTargetName1;
			quest.reward1 = new InvItem { invItemName = "Money", invItemCount = 50 * (gc.sessionDataBig.curLevel + 1) };
			giver.questGiverQuest = giver.questEnderQuest = quest;
			mainQuestList.Add(quest);
			SpawnQuestMarker(giver, quest).giver = true;
			SpawnQuestMarker(quest.questTarget1, quest).target = true;
		}
	}

	/// <summary>
	/// A bomb floor's one quest, the players' own from the start (no giver): up to three
	/// containers elsewhere each hold a BigBomb, which explodes there when the clock runs out
	/// (LevelFeelings.FindBombsExplode); it is done once none of them holds its bomb.
	/// </summary>
	void SetupFindBombs()
	{
		List<ObjectReal> containers = gc.objectRealList.FindAll(o => o.chestReal && !o.destroyableForQuest && o.objectInvDatabase != null && o.startingChunk != gc.startingPoint.startingChunk);
		Quest quest = new Quest { questType = oneQuest, playerTally = new int[2], killedOnQuest = new bool[3], angeredOnQuest = new bool[3] };

		for (int i = 0; i < 3 && containers.Count > 0; i++)
		{
			ObjectReal container = containers[Random.Range(0, containers.Count)];
			containers.Remove(container);
			container.objectInvDatabase.AddItem("BigBomb", 1);
			quest.totalTargets++;

			if (i == 0)
				quest.questTarget1 = container;
			else if (i == 1)
				quest.questTarget2 = container;
			else
				quest.questTarget3 = container;

			SpawnQuestMarker(container, quest).target = true;
		}

		quest.chunkTarget = quest.questTarget1.startingChunk;
		quest.questTargetName1 = ((ObjectReal)quest.questTarget1).objectRealRealName;
		quest.questText = gc.nameDB.GetName(quest.questType + "Marker", "Interface");
		quest.reward1 = new InvItem { invItemName = "Money", invItemCount = 50 * (gc.sessionDataBig.curLevel + 1) };
		mainQuestList.Add(quest);

		foreach (Agent player in gc.playerAgentList)
			AddQuest(player, quest);
	}

	QuestMarker SpawnQuestMarker(PlayfieldObject myObject, Quest quest)
	{
		QuestMarker questMarker = Instantiate(questMarkerPrefab, myObject.tr.position, Quaternion.identity, myObject.tr).GetComponent<QuestMarker>();
		questMarker.quest = questMarker.questMarkerText.quest = quest;
		questMarker.questMarkerText.playfieldObject = myObject;
		questMarker.ender = myObject == quest.questEnder;
		quest.lineQuestMarkers.Add(questMarker);
		return questMarker;
	}

	/// <summary>
	/// A quest in hand is completed once its targets are done by the players, and fails when its
	/// target is gone otherwise or its giver dies (one not taken yet, or completed and not handed
	/// in, too).
	/// </summary>
	void Update()
	{
		if (!gc.loadComplete)
			return;

		foreach (Quest quest in mainQuestList)
		{
			// A quest not taken yet, or completed and not handed in, fails with its giver.
			if ((quest.questStatus == "NotAccepted" || quest.questStatus == "Completed") && quest.questGiver != null && quest.questGiver.dead)
			{
				quest.questStatus = "Failed";
				quest.failureReason = "QuestGiverDied";
				questSheet.UpdateQuest();
				continue;
			}

			if (quest.questStatus != "Accepted")
				continue;

			Agent targetAgent = quest.questTarget1 as Agent;

			// A captive to rescue is taken once it follows a player, an item once the player has it.
			if (quest.questType == "Rescue" && targetAgent.employer != null && targetAgent.employer.isPlayer > 0)
				quest.tookRetrieveTarget = true;
			else if (quest.targetItem != null && quest.player.inventory.HasItem(quest.targetItem.invItemName))
				quest.tookRetrieveTarget = true;

			if (TargetsDone(quest))
				quest.questStatus = "Completed";
			else if ((quest.questGiver != null && quest.questGiver.dead) || (quest.playerTally[0] + quest.playerTally[1] == 0 && !quest.questType.StartsWith("Retrieve") && (targetAgent != null ? targetAgent.dead : ((ObjectReal)quest.questTarget1).destroyed)) || (quest.questType == "FindBombs" && gc.clock.reachedZero))
			{
				quest.questStatus = "Failed";
				quest.failureReason = quest.questGiver != null && quest.questGiver.dead ? "QuestGiverDied" : "TargetGone";
			}
			else if (quest.killedOnQuest[1] || quest.killedOnQuest[2])
			{
				quest.questStatus = "Failed";
				quest.failureReason = "KilledOnQuest";
			}
			else
				continue;

			// A quest with no giver has no one to hand it in to: done is handed in.
			if (quest.questStatus == "Completed" && quest.questGiver == null)
				CompleteQuest(quest.player, quest);

			questSheet.UpdateQuest();
		}

		floorComplete = IsFloorComplete();
	}

	/// <summary>
	/// What each type counts as done: the players' tally of targets (killed, destroyed, used); the
	/// item to retrieve in the player's hands (after the kill or destroy it takes); a captive taken
	/// along (following a player) within half a chunk of the ender; or, for the bombs, no target
	/// holding its bomb before the clock runs out (then the quest fails).
	/// </summary>
	bool TargetsDone(Quest quest)
	{
		if (quest.questType == "FindBombs")
		{
			if (gc.clock.reachedZero)
				return false;

			foreach (PlayfieldObject target in new PlayfieldObject[] { quest.questTarget1, quest.questTarget2, quest.questTarget3 })
			{
				if (target != null && target.objectInvDatabase.HasItem("BigBomb"))
					return false;
			}

			return true;
		}

		if (quest.targetItem != null)
			return quest.tookRetrieveTarget && (quest.questType.StartsWith("Retrieve") || quest.playerTally[0] + quest.playerTally[1] >= quest.totalTargets);

		if (quest.questType == "Rescue")
			return quest.tookRetrieveTarget && Vector2.Distance(quest.questTarget1.tr.position, quest.questEnder.tr.position) < gc.loadLevel.halfChunkSize;

		return quest.playerTally[0] + quest.playerTally[1] >= quest.totalTargets;
	}

	/// <summary>
	/// Talking to a giver whose quest is on offer or completed opens the quest sheet with it in the
	/// last slot, where it is taken or handed in.
	/// </summary>
	public bool ShowQuestOffer(Agent giver, Agent player)
	{
		Quest quest = giver.questGiverQuest;

		if (quest == null || player.isPlayer == 0 || (quest.questStatus != "NotAccepted" && quest.questStatus != "Completed"))
			return false;

		questSheet.quest = quest;
		questSheet.otherAgent = giver;
		player.mainGUI.ShowQuestSheet();
		return true;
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
		agent.myQuests.Add(quest);

		if (quest.startingItem1 != null)
			agent.inventory.AddItem(quest.startingItem1.invItemName, quest.startingItem1.invItemCount);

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

		// A retrieved item is handed over with the quest.
		if (quest.targetItem != null && agent.inventory.HasItem(quest.targetItem.invItemName))
			agent.inventory.DestroyItem(agent.inventory.FindItem(quest.targetItem.invItemName));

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
