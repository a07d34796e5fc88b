using System.Linq;
using UnityEngine;
using Xunit;

// Issue 21: the level data (Chunks.txt and the item tables) as the game's code reads it.
public class Issue21Tests
{
	// Puts the player at a place as the game moves agents (Agent.Teleport).
	static void PutPlayer(GameRun run, Vector3 pos)
	{
		run.player.Teleport(pos);
		run.Do("wait 3");
	}

	// Clicks the showing button whose text starts with text.
	static void Click(GameRun run, string text)
	{
		run.Do("click " + run.player.worldSpaceGUI.objectButtonList.First(b => b.gameObject.activeSelf && b.myText.text.StartsWith(text)).name);
	}

	// Walks in through the chunk's outer door from outside: the door is opened on interaction, then
	// the player walks up into the room.
	static void WalkIn(GameRun run, string chunk)
	{
		ObjectReal door = run.gc.objectRealList.Where(o => o.objectName == "Door" && o.startingChunkReal != null && o.startingChunkReal.name.EndsWith(" " + chunk)).OrderBy(o => o.tr.position.y).First();
		PutPlayer(run, door.tr.position + new Vector3(0f, -0.9f, 0f));
		run.Do(GameRun.Aim(door.tr.position), "hold MoveUpK 5", "press InteractK", "wait 20", "hold MoveUpK 40", "wait 60");
		Assert.True(run.player.tr.position.y > door.tr.position.y + 0.64f);
	}

	// Item 1 (seed 1): the player walks into the shop and stands in the bar; their keepers stay
	// neutral, and the bartender sells.
	[Fact]
	public void ShopkeepersStayNeutralWhenThePlayerWalksInAndSell()
	{
		GameRun run = new GameRun(1);
		Agent shopkeeper = run.gc.agentList.First(a => a.agentName == "Shopkeeper");
		Agent bartender = run.gc.agentList.First(a => a.agentName == "Bartender");
		run.player.inventory.AddItem("Money", 20);

		WalkIn(run, "Shop");
		Assert.Equal("Neutral", shopkeeper.relationships.GetRel(run.player));
		PutPlayer(run, bartender.tr.position + new Vector3(1.28f, -1.92f, 0f));
		run.Do("wait 60");
		Assert.Equal("Neutral", bartender.relationships.GetRel(run.player));

		PutPlayer(run, bartender.tr.position + new Vector3(0.6f, 0f, 0f));
		run.Do(GameRun.Aim(bartender.tr.position), "press InteractK", "wait 2");
		Assert.StartsWith("Buy|", run.Buttons());
		Click(run, "Buy");
		Click(run, "Beer");
		Assert.Equal(10, run.player.inventory.money.invItemCount);
		Assert.NotNull(run.player.inventory.FindItem("Beer"));
		Assert.Equal("Neutral", bartender.relationships.GetRel(run.player));
	}
}