/*
 * A pressure plate that, on the server, measures the free floor around itself, slides to a random
 * tile along its shorter open axis and spawns the traps it will later fire. FindPos probes each
 * direction one tile (0.64 units) at a time until it meets a wall, picks the axis, moves the plate
 * and calls SpawnTrap. SpawnTrap places either a crusher or dart trap at one wall end, or two trap
 * doors beside the plate, and stores them in myTraps. A collision while switchOn is false runs
 * OperateCreatedTraps. On the server this sets the replicated flag, resets the pathing helper's
 * tag and calls Trap on every stored trap; a client sends the request to the server as an
 * "OperateCreatedTraps" object action instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine.Networking;
using Pathfinding;

public class SwitchFloor : ObjectReal {

    [SyncVar]
    public bool switchOn;

    //movement variables
    public bool moveNS;
    /// <summary>
    /// Each step count ends as the number of tiles from the start to the first wall in that
    /// direction, counting the wall tile itself, and stops at 100 if no wall is found.
    /// </summary>
    public int stepCountN;
    public int stepCountS;
    public int stepCountE;
    public int stepCountW;

    /// <summary>
    /// Set in Awake, before Start runs FindPos and moves the plate, so crushers and dart traps are
    /// placed from the unshifted spot that the wall probes measured from.
    /// </summary>
    public Vector3 originalPosition;

    /// <summary>
    /// Filled only by SpawnTrap, which runs only on the server, so on clients this list stays empty
    /// and triggering depends on forwarding to the server.
    /// </summary>
    private List<ObjectReal> myTraps = new List<ObjectReal>();

	// Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        OnFloor = true;
        Networkinteractable = false;
        fireProof = true;
        bulletsCanPass = true;
        meleeCanPass = true;
        noInterest = true;
        noLight = true;
        collidersDontDisappear = true;
        damageAccumulates = false;
        noShadow = true;

        //This finds the pathingHelper gameObject which will change the pathfinding when traps are spawned
        pathingHelper = tr.FindChild("PathingHelper").GetComponent<PlayfieldObject>();

        originalPosition = tr.position;

        StartCoroutine(FindTraps());

        // Tutorial levels turn spawnChanceSpecial off; every other level type turns it on.
        if(gc.levelType == "Tutorial")
        {
            spawnChanceSpecial = false;
        }
        else
        {
            spawnChanceSpecial = true;
        }
    }

    protected override void Start()
    {
        base.Start();

        // Only the server probes for walls, moves the plate and spawns traps.
        if (gc.serverPlayer)
        {
            FindPos();
        }

        //this edits the collider of the switch floor, which is left over from the orignial direction the floor faces in creation (it is a single tile thickness)
        objectCollider.offset = new Vector2(0, 0.2f);
        objectCollider.size = new Vector2(.4f, .16f);
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
    }

    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

        // The base call can set noMoreObjectActions to skip this switch; the flag is cleared
        // afterwards, so it only affects the current action.
        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "OperateCreatedTraps":
                    // Arrives on the server when a client forwards a trigger from
                    // OperateCreatedTraps.
                    OperateCreatedTraps(causerAgent);
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    /// <summary>
    /// All four probes must finish before the axis is chosen, and the plate must move before
    /// SpawnTrap runs, because trap doors are placed around the moved position while other traps
    /// use originalPosition.
    /// </summary>
    public void FindPos()
    {
        bool wallFound = false;

        // Steps east one tile at a time and tests for a Wall at each point; a wall 3 tiles away
        // leaves stepCountE at 3.
        while (wallFound == false && stepCountE < 100)
        {
            stepCountE++;
            Vector2 point = Vector2.zero;
            point = new Vector2(tr.position.x + (stepCountE * 0.64f), tr.position.y);
            GameObject myWall = gc.tileInfo.IsOverlapping(point, "Wall");

            if (myWall != null)
            {
                wallFound = true;
            }
        }

        wallFound = false;

        while (wallFound == false && stepCountW < 100)
        {
            stepCountW++;
            Vector2 point = Vector2.zero;
            point = new Vector2(tr.position.x - (stepCountW * 0.64f), tr.position.y);
            GameObject myWall = gc.tileInfo.IsOverlapping(point, "Wall");
            if (myWall != null)
            {
                wallFound = true;
            }
        }

        wallFound = false;

        while (wallFound == false && stepCountN < 100)
        {
            stepCountN++;
            Vector2 point = Vector2.zero;
            // The north probe is nudged 0.08 upward, unlike the other three directions.
            point = new Vector2(tr.position.x, tr.position.y + (stepCountN * 0.64f) + .08f);
            GameObject myWall = gc.tileInfo.IsOverlapping(point, "Wall");
            if (myWall != null)
            {
                wallFound = true;
            }
        }

        wallFound = false;

        while (wallFound == false && stepCountS < 100)
        {
            stepCountS++;
            Vector2 point = Vector2.zero;
            point = new Vector2(tr.position.x, tr.position.y - (stepCountS * 0.64f));
            GameObject myWall = gc.tileInfo.IsOverlapping(point, "Wall");
            if (myWall != null)
            {
                wallFound = true;
            }
        }

        // Picks the shorter axis, with ties going north-south: N=3 and S=4 (7) against E=5 and W=6
        // (11) gives moveNS true.
        if (stepCountN + stepCountS <= stepCountE + stepCountW)
        {
            moveNS = true;
        }
        else
        {
            moveNS = false;
        }

        string trapToSpawn;

        if(moveNS)
        {
            trapToSpawn = gc.Choose("Crusher", "DartTrap", "TrapDoor");
        }
        else
        {
            trapToSpawn = gc.Choose("Crusher", "DartTrap", "TrapDoor");
        }

        if (moveNS)
        {
            // Crushers and dart traps always take this branch, so on the north-south axis they
            // always go to the south wall; only a trap door can reach the other branch, when the
            // 50% roll fails.
            if (gc.percentChance(50) || trapToSpawn == "Crusher" || trapToSpawn == "DartTrap")
            {
                // Random.Range with ints excludes its maximum, so with stepCountN = 3 the plate
                // moves up 0, 1 or 2 tiles and never onto the wall tile.
                tr.position = new Vector3(tr.position.x, tr.position.y + Random.Range(0, stepCountN) * .64f, tr.position.z);
                SpawnTrap("S", trapToSpawn);

            }
            else
            {
                tr.position = new Vector3(tr.position.x, tr.position.y - Random.Range(0, stepCountS) * .64f, tr.position.z);
                SpawnTrap("N", trapToSpawn);
            }
        }
        else
        {
            // On the east-west axis, any trap type goes to either side with an even chance.
            if (gc.percentChance(50))
            {
                tr.position = new Vector3(tr.position.x + Random.Range(0, stepCountE) * .64f, tr.position.y , tr.position.z);
                SpawnTrap("W", trapToSpawn);
            }
            else
            {
                tr.position = new Vector3(tr.position.x - Random.Range(0, stepCountW) * .64f, tr.position.y, tr.position.z);
                SpawnTrap("E", trapToSpawn);
            }
        }
    }

    //logic that controls the movement of the trap floor, and what traps spawn on either end of the line
    public void SpawnTrap(string myDir, string trapType)
    {
        // Trap doors spawn as a pair; every other type spawns once.
        int numSpawned = 1;
        Vector3 spawnPoint1 = Vector3.zero;
        Vector3 spawnPoint2 = Vector3.zero;

        if (trapType == "TrapDoor")
        {
            numSpawned = 2;
            if (myDir == "N" || myDir == "S")
            {
                // Trap doors sit two tiles (1.28) to each side of the moved plate, across the axis
                // it moved along.
                spawnPoint1 = new Vector3(tr.position.x + 1.28f, tr.position.y, tr.position.z);
                spawnPoint2 = new Vector3(tr.position.x - 1.28f, tr.position.y, tr.position.z);
            }
            else if (myDir == "E" || myDir == "W")
            {
                spawnPoint1 = new Vector3(tr.position.x, tr.position.y + 1.28f, tr.position.z);
                spawnPoint2 = new Vector3(tr.position.x, tr.position.y - 1.28f, tr.position.z);
            }
        }
        else
        {
            switch (myDir)
            {
                case "N":
                    {
                        // Subtracting one from the step count lands on the last free tile before
                        // the wall: with stepCountN = 4, the trap goes 1.92 above the original
                        // spot.
                        spawnPoint1 = new Vector3(originalPosition.x, originalPosition.y + ((stepCountN - 1) * .64f), originalPosition.z);
                        break;
                    }
                case "S":
                    {
                        // The south end is pulled 0.16 back toward the plate: with stepCountS = 4,
                        // the offset is 1.92 - 0.16 = 1.76 below.
                        spawnPoint1 = new Vector3(originalPosition.x, originalPosition.y - (((stepCountS - 1) * .64f) - .16f), originalPosition.z);
                        break;
                    }
                case "E":
                    {
                        spawnPoint1 = new Vector3(originalPosition.x + ((stepCountE - 1) * .64f), originalPosition.y, originalPosition.z);
                        break;
                    }
                case "W":
                    {
                        spawnPoint1 = new Vector3(originalPosition.x - ((stepCountW - 1) * .64f), originalPosition.y, originalPosition.z);
                        break;
                    }
            }
        }

        for (int i = 0; i < numSpawned; i++)
        {

            Vector3 spawnPoint = spawnPoint1;
            if (i == 1)
            {
                spawnPoint = spawnPoint2;
            }
            // The prefab is loaded from Resources by the trap type string, so the names passed in
            // must match prefab names.
            GameObject trapObject = Resources.Load<GameObject>(trapType);

            GameObject trapObject1 = (GameObject)Instantiate(trapObject, spawnPoint, Quaternion.Euler(0, 0, 0));
            ObjectReal myTrap = trapObject1.GetComponent<ObjectReal>();

            // Names the instance after its type and UID. It also copies the plate's owner,
            // starting chunk and extraVar onto the trap.
            trapObject1.name = trapType + " " + "(" + myTrap.UID + ")";
            myTrap.NetworkobjectName = trapType;


            myTrap.owner = owner;
            myTrap.NetworkstartingChunk = startingChunk;
            myTrap.NetworkstartingPosition = myTrap.transform.position;

            myTrap.transform.parent = gc.objectRealsNest.transform;
            myTrap.extraVar = extraVar;


            //exception with the trap door so that is is only attached to one wall avaivable and doesn't clip through a wall
            if (trapType == "TrapDoor")
            {
                myTrap.Networkdirection = myDir;
            }

            gc.spawnerMain.SetLighting(myTrap);

            myTraps.Add(myTrap);

            //resetting of object z position
            Vector3 newPosition = myTrap.transform.position;
            // Derives depth from height as z = -2 + y * 0.001, so a trap at y = 10 gets z = -1.99
            // and traps at different heights get slightly different depths.
            newPosition = new Vector3(myTrap.transform.position.x, myTrap.transform.position.y, -2 + myTrap.transform.position.y * (100.0f / 100000.0f));
            myTrap.transform.position = newPosition;

            //set variable for wall attachings
            if (myDir == "N")
            {
                // Every trap ends up facing opposite to the side it was placed for: "N" gives
                // direction "S", "E" gives "W", and so on.
                myTrap.Networkdirection = "S";
            }
            else if (myDir == "S")
            {
                myTrap.Networkdirection = "N";
            }
            else if (myDir == "E")
            {
                myTrap.Networkdirection = "W";
            }
            else if (myDir == "W")
            {
                myTrap.Networkdirection = "E";
            }

            // For wall-attached traps, the tile one step against the trap's direction is flagged
            // isNearDoorGeneral; direction "W" flags the tile at posX + 1.
            if (myTrap.attachedToWall)
            {
                TileData tile = gc.tileInfo.GetTileData(myTrap.tr.position);

                if (myTrap.direction == "W")
                {
                    gc.tileInfo.tileArray[tile.posX + 1, tile.posY].isNearDoorGeneral = true;
                }
                else if (myTrap.direction == "E")
                {
                    gc.tileInfo.tileArray[tile.posX - 1, tile.posY].isNearDoorGeneral = true;
                }
                else if (myTrap.direction == "S")
                {
                    gc.tileInfo.tileArray[tile.posX, tile.posY + 1].isNearDoorGeneral = true;
                }
                else if (myTrap.direction == "N")
                {
                    gc.tileInfo.tileArray[tile.posX, tile.posY - 1].isNearDoorGeneral = true;
                }
            }
        }
    }

    //this opens up the trap and set the traps in motion
    public void SwitchOn(Agent myAgent)
    {
        // Sets the replicated flag, then sets the pathing helper's GraphUpdateScene tag to 0 and
        // re-applies it, then shows the pressed sprite.
        NetworkswitchOn = true;
        pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
        pathingHelper.GetComponent<GraphUpdateScene>().Apply();
        SetObjectSprite("SwitchFloorOn");
    }

    //operates the traps when something steps on the switch, passing the agent if it was one
    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);

        // Only an unpressed plate reacts. A colliding agent is passed on to the traps; anything
        // else passes null.
        if (!switchOn)
        {
            gc.audioHandler.Play(this, "FloorTrap");
            if (collidingObject.playfieldObjectType == "Agent")
            {
                OperateCreatedTraps((Agent)collidingObject);
            }
            else
            {
                OperateCreatedTraps(null);
            }
        }
    }

    public void OperateCreatedTraps(Agent myAgent)
    {
        // The server presses the plate and fires every stored trap. A client sends the request
        // through the triggering agent's objectMult, or through the local player's when no agent
        // is known, and the server then runs it from ObjectAction.
        if (gc.serverPlayer)
        {
            SwitchOn(null);
            for (int i = 0; i < myTraps.Count; i++)
            {
                myTraps[i].Trap(myAgent);
            }
        }
        else if (myAgent != null)
        {
            myAgent.objectMult.ObjectAction(objectNetID, "OperateCreatedTraps");
        }
        else
        {
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "OperateCreatedTraps");
        }
    }

    private void UNetVersion()
    {
    }

    public bool NetworkswitchOn
    {
        get
        {
            return switchOn;
        }
        [param: In]
        set
        {
            // SetSyncVar stores the value and flags dirty bit 1024, so the next OnSerialize sends
            // it.
            base.SetSyncVar<bool>(value, ref switchOn, 1024u);
        }
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool result = base.OnSerialize(writer, forceAll);
        // A full snapshot writes switchOn unconditionally.
        if (forceAll)
        {
            writer.Write(switchOn);
            return true;
        }
        bool flag = false;
        // For updates, the dirty mask is written first and the value follows only when bit 1024 is
        // set; the mask is written even when nothing here changed, so OnDeserialize can always
        // read it.
        if ((base.syncVarDirtyBits & 1024u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(switchOn);
        }
        if (!flag)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        // Reports a change if this class wrote a value or the base did.
        return flag || result;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        // Reads in the same order OnSerialize wrote: a bare bool for the initial state, otherwise
        // the mask and then the bool only when bit 1024 is set.
        if (initialState)
        {
            switchOn = reader.ReadBoolean();
            return;
        }
        int num = (int)reader.ReadPackedUInt32();
        if ((num & 1024) != 0)
        {
            switchOn = reader.ReadBoolean();
        }
    }
}
