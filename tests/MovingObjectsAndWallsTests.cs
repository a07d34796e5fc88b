using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// What moves by its own code (the moving fan, a sprung fire spewer, a running fridge) meets walls.
public class MovingObjectsAndWallsTests
{
	// The times a path sampled along one axis goes back on itself.
	static int Turns(List<float> path)
	{
		int turns = 0;
		float last = 0f;
		for (int i = 1; i < path.Count; i++)
		{
			float step = path[i] - path[i - 1];
			if (step * last < 0f)
				turns++;
			if (step != 0f)
				last = step;
		}
		return turns;
	}

	// Seed 7: the player walks from the start into the Yard's laser, which springs the Yard's fire spewer.
	// The spewer slides along its wall and turns back at the wall it meets; the Yard's moving fan turns at
	// the wall north of it; both turn again and stay inside the floor. Seed 318: the player picks up the
	// hacking tool lying in the street, hacks the shop's fridge from outside and sets it running by its
	// button: it is destroyed at the first wall it meets, the shop's own.
	[Fact]
	public void AFanAndASprungSpewerTurnAtWallsAndARunningFridgeBreaksOnOne()
	{
		GameRun run = new GameRun(7);
		LaserEmitter emitter = run.gc.objectRealList.OfType<LaserEmitter>().First(l => !l.isOtherEmitter && l.startingChunkReal.name.EndsWith(" Yard"));
		FireSpewer spewer = run.gc.objectRealList.OfType<FireSpewer>().First(s => s.startingChunk == emitter.startingChunk);
		FanMoving fan = run.gc.objectRealList.OfType<FanMoving>().First(f => f.startingChunk == emitter.startingChunk);
		run.Do("hold MoveDownK 60", "hold MoveRightK 185", "hold MoveLeftK 7", "hold MoveDownK 80", "hold MoveRightK 80");
		List<float> spewerX = new List<float>(), fanY = new List<float>();
		for (int i = 0; i < 120; i++)
		{
			run.Do("wait 5");
			spewerX.Add(spewer.tr.position.x);
			fanY.Add(fan.tr.position.y);
		}

		Assert.False(emitter.emittingLaser);
		Assert.True(spewer.movingObject);
		Assert.True(Turns(spewerX) >= 2);
		Assert.True(J5J11Tests.WallAt(run, new Vector3(spewerX.Min() - 0.64f, spewer.tr.position.y, 0f)));
		Assert.True(Turns(fanY) >= 2);
		Assert.True(J5J11Tests.WallAt(run, new Vector3(fan.tr.position.x, fanY.Max() + 0.64f, 0f)));
		float size = run.gc.loadLevel.levelSizePixels;
		Assert.True(spewerX.Min() > 0f && spewerX.Max() < size && fanY.Min() > 0f && fanY.Max() < size);

		run = new GameRun(318);
		Refrigerator fridge = run.gc.objectRealList.OfType<Refrigerator>().First(f => f.startingChunkReal.name.EndsWith(" Shop"));
		run.Do("hold MoveDownK 20", "hold MoveLeftK 116", "aim 14.7 5.1", "wait 2", "press InteractK", "wait 5", "hold MoveDownK 12", "hold MoveLeftK 105");
		Assert.Equal(3, run.player.inventory.FindItem("HackingTool").invItemCount);
		run.Do("press Item1K", "wait 2", GameRun.Aim(fridge.tr.position), "wait 2", "press Mouse0", "wait 130");
		Assert.Equal("Run Refrigerator|Done", run.Buttons());
		run.Do("click ObjectButton1", "wait 60");

		Assert.True(fridge.destroyed);
		Assert.True(J5J11Tests.WallAt(run, fridge.tr.position + new Vector3(0f, -0.8f, 0f)));
	}
}
