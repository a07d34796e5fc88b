/*
 * A purchasable machine sells one random item per use at a price held in myPrice. A near
 * interaction offers a "SpawnCapsuleItem" button at that price. A far interaction first runs a
 * 2-second "Hacking" operation, and FinishedOperating then offers "LowerCapsuleMachinePrice".
 * Lowering the price is applied only on the server player; other clients send the action under the
 * same name, and ObjectAction handles it. A single hit that meets damageThreshold destroys the
 * machine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class CapsuleMachine : ObjectReal
{
    [SyncVar]
    public bool hacked;
    /// <summary>
    /// Synced price that starts at normalPrice and becomes hackedPrice once lowered; the buy button
    /// shows it and the purchase charges it.
    /// </summary>
    [SyncVar]
    public int myPrice;
    public int normalPrice;
    public int hackedPrice;


    protected override void Awake()
    {
        base.Awake();

        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        shiftAmountEW = .20f;
        shiftAmountN = .36f;
        damageThreshold = 15;
        hackable = true;
        pickUppable = true;
        customShadow = true;
        electronic = true;
        normalPrice = 60;
        hackedPrice = 45;
        // With the defaults above, a new machine asks 60 and a lowered one asks 45.
        myPrice = normalPrice;
    }

    protected override void Start()
    {
        base.Start();

        MinimapDisplay();

    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        if(!isBroken())
        {
            ShowObjectButtons();
        }

    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);

        if (!isBroken())
        {
            // The 2-second "Hacking" operation runs only on an unbroken machine, and its
            // completion leads to FinishedOperating.
            StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking" ));
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);

        if (functional)
        {
            functional = false;
            DestroyLightReal();
        }
    }
    

    public override void FinishedOperating()
    {
        // Buttons appear after an operation only for far interactions, so the price-lowering
        // option follows a finished hack.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();

        // Far interactions get only the price-lowering button. Near ones get the buy button, and
        // its price is added in the same step so both lists stay index-aligned.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            buttons.Add("LowerCapsuleMachinePrice");
        }
        else
        {
            buttons.Add("SpawnCapsuleItem");
            buttonPrices.Add(myPrice);
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        switch (buttonText)
        {
            case "SpawnCapsuleItem":
                SpawnCapsuleItem();
                break;
            // Interaction stops after lowering because the far menu offers nothing else.
            case "LowerCapsuleMachinePrice":
                LowerCapsuleMachinePrice();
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
        // Skips the action when noMoreObjectActions is set, then clears the flag so the next
        // action is not blocked.
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "LowerCapsuleMachinePrice":
                    LowerCapsuleMachinePrice();
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    //Player Functions
    public void LowerCapsuleMachinePrice()
    {
        // Setting hackable to false stops the price from being lowered again through another hack;
        // the price goes from 60 to 45.
        if (gc.serverPlayer)
        {
            myPrice = hackedPrice;
            hackable = false;
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "LowerCapsuleMachinePrice");
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // With the threshold of 15, a hit of 15 destroys the machine and a hit of 14.9 does not.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public void SpawnCapsuleItem()
    {
        // Full inventory is checked before payment, so a player with no free slot is never
        // charged; a failed payment also ends the interaction without an item.
        if (!interactingAgent.inventory.hasEmptySlot())
        {
            interactingAgent.inventory.PlayerFullResponse(interactingAgent);
            StopInteraction();
        }
        else if (!moneySuccess(determineMoneyCost(myPrice)))
        {
            StopInteraction();
        }
        else
        {
            // The item name comes from the "DefaultChallenge"/"Items" random pool; ItemSetup runs
            // before the count is read from rewardCount.
            InvItem newItem = new InvItem();
            newItem.invItemName = gc.randomSelection.RandomSelect("DefaultChallenge", "Items");
            newItem.ItemSetup(true);
            newItem.invItemCount = newItem.rewardCount;
            newItem.ShowPickingUpText(interactingAgent);
            interactingAgent.inventory.AddItem(newItem);
            PlayAnim("MachineOperate", interactingAgent);
            StopInteraction();
        }
    }
}
