using System.Linq;
using UnityEngine;
using Xunit;

// The players stand at the floor's start before anything placed on the floor starts.
public class FloorStartTests
{
	// Seed 70 lays floor 1's switch at (7, 1.28), beside the spot where player 1 is made: the floor loads
	// with it unspent and its trap doors shut.
	[Fact]
	public void AFloorSwitchBesideThePlayersMakingSpotIsUnspentAfterTheLoad()
	{
		GameRun run = new GameRun(70);
		run.Do("wait 10");
		SwitchFloor floorSwitch = run.gc.objectRealList.OfType<SwitchFloor>().Single(s => Vector2.Distance(s.tr.position, new Vector2(7f, 1.28f)) < 0.2f);
		Assert.False(floorSwitch.switchOn);
		Assert.NotEmpty(run.gc.objectRealList.OfType<TrapDoor>());
		Assert.DoesNotContain(run.gc.objectRealList.OfType<TrapDoor>(), t => t.opened);
		Assert.DoesNotContain(run.host.log, l => l.StartsWith("Error"));
	}
}
