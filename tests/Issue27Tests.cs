using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class Issue27Tests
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
}
