using System.Linq;
using UnityEngine;
using Xunit;

public class DoorPassingTests
{
	// Closed doors are no walls to the pathfinding: the Lab's scientist wanders out
	// through the Lab's closed door, which opens as the scientist walks into it.
	[Fact]
	public void AWalkerPathsThroughAClosedDoor()
	{
		GameRun run = new GameRun();
		Agent scientist = run.gc.agentList.First(a => a.agentName == "Scientist" && a.startingChunkReal.name.EndsWith(" Lab"));
		Door door = run.gc.objectRealList.OfType<Door>().First(d => d.startingChunk == scientist.startingChunk);
		Assert.False(door.open);
		Assert.True(scientist.tr.position.y > door.tr.position.y);

		run.Do("wait 150");
		Assert.True(scientist.tr.position.y < door.tr.position.y - 0.5f);
		Assert.DoesNotContain(run.host.log, l => l.StartsWith("Error"));
	}

	// A locked door broken by fists no longer blocks: the player walks through it.
	[Fact]
	public void ThePlayerWalksThroughABrokenDoor()
	{
		GameRun run = new GameRun();
		Door door = run.gc.objectRealList.OfType<Door>().First(d => d.locked && d.startingChunkReal.name.EndsWith(" House"));
		run.player.Teleport(door.tr.position + new Vector3(0f, -0.9f, 0f));
		run.Do("hold MoveUpK 5", GameRun.Aim(door.tr.position), "wait 5");
		for (int i = 0; i < 10 && !door.destroyed; i++)
			run.Do("press AttackK", "wait 15");
		Assert.Contains("object Door (broken) at " + ScreenView.At(door.tr), run.host.Screen());

		run.Do("hold MoveUpK 40");
		Assert.True(run.player.tr.position.y > door.tr.position.y + 0.5f);
		Assert.DoesNotContain(run.host.log, l => l.StartsWith("Error"));
	}
}
