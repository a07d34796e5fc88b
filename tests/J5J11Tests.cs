using System.Linq;
using UnityEngine;
using Xunit;

public class J5J11Tests
{
	static T Find<T>(GameRun run) where T : ObjectReal
	{
		return run.gc.objectRealList.OfType<T>().First();
	}

	// The player is put beside a thing as the game moves agents (Agent.Teleport).
	internal static void PutPlayer(GameRun run, Vector3 pos)
	{
		run.player.Teleport(pos);
		run.Do("wait 3");
	}

	internal static bool WallAt(GameRun run, Vector3 pos)
	{
		int x, y;
		run.gc.tileInfo.tilemapWalls.GetTileAtPosition(pos, out x, out y);
		return run.gc.tileInfo.tilemapWalls.GetTile(x, y, 0) != -1;
	}

	// J5: a barrel broken by a hard hit explodes, hurting the player beside it; a falling bomb
	// explodes where it lands and knocks the wall beside it out of the tile map.
	[Fact]
	public void BarrelsAndFallingBombsExplodeHurtingAgentsAndBreakingWalls()
	{
		GameRun run = new GameRun();
		ExplodingBarrel barrel = Find<ExplodingBarrel>(run);
		PutPlayer(run, barrel.tr.position + new Vector3(-0.6f, -0.6f, 0f));

		barrel.DamagedObject(run.player, 10f);
		run.Do("wait 20");

		Assert.True(barrel.destroyed);
		Assert.True(run.player.health < run.player.healthMax);

		FireSpewer spewer = Find<FireSpewer>(run);
		Vector3 wall = spewer.tr.position + new Vector3(-1.28f, 0.28f, 0f);
		Assert.True(WallAt(run, wall));
		BombFalling bomb = run.gc.spawnerMain.SpawnBombFalling(wall + new Vector3(0f, 0.64f, 0f), "Normal");
		bomb.StartCoroutine(bomb.DropBomb());
		run.Do("wait 120");
		Assert.True(WallAt(run, wall));
		run.Do("wait 80");

		Assert.False(WallAt(run, wall));
		Assert.True(spewer.destroyed);
	}

	// J5: a grenade thrown by the player flies, comes down and explodes there, hurting whoever
	// stands where it lands.
	[Fact]
	public void AThrownGrenadeExplodesWhereItLands()
	{
		GameRun run = new GameRun();
		PutPlayer(run, new Vector3(20f, 72.2f, 0f));
		Agent target = run.gc.agentList.First(a => a.agentName == "Hobo");
		target.Teleport(new Vector3(24f, 72.2f, 0f));
		InvItem grenade = run.player.inventory.AddItem("Grenade", 2);
		run.player.inventory.EquipWeapon(grenade);

		run.Do("aim 24 72.2", "press AttackK", "wait 10");
		Assert.Empty(run.gc.explosionList);
		Assert.Equal(1, grenade.invItemCount);
		run.Do("wait 50");

		Assert.Contains(run.host.log, l => l.Contains("ChangeHealth - " + target.name) && l.Contains("Explosion"));
		Assert.True(target.health < target.healthMax);
	}

	// J5 rules: a mine arms when stepped on and goes off two seconds later; a fire on the ground
	// spreads to what burns beside it.
	[Fact]
	public void MinesWaitAndFireSpreads()
	{
		// A floor whose crate is kept for a Destroy quest (crates no quest needs are removed).
		GameRun run = new GameRun(2);
		Mine mine = Find<Mine>(run);
		PutPlayer(run, mine.tr.position);
		Assert.True(mine.setOff);
		run.Do("wait 90");
		Assert.False(mine.destroyed);
		run.Do("wait 60");
		Assert.True(mine.destroyed);
		Assert.True(run.player.health < run.player.healthMax);

		ObjectReal crate = run.gc.objectRealList.First(o => o.objectName == "Crate");
		run.gc.spawnerMain.SpawnFire(null, crate.tr.position + new Vector3(0.64f, 0f, 0f));
		run.Do("wait 240");
		Assert.Null(crate.fire);
		run.Do("wait 120");
		Assert.NotNull(crate.fire);
		run.Do("wait 660");
		Assert.True(crate.destroyed);
	}

	// J5: walking into a fire a second time puts it out: it burns once, then is gone from the floor.
	[Fact]
	public void AFireWalkedIntoTwiceGoesOut()
	{
		GameRun run = new GameRun();
		Fire fire = run.gc.spawnerMain.SpawnFire(null, run.player.tr.position + new Vector3(1.28f, 0f, 0f));
		run.Do("hold MoveRightK 20", "wait 10", "hold MoveRightK 20", "wait 10");
		Assert.Equal(2, fire.timesDamaged);
		Assert.Equal(run.player.healthMax - 20f, run.player.health);

		run.Do("wait 70");
		Assert.True(fire == null);
		Assert.DoesNotContain(fire, run.gc.firesList);
	}

	// J5: a gas vent's gas spreads over those near it and poisons them.
	[Fact]
	public void GasFromAVentPoisonsWhoBreathesIt()
	{
		GameRun run = new GameRun();
		GasVent vent = Find<GasVent>(run);
		PutPlayer(run, vent.tr.position + new Vector3(0.5f, 0.3f, 0f));

		vent.Trap(null);
		run.Do("wait 60");

		Assert.Contains(run.player.statusEffects.StatusEffectList, e => e.statusEffectName == "Poisoned");
		Assert.True(run.player.health < run.player.healthMax);
	}

