using System.Linq;
using UnityEngine;
using Xunit;

// Slips seen in play.
public class WaterPistolAndGiverTests
{
	// Seed 1, debug: the water pistol from the toolbar stays equipped after its first
	// shot and fires a second.
	[Fact]
	public void AWaterPistolFiresASecondShot()
	{
		GameRun run = new GameRun(1, debug: true);
		InvItem pistol = run.player.inventory.FindItem("WaterPistol");
		run.Do("press Item1K", "aim 8 7", "press AttackK", "wait 30");
		Assert.Same(pistol, run.player.inventory.equippedWeapon);
		Assert.Equal(9, pistol.invItemCount);
		run.Do("press AttackK", "wait 30");
		Assert.Same(pistol, run.player.inventory.equippedWeapon);
		Assert.Equal(8, pistol.invItemCount);
	}

	// Seed 9: quests whose givers are killed before they are taken fail; with every
	// giver dead the floor is complete and the exit lets the player through.
	[Fact]
	public void QuestsOfGiversKilledBeforeTheyWereTakenFailAndTheFloorEnds()
	{
		GameRun run = new GameRun(9);
		foreach (Quest quest in run.gc.quests.mainQuestList)
		{
			Assert.Equal("NotAccepted", quest.questStatus);
			QuestsAndLessonsTests.Finish(run, quest.questGiver);
			run.Do("wait 2");
			Assert.Equal("Failed", quest.questStatus);
			Assert.Equal("QuestGiverDied", quest.failureReason);
		}
		Assert.True(run.gc.quests.floorComplete);

		run.player.tr.position = run.gc.exitPoint.tr.position + new Vector3(0f, -1.2f, 0f);
		run.Do("hold MoveUpK 40", "wait 10");
		Assert.True(run.player.finishedLevel);
	}
}
