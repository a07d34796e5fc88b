using System.Linq;
using UnityEngine;
using Xunit;

public class J6J7Tests
{
	internal static Agent Hobo(GameRun run)
	{
		return run.gc.agentList.First(a => a.agentName == "Hobo" && a.questGiverQuest == null && a.startingChunkReal.name.EndsWith(" Shop"));
	}

	// Puts the agent just in front of the player and points the mouse at it.
	internal static void InFront(GameRun run, Agent agent)
	{
		Vector3 pos = run.player.tr.position + new Vector3(0.6f, 0f, 0f);
		agent.Teleport(pos);
		run.Do(GameRun.Aim(pos), "wait 3");
	}

	// Clicks the showing button whose text starts with text.
	internal static void Click(GameRun run, string text)
	{
		run.Do("click " + run.player.worldSpaceGUI.objectButtonList.First(b => b.gameObject.activeSelf && b.myText.text.StartsWith(text)).name);
	}

	// J6: the player punches a hobo with a cop looking on: the hobo turns on the player, the law is
	// told (EnforcerAlert) and the cop goes to battle the player.
	[Fact]
	public void PunchingSomeoneBeforeTheLawTurnsThemAndTheLawHostile()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		Agent hobo = Hobo(run);
		Agent cop = run.gc.agentList.First(a => a.agentName == "Cop" && a.defaultGoal == "Patrol");
		InFront(run, hobo);
		cop.Teleport(player.tr.position + new Vector3(2.5f, 1f, 0f));

		run.Do("press AttackK", "wait 20");

