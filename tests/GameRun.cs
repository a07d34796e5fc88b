using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host, in a data folder of its own, as `dotnet run --project host`
/// does; the log and the printed screens are kept.
/// </summary>
public class GameRun
{
	public GameHost host;
	public StringWriter output = new StringWriter();
	public string dataPath;

	public GameRun(int seed = 1, string levelType = "Normal", bool online = false, bool debug = false)
	{
		dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		host = new GameHost(new HostOptions { seed = seed, dataPath = dataPath, levelType = levelType, online = online, debug = debug }, output);
		host.Start();
	}

	public GameController gc { get { return GameController.gameController; } }
	public Agent player { get { return gc.playerAgent; } }

	public void Do(params string[] commands)
	{
		foreach (string command in commands)
			host.Command(command);
	}

	// The typed command that points the mouse at a place in the world.
	public static string Aim(Vector3 at)
	{
		return "aim " + at.x.ToString(CultureInfo.InvariantCulture) + " " + at.y.ToString(CultureInfo.InvariantCulture);
	}

	// The name of the inventory (or toolbar) slot that shows the item.
	public string Slot(InvItem item)
	{
		return player.mainGUI.invInterface.Slots.First(s => s.item == item).name;
	}

	// The texts of the object buttons that are showing, joined with '|'.
	public string Buttons()
	{
		return string.Join("|", player.worldSpaceGUI.objectButtonList.Where(b => b.gameObject.activeSelf).Select(b => b.myText.text));
	}
}
