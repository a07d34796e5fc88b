/*
 * An electronic, wall-facing machine that appears on the minimap. Interacting with a working one
 * opens a "TransformItem" item picker, and a non-quest item combined into it is destroyed while
 * the agent says the machine is broken. Losing function turns off its light, and a single hit of
 * 30 or more destroys it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Transmogrifier : ObjectReal {
    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        NetworkdamageThreshold = 30;
        pickUppable = true;
        customShadow = true;
        electronic = true;



    }

    protected override void Start()
    {
        base.Start();

        // Registers the machine for the minimap once the base Start has run.
        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        if (!isBroken())
        {
            ShowUseOn("TransformItem");
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        if (functional)
        {
            Networkfunctional = false;
            DestroyLightReal();
        }
    }

    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {

        // Quest items are refused with false. Any other item returns true, but only the "Combine"
        // type destroys the item, speaks the line and ends the interaction.
        if (!item.questItem)
        {
            if (combineType == "Combine")
            {
                playerInvDatabase.DestroyItem(item);
                interactingAgent.Say("Looks like the machine is broken...");
                StopInteraction();
            }
            return true;
        }
        else
        {
            return false;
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

    private void UNetVersion()
    {
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool result = base.OnSerialize(writer, forceAll);
        return result;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
