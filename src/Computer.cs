/*
 * Runs a hackable computer terminal for an agent standing at it or hacking it from afar. It offers
 * actions on fixtures in its own area: opening locked doors, releasing gas from vents, opening
 * trap doors, running crushers, switching the security system and unlocking safes.
 * DetermineButtons scans gc.objectRealDic to decide which actions apply. PressedButton carries
 * them out, mostly through SwitchLinkOperate, and then refreshes the menu. Destroying the computer
 * raises an alarm noise and, through MakeNonFunctional, switches its linked systems off once.
 * Update drives a two-frame screen animation each frame while the computer is active and in place.
 */
using UnityEngine;

public class Computer : ObjectReal
{
    /// <summary>
    /// Seconds left before the screen sprite flips again. It starts at zero, so the first active
    /// frame flips at once, and is reset to 0.2 after each flip.
    /// </summary>
    private float animationCountdown;

    public Computer()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        electronic = true;
        Networkhackable = true;
        pickUppable = true;
        NetworkdamageThreshold = 15;
        customShadow = true;
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        if (!isBroken())
        {
            // Agents with the NoTechSkill trait are refused before any menu appears.
            if (interactingAgent.statusEffects.hasTrait("NoTechSkill"))
            {
                interactingAgent.SayDialogue("CantUseTech");
                StopInteraction();
            }
            else
            {
                ShowObjectButtons();
                // Cleared whenever the menu opens, both here and in FinishedOperating.
                hackingToolUsed = false;
            }
        }
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        if (!isBroken())
        {
            // Remote use runs a two-second Operating coroutine labelled as hacking.
            // FinishedOperating then shows the menu for a far interaction.
            StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
        }
    }

    public override void FinishedOperating()
    {
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
            hackingToolUsed = false;
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        // ReadEmail is always offered; every other button depends on objects found in the same
        // area.
        buttons.Add("ReadEmail");
        bool flag = false;
        bool flag2 = false;
        foreach (System.Collections.Generic.KeyValuePair<int, ObjectReal> keyValuePair in gc.objectRealDic)
        {
            if (keyValuePair.Value.objectName == "Door")
            {
                // Same area means the same startingChunk, or the same startingSector when that
                // sector is not 0. Each scan below repeats this rule.
                if (startingChunk == keyValuePair.Value.startingChunk || (startingSector == keyValuePair.Value.startingSector && startingSector != 0))
                {
                    Door door = (Door)keyValuePair.Value;
                    // Only doors that were locked count. OpenDoors appears when at least one of
                    // them is still closed.
                    if (door.wasLocked)
                    {
                        if (!door.open)
                        {
                            flag = true;
                        }
                        else
                        {
                            flag2 = true;
                        }
                    }
                }
            }
        }
        if (flag)
        {
            buttons.Add("OpenDoors");
        }
        foreach (System.Collections.Generic.KeyValuePair<int, ObjectReal> keyValuePair2 in gc.objectRealDic)
        {
            if (keyValuePair2.Value.objectName == "GasVent")
            {
                if (startingChunk == keyValuePair2.Value.startingChunk || (startingSector == keyValuePair2.Value.startingSector && startingSector != 0))
                {
                    // Gas, trap door and crusher controls need the TechExpert trait. Each scan
                    // stops at its first match, so its button is added at most once.
                    if (interactingAgent.statusEffects.hasTrait("TechExpert"))
                    {
                        GasVent gasVent = (GasVent)keyValuePair2.Value;
                        // A vent that has already released gas does not offer it again; ReleaseGas
                        // sets this flag.
                        if (!gasVent.releasedGas)
                        {
                            buttons.Add("ReleaseGas");
                            break;
                        }
                    }
                }
            }
        }
        foreach (System.Collections.Generic.KeyValuePair<int, ObjectReal> keyValuePair3 in gc.objectRealDic)
        {
            if (keyValuePair3.Value.objectName == "TrapDoor")
            {
                if (startingChunk == keyValuePair3.Value.startingChunk || (startingSector == keyValuePair3.Value.startingSector && startingSector != 0))
                {
                    if (interactingAgent.statusEffects.hasTrait("TechExpert"))
                    {
                        TrapDoor trapDoor = (TrapDoor)keyValuePair3.Value;
                        buttons.Add("OpenTrapDoors");
                        break;
                    }
                }
            }
        }
        foreach (System.Collections.Generic.KeyValuePair<int, ObjectReal> keyValuePair4 in gc.objectRealDic)
        {
            if (keyValuePair4.Value.objectName == "Crusher")
            {
                if (startingChunk == keyValuePair4.Value.startingChunk || (startingSector == keyValuePair4.Value.startingSector && startingSector != 0))
                {
                    if (interactingAgent.statusEffects.hasTrait("TechExpert"))
                    {
                        Crusher crusher = (Crusher)keyValuePair4.Value;
                        buttons.Add("OperateCrushers");
                        break;
                    }
                }
            }
        }
        bool flag3 = false;
        foreach (System.Collections.Generic.KeyValuePair<int, ObjectReal> keyValuePair5 in gc.objectRealDic)
        {
            // The security system is shown as one toggle and also needs TechExpert. The first
            // running laser emitter or working camera in the area adds TurnOffSecuritySystem and
            // ends the scan, clearing the other flag so both buttons never appear together.
            // TurnOnSecuritySystem is added only if emitters or cameras were found and all of them
            // were off. In the Tutorial level neither button is added.
            if (startingChunk == keyValuePair5.Value.startingChunk || (startingSector == keyValuePair5.Value.startingSector && startingSector != 0))
            {
                if (interactingAgent.statusEffects.hasTrait("TechExpert"))
                {
                    if (keyValuePair5.Value.objectName == "LaserEmitter")
                    {
                        LaserEmitter laserEmitter = (LaserEmitter)keyValuePair5.Value;
                        if (laserEmitter.emittingLaser && gc.levelType != "Tutorial")
                        {
                            buttons.Add("TurnOffSecuritySystem");
                            flag3 = false;
                            break;
                        }
                        if (gc.levelType != "Tutorial")
                        {
                            flag3 = true;
                        }
                    }
                    else if (keyValuePair5.Value.objectName == "SecurityCam")
                    {
                        if (keyValuePair5.Value.functional && gc.levelType != "Tutorial")
                        {
                            buttons.Add("TurnOffSecuritySystem");
                            flag3 = false;
                            break;
                        }
                        if (gc.levelType != "Tutorial")
                        {
                            flag3 = true;
                        }
                    }
                }
            }
        }
        if (flag3)
        {
            buttons.Add("TurnOnSecuritySystem");
        }
        foreach (System.Collections.Generic.KeyValuePair<int, ObjectReal> keyValuePair6 in gc.objectRealDic)
        {
            if (keyValuePair6.Value.objectName == "Safe")
            {
                if (startingChunk == keyValuePair6.Value.startingChunk || (startingSector == keyValuePair6.Value.startingSector && startingSector != 0))
                {
                    Safe safe = (Safe)keyValuePair6.Value;
                    // UnlockSafe appears once if any safe in the area is still locked.
                    if (safe.locked)
                    {
                        buttons.Add("UnlockSafe");
                        break;
                    }
                }
            }
        }
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);
        switch (buttonText)
        {
            case "ReadEmail":
                interactingAgent.SayDialogue("ComputerCheckEmail");
                // Reading email keeps the menu open and rebuilds it.
                RefreshButtons();
                return;
            case "OpenDoors":
                // Opening doors sends "Off" to the linked doors. In the Tutorial level it also
                // calls the tutorial's TargetSomething.
                SwitchLinkOperate("Doors", "Off", interactingAgent);
                gc.OwnCheck(interactingAgent, go, "Normal", 0);
                RefreshButtons();
                if (gc.levelType == "Tutorial")
                {
                    gc.tutorial.TargetSomething();
                }
                return;
            case "CloseDoors":
                SwitchLinkOperate("Doors", "On", interactingAgent);
                gc.OwnCheck(interactingAgent, go, "Normal", 0);
                RefreshButtons();
                return;
            case "ReleaseGas":
                {
                    // Set when a Gas object already exists in this chunk. In that case the agent
                    // says AlreadyGassing and nothing is released.
                    bool flag = false;
                    using (System.Collections.Generic.Dictionary<int, PlayfieldObject>.Enumerator enumerator = gc.playfieldObjectDic.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            System.Collections.Generic.KeyValuePair<int, PlayfieldObject> keyValuePair = enumerator.Current;
                            if (keyValuePair.Value.objectName == "Gas" && startingChunk == keyValuePair.Value.startingChunk)
                            {
                                Gas gas = (Gas)keyValuePair.Value;
                                interactingAgent.SayDialogue("AlreadyGassing");
                                flag = true;
                                break;
                            }
                        }
                    }
                    if (!flag)
                    {
                        using (System.Collections.Generic.Dictionary<int, ObjectReal>.Enumerator enumerator2 = gc.objectRealDic.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                System.Collections.Generic.KeyValuePair<int, ObjectReal> keyValuePair2 = enumerator2.Current;
                                // Every vent in the same chunk gets "Poisoned" added to its
                                // contents and is marked released, which removes ReleaseGas from
                                // later menus. Only the chunk is compared here, not the sector.
                                if (keyValuePair2.Value.objectName == "GasVent" && startingChunk == keyValuePair2.Value.startingChunk)
                                {
                                    GasVent gasVent = (GasVent)keyValuePair2.Value;
                                    gasVent.contents.Add("Poisoned");
                                    gasVent.releasedGas = true;
                                }
                            }
                        }
                        // The vents are triggered only after their contents and flags have been
                        // set.
                        SwitchLinkOperate("GasVents", null, interactingAgent);
                        gc.OwnCheck(interactingAgent, go, "Normal", 0);
                    }
                    RefreshButtons();
                    return;
                }
            case "OpenTrapDoors":
                SwitchLinkOperate("TrapDoors", null, interactingAgent);
                gc.OwnCheck(interactingAgent, go, "Normal", 0);
                RefreshButtons();
                return;
            case "OperateCrushers":
                SwitchLinkOperate("Crushers", null, interactingAgent);
                gc.OwnCheck(interactingAgent, go, "Normal", 0);
                RefreshButtons();
                return;
            case "TurnOffSecuritySystem":
                // Shutdown and startup act on the same five link groups, differing only in "Off"
                // versus "On". Only the shutdown plays a sound.
                gc.audioHandler.Play(this, "SecurityShutdown");
                SwitchLinkOperate("LaserEmitters", "Off", interactingAgent);
                SwitchLinkOperate("SecurityCams", "Off", interactingAgent);
                SwitchLinkOperate("Turrets", "Off", interactingAgent);
                SwitchLinkOperate("FireSpewers", "Off", interactingAgent);
                SwitchLinkOperate("SwitchFloors", "Off", interactingAgent);
                gc.OwnCheck(interactingAgent, go, "Normal", 0);
                RefreshButtons();
                return;
            case "TurnOnSecuritySystem":
                SwitchLinkOperate("LaserEmitters", "On", interactingAgent);
                SwitchLinkOperate("SecurityCams", "On", interactingAgent);
                SwitchLinkOperate("Turrets", "On", interactingAgent);
                SwitchLinkOperate("FireSpewers", "On", interactingAgent);
                SwitchLinkOperate("SwitchFloors", "On", interactingAgent);
                gc.OwnCheck(interactingAgent, go, "Normal", 0);
                RefreshButtons();
                return;
            case "UnlockSafe":
                using (System.Collections.Generic.Dictionary<int, ObjectReal>.Enumerator enumerator3 = gc.objectRealDic.GetEnumerator())
                {
                    while (enumerator3.MoveNext())
                    {
                        System.Collections.Generic.KeyValuePair<int, ObjectReal> keyValuePair3 = enumerator3.Current;
                        // Unlocks every safe sharing this computer's chunk. The sector, which
                        // counted when the button was offered, is not compared here.
                        if (keyValuePair3.Value.objectName == "Safe" && startingChunk == keyValuePair3.Value.startingChunk)
                        {
                            Safe safe = (Safe)keyValuePair3.Value;
                            safe.UnlockSafe();
                        }
                    }
                }
                gc.OwnCheck(interactingAgent, go, "Normal", 0);
                RefreshButtons();
                return;
            // UseOn returns without ending the interaction; any button not handled above ends it.
            case "UseOn":
                return;
            default:
                StopInteraction();
                return;
        }
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);
        // Cleared after the base call so any suppression applies to this one action only.
        noMoreObjectActions = false;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // One hit at or above damageThreshold (15, set in Awake) destroys the computer.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        base.DestroyMe(damagerObject);
        // An alarm noise of size 4 is spawned at the computer's position before the linked systems
        // are turned off.
        gc.spawnerMain.SpawnNoise(tr.position, 4f, this, "Alarm");
        MakeNonFunctional(damagerObject);
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // Checked after the base call so the shutdown of linked systems runs only on the first
        // change to non-functional.
        if (functional)
        {
            Networkfunctional = false;
            DestroyLightReal();
            gc.audioHandler.Play(this, "SecurityShutdown");
            // Compared with the TurnOffSecuritySystem button, this also sends "Off" to the linked
            // doors and safes.
            SwitchLinkOperate("Doors", "Off", lastHitByAgent);
            SwitchLinkOperate("LaserEmitters", "Off", lastHitByAgent);
            SwitchLinkOperate("SecurityCams", "Off", lastHitByAgent);
            SwitchLinkOperate("Turrets", "Off", lastHitByAgent);
            SwitchLinkOperate("FireSpewers", "Off", interactingAgent);
            SwitchLinkOperate("SwitchFloors", "Off", interactingAgent);
            SwitchLinkOperate("Safes", "Off", interactingAgent);
        }
    }

    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        if (item.invItemName == "Beer")
        {
            // Only a combine uses up the beer and sets the computer non-functional directly,
            // without the linked shutdown in MakeNonFunctional. Any beer use returns true.
            if (combineType == "Combine")
            {
                playerInvDatabase.DestroyItem(item);
                Networkfunctional = false;
                UnityEngine.Debug.Log("You broke the computer!");
            }
            return true;
        }
        return false;
    }

    public override bool playerHasUsableItem(InvItem myItem)
    {
        // Only a laptop or a hacking tool counts as usable on this computer.
        if (myItem.invItemName == "Laptop" || myItem.invItemName == "HackingTool")
        {
            return true;
        }
        return false;
    }

    public void AnimationSequence()
    {
        // Skipped while the computer is being destroyed, is inactive, or has been moved from where
        // it was placed.
        if (!destroying && activeObject && !notInOriginalLocation)
        {
            animationCountdown -= Time.deltaTime;
            string text = string.Empty;
            // South-facing sprites take no suffix; any other direction is appended, so a direction
            // "E" would use "ComputerE" and "ComputerE2".
            if (direction != "S")
            {
                text = direction;
            }
            if (animationCountdown <= 0f)
            {
                // While functional, the sprite alternates between the base frame and the "2" frame
                // every 0.2 seconds. A non-functional computer is put back on the base frame at
                // each tick.
                if (spr.CurrentSprite.name == "Computer" + text && functional)
                {
                    spr.SetSprite("Computer" + text + "2");
                }
                else
                {
                    spr.SetSprite("Computer" + text);
                }
                objectSprite.RefreshRenderer();
                animationCountdown = 0.2f;
            }
        }
    }

    private void Update()
    {
        // Runs the screen animation once per frame.
        AnimationSequence();
    }
}
