using System.Linq;
using UnityEngine;
using Xunit;

public class QuestsAndLessonsTests
{
	// The tutorial's sheet lessons: opening the character sheet, then the quest sheet, brings the
	// next lesson each.
	[Fact]
	public void TheTutorialPassesItsSheetLessons()
	{
		GameRun run = new GameRun(1, "Tutorial");
		run.Do("wait 60");
		run.gc.tutorial.tutorialPart = "OpenCharacterSheet";
		run.Do("press StatsK", "wait 2", "press StatsK", "wait 60");
		Assert.Equal("CombineItems", run.gc.tutorial.tutorialPart);
		Assert.Equal("Combine Items", run.gc.dialogueBox.myText.text);

		run.gc.tutorial.tutorialPart = "OpenQuestSheet";
		run.Do("press QuestsK", "wait 2", "press QuestsK", "wait 60");
		Assert.Equal("LoseHealth", run.gc.tutorial.tutorialPart);
		Assert.Equal("Lose Health", run.gc.dialogueBox.myText.text);
	}

	// On the home base the Soldier's choice plays his cinematic, with the HUD hidden, and it ends.
	[Fact]
	public void TheHomeBaseSoldierPlaysHisCinematic()
	{
		GameRun run = new GameRun(1, "HomeBase");
		Agent soldier = run.gc.agentList.Single(a => a.agentName == "Soldier");
		run.player.tr.position = soldier.tr.position + new Vector3(-0.5f, 0f, 0f);
		run.Do("wait 10", GameRun.Aim(soldier.tr.position), "wait 2", "press InteractK", "wait 3");
		string aboutMe = run.gc.nameDB.GetName("AboutMe", "Interface");
		Assert.Contains(aboutMe, run.Buttons());

		run.Do("click ObjectButton" + (run.Buttons().Split('|').ToList().IndexOf(aboutMe) + 1), "wait 3");
		Assert.True(run.gc.cinematic);
		Assert.Equal("AboutMeSoldier", run.gc.cinematics.currentCinematic);
		Assert.False(run.gc.nonClickableGUI.gameObject.activeSelf);
		run.Do("wait 200", "press InteractK", "wait 200", "press InteractK", "wait 200");
		Assert.False(run.gc.cinematic);
		Assert.Null(soldier.interactingAgent);
		Assert.Equal(run.gc.nameDB.GetName("Slavemaster_WontJoinB", "Dialogue"), run.gc.dialogueBox.myText.text);
	}

	// Goes down to the next floor through the exit, the floor's quests closed.
	static void NextFloor(GameRun run)
	{
		foreach (Quest quest in run.gc.quests.mainQuestList)
			quest.questStatus = "Done";
		run.player.tr.position = run.gc.exitPoint.tr.position + new Vector3(0f, -1.2f, 0f);
		run.Do("wait 5", "hold MoveUpK 40", "wait 300");
	}

