using System.Linq;
using UnityEngine;
using Xunit;

public class J13J14J15Tests
{
	// Puts the player beside a thing, facing it, as walking there would.
	internal static void Near(GameRun run, PlayfieldObject obj, float distance = 0.5f, int side = 0)
	{
		run.player.tr.position = obj.tr.position + Quaternion.Euler(0f, 0f, 90f * side) * new Vector3(-distance, 0f, 0f);
		run.Do("wait 30", GameRun.Aim(obj.tr.position), "wait 2");
	}

	// Goes up to the agent from one side after another until it listens.
	static void Talk(GameRun run, Agent agent)
	{
		for (int side = 0; side < 4 && !run.player.mainGUI.openedQuestSheet && !run.player.worldSpaceGUI.openedObjectButtons; side++)
		{
			Near(run, agent, 0.5f, side);
			run.Do("press InteractK", "wait 2");
		}
	}

	static bool Gone(PlayfieldObject obj)
	{
		return obj is Agent ? ((Agent)obj).dead : ((ObjectReal)obj).destroyed;
	}

	// Hits the thing until it is killed or broken.
	static void Finish(GameRun run, PlayfieldObject obj)
	{
		if (obj is Agent)
			((Agent)obj).health = 1f;

		for (int i = 0; i < 12 && !Gone(obj); i++)
		{
			Near(run, obj, 0.5f, i % 4);
			run.Do("press AttackK", "wait 30");
		}
	}

	// J13: a cigarette gives the player nicotine; the effect shows, ticks down and runs out.
	[Fact]
	public void ACigaretteGivesNicotineUntilItRunsOut()
	{
		GameRun run = new GameRun();
		StatusEffects statusEffects = run.player.statusEffects;
		InvItem cigarettes = run.player.inventory.AddItem("Cigarettes", 1);

		run.Do("press InventoryK", "wait 2");
		run.Do("click " + run.Slot(cigarettes), "click ItemButton1", "wait 2", "press InventoryK", "wait 2");
		Assert.Contains(statusEffects.StatusEffectList, s => s.statusEffectName == "Nicotine" && s.startTime == 2 && s.curTime == 1);
		Assert.Equal(run.gc.nameDB.GetName("Nicotine", "StatusEffect") + " 1\n", statusEffects.myStatusEffectDisplay.displayText.text);
		Assert.Contains("effects: Nicotine", run.host.Screen());
		Assert.False(run.player.inventory.HasItem("Cigarettes"));

		run.Do("wait 70");
		Assert.Equal(0, statusEffects.StatusEffectList[0].curTime);
		run.Do("wait 70");
		Assert.Empty(statusEffects.StatusEffectList);
		Assert.Equal(string.Empty, statusEffects.myStatusEffectDisplay.displayText.text);
	}

	// J13: a freeze ray's hit freezes the agent, which thaws when the effect runs out.
	[Fact]
	public void AFreezeRayFreezesTheAgentItHitsUntilItThaws()
	{
		GameRun run = new GameRun();
		Agent target = run.gc.agentList.First(a => a.agentName == "Hobo");
		run.player.inventory.AddItem("FreezeRay", 5);
		run.player.inventory.EquipWeapon(run.player.inventory.FindItem("FreezeRay"));

		for (int side = 0; side < 4 && !target.frozen; side++)
		{
			Near(run, target, 1.5f, side);
			run.Do("press AttackK", "wait 10");
		}
		Assert.True(target.frozen);
		Assert.True(target.statusEffects.hasStatusEffect("Frozen"));

		run.Do("wait 700");
		Assert.False(target.statusEffects.hasStatusEffect("Frozen"));
		Assert.False(target.frozen);
	}

	// J13: the augmentation booth sells a trait for a canister and refuses without one; the
	// trait display shows it.
	[Fact]
	public void TheAugmentationBoothGivesATraitOnlyForACanister()
	{
		GameRun run = new GameRun();
		StatusEffects statusEffects = run.player.statusEffects;
		AugmentationBooth booth = Object.FindObjectOfType<AugmentationBooth>();

		Near(run, booth);
		run.Do("press InteractK", "wait 2");
		Assert.Empty(statusEffects.TraitList);
		Assert.Contains("I need an augmentation canister.", run.output.ToString());

		run.player.inventory.AddItem("AugmentationCanister", 1);
		Near(run, booth);
		run.Do("wait 30", "press InteractK", "wait 2");
		string trait = run.player.worldSpaceGUI.objectButtonList[0].myText.text;
		run.Do("click ObjectButton1", "wait 2");

		Assert.Single(statusEffects.TraitList);
		Assert.Equal(run.gc.nameDB.GetName(statusEffects.TraitList[0].traitName, "StatusEffect") + "\n", statusEffects.myTraitDisplay.displayText.text);
		Assert.False(run.player.inventory.HasItem("AugmentationCanister"));
		Assert.Contains("(trait)", run.host.Screen());
	}

