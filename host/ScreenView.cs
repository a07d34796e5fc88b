/*
 * Turns the live game state into plain text. Player sums up one agent, Nearby gathers everything
 * within a range and sorts it by distance, Hud reads back what the HUD's own text objects show,
 * and Interfaces walks whichever menus and panels are open in a fixed order. All four read
 * GameController.gameController and the objects Scene builds, often by the names and child order
 * Scene gives them, so renaming or reordering those objects changes what these methods find.
 * Numbers go through F and positions through At, so the text reads the same on every machine.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the screen shows, as text: the player, what is near, and the interfaces that are open.
/// </summary>
public static class ScreenView
{
	/// <summary>
	/// Writes two decimals with the invariant culture, so the separator is a dot wherever the game
	/// runs: 3.14159 gives "3.14" and 2 gives "2.00".
	/// </summary>
	static string F(float value)
	{
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}

	public static string At(Transform tr)
	{
		// Only x and y are shown and z is dropped; a transform at (1.5, -2, 0) prints "(1.50,
		// -2.00)".
		return "(" + F(tr.position.x) + ", " + F(tr.position.y) + ")";
	}

	public static string Player(Agent agent)
	{
		InvDatabase inventory = agent.inventory;
		// isPlayer prints as the number it holds, so an NPC reads "Player 0". Missing money counts
		// as 0 and a missing weapon as "none", so a fresh default player might read "Player 1
		// Custom at (0.00, 0.00), health 60.00/60.00, money 0, weapon none".
		string text = "Player " + agent.isPlayer + " " + agent.agentName + " at " + At(agent.tr)
			+ ", health " + F(agent.health) + "/" + F(agent.healthMax)
			+ ", money " + (inventory.money != null ? inventory.money.invItemCount : 0)
			+ ", weapon " + (inventory.equippedWeapon != null ? inventory.equippedWeapon.invItemName + " x" + inventory.equippedWeapon.invItemCount : "none")
			+ (agent.targetImage != null ? ", aim " + At(agent.targetImage.tr) : string.Empty);

		if (inventory.equippedArmor != null)
			text += ", armor " + inventory.equippedArmor.invItemName;

		if (agent.dead)
			text += ", DEAD";

		// Status effects come first, then traits marked "(trait)"; the effects line is left off
		// when both lists are empty.
		List<string> effects = agent.statusEffects.StatusEffectList.Select(s => s.statusEffectName).ToList();
		effects.AddRange(agent.statusEffects.TraitList.Select(t => t.traitName + "(trait)"));

		if (effects.Count > 0)
			text += "\n  effects: " + string.Join(", ", effects);

		return text;
	}

	/// <summary>
	/// Agents, objects, items, fires and gas clouds within range, nearest first.
	/// </summary>
	public static string Nearby(Agent player, float range)
	{
		GameController gc = GameController.gameController;
		// Pairs of distance and text are collected from each list and sorted at the end.
		List<KeyValuePair<float, string>> found = new List<KeyValuePair<float, string>>();

		foreach (Agent agent in gc.agentList)
		{
			// The player itself and inactive agents are skipped. A dead agent shows only "(dead)";
			// a living one shows its relationship to the player and its health.
			if (agent != player && agent.gameObject.activeInHierarchy)
				Add(found, player, agent.tr, "agent " + agent.agentName + (agent.dead ? " (dead)" : " (" + agent.relationships.GetRel(player) + ", health " + F(agent.health) + ")"), range);
		}

		foreach (ObjectReal objectReal in gc.objectRealList)
		{
			// Null, inactive and unnamed objects are skipped.
			if (objectReal != null && objectReal.gameObject.activeInHierarchy && objectReal.objectName != string.Empty)
				Add(found, player, objectReal.tr, "object " + objectReal.objectName + State(objectReal), range);
		}

		foreach (Item item in gc.itemList)
		{
			if (item != null && item.gameObject.activeInHierarchy && item.invItem != null)
				Add(found, player, item.tr, "item " + item.invItem.invItemName + " x" + item.invItem.invItemCount, range);
		}

		foreach (Fire fire in gc.firesList)
		{
			// Fires already being destroyed are left out; the generation and the spread flag come
			// straight from the fire.
			if (fire != null && !fire.destroying)
				Add(found, player, fire.tr, "fire (generation " + fire.generation + (fire.fireHasSpread ? ", has spread" : string.Empty) + ")"
					+ (fire.burningObject != null ? " on " + fire.burningObject.name : string.Empty), range);
		}

		// Gas clouds have no list of their own, so they are picked out by type from the values of
		// playfieldObjectDic.
		foreach (Gas gas in gc.playfieldObjectDic.Values.OfType<Gas>())
		{
			if (gas != null && gas.gameObject.activeInHierarchy)
				Add(found, player, gas.tr, "gas (" + string.Join(", ", gas.contents) + ", radius " + F(gas.gasCollider.radius) + ")", range);
		}

		StringBuilder text = new StringBuilder();

		// OrderBy is stable, so entries at equal distance keep the order they were gathered in:
		// agents, objects, items, fires, then gases. Nothing in range gives an empty string.
		foreach (KeyValuePair<float, string> entry in found.OrderBy(e => e.Key))
			text.AppendLine("  " + entry.Value);

		return text.ToString();
	}

	// A door's open, locked or broken state, a window's cracked or broken one.
	static string State(ObjectReal objectReal)
	{
		Door door = objectReal as Door;
		Window window = objectReal as Window;

		// The destroyed check comes first, so a broken door reads " (broken)" rather than open or
		// closed.
		if (objectReal.destroyed)
			return " (broken)";
		// An open, locked door gives " (open, locked)" and a closed, unlocked one gives "
		// (closed)".
		if (door != null)
			return " (" + (door.open ? "open" : "closed") + (door.locked ? ", locked" : string.Empty) + ")";
		if (window != null && window.broken)
			return " (cracked)";
		return string.Empty;
	}

	/// <summary>
	/// The HUD's own texts, as the game sets them: health, money, the weapon and its count, the
	/// clock when shown, the object labels and the pro tip panel when showing.
	/// </summary>
	public static string Hud(Agent player)
	{
		GameController gc = GameController.gameController;
		// Player 2 reads its own NonClickableGUI2 copy; every other value uses the first one.
		Transform gui = (player.isPlayer == 2 ? gc.nonClickableGUI2 : gc.nonClickableGUI).transform;
		// Child 1 of MoneySlot is its Text and child 0 its Image, as Scene builds them.
		string text = "HUD: health " + player.healthBar.healthText.text + ", money " + gui.Find("BuffDisplay/MoneySlot").GetChild(1).GetComponent<Text>().text;
		WeaponSlot weaponSlot = gui.GetComponentInChildren<WeaponSlot>();

		if (weaponSlot != null && weaponSlot.item != null)
		{
			// The count is added only while its Text is enabled, so a weapon whose count is hidden
			// prints just its name.
			Text count = weaponSlot.transform.GetChild(1).GetComponent<Text>();
			text += ", weapon " + weaponSlot.item.invItemName + (count.enabled ? " " + count.text : string.Empty);
		}

		// Toolbar slots holding a named item are joined as slot name, item name and "x" count;
		// with none, the toolbar part is left out.
		string toolbar = string.Join(", ", player.mainGUI.toolbar.GetComponentsInChildren<InvSlot>().Where(s => s.item != null && s.item.invItemName != null).Select(s => s.name + " " + s.item.invItemName + " x" + s.item.invItemCount));
		if (toolbar != string.Empty)
			text += ", toolbar " + toolbar;

		// GetComponentInChildren returns null for player 2, whose GUI has no Clock, and an empty
		// clock text is skipped as well.
		Clock clock = gui.GetComponentInChildren<Clock>();
		if (clock != null && clock.clockText != null && clock.clockText.text != string.Empty)
			text += ", clock " + clock.clockText.text;

		text += "\n";

		// FindObjectsOfType returns every active ObjectInfo in the scene, not just this player's;
		// each label joins its three texts and skips the empty ones.
		foreach (ObjectInfo info in Object.FindObjectsOfType<ObjectInfo>())
		{
			if (info.gameObject.activeInHierarchy && info.myText != null && info.myText.text != string.Empty)
				text += "Label: " + string.Join(" ", new[] { info.myText, info.myText2, info.myText3 }.Where(t => t.text != string.Empty).Select(t => t.text)) + "\n";
		}

		// GetComponentInChildren finds only an active ProTip, so a hidden tip adds nothing; the
		// tip's blank-line breaks become " | ".
		ProTip proTip = gc.mainGUI.GetComponentInChildren<ProTip>();
		if (proTip != null && proTip.myText != null)
			text += "Pro tip: " + proTip.myText.text.Replace("\n\n", " | ") + "\n";

		return text;
	}

	static void Add(List<KeyValuePair<float, string>> found, Agent player, Transform tr, string what, float range)
	{
		// Vector2.Distance uses only x and y. The check is inclusive: with the player at (0, 0),
		// something at (3, 4) is 5.00 away and still counts when range is 5.
		float distance = Vector2.Distance(player.tr.position, tr.position);

		if (distance <= range)
			found.Add(new KeyValuePair<float, string>(distance, what + " at " + At(tr) + ", " + F(distance) + " away"));
	}

	/// <summary>
	/// The open screens with their buttons and slots, and the texts being said.
	/// </summary>
	public static string Interfaces(Agent player)
	{
		GameController gc = GameController.gameController;
		StringBuilder text = new StringBuilder();
		// Each open panel adds its own block in a fixed order. Bracketed names are the object
		// names Scene gives, e.g. [InvSlot3] or [ScrollingButton2].
		MainGUI mainGUI = player.mainGUI;
		WorldSpaceGUI worldSpaceGUI = player.worldSpaceGUI;

		if (worldSpaceGUI.openedObjectButtons)
		{
			text.AppendLine("Buttons:");

			foreach (ButtonHelper button in worldSpaceGUI.objectButtonList.Where(b => b.gameObject.activeSelf))
				text.AppendLine("  [" + button.name + "] " + button.myText.text);
		}

		if (mainGUI.openedInventory)
		{
			text.AppendLine("Inventory:" + (worldSpaceGUI.openedUseOn ? " (choose an item to use)" : string.Empty));

			// Only slots holding a named item are listed, and the chosen slot also lists what the
			// four item buttons do.
			foreach (InvSlot slot in mainGUI.invInterface.Slots.Where(s => s.item != null && s.item.invItemName != null))
				text.AppendLine("  [" + slot.name + "] " + slot.slotType + " " + slot.item.invItemName + " x" + slot.item.invItemCount + (slot.item.equipped ? " (equipped)" : string.Empty)
					+ (slot == mainGUI.invInterface.selectedSlot ? " (chosen: [ItemButton1] use/equip, [ItemButton2] drop, [ItemButton3] throw, [ItemButton4] put back)" : string.Empty));
		}

		if (mainGUI.openedCharacterSheet)
		{
			text.AppendLine("Character sheet open: " + player.skillBar.transform.Find("SkillBarText").GetComponent<Text>().text);
			// The regex strips rich-text tags, so "<b>Strength</b> 3" becomes "Strength 3".
			text.AppendLine(System.Text.RegularExpressions.Regex.Replace(mainGUI.characterSheet.transform.Find("ScrollView/Text").GetComponent<Text>().text, "<[^>]*>", string.Empty).TrimEnd());
			text.Append(System.Text.RegularExpressions.Regex.Replace(mainGUI.characterSheetScript.statsScreen.statsText.text, "<[^>]*>", string.Empty));
		}

		if (mainGUI.openedCharacterSelect)
		{
			text.AppendLine("Character select open");

			// Every Button under the character select needs a child named Text; otherwise Find
			// returns null and the lookup throws.
			foreach (Button button in mainGUI.characterSelect.GetComponentsInChildren<Button>())
				text.AppendLine("  [" + button.name + "] " + button.transform.Find("Text").GetComponent<Text>().text);
		}

		if (mainGUI.openedQuestSheet)
		{
			text.AppendLine("Quest sheet open");

			// Only slots holding a quest are listed. Line breaks in the quest text become commas,
			// and the action button is named while it is shown.
			foreach (QuestSlot slot in mainGUI.questSheetScript.questSlot.Where(s => s.quest != null))
				text.AppendLine("  [" + slot.name + "] " + slot.questText.text.Replace("\n", ", ") + (slot.questActionButtonGo.activeSelf ? " [QuestActionButton]" : string.Empty));
		}

		if (mainGUI.openedBigImage)
			text.AppendLine("Big image: " + mainGUI.bigImageScript.myText.text.Replace("\n", " "));

		if (mainGUI.openedScrollingMenu)
		{
			text.AppendLine("Menu: " + mainGUI.scrollingMenuScript.menuType);

			foreach (ButtonHelper button in mainGUI.scrollingMenuScript.buttonsList.Where(b => b.gameObject.activeSelf))
				text.AppendLine("  [" + button.name + "] " + button.myText.text);
		}

		if (gc.menuGUI.onMenu)
		{
			text.AppendLine("Main menu open");

			// The button whose selectable is menuGUI.curSelected is marked "(selected)".
			foreach (MenuButtonHelper button in gc.menuGUI.GetComponentsInChildren<MenuButtonHelper>())
				text.AppendLine("  [" + button.name + "] " + button.myText.text + (gc.menuGUI.curSelected == button.selectable ? " (selected)" : string.Empty));

			if (gc.menuGUI.instructionText.text != string.Empty)
				text.AppendLine("  " + gc.menuGUI.instructionText.text);
		}

		FeedbackForm feedbackForm = mainGUI.GetComponentInChildren<FeedbackForm>();
		// Shown only while the form is active; the form's state comes from its FeedbackStatus
		// child.
		if (feedbackForm != null && feedbackForm.gameObject.activeInHierarchy)
			text.AppendLine("Feedback form: " + feedbackForm.transform.Find("FeedbackStatus").GetComponent<Text>().text);

		// Lists labels owned by this player that are visible, meaning their canvas alpha is above
		// zero, with the position of the object each label hangs over.
		foreach (ObjectInfo objectInfo in gc.objectInfoList.Where(o => o.myAgent == player && o.canvasGroup.alpha > 0f))
			text.AppendLine("Label: " + objectInfo.myText.text + " " + objectInfo.myText2.text + " over " + At(objectInfo.playfieldObject.tr));

		// activeTime is scaled by 100 and printed without decimals, so 0.456 prints "46%".
		foreach (OperatingBar bar in gc.operatingBarNest.GetComponentsInChildren<OperatingBar>())
			text.AppendLine("Operating bar: " + (bar.myText != null ? bar.myText.text : string.Empty) + " " + (bar.activeTime * 100f).ToString("0") + "%");

		if (mainGUI.proTip.gameObject.activeSelf)
			text.AppendLine("Pro tip: " + mainGUI.proTip.myText.text.Replace("\n\n", " | "));

		if (gc.dialogueBox.gameObject.activeSelf && gc.dialogueBox.myText != null)
			text.AppendLine("Dialogue: " + gc.dialogueBox.myText.text);

		// Every agent's current line is listed, however far away the agent is, as long as its talk
		// text is active and not empty.
		foreach (Agent agent in gc.agentList)
		{
			if (agent.talkText != null && agent.talkText.gameObject.activeInHierarchy && agent.talkText.myText.text != string.Empty)
				text.AppendLine("  " + agent.agentName + " says: " + agent.talkText.myText.text);
		}

		// Each main quest gets a line with its type, status and first target. After that come the
		// quest's markers whose sprite is visible (alpha above zero), each named by its sprite and
		// by the object it sits on.
		foreach (Quest quest in gc.quests.mainQuestList)
			text.AppendLine("Quest: " + quest.questType + " " + quest.questStatus + " " + quest.questTargetName1 + string.Concat(quest.lineQuestMarkers
				.Where(m => m != null && m.mySprite.color.a > 0f).Select(m => ", marker " + m.mySprite.CurrentSprite.name + " over " + m.tr.parent.name + " " + At(m.tr.parent))));

		return text.ToString();
	}
}
