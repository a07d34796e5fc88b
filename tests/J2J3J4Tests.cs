using System.Linq;
using UnityEngine;
using Xunit;

public class J2J3J4Tests
{
	const int Walls = (1 << 8) | (1 << 9);

	// A fresh stack of the item, lying on the floor where the player faces, taken as a player does.
	internal static void PickUp(GameRun run, string itemName, int count)
	{
		InvItem invItem = new InvItem();
		invItem.invItemName = itemName;
		invItem.SetupDetails(false);
		invItem.invItemCount = count;
		run.gc.spawnerMain.SpawnItem(run.player.tr.position + new Vector3(0.4f, 0f, 0f), invItem);
		run.Do("wait 2", "press InteractK", "wait 2");
	}

	internal static Agent Spawn(GameRun run, string agentType, float dx)
	{
		Agent agent = run.gc.spawnerMain.SpawnAgent(run.player.tr.position + new Vector3(dx, 0f, 0f), null, agentType);
		run.Do("wait 2");
		return agent;
	}

	// J2: held keys walk the player until a wall stops it; the aim target and its image follow
	// the mouse.
	[Fact]
	public void HeldMovementWalksThePlayerUntilAWallStopsItAndTheAimFollowsTheMouse()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		Vector3 start = player.tr.position;

		run.Do("hold MoveRightK 30");
		Assert.True(player.tr.position.x > start.x + 1.5f);
		Assert.Equal(start.y, player.tr.position.y, 2);

		RaycastHit2D wall = Physics2D.Raycast(player.tr.position, -Vector2.right, 30f, Walls);
		run.Do("hold MoveLeftK 300");
		float stopped = player.tr.position.x;
		run.Do("hold MoveLeftK 30");
		Assert.Equal(wall.point.x + 0.24f, stopped, 1);
		Assert.Equal(stopped, player.tr.position.x, 3);

