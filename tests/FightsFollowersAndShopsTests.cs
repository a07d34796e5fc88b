using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Fights that land, goals chosen, follower orders, money carried, shop labels, noise trips.
public class FightsFollowersAndShopsTests
{
	// Punches the hobo with a patrolling cop looking on: both turn on the player. Returns the cop.
	static Agent PunchHoboBeforeCop(GameRun run, Agent hobo)
	{
		Agent cop = run.gc.agentList.First(a => a.agentName == "Cop" && a.defaultGoal == "Patrol");
		J6J7Tests.InFront(run, hobo);
		cop.Teleport(run.player.tr.position + new Vector3(2.5f, 1f, 0f));
		run.Do("press AttackK", "wait 5");
		return cop;
	}

	// Hires the hobo in front of the player.
	static Agent Hire(GameRun run)
	{
		Agent hobo = J6J7Tests.Hobo(run);
		run.player.inventory.AddItem("Money", 100);
		J6J7Tests.InFront(run, hobo);
		run.Do("press InteractK", "click ObjectButton1", "wait 5");
		Assert.Same(run.player, hobo.employer);
		return hobo;
	}

	// The cop and the punched hobo swing at the player from their range and their blows land.
	[Fact]
	public void TheCopsAndTheVictimsBlowsHurtThePlayer()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		Agent hobo = J6J7Tests.Hobo(run);
		Agent cop = PunchHoboBeforeCop(run, hobo);
		HashSet<Agent> hitters = new HashSet<Agent>();
		for (int i = 0; i < 60 && hitters.Count < 2; i++)
		{
			player.health = player.healthMax;
			run.Do("wait 10");
			if (player.health < player.healthMax)
				hitters.Add(player.lastHitByAgent);
		}
		Assert.Contains(cop, hitters);
		Assert.Contains(hobo, hitters);
	}

	// A cop that lost sight of the player walks to where it saw it last, then searches.
	[Fact]
	public void AnAgentThatLosesSightOfThePlayerSearchesForIt()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		Agent cop = PunchHoboBeforeCop(run, J6J7Tests.Hobo(run));
		run.Do("wait 30");
		Assert.Equal("Battle", cop.brain.Goals[0].goalName);
		Agent far = run.gc.agentList.Where(a => a.isPlayer == 0).OrderBy(a => -Vector2.Distance(a.startingPosition, cop.tr.position)).First();
		player.Teleport(far.startingPosition);
		run.Do("wait 660");
		Goal main = cop.brain.Goals[0];
		Assert.Equal("Search", main.goalName);
		Assert.Equal("Search", cop.mostRecentGoal);
		Assert.Contains(main.SubGoals[0].goalName, new[] { "PathToLastSawAgent", "Search" });
		run.Do("wait 120");
		Assert.Equal("Search", main.SubGoals[0].goalName);
		Assert.Contains(main.SubGoals[0].SubGoals, g => g.goalName == "PathTo");
	}

	// A follower given Go Here goes there; talked to as it walks off, its buttons stay open
	// while it is in reach, though it has left the small trigger in front of the player.
	[Fact]
	public void AFollowerGivenGoHereGoesThere()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		Agent hobo = Hire(run);
		run.Do("press InteractK");
		Assert.StartsWith("Go Here|", run.Buttons());
		Vector3 there = player.tr.position + new Vector3(3f, 0f, 0f);
		run.Do("click ObjectButton1", GameRun.Aim(there), "press Mouse0", "wait 2", GameRun.Aim(hobo.tr.position), "press InteractK");
		Assert.Equal("GoHere", hobo.job);
		Assert.Equal("Follow Me|Let Go|Done", run.Buttons());
		run.Do("wait 8");
		Assert.False(player.interactionHelper.TriggerList.Contains(hobo.agentHitboxScript.gameObject));
		Assert.True(player.worldSpaceGUI.objectButtons.activeSelf);
		run.Do("click ObjectButton3", "wait 120");
		Assert.Equal("GoHere", hobo.job);
		Assert.True(Vector2.Distance(hobo.tr.position, there) < 0.6f);
	}

	// An agent carries money by its kind and drops it when killed.
	[Fact]
	public void AKilledAgentDropsMoney()
	{
		GameRun run = new GameRun();
		Agent worker = run.gc.spawnerMain.SpawnAgent(run.player.tr.position + new Vector3(0.6f, 0f, 0f), null, "Worker");
		run.Do("wait 2");
		int money = worker.inventory.money.invItemCount;
		Assert.True(money > 0);
		worker.health = 1f;
		for (int i = 0; i < 10 && !worker.dead; i++)
		{
			run.player.tr.position = worker.tr.position - new Vector3(0.5f, 0f, 0f);
			// (Looked at as it lands: the player, standing by, would pick the money up on touching it.)
			run.Do(GameRun.Aim(worker.tr.position), "press AttackK", "wait 5");
			if (!worker.dead)
				run.Do("wait 25");
		}
		Assert.True(worker.dead);
		Assert.Contains(run.gc.itemList, i => i != null && i.invItem.invItemName == "Money" && i.invItem.invItemCount == money && Vector2.Distance(i.tr.position, worker.tr.position) < 4f);
	}

	// A shop's buttons read each item's display name and its price.
	[Fact]
	public void AShopsButtonsReadTheItemsNameAndPrice()
	{
		GameRun run = new GameRun();
		Agent shopkeeper = run.gc.agentList.First(a => a.agentName == "Bartender");
		J6J7Tests.InFront(run, shopkeeper);
		run.Do("press InteractK");
		J6J7Tests.Click(run, "Buy");
		string buttons = run.Buttons();
		List<InvItem> stock = shopkeeper.specialInvDatabase.InvItemList.Where(i => i != null && !string.IsNullOrEmpty(i.invItemName)).ToList();
		Assert.NotEmpty(stock);
		foreach (InvItem item in stock)
			Assert.Contains(item.invItemRealName + " - $" + AgentInteractions.ItemPrice(item), buttons.Split('|'));
		Assert.DoesNotContain("(", buttons);
	}

	// An agent drawn from its post by a noise made every second for a while (as a ruckus
	// makes) goes to look, and soon after the noise is over it is back at its post.
	[Fact]
	public void AgentsCalledByANoiseReturnToTheirPosts()
	{
		GameRun run = new GameRun();
		Agent bouncer = run.gc.agentList.First(a => a.agentName == "Bouncer");
		Vector3 spot = new[] { new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, -1f, 0f), new Vector3(0f, 1f, 0f) }.Select(d => bouncer.startingPosition + d * 2.56f).First(p => AstarPath.active.IsWalkable(p));
		bool looked = false;
		for (int i = 0; i < 8; i++)
		{
			run.gc.spawnerMain.SpawnNoise(spot, 2f, run.player, "Attract", run.player).distraction = true;
			run.Do("wait 60");
			looked |= bouncer.mostRecentGoal == "NoiseReact" && Vector2.Distance(bouncer.tr.position, spot) < 0.6f;
		}
		Assert.True(looked);
		bool back = false;
		for (int i = 0; i < 20 && !back; i++)
		{
			run.Do("wait 30");
			back = Vector2.Distance(bouncer.tr.position, bouncer.startingPosition) < 0.5f;
		}
		Assert.True(back);
	}
}
