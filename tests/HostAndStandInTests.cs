using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Host and stand-in gaps found by playing the jobs.
/// </summary>
public class HostAndStandInTests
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
		run.Do("press Menu", "press SelectDownK", "press SelectDownK", "press SelectDownK", "press SelectDownK", "press Submit");
		Assert.Contains("Feedback form:", run.host.Screen());
	}

	// The crusher that a floor switch sends pins the player against the wall: the push out of the
	// block does not carry the player through the wall, and the crush lands with the crusher's damage.
	// The player waits beside the switch first, until the Yard's moving fan beside it has gone south.
	[Fact]
	public void TheFloorSwitchCrusherCrushesThePlayerAgainstTheWall()
	{
		GameRun run = new GameRun();
		SwitchFloor floorSwitch = run.gc.objectRealList.OfType<SwitchFloor>().First();
		run.player.Teleport(floorSwitch.tr.position + new Vector3(-1.5f, 0f, 0f));
		run.Do("wait 40");
		run.player.Teleport(floorSwitch.tr.position);
		run.Do("wait 60");
		Assert.Contains(run.host.log, l => l.StartsWith("ChangeHealth - Playerr") && l.EndsWith("(Crusher)"));
		Assert.Equal(run.player.healthMax - run.gc.objectRealList.OfType<Crusher>().First().hazardDamage, run.player.health);
	}

	// A Normal start is the run's first floor, named as the game names it; the player indicator waits
	// closed; show prints the HUD, a door's state, and no helper objects.
	[Fact]
	public void ANormalStartIsFloorOneAndShowPrintsTheHud()
	{
		GameRun run = new GameRun();
		Assert.Contains("Loaded Normal floor 1 (" + run.gc.floorName + ")", run.output.ToString());
		Assert.Equal("1-1", run.gc.floorNameNum);
		Assert.False(run.player.playerIndicator.gameObject.activeSelf);

		run.player.inventory.AddItem("Pistol", 12);
		run.Do("wait 5");
		Door door = UnityEngine.Object.FindObjectsOfType<Door>().First(d => d.locked && d.startingChunkReal.name.EndsWith(" House"));
		run.player.Teleport(door.tr.position + new Vector3(0f, -1f, 0f));
		run.Do("wait 3");
		string screen = run.host.Screen();
		Assert.Contains("HUD: health 60 / 60, money 0, weapon Pistol 12", screen);
		Assert.Contains("object Door (closed, locked) at " + ScreenView.At(door.tr), screen);
		Assert.DoesNotContain("object  at", screen);
	}

	// A tutorial start throws nothing before the player exists.
	[Fact]
	public void ATutorialStartThrowsNothing()
	{
		GameRun run = new GameRun(1, "Tutorial");
		Assert.DoesNotContain("Exception", run.output.ToString());
	}

	// A locked outside door opens from inside without a key; a window offers rapping from outside;
	// a door broken by fists goes without an exception.
	[Fact]
	public void DoorAndWindowHelpersMarkTheInside()
	{
		GameRun run = new GameRun();
		Agent p = run.player;
		Door locked = UnityEngine.Object.FindObjectsOfType<Door>().First(d => d.locked && d.startingChunkReal.name.EndsWith(" House"));
		p.tr.position = locked.tr.position + new Vector3(0f, 0.9f, 0f);
		run.Do("hold MoveDownK 5", "wait 5", "press InteractK", "wait 30");
		Assert.True(locked.open);

		Window window = UnityEngine.Object.FindObjectsOfType<Window>().First(w => w.startingChunkReal.name.EndsWith(" Shop"));
		Vector3 inside = window.windowHelper.tr.position - window.tr.position;
		p.tr.position = window.tr.position - inside * 1.4f;
		run.Do("hold " + (window.windowHelperDir == "N" ? "MoveUpK" : window.windowHelperDir == "S" ? "MoveDownK" : window.windowHelperDir == "E" ? "MoveRightK" : "MoveLeftK") + " 5", "wait 5", "press InteractK", "wait 5");
		Assert.Contains("Rap", run.Buttons());

		Door door = UnityEngine.Object.FindObjectsOfType<Door>().First(d => d.startingChunkReal.name.EndsWith(" Shop"));
		p.tr.position = door.tr.position + new Vector3(0f, -0.9f, 0f);
		run.Do("press CancelK", "hold MoveUpK 5", GameRun.Aim(door.tr.position));
		for (int i = 0; i < 10 && !door.destroyed; i++)
			run.Do("press AttackK", "wait 20");
		Assert.True(door.destroyed);
		Assert.DoesNotContain("Exception", run.output.ToString());
	}

	// show while the next floor loads says so, and throws nothing.
	[Fact]
	public void ShowWhileTheNextFloorLoads()
	{
		GameRun run = new GameRun();
		foreach (Quest quest in run.gc.quests.mainQuestList)
			quest.questStatus = "Done";
		run.player.tr.position = run.gc.exitPoint.tr.position + new Vector3(0f, -1.2f, 0f);
		run.Do("hold MoveUpK 40");
		for (int i = 0; i < 160; i++)
			run.Do("wait 1", "show");
		Assert.Contains("== the floor is loading", run.output.ToString());
		Assert.DoesNotContain("error:", run.output.ToString());
	}
}
