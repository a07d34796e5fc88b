/*
 * A destructible generator that a player with a Wrench can tamper with, or that can be hit hard
 * enough, to make it blow up. Tampering runs through DetermineButtons, PressedButton, Operating
 * and FinishedOperating into UseWrenchToDetonate. On the server, that calls MakeNonFunctional,
 * which arms a ten-second timer that Update runs down and a one-second on-screen Countdown. A hit
 * of 15 or more starts a three-second AboutToExplode sequence instead. Both paths end in
 * DestroyMe, and DestroyMe3 spawns a big explosion credited to savedDamagerObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class Generator : ObjectReal
{
    /// <summary>
    /// The last object that damaged or disabled the generator, kept so the delayed DestroyMe and
    /// the explosion can be credited to it.
    /// </summary>
    private PlayfieldObject savedDamagerObject;
    /// <summary>
    /// Seconds left before the next sprite swap; it starts at zero, so the first Update swaps at
    /// once.
    /// </summary>
    private float animationCountdown;

    protected override void Awake()
    {
        base.Awake();
        NetworkdamageThreshold = 30;
        noDestroySound = true;
        customShadow = true;
        fireProof = true;
        electronic = true;
    }
    public override void Interact (Agent agent)
    {
        base.Interact(agent);

        // Once a detonation countdown or the flashing sequence has started, the generator offers
        // no buttons.
        if (timer > 0f || startedFlashing)
        {
            StopInteraction();
            return;
        }
        ShowObjectButtons();
    }
    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // Two separate counters: timer is a float that Update runs down to trigger DestroyMe, and
        // timeCountdownClock is the whole-second value shown by Countdown.
        timer = 10f;
        timeCountdownClock = (int)timer;
        InvokeRepeating("Countdown", 0.01f, 1f);
        Networkinteractable = false;
        savedDamagerObject = damagerObject;
    }
    public override void DetermineButtons ()
    {
        base.DetermineButtons();
        // Without a Wrench, no tamper button is added and the agent speaks a line instead.
        if (interactingAgent.inventory.HasItem ("Wrench"))
            buttons.Add ("UseWrenchToDetonate");
        else
            interactingAgent.SayDialogue ("CantOperateGenerator");
    }
    public override void PressedButton (string buttonText, int buttonPrice)
    {
        base.PressedButton (buttonText, buttonPrice);
        switch (buttonText)
        {
            case "UseWrenchToDetonate":
                // Starts a two-second "Tampering" operation with the agent's Wrench; when it
                // completes, FinishedOperating performs the detonation.
                StartCoroutine (Operating (interactingAgent, interactingAgent.inventory.FindItem ("Wrench"), 2f, true, "Tampering"));
                break;
            default:
                StopInteraction ();
                break;
        }
    }
    public override void ObjectAction (string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction (myAction, extraString, extraFloat, causerAgent);
        // Handles the action name that the client branch of UseWrenchToDetonate sends through
        // objectMult by running the same method here; the flag is then reset for the next action.
        if (!noMoreObjectActions)
            switch (myAction)
            {
                case "UseWrenchToDetonate":
                    UseWrenchToDetonate ();
                    break;
            }
        noMoreObjectActions = false;
    }
    public override void FinishedOperating ()
    {
        switch (operatingItem.invItemName)
        {
            case "Wrench":
                UseWrenchToDetonate ();
                StopInteraction();
                break;
        }
    }
    public void UseWrenchToDetonate ()
    {
        // The server disables the generator, arming the timer, and takes 30 off the Wrench's
        // count. A client only marks it non-functional locally and forwards the action.
        if (gc.serverPlayer)
        {
            MakeNonFunctional(interactingAgent);
            interactingAgent.inventory.SubtractFromItemCount(interactingAgent.inventory.FindItem("Wrench"), 30);
            operatingAgent.skillPoints.AddPoints ("TamperGeneratorPoints");
            gc.playerAgent.checkUseWithItemsAgain = true;
        }
        else
        {
            Networkfunctional = false;
            interactingAgent.objectMult.ObjectAction(objectNetID, "UseWrenchToDetonate");
        }
    }
    public void Countdown ()
    {
        // With the clock starting at 10, this shows 10, 9 and so on down to 1, once per second.
        // After showing 1 the clock drops to 0 and the repeat is cancelled; it also stops early if
        // the object is destroyed.
        string countdownText = timeCountdownClock + "";
        if (timeCountdownClock > 0)
            gc.spawnerMain.SpawnStatusText(this, "NPCHealthDown", countdownText);
        timeCountdownClock--;
        if (timeCountdownClock == 0 || destroyed)
            CancelInvoke();
    }
    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        savedDamagerObject = damagerObject;
        // With a threshold of 30, a 20-damage hit starts only the flashing sequence, while a
        // 30-damage hit also destroys the generator at once.
        if (damageAmount >= 15 && !startedFlashing)
            StartCoroutine(AboutToExplode());
        if (damageAmount >= damageThreshold)
            DestroyMe(damagerObject);
    }
    public override void DestroyMe3()
    {
        // Only the server spawns the explosion.
        if (gc.serverPlayer)
            gc.spawnerMain.SpawnExplosion(savedDamagerObject, tr.position, "Big");
    }
    public override bool playerHasUsableItem(InvItem myItem)
    {
        // Offers the Wrench only while the generator is idle, matching the guard in Interact.
        if (myItem.invItemName == "Wrench" && timer == 0f && !startedFlashing)
            return true;
        return false;
    }
    public IEnumerator AboutToExplode()
    {
        Networkinteractable = false;
        PlayObjectSpriteEffect ("FlashingRepeatedly");
        gc.spawnerMain.SpawnNoise(tr.position, 1f, null, null, lastHitByAgent);
        gc.OwnCheck(lastHitByAgent, go, "Normal", 0);
        // The smoke appears 0.36 units above the generator's position.
        Vector3 particlePosition = new Vector3(tr.position.x, tr.position.y + 0.36f, tr.position.z);
        SpawnParticleEffect("Smoke", particlePosition);
        PlayAnim ("MachineGoingToExplode", lastHitByAgent);
        RemoveObjectAgent ();
        NetworkcantMakeFollowersAttack = true;
        // Gives three seconds of warning. The check below skips the destroy if something else has
        // already started destroying the object.
        yield return new WaitForSeconds(3f);
        if (!destroying)
            DestroyMe(savedDamagerObject);
    }
    public void AnimationSequence()
    {
        // The idle two-frame animation pauses while the object is being destroyed, is inactive, or
        // has been moved from its original location.
        if (destroying || !activeObject|| notInOriginalLocation)
        {
            return;
        }
        animationCountdown -= Time.deltaTime;
        if (animationCountdown <= 0f)
        {
            if (spr.CurrentSprite.name == "Generator")
            {
                spr.SetSprite("Generator2");
            }
            else
            {
                spr.SetSprite("Generator");
            }
            objectSprite.RefreshRenderer();
            // The generator alternates between "Generator" and "Generator2" every half second.
            animationCountdown = 0.5f;
        }
    }
    void Update ()
    {
        AnimationSequence();
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            if (timer <= 0f)
                DestroyMe(savedDamagerObject);
        }
    }
    void UNetVersion()
    {
    }
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = false;
        // Adds no fields of its own and returns only the base class's dirty result.
        bool result = base.OnSerialize(writer, forceAll) || flag;
        return result;
    }
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
