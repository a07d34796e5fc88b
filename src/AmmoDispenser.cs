/*
 * Sells ammo refills for projectile weapons and can be hacked from a distance to lower its prices.
 * Up close, Interact shows RefillGun only if the agent carries a WeaponProjectile, and
 * UseItemOnObject charges for the missing share of the gun's value and fills it to maxAmmo. From
 * afar, InteractFar runs a "Hacking" operation, after which FinishedOperating offers
 * ReduceAmmoPrices. On the server that sets the synced hacked value to 1; on a client it forwards
 * the request. The hacked value is kept in step through the Networkhacked setter and the serialize
 * overrides, which share dirty bit 1024. Update flips the front sprite every 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;

public class AmmoDispenser : ObjectReal
{
    /// <summary>
    /// 0 until ReduceAmmoPrices runs on the server, then 1, which applies the 0.75 price factor.
    /// Writes go through Networkhacked so the dirty bit is set.
    /// </summary>
    [SyncVar]
    public int hacked;
    /// <summary>
    /// Seconds left until the next sprite flip; it starts at 0, so the first qualifying Update
    /// flips at once.
    /// </summary>
    float animationCountdown;

    public int Networkhacked
    {
        get
        {
            return hacked;
        }
        set
        {
            // Marks bit 1024, the same bit that OnSerialize and OnDeserialize test for this field.
            SetSyncVar(value, ref hacked, 1024u);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        NetworkdamageThreshold = 30;
        Networkhackable = true;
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

        if (!isBroken())
        {
            bool hasWeaponProjectile = false;
            for (int i = 0; i < interactingAgent.inventory.InvItemList.Count; i++)
            {
                if (interactingAgent.inventory.InvItemList[i].itemType == "WeaponProjectile")
                {
                    hasWeaponProjectile = true;
                    break;
                }
            }

            if (hasWeaponProjectile)
            {
                ShowObjectButtons();
            }
            else
            {
                interactingAgent.SayDialogue("CantUseAmmoDispenser");
                StopInteraction();
            }
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // Acts only while still functional, so a repeat call does not repeat the light removal.
        if (functional)
        {
            Networkfunctional = false;
            DestroyLightReal();
        }
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        if (!isBroken())
        {
            StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2, false, "Hacking"));
        }
    }

    public override void FinishedOperating()
    {
        // Only far interactions lead on to buttons here.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        // The button set depends on the interaction mode: a remote hack offers the discount, and a
        // close interaction offers the refill.
        if (interactingAgent.interactionHelper.interactingFar)
        {
            buttons.Add("ReduceAmmoPrices");
        }
        else
        {
            buttons.Add("RefillGun");
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        switch (buttonText)
        {
            case "RefillGun":
                ShowUseOn("RefillGun");
                break;
            case "ReduceAmmoPrices":
                ReduceAmmoPrices();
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

        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "ReduceAmmoPrices":
                    ReduceAmmoPrices();
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    public void ReduceAmmoPrices()
    {
        // Besides setting hacked, the server marks the dispenser as no longer hackable.
        if (gc.serverPlayer)
        {
            Networkhacked = 1;
            Networkhackable = false;
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "ReduceAmmoPrices");
        }
    }

    public void RefillGun(int buttonPrice)
    {
        InvItem gun = interactingAgent.inventory.equippedWeapon;
        // Checks run in this order: no projectile weapon equipped (Fist counted as none), already
        // full, payment refused, and otherwise the gun is filled to maxAmmo.
        if (gun.invItemName == "Fist" || gun.itemType != "WeaponProjectile")
        {
            interactingAgent.SayDialogue("AmmoDispenserEquip");
            StopInteraction();
        }
        else if (gun.invItemCount == gun.maxAmmo)
        {
            interactingAgent.SayDialogue("AmmoDispenserFull");
            StopInteraction();
        }
        else if (!moneySuccess(buttonPrice))
        {
            StopInteraction();
        }
        else
        {
            gun.invItemCount = gun.maxAmmo;
            interactingAgent.SayDialogue("AmmoDispenserFilled");
            StopInteraction();
        }
    }

    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        if (item.itemType == "WeaponProjectile")
        {
            if (combineType == "Combine")
            {
                // Worked example: a gun worth 100 holding 6 of 12 rounds has currentPrice 50 and a
                // base cost of 50. When hacked, 50 × 0.75 = 37.5 is truncated to 37 by the int
                // cast, passed through determineMoneyCost, and clamped to 0–9999.
                float currentPrice = (float)item.invItemCount / (float)item.maxAmmo * item.itemValue;
                float discount = 1;
                if (hacked == 1)
                {
                    discount = 0.75f;
                }
                // A full gun only produces the dialogue and the "CantDo" sound; nothing is
                // charged.
                if (item.invItemCount == item.maxAmmo)
                {
                    interactingAgent.SayDialogue("AmmoDispenserFull");
                    gc.audioHandler.Play(this, "CantDo");
                }
                else
                {
                    if (moneySuccess(Mathf.Clamp(determineMoneyCost((int)((item.itemValue - currentPrice) * discount)), 0, 9999)))
                    {
                        item.invItemCount = item.maxAmmo;
                        interactingAgent.SayDialogue("AmmoDispenserFilled");
                        PlayAnim("MachineOperate", interactingAgent);
                    }
                }
            }

            // Any projectile weapon counts as usable here, even when combineType is not "Combine"
            // and nothing was done.
            return true;
        }
        return false;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public void AnimationSequence()
    {
        // Animates only while facing south, active, not being destroyed and still in its original
        // spot.
        if (!destroying && direction == "S" && activeObject && !notInOriginalLocation)
        {
            animationCountdown -= Time.deltaTime;
            if (animationCountdown <= 0)
            {
                // A non-functional dispenser always falls to the else branch, so it settles on the
                // "AmmoDispenser" frame.
                if (spr.CurrentSprite.name == "AmmoDispenser" && functional)
                {
                    spr.SetSprite("AmmoDispenser2");
                }
                else
                {
                    spr.SetSprite("AmmoDispenser");
                }

                objectSprite.RefreshRenderer();

                animationCountdown = 0.2f;
            }
        }
    }

    void Update()
    {
        AnimationSequence();
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool baseWritten = base.OnSerialize(writer, forceAll);
        // On a full snapshot, hacked is written right after the base data with no mask.
        if (forceAll)
        {
            writer.WritePackedUInt32((uint)hacked);
            return true;
        }

        bool written = false;
        if ((syncVarDirtyBits & 1024u) != 0u)
        {
            writer.WritePackedUInt32(syncVarDirtyBits);
            written = true;
            writer.WritePackedUInt32((uint)hacked);
        }
        // On a delta, the mask is written even when hacked is unchanged, so OnDeserialize can
        // always read one.
        if (!written)
        {
            writer.WritePackedUInt32(syncVarDirtyBits);
        }
        return written | baseWritten;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        if (initialState)
        {
            hacked = (int)reader.ReadPackedUInt32();
            return;
        }

        // Reads the mask that OnSerialize writes in either delta branch, and reads hacked only
        // when bit 1024 is set.
        int dirtyBits = (int)reader.ReadPackedUInt32();
        if ((dirtyBits & 1024) != 0)
        {
            hacked = (int)reader.ReadPackedUInt32();
        }
    }
}
