using System.Linq;
using UnityEngine;
using Xunit;

public class Issue26Tests
{
	// The tutorial's sheet lessons: opening the character sheet, then the quest sheet, brings the
	// next lesson each.
	[Fact]
	public void TheTutorialPassesItsSheetLessons()
	{
		GameRun run = new GameRun(1, "Tutorial");
		run.Do("wait 60");
		run.gc.tutorial.tutorialPart = "OpenCharacterSheet";
		run.Do("press StatsK", "wait 2", "press StatsK", "wait 60");
		Assert.Equal("CombineItems", run.gc.tutorial.tutorialPart);
		Assert.Equal("Combine Items", run.gc.dialogueBox.myText.text);

		run.gc.tutorial.tutorialPart = "OpenQuestSheet";
		run.Do("press QuestsK", "wait 2", "press QuestsK", "wait 60");
		Assert.Equal("LoseHealth", run.gc.tutorial.tutorialPart);
		Assert.Equal("Lose Health", run.gc.dialogueBox.myText.text);
	}

	// On the home base the Soldier's choice plays his cinematic, with the HUD hidden, and it ends.
	[Fact]
	public void TheHomeBaseSoldierPlaysHisCinematic()
	{
		GameRun run = new GameRun(1, "HomeBase");
		Agent soldier = run.gc.agentList.Single(a => a.agentName == "Soldier");
		run.player.tr.position = soldier.tr.position + new Vector3(-0.5f, 0f, 0f);
		run.Do("wait 10", GameRun.Aim(soldier.tr.position), "wait 2", "press InteractK", "wait 3");
		Assert.Contains("AboutMe", run.Buttons());

		run.Do("click ObjectButton" + (run.Buttons().Split('|').ToList().IndexOf("AboutMe") + 1), "wait 3");
		Assert.True(run.gc.cinematic);
		Assert.Equal("AboutMeSoldier", run.gc.cinematics.currentCinematic);
		Assert.False(run.gc.nonClickableGUI.gameObject.activeSelf);
		run.Do("wait 200", "press InteractK", "wait 200", "press InteractK", "wait 200");
		Assert.False(run.gc.cinematic);
		Assert.Null(soldier.interactingAgent);
		Assert.Equal(run.gc.nameDB.GetName("Slavemaster_WontJoinB", "Dialogue"), run.gc.dialogueBox.myText.text);
	}
}
