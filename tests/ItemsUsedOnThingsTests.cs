using System.Linq;
using UnityEngine;
using Xunit;

// An item used on a thing (the target cursor and the mouse click on the thing), hacking from
// afar, combining in the inventory, and weapon cycling.
public class ItemsUsedOnThingsTests
{
	// Lays the item on the floor beside the player and picks it up with the interact key.
	static InvItem PickUp(GameRun run, string name, int count)
	{
		InvItem invItem = new InvItem { invItemName = name, invItemCount = count };
		invItem.SetupDetails(false);
		return PickUp(run, run.gc.spawnerMain.SpawnItem(run.player.tr.position + new Vector3(0.4f, 0f, 0f), invItem));
	}

	static InvItem PickUp(GameRun run, Item item)
	{
		string name = item.invItem.invItemName;
		run.player.Teleport(item.tr.position - new Vector3(0.4f, 0f, 0f));
		run.player.movement.RotateToPosition(item.tr.position);
		run.Do("wait 3", "press InteractK", "wait 2");
		InvItem taken = run.player.inventory.FindItem(name);
		Assert.NotNull(taken);
		return taken;
	}

	// Chooses the item in the inventory and presses its use button, then closes the inventory.
	static void UseFromInventory(GameRun run, InvItem item)
	{
		run.Do("press InventoryK", "click " + run.Slot(item), "click ItemButton1", "press InventoryK");
	}

	// Stands the player below the thing, where the camera has come to rest.
	static void StandBelow(GameRun run, ObjectReal thing, float below = 1.5f)
	{
		run.player.Teleport(thing.tr.position + new Vector3(0f, -below, 0f));
		run.Do("wait 60");
	}

	static int CantDos(GameRun run)
	{
		return run.gc.audioHandler.soundsPlaying.Count(s => s == "CantDo");
	}

	// A hacking tool picked up and used from the inventory shows the target; the mouse over a
	// television highlights it (it takes the tool) and names it; a click hacks it from afar: after the operating bar its buttons show, IncreaseVolume makes it blare
	// (distracting noise; the button is gone while it does) and BlowUpTelevision blows it up. Each hack
	// uses up one tool.
	[Fact]
	public void AHackingToolHacksATelevisionFromAfar()
	{
		GameRun run = new GameRun();
		Television tv = (Television)run.gc.objectRealList.First(o => o.objectName == "Television");
		StandBelow(run, tv);
		InvItem tool = PickUp(run, "HackingTool", 3);
		StandBelow(run, tv);

		UseFromInventory(run, tool);
		Assert.True(run.player.mainGUI.showingTarget);
		Assert.Same(tool, run.player.mainGUI.targetItem);
		run.Do(GameRun.Aim(tv.tr.position), "wait 2");
		Assert.True(run.player.mainGUI.invInterface.cursorHighlight);
		Assert.Equal(tv.objectRealRealName, run.player.mainGUI.invInterface.cursorTextString.text);
		run.Do("press Mouse0", "wait 30");
		Assert.False(run.player.mainGUI.showingTarget);
		Assert.Matches("Operating bar: Hacking [1-9][0-9]%", run.host.Screen());
		Assert.False(run.player.worldSpaceGUI.openedObjectButtons);
		run.Do("wait 100");
		Assert.Equal("Increase Volume|Blow Up Television|Done", run.Buttons());
		Assert.Equal(2, tool.invItemCount);

		run.Do("click ObjectButton1", "wait 1");
		Assert.Contains(run.gc.noiseList, n => n.playfieldObject == tv && n.distraction);
		UseFromInventory(run, tool);
		run.Do("press Mouse0", "wait 130");
		Assert.Equal("Blow Up Television|Done", run.Buttons());
		run.Do("click ObjectButton1", "wait 5");
		Assert.True(tv.destroyed);
		Assert.Equal(1, tool.invItemCount);
		Assert.DoesNotContain(run.host.log, l => l.StartsWith("Error") && (l.Contains("at ObjectSprite.") || l.Contains("at InvItem.") || l.Contains("at Television.")));
	}

	// A laptop picked up and used on a capsule machine hacks it the same way: its hack button lowers
	// the machine's price, which its buy button then asks.
	[Fact]
	public void ALaptopHacksAMachineFromAfar()
	{
		GameRun run = new GameRun();
		CapsuleMachine machine = (CapsuleMachine)run.gc.objectRealList.First(o => o.objectName == "CapsuleMachine");
		// Unseen by the machine's owners, who would stop a hack they see.
		foreach (Agent owner in run.gc.agentList.Where(a => a.isPlayer == 0 && Vector2.Distance(a.tr.position, machine.tr.position) < 8f))
			owner.Teleport(new Vector3(60f, 60f, 0f));
		StandBelow(run, machine);
		InvItem laptop = PickUp(run, "Laptop", 1);
		run.player.Teleport(machine.tr.position + new Vector3(0f, -3.2f, 0f));
		run.Do("wait 60");

		UseFromInventory(run, laptop);
		run.Do(GameRun.Aim(machine.tr.position), "press Mouse0", "wait 130");
		Assert.Equal("Lower Capsule Price|Done", run.Buttons());
		run.Do("click ObjectButton1", "wait 2");
		Assert.False(run.player.worldSpaceGUI.openedObjectButtons);
		Assert.Equal(1, laptop.invItemCount);

		run.player.Teleport(machine.tr.position + new Vector3(0f, -0.6f, 0f));
		run.player.movement.RotateToPosition(machine.tr.position);
		run.Do("wait 3", "press InteractK");
		Assert.Equal("Buy Capsule - $45|Done", run.Buttons());
	}

