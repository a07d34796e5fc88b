/*
 * A wall-mounted machine that buys items. Using an item on it pays the seller in Money. Operating
 * it from afar runs a Hacking operation whose button raises payouts by half. Hacking sets hacked
 * on the server; a client sends the same action name, which ObjectAction handles. A hit of 15 or
 * more destroys the machine.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PawnShopMachine : ObjectReal
{
	public int hacked = 0; //0==Not hacked.  1+==Hacked
	static Dictionary<string, int> bon;
	static Dictionary<string, int> boo;

	protected override void Awake()
	{
		base.Awake();

		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.20f;
		shiftAmountN = 0.36f;
		damageThreshold = 15;
		hackable = true;
		pickUppable = true;
		customShadow = true;
		electronic = true;
	}

	protected override void Start()
	{
		base.Start();

		MinimapDisplay();
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		if (isBroken() == false)
		{
			ShowUseOn("SellItem");
		}
	}

	public override void InteractFar(Agent agent)
	{
		base.InteractFar(agent);

		if (isBroken() == false)
		{
			// FinishedOperating shows the buttons only when the agent is still interacting from
			// afar.
			StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2, false, "Hacking"));
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		if (functional == true)
		{
			functional = false;
			DestroyLightReal();
		}
	}

	public override void FinishedOperating()
	{
		if (interactingAgent.interactionHelper.interactingFar == true)
		{
			ShowObjectButtons();
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();

		buttons.Add("IncreasePawnShopMachinePrices");
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
	
		switch (buttonText)
		{
			case "IncreasePawnShopMachinePrices":
				IncreasePawnShopMachinePrices();
				StopInteraction();
				break;
			default:
				StopInteraction();
				break;
		}
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

		if (noMoreObjectActions == false)
		{
			switch (myAction)
			{
				case "IncreasePawnShopMachinePrices":
					IncreasePawnShopMachinePrices();

					break;
				default:
					break;
			}
		}

		noMoreObjectActions = false;
	}

	public void IncreasePawnShopMachinePrices()
	{
		if (gc.serverPlayer == true)
		{
			hacked = 1;
			hackable = false;
		}
		else
		{
			interactingAgent.objectMult.ObjectAction(objectNetID, "IncreasePawnShopMachinePrices");
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
	{
		// Quest items, Money and items worth 0 are refused with false. Any other item returns
		// true, even when it was not combined or the inventory had no room.
		if (item.questItem == false && item.invItemName != "Money" && item.itemValue != 0)
		{
			if (combineType == "Combine")
			{
				int moneyValue = determineMoneyCostSelling(item, item.itemValue);

				// Pays half the selling price, then 1.5 times that when hacked, truncating each
				// time. A price of 101 gives 50, or 75 when hacked; 103 gives 51, or 76 when
				// hacked.
				moneyValue = moneyValue / 2;

				if (hacked == 1)
				{
					moneyValue = (int)(moneyValue * 1.5f);
				}

				InvItem money = new InvItem();
				money.invItemName = "Money";
				money.invItemCount = moneyValue;
				money.ItemSetup(true);

				// The room check runs before the item is taken, so a full inventory loses nothing.
				if (interactingAgent.inventory.hasEmptySlotForItem(money) == false)
				{
					interactingAgent.inventory.PlayerFullResponse(interactingAgent);
				}
				else
				{
					// Armor, head armor and non-thrown weapons are removed entirely; anything else
					// loses one from its stack.
					if (item.isArmor == true || item.isArmorHead == true || (item.isWeapon == true && item.itemType != "WeaponThrown"))
					{
						interactingAgent.inventory.DestroyItem(item);
					}
					else
					{
						interactingAgent.inventory.SubtractFromItemCount(item, 1);
					}

					interactingAgent.inventory.AddItem(money);

					gc.audioHandler.Play(interactingAgent, "SellItem");
					interactingAgent.SayDialogue("PawnShopMachineItem");
					PlayAnim("MachineOperate", interactingAgent);
				}
			}
		
			return true;
		}

		return false;
	}
}
