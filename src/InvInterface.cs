using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player's inventory screen: the slots of the player's inventory ("Player") and of the chest
/// or shop the player has open ("Chest"), the item chosen in it with its item buttons (ItemButton1:
/// use or equip, 2: drop, 3: throw, 4: put back), the dragged item, the tooltip and the text that
/// follows the cursor. Children: Slots/ (InvSlot children), ChestSlots/, DraggedItem, Tooltip,
/// TooltipWorldSpace, CursorText (with a Text and a CursorTextBackground2 Image).
/// The relationship words are shown beside agents' names.
/// </summary>
public class InvInterface : MonoBehaviour
{
	public static string friendlyName = "Friendly";
	public static string annoyedName = "Annoyed";
	public static string hatefulName = "Hostile";
	public static string lightAlignedName = "Loyal";
	public static string alignedName = "Aligned";
	public static string submissiveName = "Submissive";
	public static string guiltyName = "Guilty";

	GameController gc;
	public MainGUI mainGUI;
	public Agent agent;

	public List<InvSlot> Slots = new List<InvSlot>();
	public InvDatabase chestDatabase;
	public InvSlot selectedSlot;

	public GameObject draggedItem;
	public InvItem draggedInvItem;
	public InvItem thrownItem;
	public GameObject tooltip;
	public GameObject tooltipWorldSpace;
	public GameObject cursorText;
	public Text cursorTextString;
	public Image cursorTextBackgroundImage2;
	public bool cursorHighlight;
	public bool cursorHighlightTargetAnywhere;
	public Color32 backgroundColorRed = new Color32(150, 0, 0, 200);
	public Color32 backgroundColorGreen = new Color32(0, 150, 0, 200);

	public bool justClosedInterface;
	public bool justPressedAttackOnInterface;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void RealAwake()
	{
		gc = GameController.gameController;
		mainGUI = GetComponentInParent<MainGUI>();
		agent = mainGUI.agent;
		agent.inventory.invInterface = this;

		// The HUD's toolbar slots come last, after the chest's.
		foreach (InvSlot slot in mainGUI.GetComponentsInChildren<InvSlot>(true))
		{
			slot.invInterface = this;
			Slots.Add(slot);
		}

		// ButtonHelper leaves the item buttons to their screen.
		foreach (ButtonHelper itemButton in GetComponentsInChildren<ButtonHelper>(true))
		{
			itemButton.mainGUI = mainGUI;
			itemButton.agent = agent;
			itemButton.isItemButton = true;
		}

		draggedItem = transform.FindChild("DraggedItem").gameObject;
		tooltip = transform.FindChild("Tooltip").gameObject;
		tooltipWorldSpace = transform.FindChild("TooltipWorldSpace").gameObject;
		cursorText = transform.FindChild("CursorText").gameObject;
		cursorTextString = cursorText.transform.FindChild("Text").GetComponent<Text>();
		cursorTextBackgroundImage2 = cursorText.transform.FindChild("CursorTextBackground2").GetComponent<Image>();
		HideDraggedItem();
		HideTooltip();
		HideCursorText();
	}

	void Update()
	{
		if (mainGUI != null && mainGUI.openedInventory)
			RefreshSlots();
	}

	void LateUpdate()
	{
		justClosedInterface = false;
		justPressedAttackOnInterface = false;
	}

	/// <summary>
	/// Puts the player's items, and the open chest's or shop's, into the slots.
	/// </summary>
	public void RefreshSlots()
	{
		int playerSlot = 0;
		int chestSlot = 0;

		foreach (InvSlot slot in Slots)
		{
			if (slot.slotType == "Player")
			{
				slot.slotNum = playerSlot;
				slot.database = agent.inventory;
				slot.item = playerSlot < agent.inventory.InvItemList.Count ? agent.inventory.InvItemList[playerSlot] : null;
				playerSlot++;
			}
			else if (slot.slotType == "Chest")
			{
				slot.slotNum = chestSlot;
				slot.database = chestDatabase;
				slot.item = chestDatabase != null && chestSlot < chestDatabase.InvItemList.Count ? chestDatabase.InvItemList[chestSlot] : null;
				chestSlot++;
			}

			slot.UpdateSlot();
		}
	}

