using System.Linq;
using UnityEngine;
using Xunit;

// Slips in the added game code found by playing.
public class HazardDamageAndGiverTests
{
	// Seed 40: the player walks into the Yard's fan, which hurts by its own hazardDamage
	// (5), not a made-up amount.
	[Fact]
	public void AFanHurtsByItsOwnHazardDamage()
	{
		GameRun run = new GameRun(40);
		Fan fan = run.gc.objectRealList.OfType<Fan>().First();
		run.player.Teleport(fan.tr.position + new Vector3(0f, -1.2f, 0f));
		run.Do("wait 3", "hold MoveUpK 20", "wait 10");

		Assert.Contains(run.host.log, l => l.StartsWith("ChangeHealth - Playerr") && l.Contains(fan.name));
		Assert.Equal(run.player.healthMax - fan.hazardDamage, run.player.health);
	}

	// A Retrieve quest whose item the player has taken is Completed; its giver then killed
	// before it is handed in, it fails (QuestGiverDied) and no longer holds the floor open.
	[Fact]
	public void ACompletedQuestFailsWhenItsGiverDies()
	{
		Quest quest;
		GameRun run = QuestsAndLessonsTests.WithQuest("Retrieve", q => q.questTarget1.objectName != "Safe", out quest);
		QuestsAndLessonsTests.Accept(run, quest);
		run.Do("wait 60");
		QuestsAndLessonsTests.TakeFrom(run, (ObjectReal)quest.questTarget1, quest.targetItem.invItemName);
		run.Do("wait 10");
		Assert.Equal("Completed", quest.questStatus);

		QuestsAndLessonsTests.Finish(run, quest.questGiver);
		Assert.True(quest.questGiver.dead);
		run.Do("wait 2");
		Assert.Equal("Failed", quest.questStatus);
		Assert.Equal("QuestGiverDied", quest.failureReason);
	}
}