		Assert.Equal("Hateful", cop.relationships.GetRel(player));
		Assert.Equal("Battle", cop.brain.Goals[0].goalName);
		Assert.Same(player, cop.opponent);
		Assert.Contains(hobo.brain.Goals[0].goalName, new[] { "Battle", "Flee" });
	}

	// J6: left alone, patrollers walk their rounds, wanderers wander, sleepers sleep and guards keep
	// to their post.
	[Fact]
	public void AgentsPursueTheirDefaultGoals()
	{
		GameRun run = new GameRun();
		var start = run.gc.agentList.ToDictionary(a => a, a => a.tr.position);
		run.Do("wait 240");

		Assert.Contains(run.gc.agentList, a => a.defaultGoal == "Patrol" && Vector2.Distance(start[a], a.tr.position) > 1f && a.brain.Goals[0].goalName == "Patrol");
		Assert.Contains(run.gc.agentList, a => a.defaultGoal == "Wander" && Vector2.Distance(start[a], a.tr.position) > 1f);
		Assert.All(run.gc.agentList.Where(a => a.defaultGoal == "Sleep"), a => Assert.True(a.sleeping));
		Assert.Contains(run.gc.agentList, a => a.defaultGoal == "Guard" && a.brain.Goals[0].goalName == "Guard" && Vector2.Distance(a.startingPosition, a.tr.position) < 0.5f);
		Assert.DoesNotContain(run.gc.agentList, a => a.objectAgent && a.brain.active);
	}

	// J6: a noise draws a hearer to look; a quiet one does not, and a sleeper only wakes to a loud one.
	[Fact]
	public void ANoiseDrawsHearersToLookUnlessQuietOrAsleep()
	{
		GameRun run = new GameRun();
		Agent hobo = Hobo(run);
		Agent sleeper = run.gc.agentList.First(a => a.defaultGoal == "Sleep");
		Vector3 spot = run.player.tr.position;
		hobo.Teleport(spot + new Vector3(3f, 0f, 0f));
		run.Do("wait 60");

		run.gc.spawnerMain.SpawnNoise(spot, 0f, null, null);
		run.Do("wait 20");
		Assert.NotEqual("NoiseReact", hobo.mostRecentGoal);

		run.gc.spawnerMain.SpawnNoise(spot, 1f, null, null);
		run.gc.spawnerMain.SpawnNoise(sleeper.tr.position + new Vector3(1f, 0f, 0f), 1f, null, null);
		run.Do("wait 20");
		Assert.Equal("NoiseReact", hobo.mostRecentGoal);
		Assert.True(sleeper.sleeping);
		run.Do("wait 100");
		Assert.True(Vector2.Distance(hobo.tr.position, spot) < 1f);

		run.gc.spawnerMain.SpawnNoise(sleeper.tr.position + new Vector3(1f, 0f, 0f), 2f, null, null);
		run.Do("wait 20");
		Assert.False(sleeper.sleeping);
	}

	// J6: an agent in reach of a major danger runs from it.
	[Fact]
	public void AgentsKeepAwayFromDangers()
	{
		GameRun run = new GameRun();
		Agent hobo = Hobo(run);
		Item item = run.gc.itemList.Where(i => i != null && i.invItem != null).OrderBy(i => Vector2.Distance(i.tr.position, run.player.tr.position)).First();
		hobo.Teleport(item.tr.position + new Vector3(0.4f, 0.4f, 0f));
		run.gc.spawnerMain.SpawnDanger(item, "Major", "Normal");
		run.Do("wait 5");
		Assert.Equal("FleeDanger", hobo.brain.Goals[0].goalName);
		run.Do("wait 60");
		Assert.True(Vector2.Distance(hobo.tr.position, item.tr.position) > 1.5f);
		Assert.Empty(hobo.dangersAvoid);
	}

	// J7: hiring is refused without the money, then paid for; the follower takes orders (go here,
	// follow me) and is let go.
	[Fact]
	public void HiringAFollowerAndGivingItOrders()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		Agent hobo = Hobo(run);
		InFront(run, hobo);

		run.Do("press InteractK");
		Assert.Equal("Hire - $30|Done", run.Buttons());
		run.Do("click ObjectButton1");
		Assert.Null(hobo.employer);
		Assert.Contains("Custom says: I need more cash.", run.host.Screen());

		player.inventory.AddItem("Money", 100);
		run.Do("press InteractK", "click ObjectButton1", "wait 5");
		Assert.Equal(70, player.inventory.money.invItemCount);
		Assert.Same(player, hobo.employer);
		Assert.Equal("Follow", hobo.job);
		Assert.Equal("Aligned", hobo.relationships.GetRel(player));

		InFront(run, hobo);
		run.Do("press InteractK");
		Assert.Equal("Go Here|Cause a Ruckus|Attack|Let Go|Done", run.Buttons());
		Vector3 there = player.tr.position + new Vector3(-2f, 0f, 0f);
		run.Do("click ObjectButton1", GameRun.Aim(there), "press Mouse0", "wait 120");
		Assert.Equal("GoHere", hobo.job);
		Assert.True(Vector2.Distance(hobo.tr.position, there) < 0.6f);

		InFront(run, hobo);
		run.Do("press InteractK");
		Assert.Equal("Follow Me|Let Go|Done", run.Buttons());
		run.Do("click ObjectButton1", "wait 5");
		Assert.Equal("Follow", hobo.job);
		Assert.Same(player, hobo.following);

		run.Do("press InteractK", "click ObjectButton4", "wait 5");
		Assert.Null(hobo.employer);
		Assert.Equal(string.Empty, hobo.job);
	}

	// J7: a cop with strikes against the player takes a bribe and forgets them; a slave is freed,
	// turns on its owner and follows its liberator.
	[Fact]
	public void BribingTheLawAndFreeingASlave()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		player.inventory.AddItem("Money", 100);
		Agent cop = run.gc.agentList.First(a => a.agentName == "Cop");
		cop.relationships.SetStrikes(player, 1);
		InFront(run, cop);
		run.Do("press InteractK");
		Assert.StartsWith("Bribe - $80", run.Buttons());
		run.Do("click ObjectButton1", "wait 5");
		Assert.Equal(20, player.inventory.money.invItemCount);
		Assert.Equal(0f, cop.relationships.GetStrikes(player));
		Assert.Equal("Friendly", cop.relationships.GetRel(player));
		cop.Teleport(cop.startingPosition);

		Agent slave = run.gc.agentList.First(a => a.agentName == "Slave" && a.slaveOwners.Count > 0);
		Agent owner = slave.slaveOwners[0];
		InFront(run, slave);
		run.Do("press InteractK");
		Assert.Equal("Free Slave|Done", run.Buttons());
		run.Do("click ObjectButton1", "wait 5");
		Assert.Empty(slave.slaveOwners);
		Assert.Equal("Hateful", slave.relationships.GetRel(owner));
		Assert.Same(player, slave.employer);
	}

	// J7: a bartender's stock is shown with prices; what the player can't afford is refused, what
	// it can is paid for and taken.
	[Fact]
	public void BuyingFromAShop()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		player.inventory.AddItem("Money", 20);
		Agent bartender = run.gc.agentList.First(a => a.agentName == "Bartender" && a.questGiverQuest == null);
		InFront(run, bartender);
		run.Do("press InteractK");
		Assert.StartsWith("Buy|", run.Buttons());
		Click(run, "Buy");
		Assert.Contains("Whiskey - $25", run.Buttons());
		Assert.Contains("Beer - $10", run.Buttons());

		Click(run, "Whiskey");
		Assert.Equal(20, player.inventory.money.invItemCount);
		Assert.Null(player.inventory.FindItem("Whiskey"));
		Click(run, "Beer");
		Assert.Equal(10, player.inventory.money.invItemCount);
		Assert.NotNull(player.inventory.FindItem("Beer"));
		Assert.Null(bartender.specialInvDatabase.FindItem("Beer"));
	}
}