	/// <summary>
	/// The item buttons act on the chosen slot's item.
	/// </summary>
	public void PressedItemButton(int buttonNum)
	{
		if (selectedSlot == null || selectedSlot.item == null || selectedSlot.item.invItemName == null)
			return;

		InvItem item = selectedSlot.item;

		switch (buttonNum)
		{
			case 1:
				selectedSlot.UseSlotItem();
				break;
			case 2:
				agent.inventory.DropItem(item);
				break;
			case 3:
				thrownItem = item;
				agent.inventory.ThrowItem(item, true);
				break;
			case 4:
				PutDraggedItemBack();
				break;
		}

		selectedSlot = null;
		RefreshSlots();
	}

	public void HideDraggedItem()
	{
		draggedItem.SetActive(false);
		draggedInvItem = null;
	}

	public void PutDraggedItemBack()
	{
		HideDraggedItem();
		RefreshSlots();
	}

	/// <summary>
	/// Starts targeting with an item: the cursor picks the thing (or inventory item) to use it on.
	/// </summary>
	public void ShowTarget(InvItem item)
	{
		mainGUI.targetItem = item;
		mainGUI.targetObject = null;
		mainGUI.showingTarget = true;
	}

	/// <summary>
	/// Ends targeting with an item or object (the cursor that picks where to use it).
	/// </summary>
	public void HideTarget()
	{
		mainGUI.showingTarget = false;
		mainGUI.targetItem = null;
		mainGUI.targetObject = null;
		cursorHighlight = false;
		cursorHighlightTargetAnywhere = false;
		HideCursorText();
	}

	public void ShowTooltip(Vector3 position, InvSlot slot)
	{
		ShowTooltip(position, slot, slot.item.invItemName);
	}

	/// <summary>
	/// The tooltip shows the name, the description and the price of an item or of a button's
	/// choice.
	/// </summary>
	public void ShowTooltip(Vector3 position, InvSlot slot, string tooltipName)
	{
		GameObject myTooltip = slot == null ? tooltipWorldSpace : tooltip;
		myTooltip.SetActive(true);
		myTooltip.transform.GetChild(0).GetComponent<Text>().text = slot != null ? slot.item.invItemRealName : gc.nameDB.GetName(tooltipName, "Interface");
		myTooltip.transform.GetChild(1).GetComponent<Text>().text = gc.nameDB.GetName(tooltipName, "Description");
		myTooltip.transform.GetChild(2).GetComponent<Text>().text = slot != null && slot.item.itemValue > 0 ? "$" + slot.item.itemValue : string.Empty;
	}

	public void TooltipUpdate()
	{
		tooltip.transform.position = tooltipWorldSpace.transform.position;
	}

	public void HideTooltip()
	{
		tooltip.SetActive(false);
		tooltipWorldSpace.SetActive(false);
	}

	public void ShowCursorText(string myText)
	{
		ShowCursorText(myText, string.Empty);
	}

	public void ShowCursorText(string myText, string myText2)
	{
		cursorText.SetActive(true);
		cursorTextString.text = myText + myText2;
	}

	public void ShowCursorText(string myText, string myText2, PlayfieldObject myObject)
	{
		ShowCursorText(myText, myText2);
	}

	public void HideCursorText()
	{
		cursorText.SetActive(false);
		cursorTextString.text = string.Empty;
	}

	/// <summary>
	/// A syringe shows its effect once the run has identified it, else a question mark.
	/// </summary>
	public string AddSyringeText(InvItem item, bool brackets)
	{
		if (item.invItemName != "Syringe" || item.contents.Count == 0)
			return string.Empty;

		string effect = gc.syringesIdentified.Contains(item.contents[0]) ? gc.nameDB.GetName(item.contents[0], "StatusEffect") : "?";
		return brackets ? " (" + effect + ")" : effect;
	}
}