		run.Do("aim 10 10");
		// (Through the camera's screen mapping and back: equal to a float's precision.)
		foreach (Transform aimed in new[] { player.target.tr, player.targetImage.tr })
		{
			Assert.Equal(10f, aimed.position.x, 3);
			Assert.Equal(10f, aimed.position.y, 3);
		}
		Assert.Equal(Vector2.Distance(player.tr.position, new Vector2(10f, 10f)), player.target.magnitude, 3);
		Assert.Contains("aim (10.00, 10.00)", run.host.Screen());
	}

	// J2 rules: opposite keys cancel each other, and an open inventory holds the player still.
	[Fact]
	public void OppositeKeysAndAnOpenInventoryKeepThePlayerStill()
	{
		GameRun run = new GameRun();
		run.Do("hold MoveRightK 20", "wait 30");
		Vector3 at = run.player.tr.position;

		run.host.Hold("MoveLeftK", 30);
		run.host.Hold("MoveRightK", 30);
		run.host.Step(30);
		Assert.False(run.player.walking);
		Assert.Equal(at.x, run.player.tr.position.x, 1);

		run.Do("press InventoryK", "hold MoveRightK 30");
		Assert.True(run.player.mainGUI.openedInventory);
		Assert.Equal(at.x, run.player.tr.position.x, 1);
	}

	// J3: a punch hurts, knocks back and angers the agent it reaches; the killing blow drops what
	// it carried; a punched trash can breaks into wreckage. (Seed 6: the worker spawned draws a wrench.)
	[Fact]
	public void PunchesHurtAndAngerAgentsKillAndBreakThings()
	{
		GameRun run = new GameRun(6);
		run.Do("hold MoveRightK 30");
		Agent worker = Spawn(run, "Worker", 0.6f);
		Assert.True(worker.inventory.HasItem("Wrench"));

		run.Do(GameRun.Aim(worker.tr.position), "press AttackK", "wait 4");
		Assert.True(worker.health < worker.healthMax);
		Assert.True(worker.rb.velocity.x > 3f);
		Assert.Equal("Hateful", worker.relationships.GetRel(run.player));

		worker.health = 1f;
		for (int i = 0; i < 10 && !worker.dead; i++)
		{
			run.player.tr.position = worker.tr.position - new Vector3(0.5f, 0f, 0f);
			run.Do(GameRun.Aim(worker.tr.position), "press AttackK", "wait 30");
		}
		Assert.True(worker.dead);
		Assert.False(worker.inventory.HasItem("Wrench"));
		Assert.Contains(run.gc.itemList, i => i != null && i.invItem.invItemName == "Wrench" && Vector2.Distance(i.tr.position, worker.tr.position) < 2f);

		ObjectReal trashCan = run.gc.spawnerMain.spawnObjectReal(run.player.tr.position + new Vector3(0f, -0.9f, 0f), null, "TrashCan");
		// (The swing that killed ends first.)
		run.Do("wait 40", GameRun.Aim(trashCan.tr.position), "press AttackK", "wait 30");
		Assert.True(trashCan.destroyed);
		Assert.Contains(run.gc.itemList, i => i != null && i.invItem.invItemName == "Wreckage");
		Assert.Contains("TrashCan (broken)", run.host.Screen());
	}

	// J3 rule: no swing while an interface is open.
	[Fact]
	public void AnOpenInterfaceStopsTheAttack()
	{
		GameRun run = new GameRun();
		Melee melee = run.player.melee;

		run.Do("press InventoryK", "press AttackK");
		Assert.False(melee.attackAnimPlaying);

		run.Do("press InventoryK", "press AttackK");
		Assert.True(melee.attackAnimPlaying);
	}

	// J4: a picked-up pistol fires bullets that break an object, hurt and anger an agent and stop
	// at a wall, one round a shot; the last round takes the gun away and the next press punches.
	[Fact]
	public void AGunsBulletsHitObjectsAgentsAndWallsUntilItsAmmoIsGone()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		run.Do("hold MoveRightK 30");
		PickUp(run, "Pistol", 3);
		Assert.Equal("Pistol", player.inventory.equippedWeapon.invItemName);

		ObjectReal trashCan = run.gc.spawnerMain.spawnObjectReal(player.tr.position + new Vector3(0f, -1.5f, 0f), null, "TrashCan");
		run.Do("wait 2", GameRun.Aim(trashCan.tr.position), "press AttackK", "wait 20");
		Assert.True(trashCan.destroyed);
		Assert.Equal(2, player.inventory.equippedWeapon.invItemCount);

		Agent worker = Spawn(run, "Worker", 2f);
		run.Do(GameRun.Aim(worker.tr.position), "press AttackK", "wait 20");
		Assert.True(worker.health < worker.healthMax);
		Assert.Equal("Hateful", worker.relationships.GetRel(player));
		Assert.Equal(1, player.inventory.equippedWeapon.invItemCount);

		RaycastHit2D wall = Physics2D.Raycast(player.tr.position, -Vector2.right, 30f, Walls);
		run.Do(GameRun.Aim(wall.point - new Vector2(3f, 0f)), "press AttackK");
		Bullet bullet = run.gc.bulletList.Single();
		float farthest = bullet.tr.position.x;
		for (int i = 0; i < 120 && bullet != null; i++)
		{
			farthest = bullet.tr.position.x;
			run.host.Step();
		}
		Assert.True(bullet == null);
		Assert.True(farthest > wall.point.x - 0.5f);
		Assert.Equal("Fist", player.inventory.equippedWeapon.invItemName);
		Assert.False(player.inventory.HasItem("Pistol"));

		run.Do("wait 20", "press AttackK");
		Assert.Empty(run.gc.bulletList);
		Assert.True(player.melee.attackAnimPlaying);
	}

	// J4 rules: holding the attack repeats a rapid-fire gun's shots but not a pistol's.
	[Fact]
	public void HoldingTheAttackRepeatsOnlyRapidFire()
	{
		GameRun run = new GameRun();
		InvDatabase inventory = run.player.inventory;
		run.Do("hold MoveRightK 30", "aim 17 60");

		PickUp(run, "Pistol", 20);
		run.Do("hold AttackK 60");
		Assert.Equal(19, inventory.equippedWeapon.invItemCount);

		PickUp(run, "MachineGun", 20);
		run.Do("press InventoryK");
		InvSlot slot = run.player.mainGUI.invInterface.Slots.First(s => s.item != null && s.item.invItemName == "MachineGun");
		run.Do("click " + slot.name, "click ItemButton1", "press InventoryK");
		Assert.Equal("MachineGun", inventory.equippedWeapon.invItemName);
		run.Do("hold AttackK 60");
		Assert.True(inventory.equippedWeapon.invItemCount < 16);
	}

	// J4: a thrown rock flies to the agent aimed at, hurts it and lands as one rock on the floor;
	// the rest of the stack stays in the inventory.
	[Fact]
	public void AThrownRockHitsTheAgentAndLands()
	{
		GameRun run = new GameRun();
		run.Do("hold MoveRightK 30");
		PickUp(run, "Rock", 2);
		Assert.Equal("Rock", run.player.inventory.equippedWeapon.invItemName);
		Agent worker = Spawn(run, "Worker", 2.5f);

		run.Do(GameRun.Aim(worker.tr.position), "press AttackK");
		Item rock = run.gc.itemList.Single(i => i != null && i.invItem.invItemName == "Rock" && i.thrower == run.player);
		Assert.True(rock.beingThrown);
		run.Do("wait 60");

		Assert.True(worker.health < worker.healthMax);
		Assert.False(rock.beingThrown);
		Assert.Equal(1, rock.invItem.invItemCount);
		Assert.True(Vector2.Distance(rock.tr.position, worker.tr.position) < 1.5f);
		Assert.Equal(1, run.player.inventory.FindItem("Rock").invItemCount);
	}
}
