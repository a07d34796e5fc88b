/*
 * A one-way switch that, once flipped, credits a player for a quest and becomes inert.
 * Interacting, being hit by an Item-tagged object, or taking any damage all call ToggleSwitch,
 * which acts only while switchOn is false. The server sets the synced switchOn, picks the agent to
 * credit, and updates the sprite, light and sound. A client only disables itself locally and
 * forwards the action, which the server runs through ObjectAction.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class SwitchBasic : ObjectReal
{
    //vars
    [SyncVar]
    public bool switchOn;

    //functions
    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        NetworkdamageThreshold = 30;
        usable = true;
        customShadow = true;
    }

    protected override void Start()
    {
        base.Start();
        if (gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
        {
            // Outside Tutorial and HomeBase levels, starts the RemoveUseObjectIfNoQuest coroutine.
            this.StartCoroutine(this.RemoveUseObjectIfNoQuest());
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        // Records the interacting agent so quest credit goes to it rather than to the nearest
        // player.
        this.lastHitByAgent = this.interactingAgent;
        ToggleSwitch();
        StopInteraction();
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "ToggleSwitch": ToggleSwitch(); break;

            }
        }
        // Cleared after every call, so a set flag skips only this one action.
        this.noMoreObjectActions = false;
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
        
        if (collidingObject.CompareTag("Item"))
        {
            // Credits the item's owner; if the owner is null, determineCloserAgent later picks a
            // player.
            this.lastHitByAgent = collidingObject.GetComponent<Item>().owner;
            ToggleSwitch();
        }
    }

    public void determineCloserAgent()
    {
        // Runs only when no agent is recorded. It starts from gc.playerAgent with a 100000 bound
        // and keeps the nearest player who is not dead and not a ghost: with players 3 and 5 units
        // away, the one at 3 wins. If none qualifies, gc.playerAgent remains.
        if (this.lastHitByAgent == null)
        {
            float minDist = 100000;
            this.lastHitByAgent = gc.playerAgent;
            for (int i = 0; i < gc.playerAgentList.Count; i++)
            {
                float checkDist = Vector2.Distance(gc.playerAgentList[i].tr.position, this.tr.position);
                if (checkDist < minDist && !gc.playerAgentList[i].ghost && !gc.playerAgentList[i].dead)
                {
                    minDist = checkDist;
                    this.lastHitByAgent = gc.playerAgentList[i];
                }
            }
        }
    }

    public void ToggleSwitch()
    {
        // Once on, nothing here turns it back off, so repeated hits or actions are ignored.
        if (!this.switchOn)
        {
            if (gc.serverPlayer)
            {
                this.NetworkswitchOn = true;
                determineCloserAgent();
                UseObjectForQuest(this.lastHitByAgent);
                this.Networkinteractable = false;
                objectSprite.SetHighlight("Off");
                DestroyLightReal();
                SetObjectSprite("SwitchBasicOff");
                gc.OwnCheck(lastHitByAgent, go, "Normal", 0);
                gc.audioHandler.Play(this, "ClickButton");
            }
            else
            {
                objectSprite.SetHighlight("Off");
                this.Networkinteractable = false;
                // The client turns off highlight and interaction locally first, then asks the
                // server to do the real toggle.
                this.interactingAgent.objectMult.ObjectAction(this.objectNetID, "ToggleSwitch");
            }

        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Any damage flips the switch, even below the destruction threshold, and this happens
        // before the destroy check.
        ToggleSwitch();
        if (damageAmount >= this.damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public bool NetworkswitchOn
    {
        get
        {
            return this.switchOn;
        }
        [param: In]
        set
        {
            // Sets dirty bit 1024 so the next delta OnSerialize sends switchOn.
            base.SetSyncVar<bool>(value, ref this.switchOn, 1024u);
        }
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag;
        bool result = base.OnSerialize(writer, forceAll);
        // Initial sync writes the bool with no mask, matching the initialState branch of
        // OnDeserialize.
        if (forceAll)
        {
            writer.Write(this.switchOn);
            return true;
        }
        flag = false;
        // Delta sync writes the dirty mask, then switchOn only if bit 1024 is set; otherwise only
        // the mask is written.
        if ((base.syncVarDirtyBits & 1024u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(this.switchOn);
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
            this.switchOn = reader.ReadBoolean();
            return;
        }
        int num = (int)reader.ReadPackedUInt32();
        // Reads switchOn only when the mask carries bit 1024, mirroring OnSerialize.
        if ((num & 1024) != 0)
        {
            this.switchOn = reader.ReadBoolean();
        }
    }

    //Funcs
    void UNetVersion()
    {
    }

    static Dictionary<string, int> bpi;
}
