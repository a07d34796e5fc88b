using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class J10J16J17Tests
{
	static GameHost Start(string dataPath, StringWriter output)
	{
		GameHost host = new GameHost(new HostOptions { seed = 1, dataPath = dataPath, levelType = "Normal" }, output);
		host.Start();
		return host;
	}

	static string Button(GameRun run, string text)
	{
		string line = run.host.Screen().Split('\n').First(l => l.TrimEnd().EndsWith("] " + text));
		return line.Substring(line.IndexOf('[') + 1, line.IndexOf(']') - line.IndexOf('[') - 1);
	}

	// J10: a door opens and closes on interaction; a locked door refuses without a key and a
	// skeleton key's button unlocks and opens it.
	[Fact]
	public void DoorsOpenCloseAndALockedDoorNeedsAKey()
	{
		GameRun run = new GameRun();
		Agent p = run.player;
		Door door = Object.FindObjectsOfType<Door>().First(d => d.startingChunkReal.name.EndsWith(" Shop"));
		p.tr.position = door.tr.position + new Vector3(0f, -0.9f, 0f);
		run.Do("hold MoveUpK 5", "wait 5", "press InteractK", "wait 30");
		Assert.True(door.open);
		run.Do("press InteractK", "wait 30");
		Assert.False(door.open);

		Door locked = Object.FindObjectsOfType<Door>().First(d => d.locked && d.startingChunkReal.name.EndsWith(" House"));
		Assert.True(locked.locked);
		p.tr.position = locked.tr.position + new Vector3(0f, -0.9f, 0f);
		run.Do("hold MoveUpK 5", "wait 5", "press InteractK", "wait 5");
		Assert.False(locked.open);
		Assert.Contains("] Knock", run.host.Screen());
		Assert.DoesNotContain("] Use", run.host.Screen());
		run.Do("click " + Button(run, "Done"), "wait 30");

		p.inventory.AddItem("SkeletonKey", 1);
		run.Do("press InteractK", "wait 5");
		run.Do("click " + Button(run, "Use Skeleton Key"), "wait 30");
		Assert.False(locked.locked);
		Assert.True(locked.open);
	}

	// J10: a lockpick's operating bar unlocks a locked door, is used up and gives its skill points;
	// a fist cracks a window.
	[Fact]
	public void LockpickAndWindow()
	{
		GameRun run = new GameRun();
		Agent p = run.player;
		Door locked = Object.FindObjectsOfType<Door>().First(d => d.locked && d.startingChunkReal.name.EndsWith(" House"));
		p.inventory.AddItem("Lockpick", 1);
		p.tr.position = locked.tr.position + new Vector3(0f, -0.9f, 0f);
		run.Do("hold MoveUpK 5", "wait 5", "press InteractK", "wait 5");
		run.Do("click " + Button(run, "Use Lockpick (1)"), "wait 30");
		Assert.True(locked.locked);
		run.Do("wait 150");
		Assert.False(locked.locked);
		Assert.True(locked.open);
		Assert.False(p.inventory.HasItem("Lockpick"));
		Assert.Equal(20, run.gc.sessionData.skillPoints[1]);

		Window window = Object.FindObjectsOfType<Window>().First(w => w.startingChunkReal.name.EndsWith(" Shop"));
		p.tr.position = window.tr.position + new Vector3(0f, -0.9f, 0f);
		run.Do("hold MoveUpK 5", GameRun.Aim(window.tr.position), "wait 5", "press AttackK", "wait 30");
		Assert.True(window.broken);
	}

	// J16: the exit refuses while the floor's main quests are open; once they are done, walking
	// into it ends the floor, the run is saved, and the next floor loads with the player's health,
	// items and traits.
	[Fact]
	public void TheExitEndsTheFloorAndThePlayerCarriesOver()
	{
		GameRun run = new GameRun();
		GameController gc = run.gc;
		Agent p = run.player;
		run.Do("wait 5");
		p.inventory.AddItem("FirstAidKit", 3);
		p.inventory.AddItem("Money", 50);
		p.statusEffects.AddTrait("Strong");
		p.health = 40f;
		// No level-up from the floor's bonuses, which would heal the player.
		gc.sessionData.skillLevel[1] = 5;
		p.tr.position = gc.exitPoint.tr.position + new Vector3(0f, -1.2f, 0f);
		run.Do("hold MoveUpK 40", "wait 10");
		Assert.False(gc.quests.floorComplete);
		Assert.False(p.finishedLevel);
		Assert.Contains("I have things to do on this floor first.", run.host.Screen());

		foreach (Quest quest in gc.quests.mainQuestList)
			quest.questStatus = "Done";
		run.Do("hold MoveDownK 10", "hold MoveUpK 40", "wait 30");
		Assert.True(p.finishedLevel);
		run.Do("wait 300");

		Assert.NotSame(gc, run.gc);
		Assert.True(run.gc.loadComplete);
		Assert.Equal(2, run.gc.sessionDataBig.curLevel);
		Assert.Equal("1-2", run.gc.floorNameNum);
		Assert.Contains("1-2", run.gc.sessionDataBig.generatingFloorText);
		Agent next = run.player;
		Assert.Equal(40f, next.health);
		Assert.Equal(3, next.inventory.FindItem("FirstAidKit").invItemCount);
		Assert.Equal(50, next.inventory.money.invItemCount);
		Assert.True(next.statusEffects.hasTrait("Strong"));
		Assert.True(run.gc.saveGame.IsValid());
		Assert.DoesNotContain("Error", run.output.ToString());
	}

	// J17: settings and unlocks (with the diamonds) written to the data folder are read back at the
	// next start; a damaged settings file is replaced by defaults.
	[Fact]
	public void SettingsAndUnlocksAreReadBackAndADamagedFileIsReplaced()
	{
		GameRun run = new GameRun();
		GameController gc = run.gc;
		gc.sessionDataBig.musicVolume = 25;
		gc.saveLoad.SaveSettings();
		Unlock unlock = gc.sessionDataBig.unlocks.First(u => !u.unlocked);
		unlock.unlocked = true;
		gc.sessionDataBig.diamonds[1] = 9;
		gc.unlocks.SaveUnlockData();

		Start(run.dataPath, new StringWriter());
		Assert.Equal(25, GameController.gameController.sessionDataBig.musicVolume);
		Assert.Contains(GameController.gameController.sessionDataBig.unlocks, u => u.unlockName == unlock.unlockName && u.unlockType == unlock.unlockType && u.unlocked);
		Assert.Equal(9, GameController.gameController.sessionDataBig.diamonds[1]);

		File.WriteAllText(Path.Combine(run.dataPath, "GameSettings.dat"), "not a settings file");
		StringWriter output = new StringWriter();
		Start(run.dataPath, output);
		Assert.Contains("Failed to Load File, Creating New One", output.ToString());
		Assert.Equal(60, GameController.gameController.sessionDataBig.musicVolume);
	}

	// J17: a run saved mid-game (the players' state as a floor's end stores it) is offered at the
	// next start by the main menu's continue button (BetweenFloorsTests continues one); once Invalidate
	// marks SavedGame.dat unusable, it is not offered.
	[Fact]
	public void ASavedRunIsOfferedAtTheNextStartUntilInvalidated()
	{
		GameRun run = new GameRun();
		GameController gc = run.gc;
		run.player.inventory.AddItem("FirstAidKit", 3);
		gc.sessionData.Store(1, run.player);
		gc.saveGame.Save();

		GameHost host = Start(run.dataPath, new StringWriter());
		host.Command("press Menu");
		Assert.Contains("[ContinueGame] Continue Game", host.Screen());
		GameController.gameController.saveGame.Invalidate();

		host = Start(run.dataPath, new StringWriter());
		host.Command("press Menu");
		Assert.DoesNotContain("ContinueGame", host.Screen());
	}
}
