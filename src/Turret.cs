/*
 * Wall-mounted gun that, on the server, turns toward its current opponent and fires a bullet every
 * 0.3 seconds. Awake and Start set up wall placement, then rotate and shift the turret against the
 * neighbouring wall tiles. Hacking it from a distance opens buttons that change the synced
 * `targets` mode. On the server the mode change is applied at once; on a client it is sent as an
 * object action. SetTargetRelationships then rewrites relationships between each agent and the
 * turret's object agent. FindOpponent fills `opponent`, which Update only reads, and `targets`
 * replicates under dirty bit 1024.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine.Networking;

public class Turret : ObjectReal
{
    /// <summary>
    /// Target chosen by FindOpponent; Update turns and fires only while this is non-null.
    /// </summary>
    public Agent opponent;
    public int stage;
    public float timeToNextStage;
    /// <summary>
    /// A countdown rather than elapsed time: Update subtracts deltaTime and fires once it reaches
    /// zero or below. At its default of zero, the first shot at a new opponent comes on the first
    /// eligible frame.
    /// </summary>
    public float timeSinceLastBullet;
    public float timeSinceLastFlamethrowerFire;
    /// <summary>
    /// Targeting mode read by isOpponent. Write it through Networktargets so the change sets dirty
    /// bit 1024 and replicates.
    /// </summary>
    [SyncVar] public string targets;

    /// <summary>
    /// Opponents already fired upon, so the hate penalty in Update is applied only once per
    /// opponent.
    /// </summary>
    public List<Agent> agentsWhoObjectHates = new List<Agent>();
    /// <summary>
    /// Rebuilt from scratch on every FindOpponent call.
    /// </summary>
    public List<Agent> agentsInView = new List<Agent>();
    /// <summary>
    /// Layers that block the turret's line of sight in HasLOSObject360.
    /// </summary>
    public LayerMask myLayerMaskEfficient;
    Movement movement;

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        // Direct interaction is off; agents reach the turret only through InteractFar, by hacking.
        Networkinteractable = false;
        attachedToWall = true;
        Networkhackable = true;
        hazardType = "NoFlee";
        timeToNextStage = 3;
        // Default mode; it is replicated through the SyncVar setter.
        Networktargets = "NonOwners";
        NetworkdamageThreshold = 15;

        movement = GetComponent<Movement>();

        // In Tutorial levels spawnChanceSpecial is cleared; in every other level type it is set.
        if (gc.levelType == "Tutorial")
        {
            spawnChanceSpecial = false;
        }
        else
        {
            spawnChanceSpecial = true;
        }

        electronic = true;
    }

    protected override void Start()
    {
        base.Start();

        gc.spawnerMain.SpawnDanger(this, "Major", "Normal");
        StartCoroutine(SpawnObjectAgentAtStart());

        // Hitbox is shifted 0.16 along the local x axis, which the rotation below turns to face
        // away from the wall.
        objectHitbox.offset = new Vector2(0.16f, 0);
        objectHitbox.size = new Vector2(0.8f, 0.8f);

        int xNum = 0;
        int yNum = 0;

        // Gets the grid indices of the wall tile 0.16 below the turret. The N and S cases check
        // that tile's left (xNum - 1) and right (xNum + 1) neighbours for walls.
        gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(tr.position.x, tr.position.y - 0.16f), out xNum, out yNum);

        // Rotation points local +x in the named direction, and the body is shifted the opposite
        // way. For example, "E" keeps 0 degrees and moves 0.16 west.
        switch (direction)
        {
            case "N":
                tr.rotation = Quaternion.Euler(0, 0, 90);

                // A wall on the left neighbour means a corner. The turret angles to 45 degrees
                // (up-right) and moves 0.16 left and 0.16 down; a wall on the right gives 135
                // degrees and moves right instead.
                if (gc.tileInfo.tileArray[xNum - 1, yNum].wallMaterial != string.Empty)
                {
                    tr.rotation = Quaternion.Euler(0, 0, 45);
                    tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y - 0.16f, tr.position.z);
                }
                else if (gc.tileInfo.tileArray[xNum + 1, yNum].wallMaterial != string.Empty)
                {
                    tr.rotation = Quaternion.Euler(0, 0, 135);
                    tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y - 0.16f, tr.position.z);
                }
                else
                {
                    tr.position = new Vector3(tr.position.x, tr.position.y - 0.16f, tr.position.z);
                }
                break;
            case "S":
                tr.rotation = Quaternion.Euler(0, 0, 270);

                // Same corner test for south-facing turrets: 315 or 225 degrees, with a 0.14
                // upward shift in every case.
                if (gc.tileInfo.tileArray[xNum - 1, yNum].wallMaterial != string.Empty)
                {
                    tr.rotation = Quaternion.Euler(0, 0, 315);
                    tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y + 0.14f, tr.position.z);
                }
                else if (gc.tileInfo.tileArray[xNum + 1, yNum].wallMaterial != string.Empty)
                {
                    tr.rotation = Quaternion.Euler(0, 0, 225);
                    tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y + 0.14f, tr.position.z);
                }
                else
                {
                    tr.position = new Vector3(tr.position.x, tr.position.y + 0.14f, tr.position.z);
                }
                break;
            // East and west placements have no corner check, only a 0.16 shift away from the
            // facing direction.
            case "E":
                tr.rotation = Quaternion.Euler(0, 0, 0);
                tr.position = new Vector3(tr.position.x - 0.16f, tr.position.y, tr.position.z);
                break;
            case "W":
                tr.rotation = Quaternion.Euler(0, 0, 180);
                tr.position = new Vector3(tr.position.x + 0.16f, tr.position.y, tr.position.z);
                break;
        }
    }


    public override void Trap(Agent myAgent)
    {
        base.Trap(myAgent);

        // Turns the turret on when it is set as a trap.
        MakeFunctional();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    public override void InteractFar(Agent agent)
    {
        base.InteractFar(agent);

        // Starts a 2-second "Hacking" operation. FinishedOperating shows the mode buttons only if
        // the agent is still interacting from afar.
        StartCoroutine(Operating(interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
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

        buttons.Add("TurretAttackOwners");
        buttons.Add("TurretAttackNonOwners");
        buttons.Add("TurretAttackEveryone");
    }

    /// <summary>
    /// Each mode button sets Networktargets at once. A server applies the relationships directly,
    /// while a client sends the same action name so the server repeats the change in ObjectAction.
    /// Every branch, including unknown buttons, ends the interaction.
    /// </summary>
    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        switch (buttonText)
        {
            case "TurretAttackEveryone":
                Networktargets = "Everyone";

                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackEveryone");
                }
                StopInteraction();
                break;
            case "TurretAttackAllies":
                Networktargets = "Allies";

                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackAllies");
                }
                StopInteraction();
                break;
            case "TurretAttackEnemies":
                Networktargets = "Enemies";

                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackEnemies");
                }
                StopInteraction();
                break;
            case "TurretAttackOwners":
                Networktargets = "Owners";

                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackOwners");
                }
                StopInteraction();
                break;
            case "TurretAttackNonOwners":
                Networktargets = "NonOwners";

                if (gc.serverPlayer)
                {
                    SetTargetRelationships();
                }
                else
                {
                    interactingAgent.objectMult.ObjectAction(objectNetID, "TurretAttackNonOwners");
                }
                StopInteraction();
                break;

            default:
                StopInteraction();
                break;
        }

    }

    /// <summary>
    /// Receiving side of the client request: sets the mode and rebuilds relationships without any
    /// server check. When noMoreObjectActions is set, the switch is skipped, and the flag is then
    /// cleared so only this one call is suppressed.
    /// </summary>
    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "TurretAttackEveryone":
                    Networktargets = "Everyone";
                    SetTargetRelationships();
                    break;
                case "TurretAttackAllies":
                    Networktargets = "Allies";
                    SetTargetRelationships();
                    break;
                case "TurretAttackEnemies":
                    Networktargets = "Enemies";
                    SetTargetRelationships();
                    break;
                case "TurretAttackOwners":
                    Networktargets = "Owners";
                    SetTargetRelationships();
                    break;
                case "TurretAttackNonOwners":
                    Networktargets = "NonOwners";
                    SetTargetRelationships();
                    break;
            }
        }

        noMoreObjectActions = false;
    }

    /// <summary>
    /// Walks gc.agentList and rewrites relationships in both directions against the turret's
    /// objectAgent. Agents the current mode targets get hate and strikes zeroed and become Neutral.
    /// Agents with the turret's owner ID become Aligned instead, and all others are untouched.
    /// Opponents are tested first, so under "Everyone" same-owner agents end Neutral. This test
    /// ignores brain activity.
    /// </summary>
    public void SetTargetRelationships()
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            if (isOpponent(gc.agentList[i], false))
            {
                gc.agentList[i].relationships.SetRelHate(objectAgent, 0);
                gc.agentList[i].relationships.SetStrikes(objectAgent, 0);
                gc.agentList[i].relationships.SetRel(objectAgent, "Neutral");
                objectAgent.relationships.SetRel(gc.agentList[i], "Neutral");
            }
            else if (gc.agentList[i].ownerID == owner)
            {
                gc.agentList[i].relationships.SetRelHate(objectAgent, 0);
                gc.agentList[i].relationships.SetStrikes(objectAgent, 0);
                gc.agentList[i].relationships.SetRel(objectAgent, "Aligned");
                objectAgent.relationships.SetRel(gc.agentList[i], "Aligned");
            }
        }
    }

    public void ToggleFunctional()
    {
        if (functional)
        {
            MakeNonFunctional(null);
        }
        else
        {
            MakeFunctional();
        }
    }

    public void SwitchOn()
    {
    }

    public void SwitchOff()
    {

    }

    /// <summary>
    /// Networkfunctional is set only when functional is still false after the base call.
    /// </summary>
    public override void MakeFunctional()
    {
        base.MakeFunctional();

        if (!functional)
        {
            Networkfunctional = true;
            SwitchOn();
        }
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);

        // Only a turret that is still functional switches off here, and its light is destroyed.
        if (functional)
        {
            Networkfunctional = false;

            DestroyLightReal();
            SwitchOff();
        }
    }

    /// <summary>
    /// Any direction counts, with no firing arc. Sight is clear when a linecast from the turret to
    /// the object hits nothing on myLayerMaskEfficient.
    /// </summary>
    public bool HasLOSObject360(PlayfieldObject playfieldObject)
    {
        Vector2 offset = playfieldObject.tr.position - tr.position;
        float sign = Vector2.Angle(offset, tr.right);

        if (Physics2D.Linecast(tr.position, playfieldObject.tr.position, myLayerMaskEfficient))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // Only a single hit of at least damageThreshold (15 from Awake) destroys the turret. A hit
        // of 14 goes only to the base handler.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    /// <summary>
    /// Invisible, ghost and object agents never qualify, nor do prisoners with ownerID 0. When
    /// brainMustBeActive is true, the brain must also be active. Within eligible agents, "Owners"
    /// is the exact complement of "NonOwners", and "Everyone" matches all.
    /// </summary>
    public bool isOpponent(Agent myAgent, bool brainMustBeActive)
    {
        if (!brainMustBeActive || myAgent.brain.active)
        {
            if (!myAgent.invisible && !myAgent.ghost && !myAgent.objectAgent && (myAgent.prisoner <= 0 || myAgent.ownerID != 0))
            {
                if (targets == "NonOwners")
                {
                    // NonOwners example: the turret has owner 2, chunk 5, sector 0. An agent with
                    // owner 2 from chunk 7 qualifies because its chunk differs and a turret sector
                    // of 0 skips the sector test. The same agent from chunk 5 does not.
                    if (myAgent.ownerID != owner || (myAgent.startingChunk != startingChunk && (startingSector == 0 || myAgent.startingSector != startingSector)))
                    {
                        return true;
                    }
                }
                else if (targets == "Owners")
                {
                    if (myAgent.ownerID == owner && (myAgent.startingChunk == startingChunk || startingSector != 0 && myAgent.startingSector == startingSector))
                    {
                        return true;
                    }
                }
                else if (targets == "Everyone")
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Candidates are gathered only while the turret is functional and not destroyed. Otherwise the
    /// list stays empty and opponent ends null, which stops Update firing. The nearest visible
    /// opponent wins, and a strict &lt; keeps the earlier agent in agentList order on ties.
    /// </summary>
    public void FindOpponent()
    {
        agentsInView.Clear();

        if (functional && !destroyed)
        {
            opponent = null;

            for (int i = 0; i < gc.agentList.Count; i++)
            {
                bool isOpponentAgent = isOpponent(gc.agentList[i], true);

                if (isOpponentAgent && HasLOSObject360(gc.agentList[i]))
                {
                    agentsInView.Add(gc.agentList[i]);
                }
            }
        }

        opponent = null;
        Agent closestAgent = null;

        // Starting sentinel; any agent nearer than 100000 units replaces it.
        float closestDistance = 100000f;

        for (int i = 0; i < agentsInView.Count; i++)
        {
            float distance = Vector2.Distance(tr.position, agentsInView[i].tr.position);

            if (distance < closestDistance)
            {
                closestAgent = agentsInView[i];
                closestDistance = distance;
            }
        }

        if (closestAgent != null)
        {
            opponent = closestAgent;
        }

    }

    /// <summary>
    /// Aiming and firing run only on the server, while the object is active and has an opponent.
    /// The countdown does not advance without an opponent.
    /// </summary>
    void Update()
    {
        if (!destroyed)
        {
            if (gc.serverPlayer && activeObject && opponent != null)
            {
                timeSinceLastBullet -= Time.deltaTime;

                Vector3 difference = opponent.tr.position - tr.position;
                difference.Normalize();

                // Angle in degrees toward the opponent: atan2(1, 1) gives 45 for a target up and
                // to the right.
                float rotationZ = (Mathf.Atan2(difference.y, difference.x) * 180f / Mathf.PI);
                Quaternion quat = Quaternion.Euler(0f, 0f, rotationZ);

                // With t = deltaTime * 15, a 60 fps frame (t = 0.25) closes a quarter of the
                // remaining angle.
                tr.rotation = Quaternion.Slerp(tr.rotation, quat, Time.deltaTime * 15f);

                if (timeSinceLastBullet <= 0f)
                {
                    timeSinceLastBullet = 0.3f;

                    Bullet bullet = gc.spawnerMain.SpawnBullet(tr.position, "Normal", this);
                    // The bullet gets its own heading toward the opponent, independent of the
                    // turret's partly turned rotation, and starts 0.48 ahead along it.
                    bullet.movement.RotateToObjectOffset(opponent.go);
                    bullet.movement.MoveForwardTransform(0.48f);
                    gc.audioHandler.Play(this, "MachineGunFire");

                    // On the first shot at a new opponent, each agent whose relationship to that
                    // opponent is Aligned, LightAligned or Submissive gains 5 hate toward the
                    // turret's object agent.
                    if (!agentsWhoObjectHates.Contains(opponent))
                    {
                        agentsWhoObjectHates.Add(opponent);

                        for (int i = 0; i < gc.agentList.Count; i++)
                        {
                            string rel = gc.agentList[i].relationships.GetRel(opponent);

                            if (rel == "Aligned" || rel == "LightAligned" || rel == "Submissive")
                            {
                                gc.agentList[i].relationships.AddRelHate(objectAgent, 5);
                            }
                        }
                    }
                }
            }
        }
    }

    // ----- low level serialization. auto-generated -----
    private void UNetVersion()
    {
    }

    public string Networktargets
    {
        get
        {
            return this.targets;
        }
        [param: In]
        set
        {
            // Stores the value through the networking base and marks dirty bit 1024 for the next
            // OnSerialize.
            base.SetSyncVar<string>(value, ref this.targets, 1024u);
        }
    }

    /// <summary>
    /// A full send writes `targets` unconditionally. A delta send writes the dirty mask once,
    /// followed by `targets` only when bit 1024 is set. The mask is written even when nothing
    /// changed, so the reader always finds it. It returns true if this class or the base wrote
    /// changes.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = base.OnSerialize(writer, forceAll);
        if (forceAll)
        {
            writer.Write(this.targets);
            return true;
        }
        bool flag2 = false;
        if ((base.syncVarDirtyBits & 1024u) != 0u)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.Write(this.targets);
        }
        if (!flag2)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        return flag2 || flag;
    }

    /// <summary>
    /// Must read in the same order OnSerialize writes: the string alone for the initial state,
    /// otherwise the packed mask and then the string only if bit 1024 is set.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        if (initialState)
        {
            this.targets = reader.ReadString();
            return;
        }
        int num = (int)reader.ReadPackedUInt32();
        if ((num & 1024) != 0)
        {
            this.targets = reader.ReadString();
            return;
        }

    }
}
