/*
 * Quest receptacle into which an agent plants a specific item. Interact moves the quest's starting
 * item from the agent's inventory into the basket's own inventory, then calls PlantItem. A server
 * marks the synced itemPlanted flag and credits the quest to the planter or the nearest living
 * player. A client sets the flags locally and sends a "PlantItem" object action that the server
 * handles in ObjectAction. itemPlanted replicates under dirty bit 1024.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using UnityEngine.Networking;

public class WasteBasket : ObjectReal
{
    /// <summary>
    /// Once true, PlantItem does nothing further. Write it through NetworkitemPlanted so it
    /// replicates.
    /// </summary>
    [SyncVar] public bool itemPlanted;

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;

        NetworkdamageThreshold = 15;

        plantable = true;
        pickUppable = true;
        customShadow = true;
    }

    protected override void Start()
    {
        base.Start();

        StartCoroutine(RemoveUseObjectIfNoQuest());
    }


    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        // Looks for the item named by the quest's startingItem1. A null result means the agent
        // lacks it and gets the "CantPlant" dialogue.
        InvItem item = interactingAgent.inventory.FindItem(useForQuest.startingItem1.invItemName);

        if (item != null)
        {
            // Set before PlantItem so determineCloserAgent keeps this agent instead of searching.
            lastHitByAgent = interactingAgent;
            interactingAgent.inventory.DestroyItem(item);
            objectInvDatabase.AddItem(item);
            PlantItem(interactingAgent);
            gc.OwnCheck(interactingAgent, go, "Normal", 0);

            StopInteraction();
        }
        else
        {
            interactingAgent.SayDialogue("CantPlant");
            StopInteraction();
        }        
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "PlantItem":
                    PlantItem(causerAgent);
                    break;               
            }
        }

        noMoreObjectActions = false;
    }

    /// <summary>
    /// Runs only when no agent is recorded. It starts from gc.playerAgent, then takes the nearest
    /// player agent that is neither ghost nor dead. If every player is a ghost or dead,
    /// gc.playerAgent stays.
    /// </summary>
    public void determineCloserAgent()
    {
        if (lastHitByAgent == null)
        {
            float distance = 100000;
            lastHitByAgent = gc.playerAgent;

            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                float distance2 = Vector2.Distance(gc.playerAgentList[i].tr.position, tr.position);

                if (distance2 < distance && !gc.playerAgentList[i].ghost && !gc.playerAgentList[i].dead)
                {
                    distance = distance2;
                    lastHitByAgent = gc.playerAgentList[i];
                }
            }
        }
    }

    public void PlantItem(Agent causerAgent)
    {
        // This guard makes planting happen once; repeated calls or actions are ignored.
        if (!itemPlanted)
        {
            if (gc.serverPlayer)
            {
                NetworkitemPlanted = true;
                determineCloserAgent();
                UseObjectForQuest(lastHitByAgent);
                Networkinteractable = false;
                objectSprite.SetHighlight("Off");
            }
            else
            {
                Networkinteractable = false;
                NetworkitemPlanted = true;
                objectSprite.SetHighlight("Off");
                causerAgent.objectMult.ObjectAction(objectNetID, "PlantItem");
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // A single hit of 15 or more destroys the basket.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }


    // ----- low level serialization. auto-generated -----
    private void UNetVersion()
    {
    }

    public bool NetworkitemPlanted
    {
        get
        {
            return this.itemPlanted;
        }
        [param: In]
        set
        {
            base.SetSyncVar<bool>(value, ref this.itemPlanted, 1024u);
        }
    }

    /// <summary>
    /// Same layout as the reader below: a full send writes the bool alone, and a delta send writes
    /// the mask and then the bool if bit 1024 is set.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = base.OnSerialize(writer, forceAll);
        if (forceAll)
        {
            writer.Write(this.itemPlanted);
            return true;
        }
        bool flag2 = false;
        if ((base.syncVarDirtyBits & 1024u) != 0u)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.itemPlanted);
        }
        if (!flag2)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        return flag2 || flag;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        if (initialState)
        {
            this.itemPlanted = reader.ReadBoolean();
            return;
        }
        int num = (int)reader.ReadPackedUInt32();
        if ((num & 1024) != 0)
        {
            this.itemPlanted = reader.ReadBoolean();
            return;
        }

    }
}