	// A bomb floor offers its one quest, the bombs in containers elsewhere; taken out through the
	// containers' inventories, the quest is done and, having no giver, handed in at once; the clock
	// then runs out with nothing left to go off, and nothing throws.
	[Fact]
	public void ABombFloorOffersItsQuestAndItsTimerEnds()
	{
		// (A floor whose bombs are in containers that open without a tool: no safe.)
		GameRun run;
		for (int seed = 1; ; seed++)
		{
			run = new GameRun(seed);
			run.gc.sessionDataBig.curLevel = 5;
			run.gc.sessionData.nextLevelFeeling = "FindBombs";
			NextFloor(run);
			Quest bombs = run.gc.quests.mainQuestList.FirstOrDefault();
			if (bombs == null || !(bombs.questTarget1 is Safe || bombs.questTarget2 is Safe || bombs.questTarget3 is Safe) || seed == 10)
				break;
		}
		GameController gc = run.gc;
		Assert.Equal(6, gc.sessionDataBig.curLevel);
		Assert.Equal("FindBombs", gc.levelFeeling);
		Quest quest = Assert.Single(gc.quests.mainQuestList);
		Assert.Equal("FindBombs", quest.questType);
		Assert.Same(quest, run.player.myQuests[0]);
		Assert.Equal(3, quest.totalTargets);
		Assert.Contains("Quest: FindBombs Accepted", run.host.Screen());
		Assert.True(gc.clock.countingDown);

		ObjectReal[] containers = { (ObjectReal)quest.questTarget1, (ObjectReal)quest.questTarget2, (ObjectReal)quest.questTarget3 };
		foreach (ObjectReal container in containers)
		{
			Assert.Equal("Accepted", quest.questStatus);
			TakeFrom(run, container, "BigBomb");
			Assert.False(container.objectInvDatabase.HasItem("BigBomb"));
			run.Do("wait 2");
		}
		Assert.Equal(3, run.player.inventory.InvItemList.Count(i => i.invItemName == "BigBomb"));
		Assert.Equal("Done", quest.questStatus);
		Assert.Equal(quest.reward1.invItemCount, run.player.inventory.money.invItemCount);

		int explosions = run.host.log.Count(l => l == "SpawnExplosion");
		gc.clock.timeLeft = 1f;
		run.Do("wait 120");
		Assert.True(gc.clock.reachedZero);
		Assert.Equal("Done", quest.questStatus);
		Assert.Equal(explosions, run.host.log.Count(l => l == "SpawnExplosion"));
		Assert.DoesNotContain(run.host.log, l => l.StartsWith("Error"));
	}

	// A run whose floor offers a quest of the type (from an unowned giver), over the first seeds.
	internal static GameRun WithQuest(string questType, System.Func<Quest, bool> fits, out Quest quest)
	{
		for (int seed = 1; ; seed++)
		{
			GameRun run = new GameRun(seed);
			quest = run.gc.quests.mainQuestList.FirstOrDefault(q => q.questType == questType && q.questGiver != null && q.questGiver.ownerID == 0 && fits(q));
			if (quest != null || seed == 30)
				return run;
		}
	}

	// Goes up to the agent from one side after another until it listens.
	static void Talk(GameRun run, Agent agent)
	{
		for (int side = 0; side < 4 && !run.player.mainGUI.openedQuestSheet && !run.player.worldSpaceGUI.openedObjectButtons; side++)
		{
			// (After the wait: a wandering agent would have walked off from where it was.)
			run.Do("wait 30");
			run.player.tr.position = agent.tr.position + Quaternion.Euler(0f, 0f, 90f * side) * new Vector3(-0.5f, 0f, 0f);
			run.Do(GameRun.Aim(agent.tr.position), "wait 2", "press InteractK", "wait 2");
		}
	}

	// Takes the quest from its giver on the quest sheet.
	internal static void Accept(GameRun run, Quest quest)
	{
		Talk(run, quest.questGiver);
		Assert.Contains("[QuestSlot4] " + quest.questText + ", NotAccepted [QuestActionButton]", run.host.Screen());
		run.Do("click QuestActionButton", "wait 2");
		Assert.Equal("Accepted", quest.questStatus);
	}

	// Hands the completed quest in to its giver, for the reward.
	static void HandIn(GameRun run, Quest quest)
	{
		run.Do("wait 10");
		Assert.Equal("Completed", quest.questStatus);
		Assert.Contains("marker MissionCompleteMarker over " + quest.questEnder.name, run.host.Screen());
		// (Money picked up on the way, as a killed target's, comes on top of the reward.)
		int money = run.player.inventory.money.invItemCount;
		Talk(run, quest.questEnder);
		run.Do("click QuestActionButton", "wait 10");
		Assert.Equal("Done", quest.questStatus);
		Assert.Equal(money + quest.reward1.invItemCount, run.player.inventory.money.invItemCount);
	}

