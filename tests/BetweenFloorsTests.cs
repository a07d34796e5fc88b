using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Between floors: the home base's character select, the end-of-floor tally, followers that come
/// along and continuing a saved run.
/// </summary>
public class BetweenFloorsTests
{
	// Ends the floor as a player does: the main quests done, the player walks into the exit.
	static void WalkIntoTheExit(GameRun run)
	{
		foreach (Quest quest in run.gc.quests.mainQuestList)
			quest.questStatus = "Done";
		run.player.tr.position = run.gc.exitPoint.tr.position + new Vector3(0f, -1.2f, 0f);
		run.Do("hold MoveUpK 40", "wait 10");
		Assert.True(run.player.finishedLevel);
	}

	// At the home base the elevator opens the character select, whose button starts the run on
	// floor 1.
	[Fact]
	public void TheCharacterSelectStartsTheRunOnFloor1()
	{
		GameRun run = new GameRun(1, "HomeBase");
		run.Do("hold MoveDownK 20", "press InteractK", "wait 20", "hold MoveDownK 30", "press InteractK", "wait 5");
		Assert.Contains("Character select open\n  [StartGame] Start Game", run.host.Screen());
		Assert.Equal(0f, run.gc.mainTimeScale);

		run.Do("click StartGame");
		Assert.True(run.host.RunUntilLoaded());
		Assert.Equal("Normal", run.gc.levelType);
		Assert.Equal(1, run.gc.sessionDataBig.curLevel);
		Assert.StartsWith("== Slums 1 (Normal)", run.host.Screen());
	}

	// At a floor's end the stats screen shows the floor's counts and the bonuses earned, whose
	// points are added.
	[Fact]
	public void AFloorsEndShowsTheTallyAndAddsTheBonuses()
	{
		GameRun run = new GameRun();
		run.Do("wait 5");
		run.player.statusEffects.ChangeHealth(-10f);
		int points = run.gc.sessionData.skillPoints[1];
		WalkIntoTheExit(run);
		run.Do("wait 80");

		string screen = run.host.Screen();
		Assert.Contains("Damage Taken: 10\n", screen);
		Assert.Contains("Killed: 0\n", screen);
		Assert.Contains("No Kills\n", screen);
		Assert.Contains("No Destruction\n", screen);
		Assert.DoesNotContain("No Damage Taken", screen);
		run.Do("wait 60");
		int quests = run.gc.quests.mainQuestList.Count;
		Assert.Equal(points + 100 + 100 + 200 + 100 + 200 * quests, run.gc.sessionData.skillPoints[1]);
	}

	// A prisoner freed from its cell (the police station's computer, hacked from outside with a
	// laptop from the toolbar, opens the cells) and hired reaches the exit with the player and
	// stands beside them on the next floor, with its health and items.
	[Fact]
	public void AFollowerComesAlongToTheNextFloor()
	{
		GameRun run = new GameRun();
		Agent prisoner = run.gc.agentList.First(a => a.prisoner > 0 && a.ownerID == 0);
		ObjectReal computer = run.gc.objectRealList.First(o => o.objectName == "Computer" && o.startingChunk == prisoner.startingChunk);
		run.player.inventory.AddItem("Laptop", 1);
		run.player.inventory.AddItem("Money", 100);
		run.player.Teleport(computer.tr.position + new Vector3(1.28f, 0f, 0f));
		run.Do("wait 30", "press Item1K", GameRun.Aim(computer.tr.position), "press Mouse0", "wait 130", "click ObjectButton2", "press CancelK", "wait 30");
		Assert.True(prisoner.canGoBetweenLevels);
		J8J9J12Tests.Face(run, prisoner);
		run.Do("press InteractK", "wait 3");
		run.Do("click ObjectButton1", "wait 5");
		Assert.Same(run.player, prisoner.employer);
		prisoner.inventory.AddItem("Banana", 2);

		WalkIntoTheExit(run);
		prisoner.Teleport(run.player.tr.position + new Vector3(0.6f, 0f, 0f));
		Assert.True(prisoner.wantsToExit);
		float health = prisoner.health;
		run.Do("wait 300");

		Assert.True(run.gc.loadComplete);
		Agent follower = run.gc.agentList.Single(a => a.npcFromPreviousLevel > 0);
		Assert.Equal("Thief", follower.agentName);
		Assert.Same(run.player, follower.employer);
		Assert.Equal("Follow", follower.job);
		Assert.Equal("Aligned", follower.relationships.GetRel(run.player));
		Assert.True(Vector2.Distance(follower.tr.position, run.player.tr.position) < 1.5f);
		Assert.Equal(health, follower.health);
		Assert.Equal(2, follower.inventory.FindItem("Banana").invItemCount);
		Assert.Contains("agent Thief (Aligned", run.host.Screen());
		Assert.DoesNotContain("Error", run.output.ToString());
	}

	// After a floor's end (the run is saved) and a new start with the same data folder, the main
	// menu's continue button brings the saved run back: its floor, items and money.
	[Fact]
	public void TheMenuContinuesTheSavedRun()
	{
		GameRun run = new GameRun();
		run.player.inventory.AddItem("FirstAidKit", 3);
		run.player.inventory.AddItem("Money", 50);
		WalkIntoTheExit(run);
		run.Do("wait 300");
		int savedLevel = run.gc.sessionDataBig.curLevel;

		StringWriter output = new StringWriter();
		GameHost host = new GameHost(new HostOptions { seed = 1, dataPath = run.dataPath }, output);
		host.Start();
		GameController gc = GameController.gameController;
		Assert.Equal(0, gc.playerAgent.inventory.money.invItemCount);
		host.Command("press Menu");
		Assert.Contains("[ContinueGame] Continue Game", host.Screen());
		host.Command("click ContinueGame");
		Assert.True(host.RunUntilLoaded());

		gc = GameController.gameController;
		Assert.Equal(savedLevel, gc.sessionDataBig.curLevel);
		Assert.Equal(50, gc.playerAgent.inventory.money.invItemCount);
		Assert.Equal(3, gc.playerAgent.inventory.FindItem("FirstAidKit").invItemCount);
		Assert.Contains("money 50", host.Screen());
		Assert.DoesNotContain("Error", output.ToString());
	}
}
