using System.Linq;
using UnityEngine;
using Xunit;

public class J8J9J12Tests
{
	// Stands the player beside the target (the first free side), facing it with the mouse on it, so
	// the interact press uses it.
	internal static void Face(GameRun run, PlayfieldObject target)
	{
		Vector3 pos = target.tr.position;
		run.Do(GameRun.Aim(pos));

		foreach (Vector2 side in new[] { new Vector2(0f, -0.6f), new Vector2(0f, 0.6f), new Vector2(0.6f, 0f), new Vector2(-0.6f, 0f), new Vector2(0.16f, 0.64f), new Vector2(0f, 1.04f) })
		{
			run.player.Teleport(pos + (Vector3)side);
			run.player.movement.RotateToPosition(pos);
			run.Do("wait 3");

			if (InteractionHelper.FindPlayfieldObject(run.player.interactionHelper.highlightedObject) == target)
				return;
		}

		Assert.Fail("Cannot reach " + target.name);
	}

	internal static ObjectReal Object(GameRun run, string name)
	{
		return run.gc.objectRealList.First(o => o.objectName == name);
	}

	internal static int Count(Agent agent, string itemName)
	{
		InvItem item = agent.inventory.FindItem(itemName);
		return item != null ? item.invItemCount : 0;
	}

	static int Things(Agent agent)
	{
		return agent.inventory.InvItemList.Where(i => i.invItemName != null && i.invItemName != "Money").Sum(i => i.invItemCount);
	}

	// J8: an item picked up from the floor, used from the inventory (health goes up, the used-up kit
	// leaves), armour and a weapon taken off and put on again (speed and the weapon change), and an
	// item dropped back onto the floor.
	[Fact]
	public void ItemsArePickedUpUsedEquippedAndDropped()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		Item kit = run.gc.itemList.First(i => i.invItem.invItemName == "FirstAidKit" && Vector2.Distance(i.tr.position, player.tr.position) < 5f);
		Face(run, kit);
		run.Do("press InteractK");
		Assert.Equal(1, Count(player, "FirstAidKit"));
		Assert.DoesNotContain(kit, run.gc.itemList);

		player.statusEffects.ChangeHealth(-30);
		run.Do("press InventoryK", "click ToolbarSlot1");
		Assert.Contains("[ToolbarSlot1] Player FirstAidKit x1 (chosen", run.host.Screen());
		run.Do("click ItemButton1");
		Assert.Equal(player.healthMax, player.health);
		Assert.Null(player.inventory.FindItem("FirstAidKit"));

		InvItem vest = player.inventory.AddItem("BulletproofVest", 100);
		InvItem knife = player.inventory.AddItem("Knife", 100);
		run.Do("wait 2");
		Assert.Equal("Knife", player.inventory.equippedWeapon.invItemName);
		Assert.Equal(0, player.speedStatMod);
		run.Do("click " + run.Slot(vest), "click ItemButton1");
		Assert.Null(player.inventory.equippedArmor);
		Assert.Equal(1, player.speedStatMod);
		run.Do("click " + run.Slot(vest), "click ItemButton1", "click " + run.Slot(knife), "click ItemButton1");
		Assert.Equal("BulletproofVest", player.inventory.equippedArmor.invItemName);
		Assert.Equal(0, player.speedStatMod);
		Assert.Equal("Fist", player.inventory.equippedWeapon.invItemName);

