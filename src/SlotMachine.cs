/*
 * A gambling machine that takes a bet, pays double on a win, and switches off every slot machine
 * after a shared number of plays. Up close, DetermineButtons offers three stakes; from afar, a 2 s
 * hacking operation leads to a button that sets the advantage sync var to 15. Clients forward
 * server-only work through objectMult.ObjectAction, and it arrives in ObjectAction, which calls
 * the same methods. The play counter and limit are static, so all machines share them and each
 * Start resets them.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class SlotMachine : ObjectReal
{
    //vars
    [SyncVar]
    int advantage;

    /// <summary>
    /// Shared by every machine; only the server path increments it.
    /// </summary>
    static int numPlays = 0;
    static int numPlaysPossible;

    //functions
    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        NetworkdamageThreshold = 30;
        Networkhackable = true;
        pickUppable = true;
        customShadow = true;
        electronic = true;
    }

    protected override void Start()
    {
        base.Start();
        numPlays = 0;
        // Unity's integer Range excludes the upper bound, so the limit is 7 to 10 plays.
        numPlaysPossible = Random.Range(7, 11);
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
            // Runs a 2 s operation with the agent's current item; FinishedOperating then reopens
            // the menu for a far interaction.
            StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        if (functional)
        {
            this.Networkfunctional = false;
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
        if (interactingAgent.interactionHelper.interactingFar)
        {
            // Far interaction offers only the hack. Near interaction offers three stakes, each
            // price added in the same order as its button.
            buttons.Add("IncreaseSlotMachineOdds");
        }
        else
        {
            buttons.Add("Play5");
            buttonPrices.Add(5);
            buttons.Add("Play20");
            buttonPrices.Add(20);
            buttons.Add("Play50");
            buttonPrices.Add(50);
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);
        switch (buttonText)
        {
            case "Play5": Gamble(5); break;
            case "Play20": Gamble(20); break;
            case "Play50": Gamble(50); break;
            case "IncreaseSlotMachineOdds": IncreaseSlotMachineOdds(); 
                StopInteraction(); break;
            default: StopInteraction(); break;
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

        // Skips the switch when the flag is set, then clears it so only this one call is skipped.
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "IncreaseSlotMachineOdds": IncreaseSlotMachineOdds(); break;
                case "MakeAllMachinesNonFunctional": MakeAllMachinesNonFunctional(); break;
                case "IncreaseNumPlays": IncreaseNumPlays(); break;
            }
        }
        noMoreObjectActions = false;
    }

    public void IncreaseSlotMachineOdds()
    {
        // Only the server writes the sync var and turns off further hacking; a client asks the
        // server to run this same method.
        if (gc.serverPlayer)
        {
            this.Networkadvantage = 15;
            this.Networkhackable = false;
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseSlotMachineOdds");
        }
    }

    public void IncreaseNumPlays()
    {
        if (gc.serverPlayer)
        {
            numPlays++;
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseNumPlays");
        }
    }

    public void MakeAllMachinesNonFunctional()
    {
        if (gc.serverPlayer)
        {
            // Covers every ObjectReal whose objectName is SlotMachine, including this one.
            foreach (KeyValuePair<int, ObjectReal> entry in gc.objectRealDic)
            {
                ObjectReal realObject = entry.Value;
                if (realObject.objectName == "SlotMachine")
                {
                    realObject.MakeNonFunctional(null);
                }
            }
        }
        else
        {
            // The client marks its own machine off at once, then sends the request to the server.
            Networkfunctional = false;
            interactingAgent.objectMult.ObjectAction(objectNetID, "MakeAllMachinesNonFunctional");
        }
    }

    public void Gamble(int gambleAmt)
    {
        if (!moneySuccess(gambleAmt))
        {
            StopInteraction();
        }
        else
        {
            // The stake goes into the machine's money first and a win is paid from it: a 20 bet
            // adds 20, then a win gives the agent 40 and removes 40.
            objectInvDatabase.money.invItemCount += +gambleAmt;

            // The clover bonuses stack; a hacked machine with a Four Leaf Clover gives 48 + 15 +
            // 10 = 73 percent.
            int chance = 48;
            chance += advantage;
            if (interactingAgent.inventory.HasItem("FourLeafClover"))
            {
                chance += 10;
            }
            if (interactingAgent.inventory.HasItem("FiveLeafClover"))
            {
                chance += 20;
            }
            if (interactingAgent.inventory.HasItem("SixLeafClover"))
            {
                chance += 30;
            }
            bool success = gc.percentChance(chance);
            if (success)
            {
                interactingAgent.inventory.AddItem("Money", gambleAmt * 2);
                objectInvDatabase.SubtractFromItemCount(objectInvDatabase.money, gambleAmt * 2);
                interactingAgent.SayDialogue("SlotMachineWon");
                PlayAnim("MachineOperate", interactingAgent);
                gc.audioHandler.Play(this, "Win");
                StopInteraction();
            }
            else
            {
                interactingAgent.SayDialogue("SlotMachineLost");
                gc.audioHandler.Play(this, "Fail");
                StopInteraction();
            }

            // Counted after every paid play, win or lose; once the shared count reaches the limit,
            // all machines stop.
            IncreaseNumPlays();
            if (numPlays >= numPlaysPossible)
            {
                MakeAllMachinesNonFunctional();
            }
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= this.damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public int Networkadvantage
    {
        get
        {
            return this.advantage;
        }
        [param: In]
        set
        {
            // Sets dirty bit 1024 so the next delta OnSerialize sends the new advantage.
            base.SetSyncVar<int>(value, ref this.advantage, 1024u);
        }
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag;
        bool result = base.OnSerialize(writer, forceAll);
        // Initial sync writes the value with no mask; OnDeserialize reads it the same way when
        // initialState is true.
        if (forceAll)
        {
            writer.WritePackedUInt32((uint)this.advantage);
            return true;
        }
        flag = false;
        // Delta sync writes the dirty mask, then advantage only if its bit is set; with no bit
        // set, only the mask is written.
        if ((base.syncVarDirtyBits & 1024u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)this.advantage);
        }
        if (!flag)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        return flag | result;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        if (initialState)
        {
            this.advantage = (int)reader.ReadPackedUInt32();
            return;
        }
        int num = (int)reader.ReadPackedUInt32();
        // Mirrors the writer: the value follows the mask only when bit 1024 was set.
        if ((num & 1024) != 0)
        {
            this.advantage = (int)reader.ReadPackedUInt32();
        }
    }

    void UNetVersion()
    {
    }

    static Dictionary<string, int> bpg;
    static Dictionary<string, int> bph;
}
