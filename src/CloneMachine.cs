/*
 * Runs a placeable, hackable cloning machine. A nearby agent can pay to copy an inventory item or
 * to clone themselves. An agent reaching it remotely by hacking gets a random kind of person
 * spawned beside it. Interact and InteractFar decide which menu DetermineButtons builds, and
 * PressedButton and UseItemOnObject carry out the choice. Spawning runs only on the server:
 * clients forward CloneSelf, CloneRandomPerson and the item-count increase through ObjectAction.
 * The itemsCloned count is a networked value whose dirty bit is shared by its property setter,
 * OnSerialize and OnDeserialize.
 */
using UnityEngine;
using UnityEngine.Networking;

public class CloneMachine : ObjectReal
{
    [SyncVar]
    public int itemsCloned;
    /// <summary>
    /// Set to 3 in Awake. Cloning is refused once itemsCloned reaches it, so counts 0, 1 and 2
    /// still allow a copy, and three items can be copied in total.
    /// </summary>
    public int itemLimit;

    public CloneMachine()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        NetworkdamageThreshold = 15;
        Networkhackable = true;
        pickUppable = true;
        customShadow = true;
        electronic = true;
        itemLimit = 3;
    }

    protected override void Start()
    {
        base.Start();
        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        if (!isBroken())
        {
            ShowObjectButtons();
        }
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        if (!isBroken())
        {
            // Remote use first runs a two-second Operating coroutine labelled as hacking.
            // FinishedOperating then shows the buttons when the interaction is a far one.
            StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // Checked after the base call so the light is removed only on the first change to
        // non-functional.
        if (functional)
        {
            Networkfunctional = false;
            DestroyLightReal();
        }
    }

    public override void FinishedOperating()
    {
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        // A far interaction offers only the random clone. A near one offers item cloning at no
        // up-front price, since the item's cost is charged in UseItemOnObject, and self cloning
        // for 50.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            buttons.Add("CloneRandomPerson");
        }
        else
        {
            buttons.Add("CloneItem");
            buttonPrices.Add(0);
            buttons.Add("CloneSelf");
            buttonPrices.Add(50);
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        switch (buttonText)
        {
            case "CloneItem":
                // The limit is checked here to refuse early; UseItemOnObject checks it again
                // before copying.
                if (itemsCloned >= itemLimit)
                {
                    interactingAgent.SayDialogue("CloneMachineOut");
                    gc.audioHandler.Play(this, "CantDo");
                    StopInteraction();
                }
                else
                {
                    ShowUseOn("CloneItem");
                }
                return;
            case "CloneSelf":
                // The follower check runs first, so money is only taken when the agent has room
                // for another follower. The interaction ends either way.
                if (interactingAgent.CanHaveMoreFollowers(true) && moneySuccess(buttonPrice))
                    CloneSelf(interactingAgent);
                StopInteraction();
                return;
            case "CloneRandomPerson":
                CloneRandomPerson(interactingAgent);
                StopInteraction();
                return;
            default:
                StopInteraction();
                return;
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "CloneSelf":
                    CloneSelf(causerAgent);
                    break;
                case "CloneRandomPerson":
                    CloneRandomPerson(causerAgent);
                    break;
                case "IncreaseItemsCloned":
                    // Reached on the server when a client has cloned an item and asks for the
                    // synced count to rise by one.
                    NetworkitemsCloned = itemsCloned + 1;
                    break;
            }
        }
        // Cleared after every call, so a suppression set for one action does not carry over to the
        // next.
        noMoreObjectActions = false;
    }

    public void CloneSelf(Agent causerAgent)
    {
        // Only the server spawns. A client sends the same action name with this object's network
        // ID; ObjectAction receives it and calls back into this method on the server.
        if (gc.serverPlayer)
        {
            ClonePerson("Self", causerAgent);
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "CloneSelf");
        }
    }

    public void CloneRandomPerson(Agent causerAgent)
    {
        if (gc.serverPlayer)
        {
            ClonePerson("Random", causerAgent);
            // After a random clone the machine no longer counts as hackable.
            Networkhackable = false;
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "CloneRandomPerson");
        }
    }

    public void ClonePerson(string personType, Agent causerAgent)
    {
        // Starts at the world origin and is replaced by the first neighbouring spot whose tile has
        // no wall material.
        Vector3 zero = Vector3.zero;
        Vector3 position = new Vector3(tr.position.x, tr.position.y - 0.64f, tr.position.z);
        Vector3 position2 = new Vector3(tr.position.x, tr.position.y + 0.64f, tr.position.z);
        Vector3 position3 = new Vector3(tr.position.x + 0.64f, tr.position.y, tr.position.z);
        Vector3 position4 = new Vector3(tr.position.x - 0.64f, tr.position.y, tr.position.z);
        TileData tileData = gc.tileInfo.GetTileData(position);
        TileData tileData2 = gc.tileInfo.GetTileData(position2);
        TileData tileData3 = gc.tileInfo.GetTileData(position3);
        TileData tileData4 = gc.tileInfo.GetTileData(position4);
        // Sides are tried in this order: below (y - 0.64), above, right, left. The first open side
        // wins.
        if (tileData.wallMaterial == string.Empty)
        {
            zero = position;
        }
        else if (tileData2.wallMaterial == string.Empty)
        {
            zero = position2;
        }
        else if (tileData3.wallMaterial == string.Empty)
        {
            zero = position3;
        }
        else if (tileData4.wallMaterial == string.Empty)
        {
            zero = position4;
        }
        string agentName = causerAgent.agentName;
        // "Self" keeps the causer's own agent name. "Random" picks uniformly from the 26 names
        // below, because Random.Range with int arguments excludes the upper bound and so returns 0
        // to 25.
        if (personType == "Random")
        {
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            list.Add("Soldier");
            list.Add("Shopkeeper");
            list.Add("Gangbanger");
            list.Add("GangbangerB");
            list.Add("Hobo");
            list.Add("Thief");
            list.Add("DrugDealer");
            list.Add("Bartender");
            list.Add("Hacker");
            list.Add("Doctor");
            list.Add("Scientist");
            list.Add("OfficeDrone");
            list.Add("Guard");
            list.Add("Bouncer");
            list.Add("Slave");
            list.Add("Slavemaster");
            list.Add("Worker");
            list.Add("Gorilla");
            list.Add("Cop");
            list.Add("Vampire");
            list.Add("Athlete");
            list.Add("Assassin");
            list.Add("Comedian");
            list.Add("Wrestler");
            list.Add("Businessman");
            list.Add("WerewolfB");
            agentName = list[UnityEngine.Random.Range(0, list.Count)];
        }
        Agent agent = gc.spawnerMain.SpawnAgent(zero, this, agentName, "CloneMachine", causerAgent);
        PlayAnim("MachineOperate", causerAgent);
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // One hit at or above damageThreshold (15, set in Awake) destroys the machine; smaller
        // hits only reach the base handling.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        // Quest items, items with no value, items flagged as uncloneable, body or head armour, and
        // melee or projectile weapons are rejected by returning false. Any other item returns
        // true, even when the copy is refused below.
        if (!item.questItem && item.itemValue > 0 && !item.cantBeCloned && !item.isArmor && !item.isArmorHead && item.itemType != "WeaponProjectile" && item.itemType != "WeaponMelee")
        {
            if (combineType == "Combine")
            {
                // Checks run in this order: clone limit, free inventory slot, then payment. No
                // money is taken when the clone could not be stored.
                if (itemsCloned >= itemLimit)
                {
                    interactingAgent.SayDialogue("CloneMachineOut");
                    gc.audioHandler.Play(this, "CantDo");
                    StopInteraction();
                }
                else if (!interactingAgent.inventory.hasEmptySlotForItem(item))
                {
                    interactingAgent.inventory.PlayerFullResponse(interactingAgent);
                }
                else if (moneySuccess((int)(determineMoneyCost(item.itemValue) * 1.5f)))
                {
                    InvItem invItem = new InvItem();
                    invItem.invItemName = item.invItemName;
                    // The copy is always a single unit with the same name and contents, even when
                    // the source item is a stack.
                    invItem.invItemCount = 1;
                    invItem.contents = item.contents;
                    invItem.ItemSetup(true);
                    interactingAgent.inventory.AddItem(invItem);
                    interactingAgent.SayDialogue("CloneMachineItem");
                    PlayAnim("MachineOperate", interactingAgent);
                    // The count is raised locally at once. A client also asks the server, through
                    // IncreaseItemsCloned, to raise the synced count.
                    NetworkitemsCloned = itemsCloned + 1;
                    if (!gc.serverPlayer)
                    {
                        interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseItemsCloned");
                    }
                }
            }
            return true;
        }
        return false;
    }

    public int NetworkitemsCloned
    {
        get
        {
            return itemsCloned;
        }
        set
        {
            // Bit 1024 marks itemsCloned as changed; OnSerialize and OnDeserialize test the same
            // bit.
            SetSyncVar<int>(value, ref itemsCloned, 1024u);
        }
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // The base class writes its own fields first, and OnDeserialize reads them in the same
        // order.
        bool syncVarDirty = base.OnSerialize(writer, forceAll);
        // A full update writes the value with no mask, matching the initialState branch of
        // OnDeserialize.
        if (forceAll)
        {
            writer.WritePackedUInt32((uint)itemsCloned);
            return true;
        }
        bool dirty = false;
        // For a delta, the dirty mask is written once, followed by the value only if its bit is
        // set.
        if ((syncVarDirtyBits & 1024u) != 0u)
        {
            if (!dirty)
            {
                writer.WritePackedUInt32(syncVarDirtyBits);
                dirty = true;
            }
            writer.WritePackedUInt32((uint)itemsCloned);
        }
        // If nothing here changed, the mask is still written, so the reader always finds one to
        // read.
        if (!dirty)
        {
            writer.WritePackedUInt32(syncVarDirtyBits);
        }
        return dirty || syncVarDirty;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        if (initialState)
        {
            itemsCloned = (int)reader.ReadPackedUInt32();
        }
        else
        {
            int num = (int)reader.ReadPackedUInt32();
            // Reads the mask written by OnSerialize, then reads the value only when bit 1024 is
            // set, mirroring the write order.
            if ((num & 1024) != 0)
            {
                itemsCloned = (int)reader.ReadPackedUInt32();
            }
        }
    }
}
