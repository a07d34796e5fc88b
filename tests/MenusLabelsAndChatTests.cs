using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class MenusLabelsAndChatTests
{
	// J19: the menu's Settings button opens the key-remapping screen, whose Done closes it; Read This
	// shows its instructions under the menu.
	[Fact]
	public void TheMenusSettingsAndReadThisButtonsWork()
	{
		GameRun run = new GameRun();
		MenuGUI menu = run.gc.menuGUI;
		run.Do("press Menu", "click SettingsButton");
		Assert.True(menu.controlMapper.isOpen);
		Assert.Contains("[ResetDefaults] Reset Defaults", run.host.Screen());

		run.Do("click Done");
		Assert.False(menu.controlMapper.isOpen);
		Assert.DoesNotContain("[Done]", run.host.Screen());

		run.Do("click ReadThisButton");
		Assert.Contains("  " + run.gc.nameDB.GetName("ReadThisButtonInstr", "Interface"), run.host.Screen());
	}

	// J19: the thing in the player's reach gets a label with its name, which stays while the player
	// is near and fades away once the player is past its range.
	[Fact]
	public void ALabelShowsOverTheThingThePlayerAttendsToUntilOutOfRange()
	{
		GameRun run = new GameRun();
		run.Do("hold MoveUpK 12", "wait 10");
		ObjectReal elevator = run.gc.objectRealList.Where(o => o.objectName == "Elevator").OrderBy(o => Vector2.Distance(o.tr.position, run.player.tr.position)).First();
		Assert.Contains("Label: " + elevator.objectRealRealName + "  over " + ScreenView.At(elevator.tr), run.host.Screen());

		run.Do("hold MoveRightK 150", "hold MoveDownK 300");
		Assert.NotNull(elevator.objectInfo[0]);
		run.Do("hold MoveRightK 150");
		Assert.True(Vector2.Distance(run.player.tr.position, elevator.tr.position) > 13.44f);
		Assert.Null(elevator.objectInfo[0]);
		Assert.DoesNotContain("over " + ScreenView.At(elevator.tr), run.host.Screen());
		Assert.DoesNotContain(run.host.log, l => l.Contains("at ObjectInfo."));
	}

	// J20: a line typed into the chat input is sent by Return and shows in the chat log; while typing,
	// the keys do not play.
	[Fact]
	public void ATypedChatLineIsSentByReturn()
	{
		GameRun run = new GameRun();
		run.Do("type ChatlogInput hello", "wait 1");
		Assert.Equal(1, run.gc.playerControl.cantPressGameplayButtonsP[0]);
		Assert.DoesNotContain("hello", run.gc.chatLog.chatlogText.text);

		run.Do("press Return");
		Assert.EndsWith(" hello", run.gc.chatLog.chatlogText.text);
		Assert.Equal(string.Empty, run.gc.chatLog.inputField.text);
		Assert.Equal(0, run.gc.playerControl.cantPressGameplayButtonsP[0]);
	}

	// J20: started online, player 2 is a client in this process: it walks, picks an item up and
	// breaks a trash can through commands that run on the host; chat typed on either side reaches
	// the other's chat log through a command and the host's RPC.
	[Fact]
	public void OnlineTheClientPlaysThroughCommandsAndChatCrossesBothWays()
	{
		GameRun run = new GameRun(1, "Normal", true);
		GameController gc = run.gc;
		Agent host = gc.playerAgent;
		Agent client = gc.playerAgent2;
		Assert.True(gc.multiplayerMode && gc.serverPlayer);
		Assert.False(client.GetComponent<NetworkIdentity>().isServer);
		Chatlog clientChatlog = client.mainGUI.GetComponentInChildren<Chatlog>();
		Vector3 start = client.tr.position;

		run.Do("hold P2:MoveDownJ 20", "hold P2:MoveRightJ 6", "wait 10");
		Assert.True(client.tr.position.y < start.y - 1.5f);
		run.Do("press P2:InteractJ", "wait 10");
		Assert.Contains("log: CmdInteract", run.output.ToString());
		Assert.NotNull(client.inventory.FindItem("Banana"));

		ObjectReal trashCan = gc.objectRealList.First(o => o.objectName == "TrashCan" && Vector2.Distance(o.tr.position, client.tr.position) < 4f);
		run.Do("hold P2:MoveLeftJ 30", "press P2:AttackJ", "wait 30", "press P2:AttackJ", "wait 30");
		Assert.Contains("log: CmdDamageObject - " + trashCan.name, run.output.ToString());
		Assert.True(trashCan.destroyed);

		Agent hobo = gc.spawnerMain.SpawnAgent(client.tr.position + new Vector3(-0.5f, 0f, 0f), null, "Hobo");
		run.Do("wait 2", "press P2:InteractJ", "wait 5");
		Assert.Same(client, hobo.interactingAgent);
		Assert.Contains("  [ObjectButton1]", ScreenView.Interfaces(client));

		run.Do("type ChatlogInput hello client", "press Return");
		Assert.EndsWith(" hello client", gc.chatLog.chatlogText.text);
		Assert.EndsWith(" hello client", clientChatlog.chatlogText.text);
		run.Do("type P2:ChatlogInput hi host", "press Return");
		Assert.EndsWith(" hi host", clientChatlog.chatlogText.text);
		Assert.EndsWith(" hi host", gc.chatLog.chatlogText.text);
		Assert.Same(host, gc.playerAgent);
		Assert.DoesNotContain(run.host.log, l => l.StartsWith("Error"));
	}
}
