using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A slot of the inventory screen (slotType "Player" for the player's own items, "Chest" for the
/// open chest's or shop's) or of the quest sheet (showing an item, an agent or an object). Its
/// ItemImage child shows the item. Choosing a player slot uses or equips its item; choosing a chest
/// slot takes its item.
/// </summary>
public class InvSlot : MonoBehaviour
{
	public static bool autoSort;

	GameController gc;
	public Transform tr;
	public InvInterface invInterface;
	public InvDatabase database;
	public string slotType = "Player";
	public int slotNum;
	public InvItem item;
	public Image itemImage;
	public Agent slotAgent;
	public ObjectReal slotObject;

	void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		itemImage = tr.FindChild("ItemImage").GetComponent<Image>();
	}

	public void UpdateSlot()
	{
		bool hasItem = item != null && item.invItemName != null;
		itemImage.enabled = hasItem;

		if (hasItem)
			itemImage.sprite = item.itemIcon;
	}

	/// <summary>
	/// The player chose this slot; with an item held as the target, the chosen item is combined with it.
	/// </summary>
	public void PressedSlot()
	{
		if (item == null || item.invItemName == null)
			return;

		InvItem targetItem = invInterface.mainGUI.targetItem;

		if (slotType == "Chest")
			MoveFromChestToInventory();
		else if (invInterface.mainGUI.showingTarget && targetItem != null)
		{
			if (!targetItem.CombineItems(item))
				gc.audioHandler.Play(invInterface.agent, "CantDo");
		}
		else
			invInterface.selectedSlot = this;

		invInterface.RefreshSlots();
	}

	public void UseSlotItem()
	{
		PlayfieldObject targetObject = invInterface.mainGUI.targetObject;

		if (invInterface.agent.worldSpaceGUI.openedUseOn && targetObject != null)
		{
			if (!targetObject.UseItemOnObject(item, slotNum, "Combine", targetObject.useOnType))
				gc.audioHandler.Play(invInterface.agent, "CantDo");
			else if (targetObject.operatingAgent == invInterface.agent && invInterface.chestDatabase == null)
				invInterface.mainGUI.HideInventory();
		}
		else
			item.UseItem();
	}

	/// <summary>
	/// Moves the item from the chest into the agent's inventory; false when there is no room.
	/// </summary>
	public bool MoveFromChestToInventory()
	{
		Agent agent = invInterface.agent;

		if (!agent.inventory.hasEmptySlotForItem(item))
		{
			agent.SayDialogue("InventoryFull");
			return false;
		}

		InvItem takenItem = item;
		database.DestroyItem(takenItem);
		agent.inventory.AddItemAtEmptySlot(takenItem, true, false);
		item = null;
		return true;
	}
}