	// UseObject: a switch elsewhere, used, does the quest; a waste basket is used by planting in it
	// the item the quest gives.
	[Fact]
	public void AUseObjectQuestIsDoneByUsingTheSwitchOrPlantingInTheBasket()
	{
		Quest quest;
		GameRun run = WithQuest("UseObject", q => q.questTarget1 is SwitchBasic, out quest);
		SwitchBasic button = (SwitchBasic)quest.questTarget1;
		Assert.Same(quest, button.useForQuest);
		Accept(run, quest);
		run.Do("wait 60");
		J8J9J12Tests.Face(run, button);
		run.Do("press InteractK", "wait 2");
		Assert.True(button.switchOn);
		HandIn(run, quest);

		run = WithQuest("UseObject", q => q.questTarget1 is WasteBasket, out quest);
		WasteBasket basket = (WasteBasket)quest.questTarget1;
		Assert.Contains(run.gc.objectRealList, o => o is WasteBasket);
		Accept(run, quest);
		string planted = quest.startingItem1.invItemName;
		Assert.True(run.player.inventory.FindItem(planted).questItem);
		run.Do("wait 60");
		J8J9J12Tests.Face(run, basket);
		run.Do("press InteractK", "wait 2");
		Assert.True(basket.itemPlanted);
		Assert.Null(run.player.inventory.FindItem(planted));
		Assert.True(basket.objectInvDatabase.HasItem(planted));
		HandIn(run, quest);
	}

	// Rescue: a captive elsewhere (a slave here) freed by the player follows; brought within half
	// a chunk of the giver, the quest is done and handed in.
	[Fact]
	public void ARescueQuestIsDoneByBringingTheCaptiveBack()
	{
		Quest quest;
		// (A giver a chunk or more from the captive, so that freeing it does not already bring it back.)
		GameRun run = WithQuest("Rescue", q => ((Agent)q.questTarget1).slaveOwners.Count > 0 && Vector2.Distance(q.questGiver.tr.position, ((Agent)q.questTarget1).tr.position) > 10.24f, out quest);
		Agent slave = (Agent)quest.questTarget1;
		Assert.Same(quest, slave.rescueForQuest);
		Accept(run, quest);
		run.Do("wait 60");
		Talk(run, slave);
		string freeSlave = run.gc.nameDB.GetName("FreeSlave", "Interface");
		Assert.Contains(freeSlave, run.Buttons());
		run.Do("click ObjectButton" + (run.Buttons().Split('|').ToList().IndexOf(freeSlave) + 1), "wait 10");
		Assert.Same(run.player, slave.employer);
		Assert.True(quest.tookRetrieveTarget);
		Assert.Equal("Accepted", quest.questStatus);

		// The walk back to the giver, the slave in tow.
		run.player.Teleport(quest.questGiver.tr.position + new Vector3(-0.5f, 0f, 0f));
		slave.Teleport(quest.questGiver.tr.position + new Vector3(-1.5f, 0f, 0f));
		run.Do("wait 10");
		Assert.Equal("Completed", quest.questStatus);

		// Let go, so that the one talked to next is the giver.
		Talk(run, slave);
		string letGo = run.gc.nameDB.GetName("LetGo", "Interface");
		run.Do("click ObjectButton" + (run.Buttons().Split('|').ToList().IndexOf(letGo) + 1), "wait 10");
		Assert.Null(slave.employer);
		HandIn(run, quest);
	}

	// Opens the container and takes the item out of it, as the chest's inventory offers it.
	internal static void TakeFrom(GameRun run, ObjectReal container, string itemName)
	{
		J8J9J12Tests.Face(run, container);
		int slot = container.objectInvDatabase.InvItemList.FindIndex(i => i.invItemName == itemName) + 1;
		run.Do("press InteractK", "wait 2");
		Assert.Contains("[ChestSlot" + slot + "] Chest " + itemName, run.host.Screen());
		run.Do("click ChestSlot" + slot, "press InventoryK", "wait 2");
		Assert.True(run.player.inventory.HasItem(itemName));
	}

	// Retrieve: the quest item lies in a container elsewhere; taken, the quest is done and the
	// item goes with it when handed in.
	[Fact]
	public void ARetrieveQuestIsDoneByTakingTheItem()
	{
		Quest quest;
		GameRun run = WithQuest("Retrieve", q => q.questTarget1.objectName != "Safe", out quest);
		ObjectReal container = (ObjectReal)quest.questTarget1;
		string item = quest.targetItem.invItemName;
		Assert.True(container.objectInvDatabase.HasItem(item));
		Assert.True(quest.targetItem.questItem);
		Accept(run, quest);
		run.Do("wait 60");
		TakeFrom(run, container, item);
		Assert.True(quest.tookRetrieveTarget);
		HandIn(run, quest);
		Assert.False(run.player.inventory.HasItem(item));
	}