	// J11: stepping on the floor switch sends its crusher, which crushes the player against the
	// wall; a trap door drops who stands on it.
	[Fact]
	public void FloorSwitchCrusherAndTrapDoorActOnWhoStepsIn()
	{
		GameRun run = new GameRun();
		SwitchFloor floorSwitch = Find<SwitchFloor>(run);
		PutPlayer(run, floorSwitch.tr.position + new Vector3(0.3f, 0.4f, 0f));
		run.Do("wait 60");

		Assert.True(floorSwitch.switchOn);
		Assert.True(run.player.health < run.player.healthMax);

		run = new GameRun();
		TrapDoor trapDoor = Find<TrapDoor>(run);
		PutPlayer(run, trapDoor.tr.position);
		trapDoor.Trap(null);
		run.Do("wait 90");

		Assert.True(run.player.dead);
	}

	// J11 rules: a flame grate runs only while a player is near enough and then burns the one on
	// it; a dart trap shoots its dart into who stands before it.
	[Fact]
	public void FlameGratesRunNearThePlayerAndDartTrapsShoot()
	{
		GameRun run = new GameRun();
		FlameGrate grate = Find<FlameGrate>(run);
		run.Do("wait 30");
		Assert.True(Vector2.Distance(run.player.tr.position, grate.tr.position) > Consts.inactiveDistanceObjects);
		Assert.False(grate.activeObject);
		Assert.Null(grate.myFire);

		PutPlayer(run, grate.tr.position);
		run.Do("wait 30");
		Assert.True(grate.activeObject);
		Assert.True(run.player.health < run.player.healthMax);

		DartTrap dartTrap = Find<DartTrap>(run);
		PutPlayer(run, dartTrap.tr.position + new Vector3(0f, -1.5f, 0f));
		dartTrap.Trap(null);
		run.Do("wait 30");
		Assert.NotEmpty(run.player.statusEffects.StatusEffectList);
	}

	// J11: a security camera spots the player walking into its view in the lab, and the turret it
	// controls turns on the player and shoots, until the lab's computer turns the system off.
	[Fact]
	public void SecurityCameraSpotsThePlayerAndItsTurretShoots()
	{
		GameRun run = new GameRun();
		Turret turret = Find<Turret>(run);
		SecurityCam cam = run.gc.objectRealList.OfType<SecurityCam>().First(c => c.turrets.Contains(turret));
		run.Do("wait 30");
		Assert.Empty(cam.agentsInView);

		// On the open floor below the turret: below the camera stands the lab's row of machines.
		PutPlayer(run, cam.tr.position + new Vector3(0.64f, -2.6f, 0f));
		run.Do("wait 40");

		Assert.Contains(run.player, cam.agentsInView);
		Assert.Same(run.player, turret.opponent);
		run.Do("wait 60");
		Assert.Contains(run.host.log, l => l.Contains("ChangeHealth") && l.Contains("NormalBullet"));

		// The lab's computer turns the security system off: cameras, turrets and lasers stop.
		Computer computer = run.gc.objectRealList.OfType<Computer>().First(c => c.startingChunk == cam.startingChunk);
		computer.Interact(run.player);
		computer.PressedButton("TurnOffSecuritySystem");
		run.Do("wait 10");
		Assert.False(cam.functional);
		Assert.False(turret.functional);
		Assert.All(run.gc.objectRealList.OfType<LaserEmitter>().Where(l => l.startingChunk == cam.startingChunk), l => Assert.False(l.emittingLaser));
		int shots = run.host.log.Count(l => l.Contains("NormalBullet"));
		run.Do("wait 60");
		Assert.Equal(shots, run.host.log.Count(l => l.Contains("NormalBullet")));
	}

	// J11: walking through a laser beam trips it: the beam goes off and its emitter does what its
	// security type says (an alarm, its linked traps, or an explosion). One who ignores lasers
	// passes without tripping it.
	[Fact]
	public void WalkingThroughALaserTripsIt()
	{
		GameRun run = new GameRun();
		Laser laser = Find<Laser>(run);
		run.player.statusEffects.AddTrait("IgnoreLasers");
		PutPlayer(run, laser.tr.position);
		Assert.True(laser.laserEmitter.emittingLaser);

		run = new GameRun();
		laser = Find<Laser>(run);
		PutPlayer(run, laser.tr.position);

		Assert.False(laser.laserEmitter.emittingLaser);
		Assert.True(laser.destroyed || laser.destroying);
	}

	// J11: the fire spewer's flames (bullets with no agent behind them) burn who stands before it.
	[Fact]
	public void FireSpewerFlamesBurn()
	{
		GameRun run = new GameRun();
		FireSpewer spewer = Find<FireSpewer>(run);
		PutPlayer(run, spewer.tr.position + new Vector3(0f, -1.2f, 0f));
		run.Do("wait 150");

		Assert.Contains(run.host.log, l => l.Contains("ChangeHealth - Playerr") && l.Contains("FireBullet"));
		Assert.DoesNotContain(run.host.log, l => l.Contains("Error") && l.Contains("Bullet."));
	}
}