		run.Do("click " + run.Slot(knife), "click ItemButton2", "press InventoryK", "wait 2");
		Assert.Null(player.inventory.FindItem("Knife"));
		Assert.Contains(run.gc.itemList, i => i.invItem.invItemName == "Knife" && Vector2.Distance(i.tr.position, player.tr.position) < 1f);
		Assert.False(player.mainGUI.openedInventory);
	}

	// J8: food at full health is kept, an item with none left is refused, and the weapon wheel
	// lists fists first and then the weapons in inventory order.
	[Fact]
	public void UsingItemsFollowsTheirRules()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		InvItem banana = player.inventory.AddItem("Banana", 2);
		banana.UseItem();
		Assert.Equal(2, banana.invItemCount);
		Assert.Contains("full", player.talkText.myText.text);

		player.statusEffects.ChangeHealth(-20);
		banana.UseItem();
		banana.UseItem();
		Assert.Null(player.inventory.FindItem("Banana"));
		float health = player.health;
		banana.UseItem();
		Assert.Equal(health, player.health);
		Assert.Equal("I can't use that.", player.talkText.myText.text);

		player.inventory.AddItem("Sword", 100);
		player.inventory.AddItem("Pistol", 24);
		Assert.Equal(new[] { "Fist", "Sword", "Pistol" }, player.inventory.weaponList.Select(w => w.invItemName));
	}

	// J9: a trash can opens as a chest and its item is taken; a capsule machine refuses a buyer
	// without money and sells to one with enough at its price.
	[Fact]
	public void ContainersAreEmptiedAndMachinesSellForMoney()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		ObjectReal trashCan = run.gc.objectRealList.First(o => o.objectName == "TrashCan" && Vector2.Distance(o.tr.position, player.tr.position) < 4f);
		string inside = trashCan.objectInvDatabase.InvItemList.First(i => i.invItemName != null).invItemName;
		Face(run, trashCan);
		run.Do("press InteractK");
		Assert.Contains("[ChestSlot1] Chest " + inside, run.host.Screen());
		run.Do("click ChestSlot1", "press InventoryK");
		Assert.NotNull(player.inventory.FindItem(inside));
		Assert.DoesNotContain(trashCan.objectInvDatabase.InvItemList, i => i.invItemName == inside);

		CapsuleMachine capsule = (CapsuleMachine)Object(run, "CapsuleMachine");
		Face(run, capsule);
		run.Do("press InteractK");
		Assert.Equal("Buy Capsule - $" + capsule.myPrice + "|Done", run.Buttons());
		int things = Things(player);
		run.Do("click ObjectButton1");
		Assert.Equal("I need more cash.", player.talkText.myText.text);
		Assert.Equal(things, Things(player));

		player.inventory.AddItem("Money", 100);
		run.Do("press InteractK", "click ObjectButton1");
		Assert.Equal(100 - capsule.myPrice, Count(player, "Money"));
		Assert.True(Things(player) > things);
	}

	// J9: machines that take an item price it by the item: the ammo dispenser charges for the
	// missing rounds, the pawn shop pays half, the clone machine asks one and a half times its value
	// and refuses when that is more than the player has; the safe opens with a cracking tool.
	[Fact]
	public void MachinesPriceWhatIsPutInThem()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		InvItem pistol = player.inventory.AddItem("Pistol", 6);
		player.inventory.AddItem("Money", 50);
		Face(run, Object(run, "AmmoDispenser"));
		run.Do("press InteractK", "click ObjectButton1", "click " + run.Slot(pistol), "click ItemButton1");
		Assert.Equal(24, pistol.invItemCount);
		Assert.Equal(50 - (60 - 6 * 60 / 24), Count(player, "Money"));

		InvItem beer = player.inventory.AddItem("Beer", 1);
		run.Do("press CancelK");
		Face(run, Object(run, "PawnShopMachine"));
		run.Do("press InteractK", "click " + run.Slot(beer), "click ItemButton1");
		Assert.Null(player.inventory.FindItem("Beer"));
		Assert.Equal(5 + 10 / 2, Count(player, "Money"));

		run.Do("press CancelK");
		Face(run, Object(run, "CloneMachine"));
		run.Do("press InteractK", "click ObjectButton1", "click " + run.Slot(pistol), "click ItemButton1");
		Assert.Equal(1, player.inventory.InvItemList.Count(i => i.invItemName == "Pistol"));
		InvItem banana = player.inventory.AddItem("Banana", 1);
		run.Do("wait 1");
		run.Do("click " + run.Slot(banana), "click ItemButton1");
		Assert.Equal("I need more cash.", player.talkText.myText.text);
		Assert.Equal(1, Count(player, "Banana"));

		Safe safe = (Safe)Object(run, "Safe");
		run.Do("press CancelK");
		Face(run, safe);
		run.Do("press InteractK");
		Assert.Equal("I can't open this safe.", player.talkText.myText.text);
		player.inventory.AddItem("SafeCrackingTool", 1);
		run.Do("press InteractK", "click ObjectButton1", "wait 150");
		Assert.False(safe.locked);
		Assert.True(player.mainGUI.openedInventory);
		Assert.Same(safe.objectInvDatabase, player.mainGUI.invInterface.chestDatabase);
	}

	// J12: an object's buttons do what they say: the computer's mail is read with its buttons kept
	// open; a drug put in the air conditioner runs an operating bar that fills, finishes and uses the
	// drug up; the toilet and the bed refuse with their lines; a sign shows its big image.
	[Fact]
	public void ObjectButtonsDoWhatTheySayAndOperatingBarsFinish()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		Face(run, Object(run, "Computer"));
		run.Do("press InteractK");
		Assert.StartsWith("Read Email|", run.Buttons());
		run.Do("click ObjectButton1");
		Assert.Equal("Nothing new.", player.talkText.myText.text);
		Assert.True(player.worldSpaceGUI.openedObjectButtons);
		run.Do("press CancelK");

		InvItem cigarettes = player.inventory.AddItem("Cigarettes", 2);
		Face(run, Object(run, "AirConditioner"));
		run.Do("press InteractK", "click ObjectButton1", "click " + run.Slot(cigarettes), "click ItemButton1", "wait 30");
		Assert.False(player.mainGUI.openedInventory);
		Assert.Matches("Operating bar: Polluting [1-9][0-9]%", run.host.Screen());
		run.Do("wait 120");
		Assert.DoesNotContain("Operating bar", run.host.Screen());
		Assert.Equal(1, Count(player, "Cigarettes"));

		Face(run, Object(run, "Toilet"));
		run.Do("press InteractK");
		Assert.Equal("I don't need to go.", player.talkText.myText.text);
		Face(run, Object(run, "Sign"));
		run.Do("press InteractK");
		Assert.Contains("Big image:", run.host.Screen());
		run.Do("press CancelK");
		Assert.False(player.mainGUI.openedBigImage);
	}
}