	// J13 rules: adding an effect again restarts it; an antidote cures only harmful effects;
	// between floors only the kept ones stay; death keeps only those that outlive it.
	[Fact]
	public void EffectsGoByTheirKind()
	{
		GameRun run = new GameRun();
		StatusEffects statusEffects = run.player.statusEffects;
		foreach (string effect in new[] { "Poisoned", "Fast", "Frozen", "ExtraLife", "Fast" })
			statusEffects.AddStatusEffect(effect);
		Assert.Equal(4, statusEffects.StatusEffectList.Count);

		statusEffects.TookAntidote();
		Assert.False(statusEffects.hasStatusEffect("Poisoned"));
		Assert.False(statusEffects.hasStatusEffect("Frozen"));
		Assert.False(run.player.frozen);

		statusEffects.AddStatusEffect("Dizzy");
		statusEffects.RemoveAllStatusEffectsNotBetweenLevels();
		Assert.Equal(new[] { "Fast", "ExtraLife" }, statusEffects.StatusEffectList.Select(s => s.statusEffectName));

		statusEffects.RemoveAllStatusEffects();
		Assert.Equal(new[] { "ExtraLife" }, statusEffects.StatusEffectList.Select(s => s.statusEffectName));
	}

	// J13: possessing an agent takes over its things; what does not fit a full inventory is dropped.
	[Fact]
	public void PossessingAnAgentDropsWhatDoesNotFitAFullInventory()
	{
		GameRun run = new GameRun();
		Agent hobo = run.gc.agentList.First(a => a.agentName == "Hobo" && a.inventory.HasItem("Money"));
		for (int i = 0; i < 30 && run.player.inventory.InvItemList.Any(s => string.IsNullOrEmpty(s.invItemName)); i++)
			run.player.inventory.AddItem("Knife", 1);
		run.player.statusEffects.GiveSpecialAbility("Possess");

		Near(run, hobo);
		run.Do("press SpecialAbilityK", "wait 30");
		Assert.True(run.player.possessing);
		Assert.Equal(new[] { "Money", "Pistol" }, run.gc.itemList.Where(i => i != null && ReferenceEquals(i.owner, hobo)).Select(i => i.invItem.invItemName).OrderBy(n => n));
		Assert.DoesNotContain(run.host.log, l => l.StartsWith("Error"));
	}

	// J14: a kill gives skill points and the character sheet shows them with the stats.
	[Fact]
	public void AKillGivesSkillPointsThatTheCharacterSheetShows()
	{
		GameRun run = new GameRun();
		Agent hobo = run.gc.agentList.First(a => a.agentName == "Hobo");

		Finish(run, hobo);
		run.Do("wait 30", "press StatsK", "wait 2");

		Assert.True(hobo.dead);
		Assert.Equal(20, run.gc.sessionData.skillPoints[1]);
		Assert.Equal(1, run.gc.stats.killed[1]);
		string screen = run.host.Screen();
		Assert.Contains("Character sheet open: Skill Points: 20/1000", screen);
		Assert.Contains("Strength: ", screen);
	}

	// J14: at home base an item unlock is bought with diamonds (refused when short); the challenge
	// setter switches a challenge on.
	[Fact]
	public void HomeBaseUnlocksAnItemForDiamondsAndSetsAChallenge()
	{
		GameRun run = new GameRun(1, "HomeBase");
		Unlock rocket = run.gc.sessionDataBig.itemUnlocks.First(u => !u.unlocked);
		string button = "ScrollingButton" + (run.gc.sessionDataBig.itemUnlocks.IndexOf(rocket) + 1);

		run.gc.sessionDataBig.diamonds[1] = rocket.cost - 1;
		Near(run, Object.FindObjectOfType<Unlocker>());
		run.Do("press InteractK", "wait 50", "click " + button, "wait 2");
		Assert.False(rocket.unlocked);

		run.gc.sessionDataBig.diamonds[1] = rocket.cost + 1;
		run.Do("click " + button, "wait 2");
		Assert.True(rocket.unlocked);
		Assert.Equal(1, run.gc.sessionDataBig.diamonds[1]);
		Assert.Contains(rocket.unlockRealName + " *", run.host.Screen());

		run.Do("press CancelK");
		Near(run, Object.FindObjectOfType<ChallengeSetter>());
		run.Do("press InteractK", "wait 50", "click ScrollingButton1", "wait 2");
		Assert.Equal(new[] { run.gc.sessionDataBig.challengeUnlocks.First(u => u.unlocked).unlockName }, run.gc.challenges);
	}