	// RetrieveDontKill: as Retrieve, but killing anyone in the item's chunk fails the quest.
	[Fact]
	public void ARetrieveDontKillQuestFailsOnAKillInItsChunk()
	{
		Quest quest;
		GameRun run = WithQuest("RetrieveDontKill", q => InChunk(q) != null, out quest);
		Assert.Same(quest, quest.questTarget1.startingChunkReal.finalQuest);
		Assert.True(quest.questTarget1.objectInvDatabase.HasItem(quest.targetItem.invItemName));
		Accept(run, quest);
		Agent victim = InChunk(quest);
		victim.health = 1f;
		for (int i = 0; i < 8 && !victim.dead; i++)
		{
			run.player.tr.position = victim.tr.position + Quaternion.Euler(0f, 0f, 90f * i) * new Vector3(-0.5f, 0f, 0f);
			run.Do("wait 10", GameRun.Aim(victim.tr.position), "press AttackK", "wait 30");
		}
		Assert.True(victim.dead);
		run.Do("wait 2");
		Assert.True(quest.killedOnQuest[1]);
		Assert.Equal("Failed", quest.questStatus);
	}

	// Someone (not a giver) in the chunk of the quest's target.
	static Agent InChunk(Quest quest)
	{
		return GameController.gameController.agentList.FirstOrDefault(a => a.isPlayer == 0 && !a.dead && !a.objectAgent && a.questGiverQuest == null && a.startingChunk == quest.questTarget1.startingChunk);
	}

	// Hits the target until it is killed or broken.
	internal static void Finish(GameRun run, PlayfieldObject target)
	{
		if (target is Agent)
			((Agent)target).health = 1f;
		for (int i = 0; i < 8 && !(target is Agent ? ((Agent)target).dead : ((ObjectReal)target).destroyed); i++)
		{
			run.player.tr.position = target.tr.position + Quaternion.Euler(0f, 0f, 90f * i) * new Vector3(-0.5f, 0f, 0f);
			run.Do("wait 2", GameRun.Aim(target.tr.position), "press AttackK", "wait 30");
		}
	}

	// Picks up the quest's item where its holder dropped or spilled it.
	static void PickUp(GameRun run, Quest quest)
	{
		Item item = run.gc.itemList.First(i => i != null && i.invItem.invItemName == quest.targetItem.invItemName);
		J8J9J12Tests.Face(run, item);
		run.Do("press InteractK", "wait 2");
		Assert.True(run.player.inventory.HasItem(quest.targetItem.invItemName));
	}

	// KillAndRetrieve and DestroyAndRetrieve: the target holds the quest item; killed or broken by
	// the player it drops it; picked up, the quest is done and handed in.
	[Fact]
	public void KillAndDestroyAndRetrieveQuestsAreDoneByTakingWhatTheTargetHeld()
	{
		foreach (string questType in new[] { "KillAndRetrieve", "DestroyAndRetrieve" })
		{
			Quest quest;
			// (A gang member giver can be caught in the gangs' fight while the target is dealt with.)
			GameRun run = WithQuest(questType, q => !q.questGiver.agentName.StartsWith("Gangbanger"), out quest);
			Assert.True((quest.questTarget1 is Agent ? ((Agent)quest.questTarget1).inventory : quest.questTarget1.objectInvDatabase).HasItem(quest.targetItem.invItemName));
			Accept(run, quest);
			run.Do("wait 60");
			Finish(run, quest.questTarget1);
			run.Do("wait 30");
			Assert.Equal(1, quest.playerTally[0]);
			Assert.Equal("Accepted", quest.questStatus);
			PickUp(run, quest);
			HandIn(run, quest);
		}
	}
}
