/*
 * Lets an agent feed a syringe, cocktail or drug consumable into the machine so that every GasVent
 * in the same starting chunk receives the item's contents and the "GasVents" link is operated.
 * Interact refuses while a "Gas" object already exists in the chunk, and otherwise shows the
 * InsertItem button only if the agent carries an accepted item. Choosing an item in
 * UseItemOnObject starts a "Polluting" operation, and FinishedOperating then uses up one unit and
 * calls CreateGas. On the server CreateGas fills the vents directly. A client instead sends the
 * item name through objectMult.ObjectAction, and ObjectAction here rebuilds an InvItem from such a
 * name and passes it to CreateGas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.Networking;

public class AirConditioner : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        // NetworkdamageThreshold sets the single-hit damage that DamagedObject compares each hit
        // against; 30 or more destroys the machine.
        shiftTowardWalls = true;
        destroyIfBetweenWalls = true;
        pickUppable = true;
        NetworkdamageThreshold = 30;
        customShadow = true;
    }

    protected override void Start()
    {
        base.Start();

        StartCoroutine(RemoveIfNextToObject());
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        // Only one gassing per chunk: any playfield object named "Gas" with this machine's
        // startingChunk ends the interaction with a dialogue, before the inventory is even
        // checked.
        foreach (KeyValuePair<int, PlayfieldObject> entry in gc.playfieldObjectDic)
        {
            if (entry.Value.objectName == "Gas" && startingChunk == entry.Value.startingChunk)
            {
                Gas myGas = (Gas)entry.Value;
                interactingAgent.SayDialogue("AlreadyGassing");
                StopInteraction();
                return;
            }
        }

        // When broken, this method neither shows buttons nor stops the interaction itself.
        if (!isBroken())
        {
            // Uses the same test as playerHasUsableItem and stops at the first match, so the
            // button menu opens only when at least one accepted item is held.
            bool hasUsableItem = false;
            for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
            {
                if (playerHasUsableItem(interactingAgent.inventory.InvItemList[i]))
                {
                    hasUsableItem = true;
                    break;
                }
            }

            if (hasUsableItem)
            {
                ShowObjectButtons();
            }
            else
            {
                interactingAgent.SayDialogue("CantUseAirConditioner");
                StopInteraction();
            }
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        buttons.Add("InsertItem");
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        switch (buttonText)
        {
            case "InsertItem":
                ShowUseOn("InsertItem");
                break;
            default:
                StopInteraction();
                break;
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

        // If base.ObjectAction set noMoreObjectActions, the action is not treated as gas input;
        // the flag is cleared at the end either way, so it suppresses only this one call.
        if (!noMoreObjectActions)
        {
            // Any action string reaching here is taken as an item name: a fresh InvItem of that
            // name gets its details set up, and a non-empty extraString replaces contents[0],
            // matching the contents[0] that CreateGas sends for syringes and cocktails.
            InvItem newItem = new InvItem();
            newItem.invItemName = myAction;
            newItem.SetupDetails(true);
            if (extraString != string.Empty && extraString != null)
            {
                newItem.contents[0] = extraString;
            }
            CreateGas(newItem);
        }

        noMoreObjectActions = false;
    }

    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        // Same acceptance rule as playerHasUsableItem. It returns true for an accepted item
        // whatever the combineType, but only "Combine" starts the operation.
        if (item.invItemName == "Syringe" || item.invItemName == "Cocktail" || (item.itemType == "Consumable" && item.Categories.Contains("Drugs")))
        {
            if (combineType == "Combine")
            {
                StartCoroutine(Operating(interactingAgent, item, 2, true, "Polluting"));
            }
            return true;
        }

        return false;
    }

    public override bool playerHasUsableItem(InvItem myItem)
    {
        if (myItem.invItemName == "Syringe" || myItem.invItemName == "Cocktail" || (myItem.itemType == "Consumable" && myItem.Categories.Contains("Drugs")))
        {
            return true;
        }

        return false;
    }

    public override void FinishedOperating()
    {
        // One unit is consumed per operation; CreateGas then reads the name, contents and
        // statusEffect from the same operatingItem reference.
        operatingAgent.inventory.SubtractFromItemCount(operatingItem, 1);
        CreateGas(operatingItem);
        gc.OwnCheck(operatingAgent, go, "Normal", 0);
        operatingAgent.skillPoints.AddPoints("PoisonAirPoints");
        StopInteraction();
    }

    public void CreateGas(InvItem item)
    {
        if (gc.serverPlayer)
        {
            // For example, with two GasVents in this chunk, a syringe adds its contents[0] to both
            // vents and becomes each vent's syringe, while a drug consumable adds its statusEffect
            // instead; other item kinds add nothing.
            foreach (KeyValuePair<int, ObjectReal> entry in gc.objectRealDic)
            {
                if (entry.Value.objectName == "GasVent" && startingChunk == entry.Value.startingChunk)
                {
                    GasVent ge = (GasVent)entry.Value;
                    if (item.invItemName == "Syringe" || item.invItemName == "Cocktail")
                    {
                        ge.contents.Add(item.contents[0]);
                        ge.syringe = item;
                    }
                    else if (item.itemType == "Consumable" && item.Categories.Contains("Drugs"))
                    {
                        ge.contents.Add(item.statusEffect);
                    }
                }
            }

            // Runs once after the loop, whether zero, one or several vents matched.
            SwitchLinkOperate("GasVents", null, interactingAgent);
        }
        else
        {
            if (item.invItemName == "Syringe" || item.invItemName == "Cocktail")
            {
                interactingAgent.objectMult.ObjectAction(objectNetID, item.invItemName, item.contents[0]);
            }
            else if (item.itemType == "Consumable" && item.Categories.Contains("Drugs"))
            {
                // Drug consumables send only their name, since the receiving side gets the
                // statusEffect back from SetupDetails.
                interactingAgent.objectMult.ObjectAction(objectNetID, item.invItemName);
            }
        }

        PlayAnim("MachineOperate", interactingAgent);
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
