using System.Linq;
using UnityEngine;
using Xunit;

// The level data (Chunks.txt and the item tables) as the game's code reads it.
public class LevelDataTests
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
	static void WalkIn(GameRun run, string chunk, int frames = 40)
	{
		ObjectReal door = run.gc.objectRealList.Where(o => o.objectName == "Door" && o.startingChunkReal != null && o.startingChunkReal.name.EndsWith(" " + chunk)).OrderBy(o => o.tr.position.y).First();
		PutPlayer(run, door.tr.position + new Vector3(0f, -0.9f, 0f));
		run.Do(GameRun.Aim(door.tr.position), "hold MoveUpK 5", "press InteractK", "wait 20", "hold MoveUpK " + frames, "wait 10");
		Assert.True(run.player.tr.position.y > door.tr.position.y + 0.64f);
	}

	// Seed 1: the player walks into the shop and stands in the bar; their keepers stay
	// neutral, and the bartender sells.
	[Fact]
	public void ShopkeepersStayNeutralWhenThePlayerWalksInAndSell()
	{
		GameRun run = new GameRun(1);
		Agent shopkeeper = run.gc.agentList.First(a => a.agentName == "Shopkeeper");
		Agent bartender = run.gc.agentList.First(a => a.agentName == "Bartender");
		run.player.inventory.AddItem("Money", 20);

		WalkIn(run, "Shop");
		run.Do("wait 50");
		Assert.Equal("Neutral", shopkeeper.relationships.GetRel(run.player));
		PutPlayer(run, bartender.tr.position + new Vector3(1.28f, -1.92f, 0f));
		run.Do("wait 60");
		Assert.Equal("Neutral", bartender.relationships.GetRel(run.player));

		// (From the side where the bartender, back from a noise, is the one in reach.)
		J8J9J12Tests.Face(run, bartender);
		run.Do("press InteractK", "wait 2");
		Assert.StartsWith("Buy|", run.Buttons());
		Click(run, "Buy");
		Click(run, "Beer");
		Assert.Equal(10, run.player.inventory.money.invItemCount);
		Assert.NotNull(run.player.inventory.FindItem("Beer"));
		Assert.Equal("Neutral", bartender.relationships.GetRel(run.player));
	}

	static ObjectReal InChunk(GameRun run, string objectName, string chunk)
	{
		return run.gc.objectRealList.First(o => o.objectName == objectName && o.startingChunkReal != null && o.startingChunkReal.name.EndsWith(" " + chunk));
	}

	// Seed 1: a syringe of poison put into the House's air conditioner comes out of the
	// House's gas vent as gas that poisons the one sleeping beside it.
	[Fact]
	public void PollutingTheHousesAirConditionerReleasesGasThatPoisons()
	{
		GameRun run = new GameRun(1);
		ObjectReal airConditioner = InChunk(run, "AirConditioner", "House");
		GasVent vent = (GasVent)InChunk(run, "GasVent", "House");
		Agent sleeper = run.gc.agentList.First(a => a.agentName == "Worker" && a.startingChunk == vent.startingChunk);
		InvItem syringe = run.player.inventory.AddItem("Syringe", 1);
		syringe.contents[0] = "Poisoned";
		PutPlayer(run, airConditioner.tr.position + new Vector3(-0.6f, 0f, 0f));
		run.Do(GameRun.Aim(airConditioner.tr.position), "press InteractK", "wait 2");
		Assert.Equal("Insert Item|Done", run.Buttons());
		string slot = run.Slot(syringe);
		run.Do("click ObjectButton1", "click " + slot, "click ItemButton1", "wait 180");

		Assert.Contains(run.gc.objectRealList.Concat<PlayfieldObject>(run.gc.playfieldObjectDic.Values), o => o.objectName == "Gas" && o.startingChunk == vent.startingChunk);
		Assert.Contains(sleeper.statusEffects.StatusEffectList, e => e.statusEffectName == "Poisoned");
		Assert.False(run.player.inventory.HasItem("Syringe"));
	}

	// Seed 35: the player walks into the Yard's laser from the east; the laser trips and
	// the trap it picks from the Yard's tied ones (here the crusher, whose lane the beam runs along)
	// comes down on the player.
	[Fact]
	public void AYardTrapFiresOnWhoStepsIn()
	{
		GameRun run = new GameRun(35);
		LaserEmitter emitter = run.gc.objectRealList.OfType<LaserEmitter>().First(l => !l.isOtherEmitter && l.startingChunkReal.name.EndsWith(" Yard"));
		Assert.Equal("Trap", emitter.securityType);
		Assert.Contains("DartTrap", emitter.potentialTrapTypes);
		Assert.Contains("Crusher", emitter.potentialTrapTypes);
		Assert.Contains("TrapDoor", emitter.potentialTrapTypes);
		Crusher crusher = run.gc.objectRealList.OfType<Crusher>().First(c => c.startingChunk == emitter.startingChunk && Mathf.Abs(c.tr.position.x - emitter.tr.position.x) < 0.1f);
		PutPlayer(run, new Vector3(emitter.tr.position.x + 1.2f, emitter.otherLaserEmitter.tr.position.y + 0.56f, 0f));
		run.Do("hold MoveLeftK 12", "wait 60");

		Assert.False(emitter.emittingLaser);
		Assert.True(crusher.crushing);
		Assert.Contains(run.host.log, l => l.StartsWith("ChangeHealth - Playerr") && l.Contains(crusher.name));
		Assert.Equal(run.player.healthMax - crusher.hazardDamage, run.player.health);
	}

	// Seed 3: the Lab's turret no longer stands where its laser puts the far emitter; the
	// player walks into the Lab and the alarm laser and both its emitters stay whole.
	[Fact]
	public void EnteringTheLabDoesNotSetOffTheAlarmByItself()
	{
		GameRun run = new GameRun(3);
		LaserEmitter emitter = run.gc.objectRealList.OfType<LaserEmitter>().First(l => !l.isOtherEmitter && l.startingChunkReal.name.EndsWith(" Lab"));
		Assert.Equal("Noise", emitter.securityType);
		Turret turret = run.gc.objectRealList.OfType<Turret>().First(t => t.startingChunk == emitter.startingChunk);
		Assert.True(Mathf.Abs(turret.tr.position.x - emitter.otherLaserEmitter.tr.position.x) > 1f);
		WalkIn(run, "Lab", 15);

		Assert.True(emitter.emittingLaser);
		Assert.False(emitter.destroyed || emitter.otherLaserEmitter.destroyed);
	}

	// Seed 3: the House's safe holds an augmentation canister; cracked open and taken
	// from, the augmentation booth turns the canister into a trait.
	[Fact]
	public void AFloorHoldsAnAugmentationCanisterForTheBooth()
	{
		GameRun run = new GameRun(3);
		ObjectReal safe = run.gc.objectRealList.First(o => o.objectInvDatabase != null && o.objectInvDatabase.HasItem("AugmentationCanister"));
		run.player.inventory.AddItem("SafeCrackingTool", 1);
		PutPlayer(run, safe.tr.position + new Vector3(0.6f, 0f, 0f));
		run.Do(GameRun.Aim(safe.tr.position), "hold MoveLeftK 3", "wait 3", "press InteractK", "click ObjectButton1", "wait 150");
		int slot = safe.objectInvDatabase.InvItemList.FindIndex(i => i.invItemName == "AugmentationCanister") + 1;
		run.Do("click ChestSlot" + slot, "press InventoryK");
		Assert.True(run.player.inventory.HasItem("AugmentationCanister"));

		ObjectReal booth = InChunk(run, "AugmentationBooth", "Lab");
		run.Do(GameRun.Aim(booth.tr.position));
		foreach (Vector3 side in new[] { new Vector3(0.6f, 0f, 0f), new Vector3(0.6f, 0.3f, 0f), new Vector3(0.6f, -0.3f, 0f) })
		{
			if (InteractionHelper.FindPlayfieldObject(run.player.interactionHelper.highlightedObject) == booth)
				break;
			run.player.Teleport(booth.tr.position + side);
			run.player.movement.RotateToPosition(booth.tr.position);
			run.Do("wait 3");
		}
		run.Do("press InteractK", "wait 2", "click ObjectButton1", "wait 2");

		Assert.Single(run.player.statusEffects.TraitList);
		Assert.False(run.player.inventory.HasItem("AugmentationCanister"));
	}

	// Picks the item up from its left and cycles weapons until it is held.
	static InvItem TakeAndCycleTo(GameRun run, string itemName)
	{
		Item item = run.gc.itemList.First(i => i.invItem.invItemName == itemName);
		Face(run, item, new Vector3(0.3f, 0f, 0f), "MoveLeftK");
		run.Do("press InteractK", "wait 3");
		InvItem taken = run.player.inventory.FindItem(itemName);
		for (int n = 0; n < 3 && run.player.inventory.equippedWeapon != taken; n++)
			run.Do("press CycleWeaponDownK", "wait 3");
		Assert.Equal(taken, run.player.inventory.equippedWeapon);
		return taken;
	}

	// The tutorial is at the lesson, and its line is showing (or still being typed out).
	static void AtLesson(GameRun run, string part, string line)
	{
		Assert.Equal(part, run.gc.tutorial.tutorialPart);
		Assert.True(run.gc.dialogueBox.myText.text.Length > 4);
		Assert.StartsWith(run.gc.dialogueBox.myText.text, line);
	}

	// Stands beside the thing, points at it and steps toward it, so it is the one interacted with.
	static void Face(GameRun run, PlayfieldObject thing, Vector3 side, string step)
	{
		PutPlayer(run, thing.tr.position + side);
		run.Do(GameRun.Aim(thing.tr.position), "hold " + step + " 3", "wait 3");
	}

	// Seed 1, --level-type Tutorial: the tutorial floor's lessons in order, through play,
	// to its last ("Complete the mission"), then out by the exit. Nothing calls
	// Tutorial.CompleteMission (the tutorial sets up no quest), so the last lesson stays on as the
	// player leaves; the laser zone and the guide's post lie where Tutorial.cs looks for them.
	[Fact]
	public void TheTutorialFloorFitsItsLessons()
	{
		GameRun run = new GameRun(1, "Tutorial");
		Agent player = run.player;
		run.Do("wait 60");
		AtLesson(run, "FirstMove", "Move around");
		run.Do("hold MoveRightK 80", "wait 60");
		AtLesson(run, "InteractDoor", "Open the door");
		run.Do("wait 120");
		Assert.True(Vector2.Distance(run.gc.tutorial.tutorialAgent.tr.position, new Vector2(46.81f, 49.3f)) < 0.5f);

		Door[] doors = run.gc.objectRealList.OfType<Door>().OrderByDescending(d => d.tr.position.y).ToArray();
		Face(run, doors[0], new Vector3(0f, 0.9f, 0f), "MoveDownK");
		run.Do("press InteractK", "wait 60");
		AtLesson(run, "RetrieveFromChest", "Retrieve from the chest blah blah blah blah blah blah blah blah blah blah");

		ObjectReal chest = run.gc.objectRealList.First(o => o.objectName == "ChestBasic");
		Face(run, chest, new Vector3(0.6f, 0f, 0f), "MoveLeftK");
		run.Do("press InteractK", "click ChestSlot1", "press InventoryK", "wait 60");
		AtLesson(run, "OpenDoor", "Unlock the door");

		Door locked = doors[1];
		Assert.True(locked.locked);
		Face(run, locked, new Vector3(0f, 0.9f, 0f), "MoveDownK");
		run.Do("press InteractK", "wait 3");
		Assert.Equal("Use Lockpick (1)|Done", run.Buttons());
		run.Do("click ObjectButton1", "wait 200");
		Assert.True(locked.open && !locked.locked);
		run.Do("wait 60");
		AtLesson(run, "PurchaseItem", "Purchase an item");

		Item money = run.gc.itemList.First(i => i.invItem.invItemName == "Money");
		Face(run, money, new Vector3(0.3f, 0f, 0f), "MoveLeftK");
		run.Do("press InteractK", "wait 3");
		Agent shopkeeper = run.gc.agentList.First(a => a.agentName == "Shopkeeper");
		Face(run, shopkeeper, new Vector3(0.6f, 0f, 0f), "MoveLeftK");
		run.Do("press InteractK", "wait 3", "click ObjectButton1", "wait 3");
		Assert.StartsWith("Laptop - $60|", run.Buttons());
		run.Do("click ObjectButton1", "wait 60");
		AtLesson(run, "TargetSomething", "Use the computer to unlock the door");

		ObjectReal computer = run.gc.objectRealList.First(o => o.objectName == "Computer");
		Door computerDoor = doors.First(d => d.wasLocked && d.startingChunk == computer.startingChunk && !d.open);
		Face(run, computer, new Vector3(0f, -0.6f, 0f), "MoveUpK");
		run.Do("press InteractK", "wait 3");
		Assert.Equal("Read Email|Open Doors|Done", run.Buttons());
		run.Do("click ObjectButton2", "wait 60");
		Assert.True(computerDoor.open);
		Assert.Equal("Neutral", shopkeeper.relationships.GetRel(player));
		AtLesson(run, "UseItemInToolbar", "Use an item in your toolbar");
		Click(run, "Done");

		// Behind the computer's door a corridor leads up to a wall; the range lies beyond it, at
		// y >= 58. The bypassers go to the toolbar after the laptop, and their key takes the player
		// through the wall.
		Item bypassers = run.gc.itemList.First(i => i.invItem.invItemName == "WallBypasser");
		Face(run, bypassers, new Vector3(0.3f, 0f, 0f), "MoveLeftK");
		run.Do("press InteractK", "wait 3");
		InvItem bypasser = player.inventory.FindItem("WallBypasser");
		Face(run, computerDoor, new Vector3(0f, -0.9f, 0f), "MoveUpK");
		run.Do("hold MoveUpK 200");
		Assert.True(player.tr.position.y > 56.5f && player.tr.position.y < 58f, player.tr.position + " door " + computerDoor.tr.position + " open " + computerDoor.open + run.host.Screen());
		run.Do("press Item" + (player.inventory.InvItemList.IndexOf(bypasser) - player.inventory.playerInvSlots + 1) + "K", "wait 60");
		Assert.True(player.tr.position.y >= 58f);
		Assert.Equal(9, bypasser.invItemCount);
		AtLesson(run, "MeleeTarget", "Hit the target");

		Agent target = run.gc.agentList.First(a => a.agentName == "Hobo");
		Assert.True(target.tr.position.y >= 58f);
		Face(run, target, new Vector3(-0.6f, 0f, 0f), "MoveRightK");
		run.Do("press AttackK", "wait 60");
		AtLesson(run, "MeleeTargetWithWeapon", "Hit the target with a weapon");
		Item bat = run.gc.itemList.First(i => i.invItem.invItemName == "BaseballBat");
		Face(run, bat, new Vector3(0.3f, 0f, 0f), "MoveLeftK");
		run.Do("press InteractK", "wait 3");
		Assert.Equal("BaseballBat", player.inventory.equippedWeapon.invItemName);
		Face(run, target, new Vector3(-0.6f, 0f, 0f), "MoveRightK");
		run.Do("press AttackK", "wait 60");
		AtLesson(run, "CycleWeapon", "Cycle to choose the gun");

		InvItem gun = TakeAndCycleTo(run, "Pistol");
		run.Do("wait 150");
		AtLesson(run, "ShootTarget", "Aim and attack");

		PutPlayer(run, target.tr.position + new Vector3(-2f, 0f, 0f));
		run.Do(GameRun.Aim(target.tr.position), "wait 3", "press AttackK", "wait 60");
		AtLesson(run, "OpenCharacterSheet", "Open character sheet");
		run.Do("press StatsK", "wait 2", "press StatsK", "wait 60");
		AtLesson(run, "CombineItems", "Combine Items");

		Item modItem = run.gc.itemList.First(i => i.invItem.invItemName == "AccuracyMod");
		Face(run, modItem, new Vector3(0.3f, 0f, 0f), "MoveLeftK");
		run.Do("press InteractK", "wait 3");
		InvItem mod = player.inventory.FindItem("AccuracyMod");
		run.Do("press InventoryK", "click " + run.Slot(mod), "click ItemButton1", "click " + run.Slot(gun), "press InventoryK", "wait 60");
		Assert.Contains("AccuracyMod", gun.contents);
		AtLesson(run, "OpenQuestSheet", "Open your quest sheet");
		run.Do("press QuestsK", "wait 2", "press QuestsK", "wait 60");
		AtLesson(run, "LoseHealth", "Lose Health");

		ObjectReal grate = run.gc.objectRealList.First(o => o.objectName == "FlameGrate");
		PutPlayer(run, grate.tr.position + new Vector3(0f, 1.28f, 0f));
		run.Do("hold MoveDownK 17", "wait 200");
		Assert.True(player.health < player.healthMax);
		AtLesson(run, "QuickHealth", "Use Quick Health");

		float hurt = player.health;
		Item burger = run.gc.itemList.First(i => i.invItem.invItemName == "BaconCheeseburger");
		Face(run, burger, new Vector3(0f, 0.6f, 0f), "MoveDownK");
		run.Do("press InteractK", "wait 3", "press UseHealthK", "wait 60");
		Assert.True(player.health > hurt);
		Assert.Null(player.inventory.FindItem("BaconCheeseburger"));
		AtLesson(run, "ThrowItemAtTarget", "Throw item at target");

		TakeAndCycleTo(run, "Rock");
		run.Do("wait 120");

		// The laser zone (x > 58, y < 46.5) bars the way to the exit: stepping into it puts the
		// player back on the corridor's floor at (59.5, 50), from where the laser is in throwing
		// reach.
		LaserEmitter emitter = run.gc.objectRealList.OfType<LaserEmitter>().First(l => !l.isOtherEmitter);
		ObjectReal exit = run.gc.objectRealList.First(o => o.objectName == "ExitPoint");
		Assert.True(emitter.laser.tr.position.x > 58f && emitter.laser.tr.position.y < 46.5f && exit.tr.position.y < emitter.laser.tr.position.y);
		PutPlayer(run, new Vector3(59.5f, 47.4f, 0f));
		run.Do("hold MoveDownK 14", "wait 60");
		Assert.True(Vector2.Distance(player.tr.position, new Vector2(59.5f, 50f)) < 0.5f);
		Assert.True(run.gc.dialogueBox.myText.text.Length > 4);
		Assert.StartsWith(run.gc.dialogueBox.myText.text, "Stepped near the laser!");
		Assert.True(emitter.emittingLaser);
		run.Do(GameRun.Aim(emitter.laser.tr.position), "press AttackK", "wait 90");
		Assert.False(emitter.emittingLaser);
		AtLesson(run, "CompleteMission", "Complete the mission");
		Face(run, exit, new Vector3(0f, 0.9f, 0f), "MoveDownK");
		run.Do("hold MoveDownK 20", "wait 60");
		Assert.True(player.fakeDead && player.stopTime);
		Assert.Contains("- Floor Stats -", run.host.Screen());
		Assert.Equal("CompleteMission", run.gc.tutorial.tutorialPart);
	}
}
