using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineThrowTests
{
	// J20: started online, player 2 picks up a rock and throws it: the throw crosses to the host as
	// a command, whose thrown rock breaks a trash can there.
	[Fact]
	public void OnlineTheClientsThrowCrossesToTheHostAndBreaksATrashCan()
	{
		GameRun run = new GameRun(22, "Normal", true);
		GameController gc = run.gc;
		Agent client = gc.playerAgent2;

		run.Do("hold P2:MoveDownJ 22", "hold P2:MoveRightJ 6", "wait 10", "press P2:InteractJ", "wait 10");
		Assert.Equal("Rock", client.inventory.equippedWeapon.invItemName);
		ObjectReal trashCan = gc.objectRealList.First(o => o.objectName == "TrashCan" && Vector2.Distance(o.tr.position, client.tr.position) < 4f);

		run.Do("hold P2:MoveUpJ 10", "hold P2:MoveLeftJ 6", "wait 5", "press P2:AttackJ", "wait 30");
		Assert.True(trashCan.destroyed);
		Assert.Null(client.inventory.FindItem("Rock"));
		Assert.Contains(gc.itemList, i => i != null && i.invItem.invItemName == "Rock" && Vector2.Distance(i.tr.position, trashCan.tr.position) < 1.5f);
		Assert.DoesNotContain(run.host.log, l => l.StartsWith("Error"));
	}
}