	// A combine item clicked on a thing that doesn't take it (a lockpick on a television) is refused
	// with "CantDo", no highlight, and the target stays; the mouse moved off takes the thing's name
	// away; the cancel key puts the target away.
	[Fact]
	public void AnItemOnAThingThatDoesNotTakeItIsRefused()
	{
		GameRun run = new GameRun();
		ObjectReal tv = run.gc.objectRealList.First(o => o.objectName == "Television");
		StandBelow(run, tv);
		InvItem lockpick = PickUp(run, "Lockpick", 2);
		StandBelow(run, tv);

		UseFromInventory(run, lockpick);
		int cantDos = CantDos(run);
		run.Do(GameRun.Aim(tv.tr.position), "press Mouse0", "wait 30");
		Assert.Equal(cantDos + 1, CantDos(run));
		Assert.DoesNotContain("Operating bar", run.host.Screen());
		Assert.Null(tv.interactingAgent);
		Assert.Equal(2, lockpick.invItemCount);
		Assert.True(run.player.mainGUI.showingTarget);
		Assert.False(run.player.mainGUI.invInterface.cursorHighlight);
		Assert.Equal(tv.objectRealRealName, run.player.mainGUI.invInterface.cursorTextString.text);
		run.Do(GameRun.Aim(run.player.tr.position), "wait 2");
		Assert.Equal(string.Empty, run.player.mainGUI.invInterface.cursorTextString.text);

		run.Do("press CancelK");
		Assert.False(run.player.mainGUI.showingTarget);
		Assert.Null(run.player.mainGUI.targetItem);
	}

	// The tutorial's "Combine Items" lesson (from the step that hands out the accuracy mod): the mod,
	// used from the inventory, is clicked onto the pistol; it goes onto the gun and the lesson moves on
	// to the quest sheet.
	[Fact]
	public void TheTutorialsCombineLessonPasses()
	{
		GameRun run = new GameRun(1, "Tutorial");
		Tutorial tutorial = run.gc.tutorial;
		run.Do("wait 30");
		tutorial.SpawnTutorialItem("Pistol", 18);
		run.Do("wait 2");
		InvItem pistol = PickUp(run, run.gc.itemList.Last(i => i.invItem.invItemName == "Pistol"));
		tutorial.StartCoroutine(tutorial.TutorialOpenCharacterSheet());
		run.Do("wait 40");
		Assert.Equal("CombineItems", tutorial.tutorialPart);
		InvItem mod = PickUp(run, run.gc.itemList.Last(i => i.invItem.invItemName == "AccuracyMod"));

		run.Do("press InventoryK", "click " + run.Slot(mod), "click ItemButton1", "click " + run.Slot(pistol), "press InventoryK", "wait 120");
		Assert.Contains("AccuracyMod", pistol.contents);
		Assert.Null(run.player.inventory.FindItem("AccuracyMod"));
		Assert.False(run.player.mainGUI.showingTarget);
		Assert.Equal("OpenQuestSheet", tutorial.tutorialPart);
		Assert.Equal("Open your quest sheet", run.gc.dialogueBox.myText.text);
	}

	// The cycle keys switch the held weapon through the weapon list, both ways (time runs slow while
	// the weapon wheel shows), and pass the tutorial's "CycleWeapon" lesson.
	[Fact]
	public void CyclingWeaponsSwitchesTheHeldWeapon()
	{
		GameRun run = new GameRun(1, "Tutorial");
		Tutorial tutorial = run.gc.tutorial;
		run.Do("wait 30");
		tutorial.StartCoroutine(tutorial.TutorialMeleeTargetWithWeapon());
		run.Do("wait 40");
		Assert.Equal("CycleWeapon", tutorial.tutorialPart);
		PickUp(run, run.gc.itemList.Last(i => i.invItem.invItemName == "Pistol"));
		run.player.inventory.AddItem("Knife", 100);
		run.Do("wait 2");
		Assert.Equal(new[] { "Fist", "Pistol", "Knife" }, run.player.inventory.weaponList.Select(w => w.invItemName));

		string held = run.player.inventory.equippedWeapon.invItemName;
		int index = run.player.inventory.weaponList.FindIndex(w => w.invItemName == held);
		run.Do("press CycleWeaponDownK");
		Assert.Equal(run.player.inventory.weaponList[(index + 1) % 3].invItemName, run.player.inventory.equippedWeapon.invItemName);
		run.Do("press CycleWeaponUpK", "press CycleWeaponUpK");
		Assert.Equal(run.player.inventory.weaponList[(index + 2) % 3].invItemName, run.player.inventory.equippedWeapon.invItemName);
		run.Do("wait 150");
		Assert.Equal("ShootTarget", tutorial.tutorialPart);
	}
}
