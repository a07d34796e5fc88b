using System.Linq;
using UnityEngine;
using Xunit;

public class ThrowPawnAndMenuTests
{
	// The inventory's throw button throws one rock out of the stack; the thrown rock
	// leaves the inventory.
	[Fact]
	public void TheThrowButtonThrowsOneUnitOutOfTheInventory()
	{
		GameRun run = new GameRun();
		run.Do("hold MoveRightK 30");
		J2J3J4Tests.PickUp(run, "Rock", 2);
		Agent worker = J2J3J4Tests.Spawn(run, "Worker", 2.5f);

		run.Do(GameRun.Aim(worker.tr.position), "press InventoryK");
		InvSlot slot = run.player.mainGUI.invInterface.Slots.First(s => s.item != null && s.item.invItemName == "Rock");
		run.Do("click " + slot.name, "click ItemButton3", "press InventoryK", "wait 60");

		Assert.True(worker.health < worker.healthMax);
		Assert.Equal(1, run.player.inventory.FindItem("Rock").invItemCount);
	}

	// The pawn shop pays half the value of the one cigarette it takes out of a stack of three.
	[Fact]
	public void ThePawnShopPaysForTheOneUnitItTakes()
	{
		GameRun run = new GameRun();
		Agent player = run.player;
		InvItem cigarettes = player.inventory.AddItem("Cigarettes", 3);
		J8J9J12Tests.Face(run, J8J9J12Tests.Object(run, "PawnShopMachine"));
		run.Do("press InteractK", "click " + run.Slot(cigarettes), "click ItemButton1");

		Assert.Equal(2, J8J9J12Tests.Count(player, "Cigarettes"));
		Assert.Equal(10 / 2, J8J9J12Tests.Count(player, "Money"));
	}

	// The home base's unlocker menu is an interface: CancelK closes it and the player walks again.
	[Fact]
	public void TheUnlockerMenuClosesAndThePlayerWalksAgain()
	{
		GameRun run = new GameRun(1, "HomeBase");
		J13J14J15Tests.Near(run, Object.FindObjectOfType<Unlocker>());
		run.Do("press InteractK", "wait 50");
		Assert.Contains("Menu: Items", run.host.Screen());

		run.Do("press CancelK");
		Assert.DoesNotContain("Menu: Items", run.host.Screen());
		Vector3 at = run.player.tr.position;
		run.Do("hold MoveLeftK 20");
		Assert.True(run.player.tr.position.x < at.x - 0.5f);
	}

	// After End Game the dead player's Menu opens the menu again, and its Quit quits.
	[Fact]
	public void ADeadPlayerOpensTheMenuAndQuits()
	{
		GameRun run = new GameRun();
		run.Do("press Menu", "click StartNewGame", "wait 90");
		Assert.True(run.player.dead);

		run.Do("press Menu");
		Assert.Contains("[Quit] Quit", run.host.Screen());
		run.Do("click Quit");
		Assert.True(Application.quitRequested);
	}

	// A thrown molotov cocktail sets a fire where it lands and is used up.
	[Fact]
	public void AThrownMolotovSetsAFireWhereItLands()
	{
		GameRun run = new GameRun();
		J5J11Tests.PutPlayer(run, new Vector3(20f, 72.2f, 0f));
		InvItem molotov = run.player.inventory.AddItem("MolotovCocktail", 2);
		run.player.inventory.EquipWeapon(molotov);

		run.Do("aim 24 72.2", "press AttackK", "wait 60");

		Assert.Contains(run.gc.firesList, f => f != null && Vector2.Distance(f.tr.position, new Vector2(24f, 72.2f)) < 1.5f);
		Assert.DoesNotContain(run.gc.itemList, i => i != null && i.invItem.invItemName == "MolotovCocktail");
		Assert.Equal(1, molotov.invItemCount);
	}
}
