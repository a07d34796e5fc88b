using UnityEngine;
using Xunit;

/// <summary>
/// Between floors: the home base's character select, the end-of-floor tally, followers that come
/// along and continuing a saved run (issue 25).
/// </summary>
public class Issue25Tests
{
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
}
