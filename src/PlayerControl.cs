using UnityEngine;
using Rewired;

/// <summary>
/// Turns each local player's input into the player agent's actions, every frame: aim (the target
/// follows the mouse or the right stick), attack with the equipped weapon, interact, the special
/// ability, the toolbar items, weapon cycling, and the inventory, character sheet, quest sheet and
/// menu screens. Walking is read by Movement itself. Actions are Rewired action names: a keyboard
/// player's end in "K", a gamepad player's in "J" (the ...Str arrays hold each player's names).
/// </summary>
public class PlayerControl : MonoBehaviour
{
	GameController gc;

	public Player[] rewiredPlayer = new Player[2];
	public Agent[] player = new Agent[2];
	public Agent keyboardPlayer;

	public string[] attackStr = new string[2];
	public string[] interactStr = new string[2];
	public string[] inventoryStr = new string[2];
	public string[] questsStr = new string[2];
	public string[] statsStr = new string[2];
	public string[] menuJStr = new string[2];
	public string[] cancelStr = new string[2];
	public string[] specialAbilityStr = new string[2];
	public string[] useHealthStr = new string[2];
	public string[] item1Str = new string[2];
	public string[] item2Str = new string[2];
	public string[] item3Str = new string[2];
	public string[] item4Str = new string[2];
	public string[] item5Str = new string[2];
	public string[] selectUpStr = new string[2];
	public string[] selectDownStr = new string[2];
	public string[] selectLeftStr = new string[2];
	public string[] selectRightStr = new string[2];
	public string[] cycleWeaponUpStr = new string[2];
	public string[] cycleWeaponDownStr = new string[2];

	public bool cantPressButtons;
	public int[] cantPressGameplayButtonsP = new int[2];
	public bool cantRightClick;
	public bool resetControls;
	public float[] pressedSpecialAbilityTime = new float[2];
	public float[] vibrationTime = new float[2];
	public Sprite buttonAnalogL;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void RealAwake()
	{
		gc = GameController.gameController;
		rewiredPlayer[0] = ReInput.players.GetPlayer(0);
		rewiredPlayer[1] = ReInput.players.GetPlayer(1);
		buttonAnalogL = Resources.Load<Sprite>("ButtonAnalogL");
	}

	/// <summary>
	/// Ties the players to their agents and names each player's actions after its controller.
	/// </summary>
	public void RealStart()
	{
		player[0] = gc.playerAgent;
		player[1] = gc.playerAgent2;

		for (int i = 0; i < 2; i++)
		{
			if (player[i] == null)
				continue;

			bool keyboard = player[i].controllerTypeSpecific == "Keyboard";
			player[i].controllerType = keyboard ? "Keyboard" : "Gamepad";
			string suffix = keyboard ? "K" : "J";
			// By slot, as PlayerInput reads them (each machine's own player is in slot 0).
			int n = i;

			if (keyboard && keyboardPlayer == null)
				keyboardPlayer = player[i];

			attackStr[n] = "Attack" + suffix;
			interactStr[n] = "Interact" + suffix;
			inventoryStr[n] = "Inventory" + suffix;
			questsStr[n] = "Quests" + suffix;
			statsStr[n] = "Stats" + suffix;
			menuJStr[n] = "Menu" + suffix;
			cancelStr[n] = "Cancel" + suffix;
			specialAbilityStr[n] = "SpecialAbility" + suffix;
			useHealthStr[n] = "UseHealth" + suffix;
			item1Str[n] = "Item1" + suffix;
			item2Str[n] = "Item2" + suffix;
			item3Str[n] = "Item3" + suffix;
			item4Str[n] = "Item4" + suffix;
			item5Str[n] = "Item5" + suffix;
			selectUpStr[n] = "SelectUp" + suffix;
			selectDownStr[n] = "SelectDown" + suffix;
			selectLeftStr[n] = "SelectLeft" + suffix;
			selectRightStr[n] = "SelectRight" + suffix;
			cycleWeaponUpStr[n] = "CycleWeaponUp" + suffix;
			cycleWeaponDownStr[n] = "CycleWeaponDown" + suffix;
		}
	}

	public bool pressButtonDown(string actionName, Agent agent)
	{
		return !cantPressButtons && rewiredPlayer[agent.isPlayer - 1].GetButtonDown(actionName);
	}

	public bool pressButton(string actionName, Agent agent)
	{
		return !cantPressButtons && rewiredPlayer[agent.isPlayer - 1].GetButton(actionName);
	}

	/// <summary>
	/// Rumbles player playerNum's gamepad for a while (nothing to rumble on a keyboard).
	/// </summary>
	public void Vibrate(int playerNum, float strength, float time)
	{
		if (playerNum < 1 || playerNum > 2 || player[playerNum - 1] == null || player[playerNum - 1].controllerType == "Keyboard")
			return;

		vibrationTime[playerNum - 1] = Mathf.Max(vibrationTime[playerNum - 1], time);
	}

	public void StopVibration()
	{
		vibrationTime[0] = 0f;
		vibrationTime[1] = 0f;
	}

	void Update()
	{
		if (!gc.loadComplete)
			return;

		for (int i = 0; i < 2; i++)
		{
			if (vibrationTime[i] > 0f)
				vibrationTime[i] -= Time.unscaledDeltaTime;

			Agent agent = player[i];

			if (agent != null && agent.localPlayer)
				PlayerInput(agent);
		}
	}

