/*
 * Turns an arcade machine into a remote distraction: Interact just ends, while InteractFar runs a
 * "Hacking" operation, and FinishedOperating then shows buttons for far interactions.
 * IncreaseVolume is offered only while no high-volume run is active. On the server it starts
 * HighVolume and spawns the "HighVolumeRepeating" state indicator; a client forwards the action.
 * HighVolume emits an "Attract" distraction noise once a second, four times, then turns the
 * indicator off and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class ArcadeGame : ObjectReal
{
    /// <summary>
    /// True only while the HighVolume coroutine is running, which hides the IncreaseVolume button.
    /// </summary>
    bool isHighVolume;

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        NetworkdamageThreshold = 30;
        Networkinteractable = false;
        Networkhackable = true;
        pickUppable = true;
        customShadow = true;
        electronic = true;

    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        if (!isBroken())
        {
            StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2, false, "Hacking"));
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
        if (!isHighVolume)
        {
            buttons.Add("IncreaseVolume");
        }
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);

        switch (buttonText)
        {
            case "IncreaseVolume":
                IncreaseVolume();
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
                case "IncreaseVolume":
                    IncreaseVolume();
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    public void IncreaseVolume()
    {
        if (gc.serverPlayer)
        {
            StartCoroutine(HighVolume());
            gc.spawnerMain.SpawnStateIndicator(this, "HighVolumeRepeating");
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "IncreaseVolume");
        }
    }

    IEnumerator HighVolume()
    {
        isHighVolume = true;

        // Four passes one second apart. If the machine breaks mid-run, for example after the
        // second noise, the remaining passes spawn nothing but still wait, so the indicator and
        // flag are cleared after the fourth wait.
        for (int i = 0; i < 4; i++)
        {
            if (functional && !destroyed)
            {
                float xPos = 0;
                float yPos = 0;
                // The noise sits 0.32 toward the facing side; any other direction string leaves it
                // at the machine's centre.
                switch (direction)
                {
                    case "N":
                        yPos = 0.32f;
                        break;
                    case "S":
                        yPos = -0.32f;
                        break;
                    case "E":
                        xPos = 0.32f;
                        break;
                    case "W":
                        xPos = -0.32f;
                        break;
                }
                Noise myNoise = gc.spawnerMain.SpawnNoise(new Vector3(tr.position.x + xPos, tr.position.y + yPos, tr.position.z), 3f, this, "Attract");
                myNoise.distraction = true;
            }
            yield return new WaitForSeconds(1);

        }

        // The state indicator may be gone by the end of the run, so it is switched off only if
        // present.
        if (stateIndicator != null)
        {
            stateIndicator.StateIndicatorOff();
        }

        isHighVolume = false;
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        // Close interaction does nothing and ends at once.
        StopInteraction();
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
