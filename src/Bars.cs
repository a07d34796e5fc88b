/*
 * Bars set into a wall tile. Awake marks the tile's wallSide as "Bars", and Start picks a vertical
 * or horizontal sprite and collider and records an agent standing right behind the bars as
 * counterAgent. Interact hands the player's interaction through the bars to that agent. DestroyMe
 * clears the tile mark, breaks nearby doors and windows, and lets matching locked prison doors
 * free their prisoners once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Networking;

public class Bars : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        colliderSize = "Wide";
        noLight = true;
        Networkinteractable = false;
        bulletsCanPass = true;
        // Awake already reads gc.tileInfo, so the tile data must exist when this object wakes.
        TileData tileDataMain = gc.tileInfo.GetTileData(tr.position);
        tileDataMain.wallSide = "Bars";
        damageAccumulates = false;
        NetworkdamageThreshold = 30;
        NetworkcantMakeFollowersAttack = true;
        fireProof = true;
        collidersDontDisappear = true;
        customShadow = true;
        mouseable = false;
    }

    protected override void Start()
    {
        base.Start();

        // Drawn vertically when another Bars object lies 0.64 above or below, or when facing east
        // or west: this gives a thin 0.24×0.64 collider and shifts the object up by 0.24.
        // Otherwise the bars get a wide 0.64×0.2 collider raised by 0.02.
        if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Bars") || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Bars"))
        {
            spr.SetSprite(spr.GetSpriteIdByName("BarsNS20"));
            objectCollider.offset = new Vector2(0, 0);
            objectCollider.size = new Vector2(0.24f, 0.64f);
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.24f, transform.position.z);
        }
        else if (direction == "E" || direction == "W")
        {
            spr.SetSprite(spr.GetSpriteIdByName("BarsNS20"));
            objectCollider.offset = new Vector2(0, 0);
            objectCollider.size = new Vector2(0.24f, 0.64f);
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.24f, transform.position.z);
        }
        else
        {
            objectCollider.size = new Vector2(0.64f, 0.2f);
            objectCollider.offset = new Vector2(0, 0.02f);
        }

        // Takes the first agent in list order within 0.74; if none is found, Interact later just
        // stops.
        counterAgent = null;
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent agent = gc.agentList[i];
            if (Vector2.Distance(tr.position, agent.tr.position) < 0.74f)
            {
                counterAgent = agent;
                break;
            }
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        if (counterAgent != null)
        {
            // The agent must still be within 0.84 when interacted with; for example, if it has
            // wandered to 0.9 away, nothing happens.
            if (Vector2.Distance(tr.position, counterAgent.tr.position) < 0.84f)
            {
                // The bars' own interaction ends first; then the agent's interactionHelper is
                // pointed at counterAgent, flagged as far and counter, before that agent's
                // Interact runs.
                StopInteraction();
                Agent tempAgent = counterAgent;
                if (agent.interactionHelper.CanInteractWithAgent(tempAgent))
                {
                    agent.interactionHelper.interactionObject = tempAgent.objectSprite.gameObject;
                    agent.interactionHelper.interactingFar = true;
                    agent.interactionHelper.interactingCounter = true;
                    tempAgent.Interact(agent);
                }
            }
            else
            {
                StopInteraction();
            }
        }
        else
        {
            StopInteraction();
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        // The tile's wall mark is cleared and nearby doors and windows are handled before the base
        // destruction runs.
        TileData td = gc.tileInfo.GetTileData(tr.position);
        td.wallSide = string.Empty;
        gc.tileInfo.DestroyDoorsWindowsNearWalls(tr.position.x, tr.position.y, lastHitByAgent);

        base.DestroyMe(damagerObject);

        foreach (KeyValuePair<int, ObjectReal> entry in gc.objectRealDic)
        {
            if (entry.Value.objectName == "Door")
            {
                Door myDoor = (Door)entry.Value;
                // Only locked doors in the same chunk whose prisonDoor equals this object's
                // prisonObject are affected.
                if (myDoor.locked && myDoor.prisonDoor == prisonObject && myDoor.startingChunk == startingChunk)
                {
                    // prisonWallDown is set after the first pass, so each door calls
                    // FreeFromPrison at most once. Door.freerAgent is set to the last agent who
                    // hit the bars before the call.
                    if (myDoor.prisonObject > 0 && !myDoor.prisonWallDown)
                    {
                        Door.freerAgent = lastHitByAgent;
                        myDoor.FreeFromPrison("Wall");
                    }
                    myDoor.prisonWallDown = true;
                }
            }
        }
    }
}
