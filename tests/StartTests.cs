using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	// J1: settings and unlocks load, the player spawns, the interfaces wake and a floor loads with
	// the player at its starting point among agents, objects and items.
	[Fact]
	public void StartingARunLoadsAFloorWithThePlayerAtTheStart()
	{
		GameRun run = new GameRun();
		GameController gc = run.gc;

		Assert.True(gc.loadComplete);
		Assert.True(File.Exists(Path.Combine(run.dataPath, "GameSettings.dat")));
		Assert.True(File.Exists(Path.Combine(run.dataPath, "GameUnlocks.dat")));
		Assert.Contains(gc.sessionDataBig.unlocks, u => u.unlockName == "Floor1" && u.unlocked);
		Assert.Equal(1, run.player.isPlayer);
		Assert.Same(run.player, gc.mainGUI.agent);
		Assert.Same(run.player, gc.worldSpaceGUI.agent);
		StartingPoint start = Object.FindObjectOfType<StartingPoint>();
		Assert.True(Vector2.Distance(run.player.tr.position, start.tr.position) < 0.5f);
		Assert.Contains(gc.agentList, a => a.isPlayer == 0);
		Assert.NotEmpty(gc.objectRealList);
		Assert.NotEmpty(gc.itemList);
		Assert.Contains("Player 1", run.host.Screen());
	}
}
