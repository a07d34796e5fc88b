using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 20: host and stand-in gaps found by playing the jobs.
/// </summary>
public class Issue20Tests
{
	// Player 2 walks from the typed stick directions.
	[Fact]
	public void CoopPlayer2WalksFromTypedInput()
	{
		StringWriter output = new StringWriter();
		GameHost host = new GameHost(new HostOptions { seed = 1, dataPath = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N")), coop = true }, output);
		host.Start();
		Agent p2 = GameController.gameController.playerAgent2;
		Vector3 start = p2.tr.position;
		host.Command("hold P2:MoveLeftJ 30");
		Assert.True(p2.tr.position.x < start.x - 1f);
	}

	// Submit presses the menu button that the select actions chose.
	[Fact]
	public void SubmitPressesTheSelectedMenuButton()
	{
		GameRun run = new GameRun();
		run.Do("press Menu", "press SelectDownK", "press SelectDownK", "press Submit");
		Assert.Contains("Feedback form:", run.host.Screen());
	}

	// The crusher that a floor switch sends pins the player against the wall: the push out of the
	// block does not carry the player through the wall, and the crush lands.
	[Fact]
	public void TheFloorSwitchCrusherCrushesThePlayerAgainstTheWall()
	{
		GameRun run = new GameRun();
		SwitchFloor floorSwitch = run.gc.objectRealList.OfType<SwitchFloor>().First();
		run.player.Teleport(floorSwitch.tr.position);
		run.Do("wait 60");
		Assert.True(run.player.dead);
	}
}
