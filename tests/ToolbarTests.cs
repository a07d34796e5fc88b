using System.Linq;
using UnityEngine;
using Xunit;

// The toolbar keys. (The wall bypasser, the tutorial's computer lesson and the freed
// prisoner are in LevelDataTests' tutorial test and BetweenFloorsTests' follower test.)
public class ToolbarTests
{
	// Seed 1: a beer picked up from the floor goes to the toolbar's first slot, and the
	// first toolbar key drinks it.
	[Fact]
	public void TheFirstToolbarKeyUsesTheFirstToolbarItem()
	{
		GameRun run = new GameRun(1);
		Item beer = run.gc.itemList.First(i => i.invItem.invItemName == "Beer");
		run.player.Teleport(beer.tr.position + new Vector3(-0.6f, 0f, 0f));
		run.Do(GameRun.Aim(beer.tr.position), "hold MoveRightK 3", "wait 3", "press InteractK", "wait 3");
		Assert.Contains(", toolbar ToolbarSlot1 Beer x1", run.host.Screen());

		run.Do("press Item1K", "wait 3");
		Assert.Contains(run.player.statusEffects.StatusEffectList, e => e.statusEffectName == "Drunk");
		Assert.Null(run.player.inventory.FindItem("Beer"));
		Assert.DoesNotContain(", toolbar", run.host.Screen());
	}
}
