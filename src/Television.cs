/*
 * A wall-facing television that can be hacked from afar; once the hack finishes, buttons offer
 * IncreaseVolume and BlowUpTelevision. On the server, IncreaseVolume runs the HighVolume
 * coroutine, which spawns a distracting noise in front of the screen once a second for four
 * rounds. BlowUpTelevision spawns an explosion at the set. Clients forward both actions as object
 * actions, and the server runs them from ObjectAction. Every frame, Update swaps the screen sprite
 * every 0.1 seconds while the set is active, in its original spot and not facing north.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class Television : ObjectReal {
	
	/// <summary>
	/// True while HighVolume runs; it hides the IncreaseVolume button so a second loud cycle cannot
	/// be started from the menu.
	/// </summary>
	private bool isHighVolume;
	/// <summary>
	/// Seconds left until the next screen frame swap; reset to 0.1 after each swap.
	/// </summary>
	private float animationCountdown;
	
	// Use this for initialization
    protected override void Awake()
    {
		base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;

        Networkinteractable = false;
        Networkhackable = true;
        pickUppable = true;
        NetworkdamageThreshold = 15;
        customShadow = true;
        electronic = true;

        
    }


    public override void InteractFar (Agent agent)
    {
        base.InteractFar (agent);
        
        // A working set starts the Operating coroutine with 2 and "Hacking"; FinishedOperating
        // then shows the buttons if the agent is still interacting from afar.
        if (!isBroken()) {
            StartCoroutine (Operating (interactingAgent, interactingAgent.interactingUsingItem, 2, false, "Hacking"));
        }

    }

    public override void MakeNonFunctional (PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional (damagerObject);
        // Checking functional first means the light is torn down only on the first call.
        if (functional) {
            Networkfunctional = false;
            DestroyLightReal ();
        }
    }

    public override void FinishedOperating ()
    {
        if (interactingAgent.interactionHelper.interactingFar) {
            ShowObjectButtons ();
        }
    }

    public override void DetermineButtons ()
    {
        base.DetermineButtons ();
        if(!isHighVolume)
        	buttons.Add ("IncreaseVolume");
        buttons.Add ("BlowUpTelevision");
    }

    public override void PressedButton (string buttonText)
    {
        base.PressedButton (buttonText);
        // Every branch ends the interaction, including for unknown buttons.
        switch (buttonText) {
            case "IncreaseVolume":
                IncreaseVolume ();
                StopInteraction();
                break;
            case "BlowUpTelevision":
                BlowUpTelevision ();
                StopInteraction();
                break;
            default:
                StopInteraction ();
                break;
        }
    }

    public override void ObjectAction (string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction (myAction, extraString, extraFloat, causerAgent);

        if (!noMoreObjectActions) {
            switch(myAction)
            {
                case "IncreaseVolume":
                    IncreaseVolume();
                    break;
                case "BlowUpTelevision":
                    BlowUpTelevision();
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    public void IncreaseVolume ()
    {
        // Clients forward the request through interactingAgent, so one must be set; the server
        // then runs this from ObjectAction.
        if (gc.serverPlayer) {
            StartCoroutine (HighVolume ());
            gc.spawnerMain.SpawnStateIndicator (this, "HighVolumeRepeating");
        } else {
            interactingAgent.objectMult.ObjectAction (objectNetID, "IncreaseVolume");
        }
    }

    public void BlowUpTelevision ()
    {
        if (gc.serverPlayer) {
            // The explosion is credited to the interacting agent and placed at the set's position.
            gc.spawnerMain.SpawnExplosion (interactingAgent, tr.position, "Normal");
        } else {
            interactingAgent.objectMult.ObjectAction (objectNetID, "BlowUpTelevision");
        }
    }

    IEnumerator HighVolume ()
    {
        isHighVolume = true;
        gc.audioHandler.Play (this, "HighVolume");

        // Four rounds, one second apart, each spawn an "Attract" noise 0.32 toward the facing
        // direction, with 3f passed to SpawnNoise; rounds while the set is broken or destroyed
        // skip the noise but still wait.
        for (int i = 0; i < 4; i++) {
            if (functional && !destroyed) {
                float xPos = 0;
                float yPos = 0;
                switch (direction) {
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
                Noise myNoise = gc.spawnerMain.SpawnNoise (new Vector3 (tr.position.x + xPos, tr.position.y + yPos, tr.position.z), 3f, this, "Attract");
                myNoise.distraction = true;
            }

            yield return new WaitForSeconds (1);
        }

        // After about four seconds, clears the indicator spawned by IncreaseVolume and re-enables
        // the button.
        if (stateIndicator != null) {
            stateIndicator.StateIndicatorOff ();
        }
        isHighVolume = false;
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
        //animation of the television
        if (!destroying && direction != "N" && activeObject && !notInOriginalLocation)
        {
            // Counts down only while the set is not being destroyed, not facing north, active and
            // in its original spot.
            animationCountdown -= Time.deltaTime;
            if (animationCountdown <= 0)
            {
                // East and west use suffixed sprite names while south uses the bare name, so a set
                // facing E alternates "TelevisionE" and "TelevisionE2".
                string dirDisplay = string.Empty;
                if (direction == "E" || direction == "W")
                {
                    dirDisplay = direction;
                }

                // A non-functional set always falls back to the first frame, which stops the
                // flicker.
                if (spr.CurrentSprite.name == "Television" + dirDisplay && functional)
                {
                    spr.SetSprite("Television" + dirDisplay + "2");
                }
                else
                {
                    spr.SetSprite("Television" + dirDisplay);
                }
                objectSprite.RefreshRenderer();
                animationCountdown = 0.1f;
            }
        }
    }

    void Update()
    {
        AnimationSequence();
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
