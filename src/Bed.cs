/*
 * A bed that responds to every interaction by refusing to let the agent sleep. Each frame it locks
 * itself against interaction, melee hits and pickup while its sleeperAgent is asleep.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Bed : ObjectReal
{
    public Agent sleeperAgent;

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWallsFlipEW = true;
        bulletsCanPass = true;
        NetworkdamageThreshold = 30;
        noLight = true;
        pickUppable = true;
        customShadow = true;
    }

    protected override void Start()
    {
        base.Start();

        // Depth follows height: at y = 0, z = −2 + 1.28 × 100 / 100000 = −1.99872, and a higher y
        // gives a slightly larger z.
        Vector3 myPos = new Vector3(transform.position.x, transform.position.y, -2 + (transform.position.y + 1.28f) * 100f / 100000f);
        transform.position = myPos;

        //Basically just nudge the bed back behind walls just a touch
        (transform.GetChild(0)).transform.localPosition = new Vector3(0, 0, -0.000001f);
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        // Interact skips the button menu and goes straight to Sleep.
        Sleep();
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();

        buttons.Add("Sleep");
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);

        switch (buttonText)
        {
            case "Sleep":
                Sleep();
                break;
            default:
                StopInteraction();
                break;
        }
    }

    public void Sleep()
    {
        // Sleep always refuses and ends the interaction, whether it is reached from Interact or
        // from the "Sleep" button.
        interactingAgent.SayDialogue("BedWontSleep");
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

    void Update()
    {
        // The flags are reassigned every frame, so they are restored as soon as the sleeper wakes
        // or sleeperAgent becomes null.
        if (sleeperAgent != null)
        {
            if (sleeperAgent.sleeping)
            {
                tempNoInteractions = true;
                tempNoMeleeHits = true;
                pickUppable = false;
            }
            else
            {
                tempNoInteractions = false;
                tempNoMeleeHits = false;
                pickUppable = true;
            }

            // Moving the bed sets the sleeper's cantSleep flag, and nothing here sets it back.
            if (notInOriginalLocation)
            {
                sleeperAgent.cantSleep = true;
            }
        }
        else
        {
            tempNoInteractions = false;
            tempNoMeleeHits = false;
            pickUppable = true;
        }
    }
}