	private void PlayerInput(Agent agent)
	{
		int i = agent == player[0] ? 0 : 1;
		MainGUI mainGUI = agent.mainGUI;

		if (pressButtonDown(menuJStr[i], agent) || (agent.controllerType == "Keyboard" && Input.GetButtonDown("Menu")))
		{
			if (gc.menuGUI.onMenu)
				gc.menuGUI.HideMenu();
			else if (mainGUI.showingInterface)
				mainGUI.HideEverything();
			else
				gc.menuGUI.ShowMenu();

			return;
		}

		// A dead player can only open and close the menu.
		if (gc.menuGUI.onMenu || agent.dead)
			return;

		// Closing a chest's or a use-on inventory ends that object's interaction.
		ObjectReal interactionObjectReal = agent.interactionHelper.interactionObjectReal;

		// A cinematic's (or any) block on gameplay buttons keeps the inventory shut.
		if (pressButtonDown(inventoryStr[i], agent) && cantPressGameplayButtonsP[i] == 0)
		{
			if (mainGUI.openedInventory && interactionObjectReal != null)
				interactionObjectReal.StopInteraction();
			else if (mainGUI.openedInventory)
				mainGUI.HideInventory();
			else
				mainGUI.ShowInventory();

			return;
		}

		if (pressButtonDown(statsStr[i], agent))
		{
			if (mainGUI.openedCharacterSheet)
				mainGUI.HideCharacterSheet();
			else
				mainGUI.ShowCharacterSheet();

			return;
		}

		if (pressButtonDown(questsStr[i], agent) && !mainGUI.openedQuestSheet)
		{
			mainGUI.ShowQuestSheet();
			return;
		}

		if (pressButtonDown(cancelStr[i], agent))
		{
			if (mainGUI.showingTarget)
				mainGUI.invInterface.HideTarget();
			else if ((agent.worldSpaceGUI.openedObjectButtons || mainGUI.openedInventory) && interactionObjectReal != null)
				interactionObjectReal.StopInteraction();
			else if (mainGUI.showingInterface)
			{
				mainGUI.HideEverything();

				if (interactionObjectReal != null)
					interactionObjectReal.StopInteraction();
			}
		}

		if (mainGUI.showingInterface || agent.worldSpaceGUI.openedObjectButtons || cantPressButtons || cantPressGameplayButtonsP[i] > 0)
			return;

		Aim(agent);

		InvItem weapon = agent.inventory.equippedWeapon;
		bool ranged = weapon.itemType == "WeaponProjectile" || weapon.itemType == "WeaponThrown";

		if (pressButtonDown(attackStr[i], agent) || (ranged && weapon.rapidFire && pressButton(attackStr[i], agent)))
		{
			if (ranged)
				agent.gun.CheckAttack(false);
			else
				agent.melee.CheckAttack(false);
		}

		if (pressButtonDown(interactStr[i], agent))
			agent.interactionHelper.PressedInteract();

		if (pressButtonDown(specialAbilityStr[i], agent))
			agent.statusEffects.PressedSpecialAbility();

		if (pressButton(specialAbilityStr[i], agent))
		{
			pressedSpecialAbilityTime[i] += Time.deltaTime;
			agent.statusEffects.HeldSpecialAbility();
		}
		else if (pressedSpecialAbilityTime[i] > 0f || rewiredPlayer[agent.isPlayer - 1].GetButtonUp(specialAbilityStr[i]))
		{
			agent.statusEffects.ReleasedSpecialAbility();
			pressedSpecialAbilityTime[i] = 0f;
		}

		if (pressButtonDown(useHealthStr[i], agent))
			agent.inventory.ChooseHealthItem();

		if (pressButtonDown(cycleWeaponUpStr[i], agent))
			agent.inventory.cycleWeapon("Up");

		if (pressButtonDown(cycleWeaponDownStr[i], agent))
			agent.inventory.cycleWeapon("Down");

		string[][] itemStrs = new string[][] { item1Str, item2Str, item3Str, item4Str, item5Str };

		for (int slot = 0; slot < itemStrs.Length; slot++)
		{
			if (pressButtonDown(itemStrs[slot][i], agent))
				UseToolbarSlot(agent, slot);
		}
	}

	/// <summary>
	/// The agent's target and its image follow the mouse (keyboard) or sit ahead of the right stick (gamepad).
	/// </summary>
	private void Aim(Agent agent)
	{
		Vector3 aimPos;

		if (agent.controllerType == "Keyboard")
		{
			aimPos = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition);
		}
		else
		{
			Vector2 stick = new Vector2(rewiredPlayer[agent.isPlayer - 1].GetAxis("AimXJ"), rewiredPlayer[agent.isPlayer - 1].GetAxis("AimYJ"));

			if (stick == Vector2.zero)
				return;

			aimPos = agent.tr.position + (Vector3)(stick.normalized * 2f);
		}

		agent.target.tr.position = new Vector3(aimPos.x, aimPos.y, agent.target.tr.position.z);
		agent.target.magnitude = Vector2.Distance(agent.tr.position, aimPos);
		agent.targetImage.tr.position = new Vector3(aimPos.x, aimPos.y, agent.targetImage.tr.position.z);
	}

	/// <summary>
	/// A toolbar slot key uses or equips the item in that slot of the toolbar.
	/// </summary>
	private void UseToolbarSlot(Agent agent, int slot)
	{
		InvDatabase inventory = agent.inventory;
		int slotNum = inventory.playerInvSlots + slot;

		if (slotNum >= inventory.InvItemList.Count)
			return;

		InvItem item = inventory.InvItemList[slotNum];

		if (item.invItemName == null)
			return;

		if (item.isWeapon)
			inventory.EquipWeapon(item);
		else
			item.UseItem();
	}
}
