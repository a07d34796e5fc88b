using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class J18J19J20Tests
{
	// J18: the tutorial floor's dialogue box gives the first lesson, and each lesson done (walking,
	// opening the door) brings the next.
	[Fact]
	public void TheTutorialFloorStepsThroughItsLessons()
	{
		GameRun run = new GameRun(1, "Tutorial");
		run.Do("wait 60");
		Assert.Equal("Move around", run.gc.dialogueBox.myText.text);
		Assert.Contains("Dialogue: Move around", run.host.Screen());

		run.Do("hold MoveRightK 80", "wait 60");
		Assert.Equal("Open the door", run.gc.dialogueBox.myText.text);
		Assert.Equal("InteractDoor", run.gc.tutorial.tutorialPart);

		ObjectReal door = run.gc.objectRealList.Where(o => o.objectName == "Door").OrderBy(o => Vector2.Distance(o.tr.position, run.player.tr.position)).First();
		run.player.Teleport(door.tr.position + new Vector3(0f, 0.9f, 0f));
		run.Do(GameRun.Aim(door.tr.position), "hold MoveDownK 5", "wait 5", "press InteractK", "wait 150");
		Assert.Equal("RetrieveFromChest", run.gc.tutorial.tutorialPart);
		Assert.StartsWith("Retrieve from the chest", run.gc.dialogueBox.myText.text);
		Assert.DoesNotContain(run.host.log, l => l.StartsWith("Error") && l.Contains("at Tutorial."));
	}

	// J18: a cinematic shows its lines in the dialogue box; a press while a line is typing fills it
	// in, the next press goes on to the next line; the inventory key fades out and skips the rest.
	// Talk text shows over an agent.
	[Fact]
	public void ACinematicShowsItsLinesAdvancesOnInputAndCanBeSkipped()
	{
		GameRun run = new GameRun();
		GameController gc = run.gc;
		run.Do("wait 2");
		Vector3 near = run.player.tr.position;
		Agent doctor = gc.spawnerMain.SpawnAgent(near + new Vector3(1f, 0f, 0f), null, "Doctor");
		gc.spawnerMain.SpawnAgent(near + new Vector3(-1f, 0f, 0f), null, "Scientist");
		gc.cinematics.TestCinematic();
		Assert.True(gc.cinematic);

		run.Do("wait 182");
		string lineA = gc.nameDB.GetName("Slavemaster_WontJoinA", "Dialogue");
		Assert.True(gc.dialogueBox.writingText);
		run.Do("press InteractK");
		Assert.Equal(lineA, gc.dialogueBox.myText.text);
		Assert.False(gc.dialogueBox.writingText);
		run.Do("press InteractK", "wait 120");
		Assert.Equal(gc.nameDB.GetName("Slavemaster_WontJoinB", "Dialogue"), gc.dialogueBox.myText.text);

		run.Do("press InventoryK", "wait 60");
		Assert.False(gc.cinematic);
		Assert.False(gc.dialogueBox.gameObject.activeSelf);
		Assert.True(Vector2.Distance(doctor.tr.position, new Vector2(15.85f, 5.03f)) < 0.01f);

		doctor.Say("Good Morning!");
		run.Do("wait 5");
		Assert.Contains("says: Good Morning!", run.host.Screen());
	}

	// J18: leaving a floor shows the generating text and a pro tip, one of the early tips (not a
	// missing name), which is gone once the next floor has loaded.
	[Fact]
	public void AProTipShowsBetweenFloors()
	{
		GameRun run = new GameRun();
		run.gc.mainGUI.fader.FadedOut();
		string shown = run.gc.mainGUI.proTip.myText.text;
		Assert.StartsWith(run.gc.nameDB.GetName("GeneratingFloor", "Interface"), shown);
		Assert.Contains(new[] { 1, 2, 3 }, i => shown.EndsWith(run.gc.nameDB.GetName("Protip", "Interface") + ": " + run.gc.nameDB.GetName("Protip_Early_" + i, "Dialogue")));
		Assert.DoesNotContain("E_", shown);
		Assert.Contains("Pro tip: " + shown.Replace("\n\n", " | "), run.host.Screen());

		Assert.True(run.host.RunUntilLoaded());
		Assert.DoesNotContain("Pro tip:", run.host.Screen());
		Assert.False(run.gc.mainGUI.proTip.gameObject.activeSelf);
	}

	// J19: the menu key opens the main menu (the game pauses), the select keys move its selection,
	// and its first button ends the game; Quit asks the program to end.
	[Fact]
	public void TheMainMenuOpensMovesItsSelectionAndEndsTheGame()
	{
		GameRun run = new GameRun();
		MenuGUI menu = run.gc.menuGUI;
		run.Do("press Menu");
		Assert.True(menu.onMenu);
		Assert.Equal(0f, run.gc.mainTimeScale);
		Assert.Contains("[StartNewGame] End Game", run.host.Screen());

		run.Do("press SelectDownK", "press SelectDownK", "press SelectDownK", "press SelectDownK");
		Assert.Equal("GiveFeedback", menu.curSelected.name);
		run.Do("press SelectDownK", "press SelectDownK");
		Assert.Equal("StartNewGame", menu.curSelected.name);
		run.Do("press SelectUpK");
		Assert.Contains("[Quit] Quit (selected)", run.host.Screen());

		run.Do("press Menu");
		Assert.False(menu.onMenu);
		Assert.Equal(run.gc.selectedTimeScale, run.gc.mainTimeScale);

		run.Do("press Menu");
		Assert.False(run.host.Command("click Quit"));
		Application.quitRequested = false;

		run.Do("click StartNewGame", "wait 5");
		Assert.True(menu.endedGame);
		Assert.True(run.player.dead);
		Assert.False(menu.onMenu);
	}

	// J19: on the tutorial floor the first button skips the tutorial: the first floor is generated.
	[Fact]
	public void OnTheTutorialTheMenuSkipsTheTutorial()
	{
		GameRun run = new GameRun(1, "Tutorial");
		run.Do("press Menu");
		Assert.Contains("[StartNewGame] Skip Tutorial", run.host.Screen());
		run.Do("click StartNewGame");
		Assert.True(run.host.RunUntilLoaded());
		Assert.Equal("Normal", run.gc.levelType);
	}

	// J19: the HUD follows the player: the health bar, the money slot and the clock, which shows
	// only on a floor with a time limit and counts down.
	[Fact]
	public void TheHudFollowsHealthMoneyAndTheClock()
	{
		GameRun run = new GameRun();
		run.Do("wait 1");
		Assert.Equal("60 / 60", run.player.healthBar.healthText.text);
		Assert.False(run.gc.clock.gameObject.activeSelf);
		run.gc.challenges.Add("TimeLimit");
		run.gc.clock.gameObject.SetActive(true);
		run.gc.clock.StartClock();
		run.Do("wait 2");
		Assert.Equal("3:59", run.gc.clock.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
		run.Do("wait 60");
		Assert.Equal("3:58", run.gc.clock.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);

		run.player.statusEffects.ChangeHealth(-10f);
		run.Do("wait 2");
		Assert.Equal("50 / 60", run.player.healthBar.healthText.text);
		Assert.Equal(50f / 60f, run.player.healthBar.dTr.localScale.x, 3);

		run.player.inventory.AddItemOrDrop("Money", 25);
		run.Do("wait 2");
		MoneySlot moneySlot = run.gc.nonClickableGUI.GetComponentInChildren<MoneySlot>();
		Assert.Equal("25", moneySlot.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
	}

	// J19: the feedback form, opened from the menu, refuses an empty message in its own words and
	// sends a written one to the mail server's replacement, which keeps it.
	[Fact]
	public void TheFeedbackFormSendsItsMessageToTheMailServer()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		int port = FreePort();
		Thread server = new Thread(() => Assembly.Load("MailServer").EntryPoint.Invoke(null, new object[] { new[] { port.ToString(), folder } })) { IsBackground = true };
		server.Start();
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", "feedback-mail.example=127.0.0.1:" + port);

		GameRun run = new GameRun();
		run.Do("press Menu", "click GiveFeedback", "click FeedbackSendButton", "wait 2");
		Assert.Contains("Feedback form: Message field must be filled in", run.host.Screen());
		Assert.False(Directory.Exists(folder) && Directory.GetFiles(folder).Length > 0);

		run.Do("type FeedbackInput The lasers hum nicely", "click FeedbackSendButton");
		FeedbackForm form = run.gc.mainGUI.GetComponentInChildren<FeedbackForm>();
		Stopwatch clock = Stopwatch.StartNew();
		while (form.isRunning && clock.Elapsed.TotalSeconds < 20)
		{
			run.Do("wait 1");
			Thread.Sleep(5);
		}

		Assert.Contains("Feedback form: Successfully sent", run.host.Screen());
		string kept = File.ReadAllText(Directory.GetFiles(folder).Single());
		Assert.Contains("The lasers hum nicely", kept);
		Assert.Contains("Subject: Feedback", kept);

		run.Do("click FeedbackCloseButton");
		Assert.True(run.gc.menuGUI.gameObject.activeSelf);
		Environment.SetEnvironmentVariable("GAME_HOST_MAP", null);
	}

	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	// J20: started online, player 2 is the client's: its commands are written as messages and run
	// on the host's object (health changes, the chat line is shown); an RPC from the host reaches
	// the client (an agent says its line there).
	[Fact]
	public void ACommandFromAClientRunsOnTheHostAndAnRpcReachesTheClients()
	{
		GameRun run = new GameRun(1, "Normal", true);
		GameController gc = run.gc;
		Agent client = gc.playerAgent2;
		Assert.False(client.GetComponent<NetworkIdentity>().isServer);

		client.objectMult.CallCmdChangeHealth(-10f, "Fist", -10f);
		Assert.Equal(50f, client.health);

		client.objectMult.CallCmdSendChatMessage("hello host");
		Assert.EndsWith(" hello host", gc.chatLog.chatlogText.text);
		Assert.Contains("log: Custom: hello host", run.output.ToString());

		Agent npc = gc.agentList.First(a => a.isPlayer == 0 && !a.objectAgent && !a.dead);
		npc.objectMult.CallRpcSayDialogue("ElevatorWontGoUp", true);
		Assert.True(npc.SomeoneSaying("ElevatorWontGoUp"));
		Assert.True(npc.talkText.importantText);
	}

	// J20: a SyncVar change marks its dirty bit; the dirty fields are written and read back on
	// another copy; with nothing dirty, nothing but the masks is written.
	[Fact]
	public void SyncVarChangesAreSerializedAndReadBack()
	{
		GameRun run = new GameRun();
		Agent[] npcs = run.gc.agentList.Where(a => a.isPlayer == 0 && !a.objectAgent).Take(2).ToArray();
		npcs[0].ClearAllDirtyBits();
		npcs[0].Networkhealth = 12.5f;
		Assert.NotEqual(0u, npcs[0].syncVarDirtyBits & (1u << 14));

		NetworkWriter writer = new NetworkWriter();
		Assert.True(npcs[0].OnSerialize(writer, false));
		npcs[1].OnDeserialize(new NetworkReader(writer), false);
		Assert.Equal(12.5f, npcs[1].health);

		npcs[0].ClearAllDirtyBits();
		Assert.False(npcs[0].OnSerialize(new NetworkWriter(), false));
	}
}
