using System.Linq;
using UnityEngine;
using Xunit;

// The clone machine's clone follows its user; a crusher's danger covers its path, not the floor.
public class ClonesAndCrusherDangerTests
{
	// Seed 1, the lab's keepers and camera put down first: Clone Self takes $50 and the
	// clone joins its user, following it as it walks away; with three followers the machine takes no
	// money and makes no clone.
	[Fact]
	public void ClonesFollowTheirUserUntilThePartyIsFull()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		ObjectReal machine = J8J9J12Tests.Object(run, "CloneMachine");
		foreach (PlayfieldObject keeper in run.gc.agentList.Where(a => a.ownerID == machine.owner && a.startingChunk == machine.startingChunk).Cast<PlayfieldObject>().Concat(run.gc.objectRealList.OfType<SecurityCam>().Where(o => o.startingChunk == machine.startingChunk)).ToArray())
			QuestsAndLessonsTests.Finish(run, keeper);
		player.inventory.AddItem("Money", 200);
		int money = player.inventory.money.invItemCount;
		J8J9J12Tests.Face(run, machine);
		run.Do("press InteractK", "click ObjectButton2", "wait 5");
		Agent clone = run.gc.agentList.Single(a => a != player && a.agentName == player.agentName);
		Assert.Equal(money - 50, player.inventory.money.invItemCount);
		Assert.Equal("Aligned", clone.relationships.GetRel(player));
		Assert.Same(player, clone.employer);

		Vector3 from = clone.tr.position;
		run.Do("hold MoveRightK 60", "wait 30");
		Assert.True(Vector2.Distance(clone.tr.position, from) > 3f);
		Assert.True(Vector2.Distance(clone.tr.position, player.tr.position) < 1.6f);

		for (int i = 2; i <= 4; i++)
		{
			money = player.inventory.money.invItemCount;
			J8J9J12Tests.Face(run, machine);
			run.Do("press InteractK", "click ObjectButton2", "wait 5");
		}
		Assert.Equal(3, run.gc.agentList.Count(a => a != player && a.employer == player));
		Assert.Equal(money, player.inventory.money.invItemCount);
	}

	// Seed 1: the floor switch sends its crusher; agents near its path take its danger in,
	// agents far from it don't.
	[Fact]
	public void AgentsFarFromARunningCrusherDontFleeIt()
	{
		GameRun run = new GameRun();
		SwitchFloor floorSwitch = run.gc.objectRealList.OfType<SwitchFloor>().First();
		J5J11Tests.PutPlayer(run, floorSwitch.tr.position + new Vector3(0.3f, 0.4f, 0f));
		run.Do("wait 10");
		Danger danger = run.gc.objectRealList.OfType<Crusher>().First(c => c.crushing).dangerHelper.danger;
		Assert.Contains(run.gc.agentList, a => a.dangersAvoid.Contains(danger));
		Assert.DoesNotContain(run.gc.agentList, a => a.dangersAvoid.Contains(danger) && Vector2.Distance(a.tr.position, danger.tr.position) > 8f);
	}
}
