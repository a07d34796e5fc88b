/*
 * A floor trap door that hides a hole spawned in Start and kept inactive until it opens. It opens
 * from Trap, from the OpenTrapDoor button after a remote hack, or from an object action. The
 * server opens it first, then broadcasts "DoOnClients" so each client runs the same opening.
 * Opening shows the hole, spawns a danger, tags the no-walk zone 1 and makes agents with pathing
 * == 1 repath. Update closes the door after 2.5 seconds once no agents are in the hole, which
 * undoes those steps.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;
using Pathfinding;

public class TrapDoor : ObjectReal {
    /// <summary>
    /// Spawned in Start and reused for every open/close cycle, never respawned.
    /// </summary>
    public Hole hole;
    public bool opened;
    /// <summary>
    /// Seconds since the last opening; reset to 0 each time OpenTrapDoor runs.
    /// </summary>
    public float openTime;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        OnFloor = true;
        Networkinteractable = false;
        bulletsCanPass = true;
        meleeCanPass = true;
        noInterest = true;
        mouseable = false;
        damageAccumulates = false;
        noShadow = true;
        Networkhackable = true;
        fireProof = true;
        colliderSize = "Huge";
        noLight = true;

    }


    protected override void Start()
    {
        base.Start();

        Vector3 position = tr.position;
        // The hole sits 0.24 below the door's own position.
        position = new Vector3(tr.position.x, tr.position.y - 0.24f, tr.position.z);

        hole = gc.spawnerMain.SpawnHole(this, position, new Vector3(1.5f, 1.5f, 1), Quaternion.identity, false);
        hole.noWalkZone.size = new Vector2(1.12f, 1.12f);
        hole.noWalkZone.GetComponent<MeshRenderer>().enabled = true;
        hole.noWalkZone.transform.localPosition = new Vector3(0, 0, 1);
        // The hole stays inactive until OpenTrapDoor, so it has no effect while the door is shut.
        hole.gameObject.SetActive(false);

    }

    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);
        // A triggering trap opens through the same path as the button, so on a client the call is
        // forwarded to the server.
        OpenTrapDoor(false);
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);

        if (!isBroken())
        {
            StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2, false, "Hacking"));
        }

    }

    public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);

        // Flags agents standing over the door every frame they overlap; ObjectExit clears the
        // flag.
        if (collidingObject.CompareTag("Agent"))
        {
            Agent myAgent = (Agent)collidingObject;
            myAgent.overHole = true;
        }
    }

    public override void ObjectExit(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);

        if (collidingObject.CompareTag("Agent"))
        {
            Agent myAgent = (Agent)collidingObject;
            myAgent.overHole = false;
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        buttons.Add("OpenTrapDoor");
    }

    public override void FinishedOperating()
    {
        if (interactingAgent.interactionHelper.interactingFar)
        {
            ShowObjectButtons();
        }
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);
        switch (buttonText)
        {
            case "OpenTrapDoor":
                OpenTrapDoor(false);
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
                case "OpenTrapDoor":
                    // "DoOnClients" is the server's broadcast, so the door opens locally without
                    // asking the server again.
                    if (extraString == "DoOnClients")
                    {
                        OpenTrapDoor(true);
                    }
                    else
                    {
                        OpenTrapDoor(false);
                    }
                    break;

            }
        }
        noMoreObjectActions = false;
    }

    public void ChangePathing()
    {
        // Only agents whose pathing equals 1 are asked to repath after the graph tag changes.
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            if (gc.agentList[i].pathing == 1)
            {
                gc.agentList[i].pathfindingAI.rePath = true;
            }
        }
    }

    public void OpenTrapDoor(bool doOnClients)
    {
        // Runs on the server, or on a client receiving the server's broadcast; any other client
        // call only forwards the request.
        if (gc.serverPlayer || doOnClients)
        {
            // Resets the timer, so reopening an already open door delays the close by another 2.5
            // seconds.
            openTime = 0;
            opened = true;
            Networkhackable = false;
            hole.gameObject.SetActive(true);
            gc.spawnerMain.SpawnDanger(hole, "Hole", "HoleSize");
            gc.audioHandler.Play(this, "TrapDoorClose");
            GameObject particleEffect = gc.spawnerMain.SpawnParticleEffect("WallDestroyed", tr.position, 0);
            particleEffect.transform.localScale = new Vector3(5f, 5f, 5f);
            hole.danger.playfieldObject = hole;
            hole.danger.dangerType = "Hole";
            hole.danger.dangerSize = "HoleSize";
            // Tag 1 marks the hole's area in the pathfinding graph, and CloseTrapDoor sets it back
            // to 0.
            hole.noWalkZone.GetComponent<GraphUpdateScene>().setTag = 1;
            hole.noWalkZone.GetComponent<GraphUpdateScene>().Apply();
            graphUpdateScene.Apply();
            ChangePathing();
            // Only the server broadcasts, so clients running it with doOnClients do not echo the
            // call.
            if (gc.serverPlayer)
            {
                gc.playerAgent.objectMult.ObjectAction(objectNetID, "OpenTrapDoor", "DoOnClients");
            }
        }
        else
        {
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "OpenTrapDoor");
        }
    }

    public void CloseTrapDoor()
    {
        // Undoes OpenTrapDoor: clears the danger's penalty, refreshes tile penalties, destroys the
        // danger, hides the hole and resets the tag to 0.
        opened = false;
        Networkhackable = true;
        hole.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
        hole.danger.GetComponent<GraphUpdateScene>().Apply();
        gc.tileInfo.RefreshPenalties(hole.danger.tr.position);
        hole.danger.DestroyMe(false);
        hole.gameObject.SetActive(false);
        gc.audioHandler.Play(this, "OperateTrapDoor");

        hole.noWalkZone.GetComponent<GraphUpdateScene>().setTag = 0;
        hole.noWalkZone.GetComponent<GraphUpdateScene>().Apply();
        graphUpdateScene.Apply();
        ChangePathing();
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
    }

    public void Update()
    {
        if (opened)
        {
            // Opened at time 0, the door closes on the first frame after 2.5 seconds on which
            // hole.agentsInHole is 0; while an agent is inside, it stays open.
            openTime += Time.deltaTime;
            if (openTime > 2.5f && hole.agentsInHole == 0)
            {
                CloseTrapDoor();
            }
        }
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