	// J15: a floor's quest is taken from its giver, done, and handed in for the reward and the
	// points; the sheet and the markers follow it.
	[Fact]
	public void AQuestIsTakenDoneAndHandedIn()
	{
		GameRun run = new GameRun();
		Quest quest = run.gc.quests.mainQuestList.First(q => q.questGiver.ownerID == 0 && (q.questType == "Kill" || q.questType == "Destroy"));
		Assert.Contains("Quest: " + quest.questType + " NotAccepted " + quest.questTargetName1, run.host.Screen());
		Assert.False(run.gc.quests.floorComplete);

		Talk(run, quest.questGiver);
		Assert.Contains("[QuestSlot4] " + quest.questText + ", NotAccepted [QuestActionButton]", run.host.Screen());
		run.Do("click QuestActionButton", "wait 2");
		Assert.Equal("Accepted", quest.questStatus);
		Assert.Contains(quest, run.player.myQuests);
		Assert.Contains(", marker Arrow", run.host.Screen().Split('\n').First(l => l.StartsWith("Quest: " + quest.questType + " Accepted")));

		Finish(run, quest.questTarget1);
		run.Do("wait 360");
		Assert.Equal("Completed", quest.questStatus);
		Assert.Contains("marker MissionCompleteMarker over " + quest.questGiver.name, run.host.Screen());

		// The killed target's money, picked up on the way, comes on top of the reward.
		int money = run.player.inventory.money.invItemCount;
		Talk(run, quest.questGiver);
		run.Do("click QuestActionButton", "wait 30");
		Assert.Equal("Done", quest.questStatus);
		Assert.Equal(money + quest.reward1.invItemCount, run.player.inventory.money.invItemCount);
		Assert.True(run.gc.sessionData.skillPoints[1] >= 300);
		Assert.DoesNotContain("marker", run.host.Screen().Split('\n').First(l => l.StartsWith("Quest: " + quest.questType + " Done")));
	}

	// J15: talking to the giver of a quest in hand gives the usual buttons; a target gone by
	// another's hand fails the quest; the floor is complete once no quest is open.
	[Fact]
	public void AGoneTargetFailsTheQuestAndClosedQuestsCompleteTheFloor()
	{
		GameRun run = new GameRun();
		Quest quest = run.gc.quests.mainQuestList.First(q => q.questGiver.ownerID == 0 && (q.questType == "Kill" || q.questType == "Destroy"));
		Talk(run, quest.questGiver);
		run.Do("click QuestActionButton", "wait 20");
		Talk(run, quest.questGiver);
		Assert.False(run.player.mainGUI.openedQuestSheet);
		Assert.Equal("Accepted", quest.questStatus);

		if (quest.questTarget1 is Agent)
			((Agent)quest.questTarget1).statusEffects.ChangeHealth(-999f);
		else
			((ObjectReal)quest.questTarget1).DestroyMe(null);
		run.Do("wait 2");
		Assert.Equal("Failed", quest.questStatus);
		Assert.DoesNotContain(quest.lineQuestMarkers, m => m != null);

		foreach (Quest other in run.gc.quests.mainQuestList.Where(q => q != quest))
		{
			Assert.False(run.gc.quests.floorComplete);
			other.questStatus = "Done";
			run.Do("wait 1");
		}
		Assert.True(run.gc.quests.floorComplete);
	}

	// J15 rules: a Normal floor's quests (up to three) come from quest givers and aim at a target
	// in another chunk, marked for the quest; home base has none.
	[Fact]
	public void QuestGiversOfferQuestsAtTargetsElsewhere()
	{
		GameRun run = new GameRun();
		Assert.InRange(run.gc.quests.mainQuestList.Count, 1, 3);

		foreach (Quest quest in run.gc.quests.mainQuestList)
		{
			Assert.Same(quest, quest.questGiver.questGiverQuest);
			Assert.True(run.gc.rnd.randomListTable.ContainsKey(quest.questGiver.agentName + "Quests"));
			Assert.NotEqual(quest.questGiver.startingChunk, quest.questTarget1.startingChunk);
			if (quest.targetItem != null)
				Assert.True(quest.questTarget1.objectInvDatabase.HasItem(quest.targetItem.invItemName));
			else
				Assert.Same(quest, quest.questTarget1 is Agent ? ((Agent)quest.questTarget1).killForQuest ?? ((Agent)quest.questTarget1).rescueForQuest : ((ObjectReal)quest.questTarget1).useForQuest);
		}

		Assert.Empty(new GameRun(1, "HomeBase").gc.quests.mainQuestList);
	}

}
