/*
 * Runs one door on the level: at Start it settles its type, display name, hitbox, light obstacle
 * and pathfinding tag, then reacts to player interaction, item use, agent collisions and damage by
 * opening, closing, locking, unlocking, arming or exploding. Each open or close keeps several
 * shared structures in step: the graphUpdateScene tag, the tile's wallSide, the BoxCollider2D, the
 * shadows and the light obstacle. Prison doors write into static fields (freerAgent, playerFreed,
 * freedPrisoners) that FreeFromPrison and FreeAgentSpecialCases fill and LateUpdate turns into
 * skill points. A 0.25 second doorCooldown, counted down in Update, spaces out successive open and
 * close actions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Light2D;
using UnityEngine.Networking;

public class Door : ObjectReal
{
    /// <summary>
    /// Looked up from the "DoorHelper" child in Start only when gc.serverPlayer is false. Knock
    /// noises are spawned at its position, and Interact checks whether the agent's trigger list
    /// holds its "ObjectSprite" child.
    /// </summary>
    public ObjectReal doorHelper;
    public ObjectReal doorHelper2;
    public bool locked;
    /// <summary>
    /// Lock and PlaceDetonatorInitial set this and Unlock leaves it set, so it records that the
    /// door was locked at some point. OpenDoor and CloseDoor read it to give once-locked outside
    /// doors tag 8.
    /// </summary>
    public bool wasLocked;
    public bool open;
    public bool outsideDoor;
    public bool placedDetonatorInitial;
    public Agent distributedKey;
    /// <summary>
    /// Starts negative so the door can act at once. Each open or close sets it to 0.25 and Update
    /// counts it down; Interact and ObjectCollide act only once it is &lt;= 0.
    /// </summary>
    public float doorCooldown = -1f;
    /// <summary>
    /// When &gt; 0, locking uses graph tag 5 instead of 4, and closing while locked runs
    /// PlaceInPrison.
    /// </summary>
    public int prisonDoor;
    public bool prisonWallDown;
    public bool doorPaused;
    public bool noEntryCleared;
    public GameObject lightObstacle;
    public string doorType;
    /// <summary>
    /// These three statics are shared by every door. FreeFromPrison and FreeAgentSpecialCases fill
    /// them, and LateUpdate on any door reads them and resets the count.
    /// </summary>
    public static Agent freerAgent;
    public static bool playerFreed;
    public bool openingOwnCheck;
    public Agent doorDetonatorAgent;
    public bool hasDetonator;
    public tk2dSprite attachmentImage;
    public bool hasLightObstacle;
    public static int freedPrisoners;
    public bool boughtKeyInChunk;
    private bool doorMustBeHard;
    public bool doMakeHard;
    /// <summary>
    /// Buffer for OverlapCircleNonAlloc in ObjectCollide; at most 100 hits are seen per query.
    /// </summary>
    private Collider2D[] hitsAlloc;

    protected override void Awake()
    {
        base.Awake();
        noShadow = true;
        noInterest = true;
        hasLightObstacle = true;
        // Allocated once here so the collision checks in ObjectCollide allocate nothing per frame.
        hitsAlloc = new Collider2D[100];
        collidersDontDisappear = true;
    }

    protected override void Start()
    {
        base.Start();
        if (!gc.serverPlayer)
        {
            // Helpers are resolved only off the server; on the server the serialized references
            // are used as they are.
            if (tr.FindChild("DoorHelper") != null)
            {
                doorHelper = tr.FindChild("DoorHelper").GetComponent<ObjectReal>();
                doorHelper.GetComponent<DoorHelper>().door = this;
            }
            if (tr.FindChild("DoorHelper2") != null)
            {
                doorHelper2 = tr.FindChild("DoorHelper2").GetComponent<ObjectReal>();
                doorHelper2.GetComponent<DoorHelper2>().door = this;
            }
        }
        distributedKey = null;
        doorDetonatorAgent = null;
        attachmentImage = tr.FindChild("AttachmentImage").GetComponent<tk2dSprite>();
        // The attachment (detonator) image is put at the door's x/y and 0.0001 below the door
        // sprite's z, so the two never share a depth.
        attachmentImage.transform.position = new Vector3(tr.position.x, tr.position.y, objectSprite.tr.position.z - 0.0001f);
        graphUpdateScene.modifyTag = true;
        // An unset type falls back to "Normal", so every comparison below sees a real type.
        if (doorType == string.Empty)
        {
            doorType = "Normal";
        }
        // Normal and no-entry doors break at 30 damage. Every other type needs 50, and with
        // damageAccumulates false the hits do not add up.
        if (doorType == "Normal" || doorType == "DoorNoEntry")
        {
            base.NetworkdamageThreshold = 30;
        }
        else
        {
            damageAccumulates = false;
            base.NetworkdamageThreshold = 50;
        }
        if (direction == "N" || direction == "S")
        {
            customShadow = true;
        }
        DetermineIfOutsideDoor();
        // An unlocked, unarmed Normal door that leads outside from a "Hideout" chunk becomes a
        // no-entry door. E/W facing doors use the "NS" sprite variant, so one facing E gets
        // "DoorNoEntryNS".
        if (doorType == "Normal" && outsideDoor && startingChunkRealDescription == "Hideout" && !locked && !hasDetonator)
        {
            string sprite = string.Empty;
            if (direction == "E" || direction == "W")
            {
                sprite = "NS";
            }
            spr.SetSprite("DoorNoEntry" + sprite);
            doorType = "DoorNoEntry";
        }
        // The name suffix goes by priority: armed beats locked, and locked (for non-Hard doors)
        // beats no-entry. A locked, armed door therefore reads as armed. The second name puts the
        // suffix on its own line.
        if (placedDetonatorInitial)
        {
            objectRealRealName = gc.nameDB.GetName(objectName, "Object") + " " + gc.nameDB.GetName("DoorArmed", "Object");
            objectRealRealName2 = gc.nameDB.GetName(objectName, "Object") + "\n" + gc.nameDB.GetName("DoorArmed", "Object");
        }
        else if (doorType != "Hard" && locked)
        {
            objectRealRealName = gc.nameDB.GetName(objectName, "Object") + " " + gc.nameDB.GetName("DoorLocked", "Object");
            objectRealRealName2 = gc.nameDB.GetName(objectName, "Object") + "\n" + gc.nameDB.GetName("DoorLocked", "Object");
        }
        else if (doorType == "DoorNoEntry")
        {
            objectRealRealName = gc.nameDB.GetName(objectName, "Object") + " " + gc.nameDB.GetName("DoorNoEntry", "Object");
            objectRealRealName2 = gc.nameDB.GetName(objectName, "Object") + "\n" + gc.nameDB.GetName("DoorNoEntry", "Object");
            if (outsideDoor)
            {
                // Outside no-entry doors get graph tag 8 at once; OpenDoor and CloseDoor reapply 8
                // for them later.
                graphUpdateScene.setTag = 8;
            }
        }
        noStrikesIfDestroyed = true;
        lightObstacle = tr.FindChild("LightObstacle").gameObject;
        // Hitbox and light obstacle are shaped by facing. E/W doors get a 0.56 by 1.04 hitbox with
        // the obstacle moved 0.3 down and 0.24 right of the door. N/S doors get 0.64 by 0.56 with
        // the obstacle 0.54 above the door.
        if (direction == "E" || direction == "W")
        {
            objectSprite.objectHitbox.size = new Vector2(0.56f, 1.04f);
            lightObstacle.transform.position = new Vector3(lightObstacle.transform.position.x, lightObstacle.transform.position.y - 0.3f, lightObstacle.transform.position.z);
            lightObstacle.transform.position = new Vector3(base.transform.position.x + 0.24f, lightObstacle.transform.position.y, lightObstacle.transform.position.z);
            lightObstacle.transform.localScale = new Vector3(0.4f, 1.14f, 1f);
            // The obstacle colours and the wall test wait a frame, see SetLightObstacleStuff.
            StartCoroutine(SetLightObstacleStuff());
        }
        else
        {
            objectSprite.objectHitbox.size = new Vector2(0.64f, 0.56f);
            lightObstacle.transform.position = new Vector3(lightObstacle.transform.position.x, lightObstacle.transform.position.y - 0.36f + 0.25f, lightObstacle.transform.position.z);
            lightObstacle.transform.localScale = new Vector3(1.5f, 1.2f, 1f);
            lightObstacle.transform.localScale = new Vector3(1.1f, 0.2f, 1f);
            lightObstacle.transform.localPosition = new Vector3(0f, 0.54f, 0f);
            StartCoroutine(SetLightObstacleStuff());
        }
        StartCoroutine(SetDoorAsWall());
        // For an interior unlocked door, doorHelper is stretched to twice its size along the
        // crossing axis and moved to doorHelper2's offset on that axis, so it spans both sides of
        // the door.
        if (!outsideDoor && !locked)
        {
            if (direction == "N" || direction == "S")
            {
                doorHelper.tr.localPosition = new Vector3(0f, doorHelper2.tr.localPosition.y, 0f);
                doorHelper.tr.localScale = new Vector3(1f, 2f, 1f);
            }
            else
            {
                doorHelper.tr.localPosition = new Vector3(doorHelper2.tr.localPosition.x, 0f, 0f);
                doorHelper.tr.localScale = new Vector3(2f, 1f, 1f);
            }
        }
        // The bars test feeds doorMustBeHard, which MakeDoorHard reads once loading is complete.
        if (doorType != "Hard")
        {
            StartCoroutine(HardIfBars());
        }
        if (doMakeHard)
        {
            StartCoroutine(MakeDoorHard());
        }
    }

    /// <summary>
    /// Waits one frame, then checks the four tiles one tile (0.64) away for a "Bars" object. Any
    /// hit forces the door Hard when MakeDoorHard runs, whatever the difficulty roll.
    /// </summary>
    public IEnumerator HardIfBars()
    {
        yield return null;
        if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Bars") || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Bars") || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.64f, tr.position.y), "ObjectReal", "Bars") || gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.64f, tr.position.y), "ObjectReal", "Bars"))
        {
            doorMustBeHard = true;
        }
    }

    /// <summary>
    /// After one frame the obstacle child gets its colours. If any point 0.48 away on the four
    /// sides touches a wall, the obstacle is kept. Otherwise it is turned off for good:
    /// hasLightObstacle becomes false, so CloseDoor never turns it on again, and the door casts a
    /// normal shadow.
    /// </summary>
    public IEnumerator SetLightObstacleStuff()
    {
        yield return null;
        lightObstacle.transform.GetChild(0).GetComponent<LightObstacleSprite>().Color = new Color32(0, 0, 0, 0);
        lightObstacle.transform.GetChild(0).GetComponent<LightObstacleSprite>().AdditiveColor = new Color32(128, 128, 128, 79);
        Vector3 checkSidesN = new Vector3(tr.position.x, tr.position.y + 0.48f, tr.position.z);
        Vector3 checkSidesS = new Vector3(tr.position.x, tr.position.y - 0.48f, tr.position.z);
        Vector3 checkSidesE = new Vector3(tr.position.x + 0.48f, tr.position.y, tr.position.z);
        Vector3 checkSidesW = new Vector3(tr.position.x - 0.48f, tr.position.y, tr.position.z);
        if (gc.tileInfo.IsOverlapping(checkSidesN, "Wall") || gc.tileInfo.IsOverlapping(checkSidesS, "Wall") || gc.tileInfo.IsOverlapping(checkSidesE, "Wall") || gc.tileInfo.IsOverlapping(checkSidesW, "Wall"))
        {
            yield break;
        }
        lightObstacle.SetActive(false);
        hasLightObstacle = false;
        noShadow = false;
    }

    /// <summary>
    /// Waits for the level to finish loading, then marks the door's tile as a "Door" wall side and
    /// rebuilds the shadow tilemap without the lone-door shadows. OpenDoor clears this wallSide and
    /// CloseDoor restores it.
    /// </summary>
    public IEnumerator SetDoorAsWall()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }
        TileData localTileData = gc.tileInfo.GetTileData(tr.position);
        localTileData.wallSide = "Door";
        gc.tileInfo.DestroyDoorAloneShadows(localTileData.posX, localTileData.posY);
        gc.tileInfo.tilemapShadows.Build();
    }

    /// <summary>
    /// Waits for loading, then rolls "DoorIsHard" plus the scenario difficulty from the "Others"
    /// table, so difficulty 2 reads "DoorIsHard2". A quested chunk forces "No" for non-prison
    /// doors, but doorMustBeHard from HardIfBars still makes the door Hard.
    /// </summary>
    public IEnumerator MakeDoorHard()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }
        int myDifficulty = gc.FindScenarioDifficulty(this);
        string doorIsHard = gc.rnd.RandomSelect("DoorIsHard" + myDifficulty, "Others");
        if (startingChunkReal.quested && prisonDoor == 0)
        {
            doorIsHard = "No";
        }
        if (!(doorIsHard == "Yes") && !doorMustBeHard)
        {
            yield break;
        }
        // Becoming Hard changes looks, name and durability only. Whether the door is locked is
        // left to the callers, which call Lock first.
        doorType = "Hard";
        NetworkcantMakeFollowersAttack = true;
        string myDir = string.Empty;
        if (direction == "E" || direction == "W")
        {
            myDir = "NS";
        }
        spr.SetSprite("DoorHardLocked" + myDir);
        damageAccumulates = false;
        base.NetworkdamageThreshold = 50;
        fireProof = true;
        objectRealRealName = gc.nameDB.GetName(objectName, "Object") + " " + gc.nameDB.GetName("DoorHardLocked", "Object");
        objectRealRealName2 = gc.nameDB.GetName(objectName, "Object") + "\n" + gc.nameDB.GetName("DoorHardLocked", "Object");
    }

    /// <summary>
    /// The door counts as outside when any neighbouring tile one tile away (0.64) in the four
    /// directions is not indoors. It only ever sets the flag to true.
    /// </summary>
    public void DetermineIfOutsideDoor()
    {
        if (!gc.tileInfo.IsIndoors(new Vector3(tr.position.x, tr.position.y + 0.64f, tr.position.z)) || !gc.tileInfo.IsIndoors(new Vector3(tr.position.x, tr.position.y - 0.64f, tr.position.z)) || !gc.tileInfo.IsIndoors(new Vector3(tr.position.x + 0.64f, tr.position.y, tr.position.z)) || !gc.tileInfo.IsIndoors(new Vector3(tr.position.x - 0.64f, tr.position.y, tr.position.z)))
        {
            outsideDoor = true;
        }
    }

    /// <summary>
    /// An open door is closed only when the cooldown has elapsed and no other agent stands in it.
    /// The interaction ends either way.
    /// </summary>
    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        if (open)
        {
            if (doorCooldown <= 0f)
            {
                if (!DoorBlocked())
                {
                    CloseDoor(agent);
                }
            }
            StopInteraction();
        }
        else
        {
            Agent interactingAgent = base.interactingAgent;
            // For a locked, unarmed door, an agent standing in doorHelper's trigger may open it
            // without a key on normal-shaped levels outside the tutorial and home base. Anyone
            // else gets the item buttons.
            if (locked && !placedDetonatorInitial)
            {
                if (agent.interactionHelper.TriggerList.Contains(doorHelper.tr.FindChild("ObjectSprite").gameObject) && gc.levelShape == 0 && gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
                {
                    if (!open)
                    {
                        if (doorCooldown <= 0f)
                        {
                            OpenDoor(agent);
                        }
                        StopInteraction();
                    }
                    else if (open)
                    {
                        if (doorCooldown <= 0f && !DoorBlocked())
                        {
                            CloseDoor(agent);
                        }
                        StopInteraction();
                    }
                }
                else
                {
                    ShowObjectButtons();
                }
            }
            else if (placedDetonatorInitial)
            {
                ShowObjectButtons();
            }
            else
            {
                if (doorCooldown <= 0f)
                {
                    OpenDoor(agent);
                }
                StopInteraction();
            }
            // Still locked with no buttons to offer means the agent holds nothing usable, so it
            // says it can't open the door.
            if (buttons.Count == 0 && locked)
            {
                interactingAgent.SayDialogue("CantOpenDoor");
            }
        }
        if (gc.levelType == "Tutorial")
        {
            gc.tutorial.InteractedDoor();
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        // An armed door offers only a disarm attempt, labelled with its chance (currently always
        // 50%).
        if (placedDetonatorInitial)
        {
            buttons.Add("AttemptDisarmDoorDetonator");
            buttonsExtra.Add(" (" + FindDisarmPercentage() + "%)");
        }
        else
        {
            // Knocking is offered only on non-prison doors on normal-shaped levels outside the
            // tutorial and home base.
            if (prisonObject == 0 && gc.levelShape == 0 && gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
            {
                buttons.Add("Knock");
                buttonsExtra.Add(string.Empty);
            }
            // USE KEY.
            bool foundKey = false;
            // A Key or KeyCard fits when its chunk list holds this door's chunk, or its sector
            // list holds the door's non-zero sector. Each fitting key adds its own "UseKey"
            // button, so two fitting keys give two buttons.
            foreach (InvItem item in base.interactingAgent.inventory.InvItemList)
            {
                if (!(item.invItemName == "Key") && !(item.invItemName == "KeyCard"))
                {
                    continue;
                }
                if (!item.chunks.Contains(startingChunk))
                {
                    if (!(item.sectors.Contains(startingSector) && startingSector != 0))
                    {
                        continue;
                    }
                }
                buttons.Add("UseKey");
                buttonsExtra.Add(string.Empty);
                foundKey = true;
            }
            // Skeleton key, lockpick and crowbar are offered only when no fitting key was found.
            // Lockpick and crowbar do not set foundKey, so both can appear together.
            if (!foundKey && interactingAgent.inventory.HasItem("SkeletonKey"))
            {
                buttons.Add("UseSkeletonKey");
                buttonsExtra.Add(string.Empty);
                foundKey = true;
            }
            if (!foundKey && interactingAgent.inventory.HasItem("Lockpick"))
            {
                buttons.Add("UseLockpick");
                buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("Lockpick").invItemCount + ")");
            }
            if (!foundKey && interactingAgent.inventory.HasItem("Crowbar"))
            {
                buttons.Add("UseCrowbar");
                // The "-30" label matches the 30 crowbar uses that FinishedOperating subtracts.
                buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("Crowbar").invItemCount + ") -30");
            }
            // A detonator can be placed only when the door is not armed already.
            if (interactingAgent.inventory.HasItem("DoorDetonator") && !hasDetonator)
            {
                buttons.Add("PlaceDetonator");
                buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("DoorDetonator").invItemCount + ")");
            }
        }
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);
        switch (buttonText)
        {
            // Knocking ends the interaction; the knock noise is spawned by KnockOnDoor.
            case "Knock":
                KnockOnDoor(interactingAgent);
                StopInteraction();
                break;
            case "Unlock":
                ShowUseOn("Unlock");
                break;
            case "PlaceDetonator":
                // Detonator, lockpick, crowbar and disarm all start a 2 second operating bar.
                // FinishedOperating then acts on the item passed here (null for disarm) and on the
                // bar type.
                StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("DoorDetonator"), 2f, true, "PlacingDetonator"));
                break;
            // A fitting key unlocks and opens at once and is not used up here, unlike the Key path
            // in UseItemOnObject, which subtracts one.
            case "UseKey":
                Unlock();
                OpenDoor(interactingAgent);
                StopInteraction();
                break;
            case "UseLockpick":
                StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("Lockpick"), 2f, true, "Unlocking"));
                break;
            case "UseCrowbar":
                StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("Crowbar"), 2f, true, "Unlocking"));
                break;
            case "UseSkeletonKey":
                Unlock();
                OpenDoor(interactingAgent);
                StopInteraction();
                break;
            case "AttemptDisarmDoorDetonator":
                StartCoroutine(Operating(interactingAgent, null, 2f, true, "DisarmingDetonator"));
                break;
            default:
                StopInteraction();
                break;
        }
    }

    /// <summary>
    /// Arms the door with a 25% chance (the 75% roll returns first), and never in a quested chunk.
    /// </summary>
    public void DetonatorOrNo()
    {
        if (gc.percentChance(75))
        {
            return;
        }
        if (startingChunkReal.quested)
        {
            return;
        }
        PlaceDetonatorInitial();
    }

    /// <summary>
    /// For a door outside a quested chunk this works out as 50% nothing, 25% locked (and maybe
    /// Hard), 25% armed. In a quested chunk nothing changes, though both rolls are still made.
    /// </summary>
    public void LockOrDetonatorOrNo()
    {
        if (gc.percentChance(50))
        {
            return;
        }
        if (gc.percentChance(50) && !startingChunkReal.quested)
        {
            Lock();
            StartCoroutine(MakeDoorHard());
        }
        else if (!startingChunkReal.quested)
        {
            PlaceDetonatorInitial();
        }
    }

    /// <summary>
    /// Ignores quests: 75% locked (and maybe Hard), otherwise armed.
    /// </summary>
    public void LockOrDetonator()
    {
        if (gc.percentChance(75))
        {
            Lock();
            StartCoroutine(MakeDoorHard());
        }
        else
        {
            PlaceDetonatorInitial();
        }
    }

    public void ToggleLock()
    {
        if (locked)
        {
            Unlock();
        }
        else
        {
            Lock();
        }
    }

    // DOOR
    public void Lock()
    {
        // Locking sets wasLocked as well, so later opens and closes treat the door as once-locked.
        locked = true;
        wasLocked = true;
        // Tag 5 marks locked prison doors and tag 4 other locked doors. ObjectCollide lets owners'
        // non-prisoners through tag 4 doors.
        if (prisonDoor > 0)
        {
            graphUpdateScene.setTag = 5;
            graphUpdateScene.Apply();
        }
        else
        {
            graphUpdateScene.setTag = 4;
            graphUpdateScene.Apply();
        }
        // The sprite is only changed for the four cardinal facings. E/W use the "NS" variant.
        if (direction == "N" || direction == "S")
        {
            spr.SetSprite(spr.GetSpriteIdByName("DoorLocked"));
        }
        else if (direction == "E" || direction == "W")
        {
            spr.SetSprite(spr.GetSpriteIdByName("DoorLockedNS"));
        }
        objectRealRealName = gc.nameDB.GetName(objectName, "Object") + " " + gc.nameDB.GetName("DoorLocked", "Object");
        objectRealRealName2 = gc.nameDB.GetName(objectName, "Object") + "\n" + gc.nameDB.GetName("DoorLocked", "Object");
    }

    public void Unlock()
    {
        locked = false;
        // A closed prison door that is unlocked drops to tag 2, the same tag CloseDoor uses for
        // unlocked closed doors.
        if (prisonDoor > 0 && !open)
        {
            graphUpdateScene.setTag = 2;
            graphUpdateScene.Apply();
        }
        // The ownership check for the agent doing the unlocking runs after a 0.1 second delay, and
        // not at all when the key was bought in this chunk.
        if (interactingAgent != null && !boughtKeyInChunk)
        {
            StartCoroutine(delayedOwnCheck(interactingAgent));
        }
        // Hard doors keep their Hard sprite and name when unlocked; other doors return to the
        // plain name.
        if (direction == "N" || direction == "S")
        {
            if (doorType == "Hard")
            {
                spr.SetSprite(spr.GetSpriteIdByName("DoorHard"));
            }
            else
            {
                spr.SetSprite(spr.GetSpriteIdByName("Door"));
            }
        }
        else if (direction == "E" || direction == "W")
        {
            if (doorType == "Hard")
            {
                spr.SetSprite(spr.GetSpriteIdByName("DoorHardNS"));
            }
            else
            {
                spr.SetSprite(spr.GetSpriteIdByName("DoorNS"));
            }
        }
        if (doorType == "Hard")
        {
            objectRealRealName = gc.nameDB.GetName(objectName, "Object") + " " + gc.nameDB.GetName("DoorHard", "Object");
            objectRealRealName2 = gc.nameDB.GetName(objectName, "Object") + "\n" + gc.nameDB.GetName("DoorHard", "Object");
        }
        else
        {
            objectRealRealName = gc.nameDB.GetName(objectName, "Object");
            objectRealRealName2 = gc.nameDB.GetName(objectName, "Object");
        }
        // Asks the player agent to re-evaluate which inventory items can be used, since an
        // unlocked door accepts fewer of them.
        gc.playerAgent.checkUseWithItemsAgain = true;
    }

    /// <summary>
    /// Undoes PlaceDetonator (threshold back to 30, damage accumulating, attachment hidden),
    /// removes agents' interest and then unlocks, so a disarmed door is also unlocked.
    /// </summary>
    public void Disarm()
    {
        hasDetonator = false;
        placedDetonatorInitial = false;
        damageAccumulates = true;
        base.NetworkdamageThreshold = 30;
        attachmentImage.gameObject.SetActive(false);
        noInterest = true;
        RemoveAgentInterests();
        Unlock();
    }

    /// <summary>
    /// After 0.1 seconds runs the "Door" ownership check for the agent, clears openingOwnCheck and
    /// marks the walls dirty for rebuilding.
    /// </summary>
    public IEnumerator delayedOwnCheck(Agent myAgent)
    {
        yield return new WaitForSeconds(0.1f);
        gc.OwnCheck(myAgent, go, "Door", 0);
        openingOwnCheck = false;
        gc.tileInfo.DirtyWalls();
    }

    /// <summary>
    /// Looks for agent sprite colliders within 0.32 of the door centre. An agent counts as blocking
    /// unless it is the interacting agent, so the one closing the door never blocks itself.
    /// </summary>
    public bool DoorBlocked()
    {
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(tr.position, 0.32f);
        Collider2D[] array = hitColliders;
        foreach (Collider2D collider2D in array)
        {
            if (collider2D.CompareTag("AgentSprite") && collider2D.transform.parent.GetComponent<Agent>() != interactingAgent)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Local openers go through here with remote false, which keeps the ownership checks in the
    /// overload below.
    /// </summary>
    public void OpenDoor(Agent myAgent)
    {
        OpenDoor(myAgent, false);
    }

    public void OpenDoor(Agent myAgent, bool remote)
    {
        // Opening an armed door detonates it and leaves it closed. The opener is recorded as the
        // one who set off the blast unless its ownerID equals the door's owner; in that case
        // DoorDetonatorExplode falls back to lastHitByAgent.
        if (hasDetonator)
        {
            if (myAgent.ownerID != this.owner)
            {
                doorDetonatorAgent = myAgent;
            }
            DoorDetonatorExplode();
        }
        else
        {
            // A repeated open, or one on a destroyed door, does nothing.
            if (open || destroyed)
            {
                return;
            }
            open = true;
            // Opening by a player, or by no agent at all, clears no-entry, so later NPCs may pass
            // a DoorNoEntry door freely.
            if (myAgent != null)
            {
                if (myAgent.isPlayer > 0)
                {
                    noEntryCleared = true;
                }
            }
            else
            {
                noEntryCleared = true;
            }
            RemoveObjectAgent();
            if (myAgent != null)
            {
                // Local players hear the full open sound; AI and remote openers use the "AI"
                // variant.
                if (myAgent.isPlayer > 0 && myAgent.localPlayer)
                {
                    gc.audioHandler.Play(this, "DoorOpen");
                }
                else
                {
                    gc.audioHandler.Play(this, "DoorOpenAI");
                }
            }
            else
            {
                gc.audioHandler.Play(this, "DoorOpen");
            }
            // Tag 2 is applied first, before the walls are dirtied, and the final open tag is
            // chosen and reapplied further down.
            graphUpdateScene.setTag = 2;
            graphUpdateScene.Apply();
            gc.tileInfo.DirtyWalls();
            gc.tileInfo.ToggleDoorAtPosition(tr.position.x, tr.position.y, false);
            StartCoroutine(OpenDoorAnim());
            if (objectShadow != null)
            {
                objectShadow.gameObject.SetActive(value: false);
            }
            if (objectShadowCustom != null)
            {
                objectShadowCustom.gameObject.SetActive(value: false);
            }
            // With the collider off and both pass flags set, agents, bullets and melee go through
            // the open door. The 0.25 cooldown stops an instant re-close.
            GetComponent<BoxCollider2D>().enabled = false;
            bulletsCanPass = true;
            meleeCanPass = true;
            doorCooldown = 0.25f;
            gc.spawnerMain.SpawnNoise(tr.position, 0.2f, null, null, myAgent);
            bool wasPrisonDoor = false;
            if (prisonDoor > 0)
            {
                wasPrisonDoor = true;
            }
            // Remote opens and doors whose key was bought in the chunk skip ownership checks.
            // Prison and no-entry doors also queue the delayed check for the interacting agent.
            if (myAgent != null && !remote && !boughtKeyInChunk)
            {
                gc.OwnCheck(myAgent, base.go, "Door", 0);
                if (prisonObject > 0 || doorType == "DoorNoEntry")
                {
                    if (interactingAgent != null)
                    {
                        StartCoroutine(delayedOwnCheck(interactingAgent));
                        openingOwnCheck = true;
                    }
                }
            }
            // Open doors get tag 0, except once-locked or no-entry doors facing outside, which
            // keep tag 8.
            if (wasLocked || doorType == "DoorNoEntry")
            {
                if (outsideDoor)
                {
                    graphUpdateScene.setTag = 8;
                }
                else
                {
                    graphUpdateScene.setTag = 0;
                }
            }
            else
            {
                graphUpdateScene.setTag = 0;
            }
            graphUpdateScene.Apply();
            // Opening a prison door whose wall is still up frees its prisoners. The opener is
            // stored in the static freerAgent first so FreeAgentSpecialCases and the points in
            // LateUpdate can credit it.
            if (prisonObject > 0 && !prisonWallDown)
            {
                freerAgent = myAgent;
                FreeFromPrison("Door");
                if (locked)
                {
                    Unlock();
                }
            }
            // A prison door that had been locked and is now unlocked removes its "Key" item.
            if (wasLocked && !locked && prisonDoor > 0 && wasPrisonDoor)
            {
                DestroyKeyItem("Key");
            }
            if (hasLightObstacle && lightObstacle.activeSelf)
            {
                lightObstacle.SetActive(false);
            }
            // The tile loses its "Door" wall side while open; CloseDoor sets it back.
            TileData myTileData = gc.tileInfo.GetTileData(tr.position);
            myTileData.wallSide = string.Empty;
            StopInteraction();
            // Opening puts out any fire burning on the door.
            if (fire != null && !fire.destroying)
            {
                fire.timeLeft = 0f;
                fire.DestroyMe();
            }
            // Every agent that was stopped by this door is released.
            for (int j = 0; j < gc.agentList.Count; j++)
            {
                if (gc.agentList[j].blockedByDoor == this)
                {
                    gc.agentList[j].blockedByDoor = null;
                }
            }
        }
    }

    public void CloseDoor(Agent myAgent)
    {
        CloseDoor(myAgent, false);
    }

    /// <summary>
    /// Does nothing if already closed or destroyed. Like OpenDoor, remote closes skip the ownership
    /// check.
    /// </summary>
    public void CloseDoor(Agent myAgent, bool remote)
    {
        if (!open || destroyed)
        {
            return;
        }
        open = false;
        if (myAgent.isPlayer > 0 && myAgent.localPlayer)
        {
            gc.audioHandler.Play(this, "DoorClose");
        }
        else
        {
            gc.audioHandler.Play(this, "DoorCloseAI");
        }
        // A locked door being closed gets its locked tag (5 for prison, 4 otherwise) before the
        // walls are rebuilt.
        if (prisonDoor > 0 && locked)
        {
            graphUpdateScene.setTag = 5;
            graphUpdateScene.Apply();
        }
        else if (locked)
        {
            graphUpdateScene.setTag = 4;
            graphUpdateScene.Apply();
        }
        gc.tileInfo.DirtyWalls();
        StartCoroutine(CloseDoorAnim());
        if (objectShadow != null)
        {
            objectShadow.gameObject.SetActive(value: true);
        }
        if (objectShadowCustom != null)
        {
            objectShadowCustom.gameObject.SetActive(value: true);
        }
        // Closing restores the collider and blocks bullets and melee. Only player closes make
        // noise.
        GetComponent<BoxCollider2D>().enabled = true;
        bulletsCanPass = false;
        meleeCanPass = false;
        doorCooldown = 0.25f;
        if (myAgent.isPlayer > 0)
        {
            gc.spawnerMain.SpawnNoise(tr.position, 0.2f, null, null, myAgent);
        }
        if (myAgent != null && !remote && !boughtKeyInChunk)
        {
            gc.OwnCheck(myAgent, base.go, "Door", 0);
        }
        if (locked)
        {
            // Agents standing in their starting chunk on a prison tile that matches their own
            // prisoner value are given this door's prison number.
            if (prisonObject > 0 && !prisonWallDown)
            {
                for (int j = 0; j < gc.agentList.Count; j++)
                {
                    Agent a = gc.agentList[j];
                    TileData tileData = gc.tileInfo.GetTileData(a.tr.position);
                    if (tileData.chunkID == a.startingChunk && tileData.prison == a.prisoner && tileData.prison > 0)
                    {
                        a.Networkprisoner = prisonObject;
                    }
                }
            }
            // Then every agent standing on any prison tile takes that tile's number through
            // PlaceInPrison.
            if (prisonDoor > 0)
            {
                graphUpdateScene.setTag = 5;
                PlaceInPrison();
                graphUpdateScene.Apply();
            }
            else
            {
                graphUpdateScene.setTag = 4;
                graphUpdateScene.Apply();
            }
        }
        else
        {
            // An unlocked closed door gets tag 2, or 8 if it faces outside and was once locked or
            // is a no-entry door.
            if (wasLocked || doorType == "DoorNoEntry")
            {
                if (outsideDoor)
                {
                    graphUpdateScene.setTag = 8;
                }
                else
                {
                    graphUpdateScene.setTag = 2;
                }
            }
            else
            {
                graphUpdateScene.setTag = 2;
            }
            graphUpdateScene.Apply();
        }
        gc.tileInfo.ToggleDoorAtPosition(tr.position.x, tr.position.y, false);
        // The obstacle returns only if SetLightObstacleStuff kept it.
        if (hasLightObstacle)
        {
            lightObstacle.SetActive(value: true);
        }
        TileData myTileData = gc.tileInfo.GetTileData(tr.position);
        myTileData.wallSide = "Door";
    }

    /// <summary>
    /// The knock sound is skipped for an agent already stopped by a door. At most one "DoorHelper"
    /// noise, of radius 2 at doorHelper, exists at a time; ObjectCollide expires it when the door
    /// opens.
    /// </summary>
    public void KnockOnDoor(Agent myAgent)
    {
        if (!myAgent.blockedByDoor)
        {
            gc.audioHandler.Play(this, "DoorKnock");
        }
        bool foundNoise = false;
        foreach (KeyValuePair<int, Noise> item in gc.noiseDic)
        {
            Noise myNoise = item.Value;
            if (myNoise.playfieldObject == doorHelper)
            {
                foundNoise = true;
            }
        }
        if (!foundNoise)
        {
            gc.spawnerMain.SpawnNoise(doorHelper.tr.position, 2f, doorHelper, "DoorHelper", interactingAgent);
        }
    }

    // TILE.
    public void PlaceInPrison()
    {
        // Gives every agent on a prison tile that tile's prison number, in any chunk.
        for (int m = 0; m < gc.agentList.Count; m++)
        {
            Agent myAgent = gc.agentList[m];
            gc.tileInfo.tilemapFloors.GetTileAtPosition(myAgent.tr.position, out var posX, out var posY);
            if (gc.tileInfo.tileArray[posX, posY].prison > 0)
            {
                myAgent.Networkprisoner = gc.tileInfo.tileArray[posX, posY].prison;
            }
        }
    }

    // TILE.
    public void FreeFromPrison(string openedType)
    {
        // Every agent from the door's chunk is activated. Only those whose prisoner value matches
        // this door's prisonObject go on to be freed.
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent myAgent = gc.agentList[i];
            if (myAgent.startingChunk != startingChunk)
            {
                continue;
            }
            myAgent.agentActive = true;
            if (!(myAgent.prisoner == prisonObject))
            {
                continue;
            }
            // Only agents with ownerID 0 actually escape: they lose their prisoner mark, wander
            // far, may change level, and a "Prison" danger of chunk size plus is spawned at the
            // chunk. Each one adds to the static freedPrisoners and to the freer's freedAgents
            // list.
            if (myAgent.ownerID == 0)
            {
                myAgent.Networkprisoner = 0;
                myAgent.prisonEscape = prisonObject;
                myAgent.cantSleep = true;
                myAgent.agentActive = true;
                myAgent.defaultGoal = "WanderFar";
                myAgent.canGoBetweenLevels = true;
                Danger myEscapeDanger = gc.spawnerMain.SpawnDanger(this, "Prison", "ChunkSizePlus");
                myEscapeDanger.tr.position = startingChunkReal.transform.position;
                if (gc.percentChance(25))
                {
                    myAgent.SayDialogue("PrisonEscape");
                }
                // Runs before the freedAgents add, because it may replace freerAgent with a player
                // for Gorillas.
                FreeAgentSpecialCases(myAgent);
                if (freerAgent != null)
                {
                    freerAgent.freedAgents.Add(myAgent);
                }
                freedPrisoners++;
            }
            else
            {
                myAgent.Networkprisoner = 0;
            }
        }
        // Other objects and items of the same prison in this chunk lose their prison link. The
        // door keeps its own prisonObject.
        foreach (KeyValuePair<int, ObjectReal> item in gc.objectRealDic)
        {
            ObjectReal myObject = item.Value;
            if (myObject.startingChunk == startingChunk && myObject.prisonObject == prisonObject && myObject != this)
            {
                myObject.prisonObject = 0;
            }
        }
        foreach (KeyValuePair<int, Item> item2 in gc.itemDic)
        {
            Item myItem = item2.Value;
            if (myItem.startingChunk == startingChunk && myItem.prisonObject == prisonObject)
            {
                myItem.prisonObject = 0;
            }
        }
        // Scans the whole tile grid, levelSizeAxis*16 on each axis (levelSizeAxis 4 gives 64 by
        // 64, or 4096 tiles), and marks this chunk's tiles of this prison as opened.
        for (int j = 0; j < gc.loadLevel.levelSizeAxis * 16; j++)
        {
            for (int k = 0; k < gc.loadLevel.levelSizeAxis * 16; k++)
            {
                if (gc.tileInfo.tileArray[j, k].prison == prisonObject && gc.tileInfo.tileArray[j, k].chunkID == startingChunk)
                {
                    gc.tileInfo.tileArray[j, k].prisonOpened = true;
                }
            }
        }
    }

    // PERSON.
    public void FreeAgentSpecialCases(Agent myAgent)
    {
        // When freerAgent is missing or has isPlayer 0, a freed Gorilla gets a player as freer:
        // the player in single play, or the closest player in coop or multiplayer (closestDistance
        // starts at 100000). When freerAgent has isPlayer set, playerFreed is set.
        bool playerIsFreer = false;
        if (freerAgent == null)
        {
            playerIsFreer = true;
        }
        else if (freerAgent.isPlayer == 0)
        {
            playerIsFreer = true;
        }
        if (playerIsFreer)
        {
            if (myAgent.agentName == "Gorilla")
            {
                if (!gc.coopMode && !gc.multiplayerMode)
                {
                    freerAgent = gc.playerAgent;
                }
                else
                {
                    float closestDistance = 100000f;
                    for (int n = 0; n < gc.playerAgentList.Count; n++)
                    {
                        Agent playerAgent = gc.playerAgentList[n];
                        float myDistance = Vector2.Distance(myAgent.tr.position, playerAgent.tr.position);
                        if (myDistance < closestDistance)
                        {
                            freerAgent = playerAgent;
                            closestDistance = myDistance;
                        }
                    }
                }
            }
        }
        else
        {
            playerFreed = true;
        }
        if (!(freerAgent != null))
        {
            return;
        }
        Agent targetPlayerAgent = null;
        // Only Gorilla, Gangbanger and GangbangerB prisoners can join a party, and only with a
        // player of the same agentName. The freer is chosen when it qualifies; otherwise the
        // nearest player with that name.
        if (!(myAgent.agentName == "Gorilla") && !(myAgent.agentName == "Gangbanger") && !(myAgent.agentName == "GangbangerB"))
        {
            return;
        }
        if (freerAgent.agentName == myAgent.agentName && freerAgent.isPlayer > 0)
        {
            targetPlayerAgent = freerAgent;
        }
        else
        {
            float closestDistance2 = 100000f;
            for (int num = 0; num < gc.playerAgentList.Count; num++)
            {
                Agent playerAgent2 = gc.playerAgentList[num];
                float myDistance2 = Vector2.Distance(myAgent.tr.position, playerAgent2.tr.position);
                if (myAgent.agentName == playerAgent2.agentName && myDistance2 < closestDistance2)
                {
                    targetPlayerAgent = playerAgent2;
                    closestDistance2 = myDistance2;
                }
            }
        }
        if (!(targetPlayerAgent != null))
        {
            return;
        }
        // The rescue line is spoken only once playerFreed has been set by some door.
        if (playerFreed)
        {
            myAgent.SayDialogue("Rescue");
        }
        // Joins only if the target has follower room. The agent follows, is employed by that
        // player and starts with zero kills for it.
        if (targetPlayerAgent.CanHaveMoreFollowers(false))
        {
            myAgent.relationships.JoinParty(targetPlayerAgent);
            myAgent.Networkjob = "Follow";
            myAgent.following = targetPlayerAgent;
            myAgent.employer = targetPlayerAgent;
            myAgent.SetTraversable(string.Empty);
            myAgent.killsForEmployer = 0;
        }
    }

    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        // A Key fits only when its specificChunk is this door's chunk, and it is used up. In every
        // branch a true result with a combineType other than "Combine" only reports that the item
        // applies.
        if (item.invItemName == "Key" && item.specificChunk == startingChunk)
        {
            if (combineType == "Combine")
            {
                playerInvDatabase.SubtractFromItemCount(item, 1);
                Unlock();
                OpenDoor(interactingAgent);
                StopInteraction();
            }
            return true;
        }
        // A skeleton key opens at once and is not used up.
        if (item.invItemName == "SkeletonKey")
        {
            if (combineType == "Combine")
            {
                Unlock();
                OpenDoor(interactingAgent);
                StopInteraction();
            }
            return true;
        }
        // Crowbar and lockpick only start the 2 second bar; FinishedOperating takes the uses off.
        if (item.invItemName == "Crowbar")
        {
            if (combineType == "Combine")
            {
                StartCoroutine(Operating(interactingAgent, item, 2f, true, "Unlocking"));
            }
            return true;
        }
        if (item.invItemName == "Lockpick")
        {
            if (combineType == "Combine")
            {
                StartCoroutine(Operating(interactingAgent, item, 2f, true, "Unlocking"));
            }
            return true;
        }
        return false;
    }

    public override bool playerHasUsableItem(InvItem myItem)
    {
        // Only locked doors accept items. Keys match on the chunk list, or on the item's
        // specificSector against the door's non-zero sector; DetermineButtons uses the sectors
        // list instead.
        if (locked && (myItem.invItemName == "Lockpick" || myItem.invItemName == "SkeletonKey" || myItem.invItemName == "Crowbar" || myItem.invItemName == "DoorDetonator" || ((myItem.invItemName == "Key" || myItem.invItemName == "KeyCard") && (myItem.chunks.Contains(startingChunk) || (myItem.specificSector == startingSector && startingSector != 0)))))
        {
            return true;
        }
        return false;
    }

    public override void FinishedOperating()
    {
        // A null item means the disarm bar. On failure OpenDoor is still called, and on a door
        // that is still armed that sets off the explosion.
        if (operatingItem == null)
        {
            if (operatingBarType == "DisarmingDetonator")
            {
                // Disarm also unlocks, so the OpenDoor after it really opens the door.
                if (gc.percentChance(FindDisarmPercentage()))
                {
                    Disarm();
                    OpenDoor(operatingAgent);
                    operatingAgent.skillPoints.AddPoints("DisarmDetonatorPoints");
                    StopInteraction();
                }
                else
                {
                    OpenDoor(interactingAgent);
                }
            }
            return;
        }
        switch (operatingItem.invItemName)
        {
            case "Lockpick":
                // A lockpick costs 1 use and a crowbar 30 uses. Both unlock, open and award
                // lockpicking points.
                operatingAgent.inventory.SubtractFromItemCount(operatingItem, 1);
                Unlock();
                OpenDoor(operatingAgent);
                operatingAgent.skillPoints.AddPoints("LockpickPoints");
                StopInteraction();
                if (gc.levelType == "Tutorial")
                {
                    gc.tutorial.OpenedDoor();
                }
                break;
            case "Crowbar":
                operatingAgent.inventory.SubtractFromItemCount(operatingItem, 30);
                Unlock();
                operatingAgent.skillPoints.AddPoints("LockpickPoints");
                OpenDoor(operatingAgent);
                StopInteraction();
                break;
            case "DoorDetonator":
                // Placing a detonator starts a 10 second countdown ticked once a second through
                // TimeCountdown. countdownReachedZero then detonates. The placer is recorded as
                // the one responsible for the blast.
                operatingAgent.inventory.SubtractFromItemCount(operatingItem, 1);
                doorDetonatorAgent = interactingAgent;
                timer = 10f;
                timeCountdownClock = (int)timer;
                InvokeRepeating("TimeCountdown", 0.01f, 1f);
                PlaceDetonator();
                StopInteraction();
                break;
        }
    }

    public bool DoorIsInFrontOfAgent(Agent myAgent)
    {
        // Moves the agent's helper point 1.28 (two tiles) along the agent's local x. The door is
        // in front when its crossing coordinate lies between the agent and that point. For an E/W
        // door at x=5, an agent at x=4 whose helper reaches 5.28 gets true.
        myAgent.agentHelperTr.localPosition = new Vector3(1.28f, 0f, 0f);
        if (direction == "E" || direction == "W")
        {
            if (myAgent.agentHelperTr.position.x > tr.position.x && myAgent.tr.position.x < tr.position.x)
            {
                return true;
            }
            if (myAgent.agentHelperTr.position.x < tr.position.x && myAgent.tr.position.x > tr.position.x)
            {
                return true;
            }
        }
        else
        {
            if (myAgent.agentHelperTr.position.y > tr.position.y && myAgent.tr.position.y < tr.position.y)
            {
                return true;
            }
            if (myAgent.agentHelperTr.position.y < tr.position.y && myAgent.tr.position.y > tr.position.y)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Arms the door at level generation: it counts as locked and once-locked, draws agents'
    /// interest and takes prison-door tag 5.
    /// </summary>
    public void PlaceDetonatorInitial()
    {
        placedDetonatorInitial = true;
        locked = true;
        wasLocked = true;
        noInterest = false;
        graphUpdateScene.setTag = 5;
        graphUpdateScene.Apply();
        PlaceDetonator();
    }

    /// <summary>
    /// An armed door breaks at 30 and lets damage accumulate. The attachment image is re-fetched
    /// and shown with the N/S or E/W detonator sprite, shifted from its current local position
    /// (+0.08 or -0.128 in y).
    /// </summary>
    public void PlaceDetonator()
    {
        hasDetonator = true;
        damageAccumulates = true;
        base.NetworkdamageThreshold = 30;
        attachmentImage = tr.FindChild("AttachmentImage").GetComponent<tk2dSprite>();
        attachmentImage.gameObject.SetActive(value: true);
        Vector3 orig = attachmentImage.transform.localPosition;
        if (direction == "N" || direction == "S")
        {
            attachmentImage.SetSprite(attachmentImage.GetSpriteIdByName("DoorDetonator"));
            attachmentImage.transform.localPosition = new Vector3(orig.x, orig.y + 0.08f, orig.z);
        }
        else
        {
            attachmentImage.SetSprite(attachmentImage.GetSpriteIdByName("DoorDetonatorEW"));
            attachmentImage.transform.localPosition = new Vector3(orig.x, orig.y - 0.128f, orig.z);
        }
    }

    /// <summary>
    /// The disarm chance is fixed at 50.
    /// </summary>
    public int FindDisarmPercentage()
    {
        return 50;
    }

    public override void countdownReachedZero()
    {
        DoorDetonatorExplode();
    }

    /// <summary>
    /// Blames doorDetonatorAgent, or the last agent to hit the door when none is set. Only the
    /// server spawns the big explosion, but every peer clears the armed state and hides the
    /// attachment. A prison door also frees its prisoners.
    /// </summary>
    public void DoorDetonatorExplode()
    {
        Vector3 spawnPos = new Vector3(tr.position.x, tr.position.y + 0.02f, tr.position.z);
        if (doorDetonatorAgent == null)
        {
            doorDetonatorAgent = lastHitByAgent;
        }
        if (gc.serverPlayer)
        {
            gc.spawnerMain.SpawnExplosion(doorDetonatorAgent, spawnPos, "Big");
        }
        doorDetonatorAgent = null;
        hasDetonator = false;
        attachmentImage.gameObject.SetActive(value: false);
        if (prisonObject > 0)
        {
            FreeFromPrison("Door");
        }
    }

    public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollide(collidingObject, isTrigger);
        // Only agents are handled. In multiplayer the server ignores remote players, and a client
        // ignores every agent that is not its local player.
        if (!collidingObject.CompareTag("Agent"))
        {
            return;
        }
        Agent collidingAgent = (Agent)collidingObject;
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer)
            {
                if (collidingAgent.isPlayer != 0 && !collidingAgent.localPlayer)
                {
                    return;
                }
            }
            else if (!collidingAgent.localPlayer)
            {
                return;
            }
        }
        // A robot walking into a closed door deals 300 damage, far above either threshold.
        if (collidingAgent.agentName == "Robot" && !open)
        {
            DamagedObject(collidingAgent, 300f);
        }
        // A burning door passes the agent to the fire trigger instead of opening.
        if (fire != null && !fire.destroying)
        {
            fire.OnTriggerEnter2D(collidingAgent.agentCollider);
        }
        else if (!collidingAgent.bouncy && collidingAgent.pathing > 0)
        {
            // This branch handles NPCs, or players out of control, that are pathing into a closed,
            // unlocked door after the cooldown.
            if ((collidingAgent.isPlayer == 0 || collidingAgent.outOfControl) && doorCooldown <= 0f && !open && !locked)
            {
                bool openDoor = true;
                // A no-entry door stops agents from other chunks unless they are doing a job,
                // enraged, rioting, or no-entry has been cleared. It still opens when the door
                // lies right ahead of the agent.
                if (doorType == "DoorNoEntry" && startingChunk != collidingAgent.startingChunk && collidingAgent.brain.Goals[0].goalName != "DoJob" && !noEntryCleared && !collidingAgent.enraged && !collidingAgent.rioter)
                {
                    openDoor = false;
                    if (DoorIsInFrontOfAgent(collidingAgent))
                    {
                        openDoor = true;
                    }
                }
                // Patrolling agents leave doors shut unless they are heading back to their post.
                // Armed doors are opened only by agents answering the door or fleeing danger.
                if (collidingAgent.brain.Goals[0].goalName == "Patrol" && !collidingAgent.runBackToPosition && !collidingAgent.goBackToPosition)
                {
                    openDoor = false;
                }
                if (hasDetonator && !collidingAgent.answeringDoor && collidingAgent.mostRecentGoal != "FleeDanger")
                {
                    openDoor = false;
                }
                if (openDoor)
                {
                    OpenDoor(collidingAgent);
                    // So they don't immediately close the door.
                    doorCooldown = 0.25f;
                    // Expires the knock noise at this door's helper, since the door has been
                    // answered.
                    foreach (KeyValuePair<int, Noise> item in gc.noiseDic)
                    {
                        Noise myNoise = item.Value;
                        if (myNoise.type == "DoorHelper" && myNoise.tr.position == doorHelper.tr.position)
                        {
                            myNoise.timeLeft = 0f;
                        }
                    }
                }
            }
            if ((collidingAgent.isPlayer == 0 || collidingAgent.outOfControl) && doorCooldown <= 0f && !open && locked)
            {
                bool canOpenDoor = false;
                // A locked door opens for the owner's agents from the same chunk once the prison
                // wall is down. Otherwise it opens for them if they are not prisoners and the door
                // is not a prison door or has tag 4, or if they are prisoners of this prison
                // fleeing danger.
                if (owner == collidingAgent.ownerID && startingChunk == collidingAgent.startingChunk && prisonWallDown)
                {
                    canOpenDoor = true;
                }
                else if (owner == collidingAgent.ownerID && startingChunk == collidingAgent.startingChunk)
                {
                    if (collidingAgent.prisoner == 0 && prisonObject == 0 || (collidingAgent.prisoner == 0 && graphUpdateScene.setTag == 4 || (prisonObject != 0 && prisonObject == collidingAgent.prisoner && collidingAgent.mostRecentGoal == "FleeDanger")))
                    {
                        canOpenDoor = true;
                    }
                }
                // On non-prison doors an agent standing within 0.08 of a DoorHelper collider may
                // also open it.
                if (!canOpenDoor && prisonObject == 0)
                {
                    int num = Physics2D.OverlapCircleNonAlloc(collidingAgent.tr.position, 0.08f, hitsAlloc);
                    for (int m = 0; m < num; m++)
                    {
                        Collider2D obj = hitsAlloc[m];
                        if (obj.CompareTag("DoorHelper"))
                        {
                            canOpenDoor = true;
                        }
                    }
                }
                if (hasDetonator && !collidingAgent.answeringDoor && collidingAgent.mostRecentGoal != "FleeDanger")
                {
                    canOpenDoor = false;
                }
                if (canOpenDoor)
                {
                    OpenDoor(collidingAgent);
                    // So they don't immediately close the door.
                    doorCooldown = 0.25f;
                    foreach (KeyValuePair<int, Noise> item2 in gc.noiseDic)
                    {
                        Noise myNoise2 = item2.Value;
                        if (myNoise2.type == "DoorHelper" && myNoise2.tr.position == doorHelper.tr.position)
                        {
                            myNoise2.timeLeft = 0f;
                        }
                    }
                }
                else if (collidingAgent.prisoner == 0 && outsideDoor)
                {
                    collidingAgent.justKnocked = 0.2f;
                    KnockOnDoor(collidingAgent);
                    if (collidingAgent.blockedByDoor == null)
                    {
                        collidingAgent.pathing = 0;
                        collidingAgent.movement.PathStop();
                        collidingAgent.blockedByDoorTime = 0.01f;
                        collidingAgent.blockedByDoor = this;
                    }
                }
            }
        }
    }

    public override void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
    {
        base.ObjectCollideStay(collidingObject, isTrigger);
        // While the cooldown has elapsed, an agent still walking into the door is handled as a
        // fresh collision, so a door that closes on an agent can reopen.
        if (!collidingObject.CompareTag("Agent") || !(doorCooldown <= 0f))
        {
            return;
        }
        Agent myAgent = (Agent)collidingObject;
        if (myAgent.walking)
        {
            ObjectCollide(myAgent, false);
        }
    }

    // COMMON.
    private IEnumerator OpenDoorAnim()
    {
        // The only visible effect is toggling the hitbox mesh renderer; the 0.02 second wait is
        // all that follows.
        objectHitbox.GetComponent<MeshRenderer>().enabled = false;
        yield return new WaitForSeconds(0.02f);
    }

    private IEnumerator CloseDoorAnim()
    {
        objectHitbox.GetComponent<MeshRenderer>().enabled = true;
        yield return new WaitForSeconds(0.02f);
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Any damage to an armed door sets it off. Otherwise a single hit of at least
        // damageThreshold destroys it: with a threshold of 30, a 35 hit destroys and a 20 hit does
        // not.
        if (hasDetonator)
        {
            DoorDetonatorExplode();
        }
        else if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        // The prison-door state is read before destruction. A locked prison door with its wall
        // still up frees its prisoners and credits the last agent to hit it.
        bool wasPrisonDoor = false;
        if (prisonDoor > 0)
        {
            wasPrisonDoor = true;
        }
        if (locked && prisonObject > 0 && !prisonWallDown)
        {
            freerAgent = lastHitByAgent;
            FreeFromPrison("Door");
        }
        if (hasDetonator)
        {
            DoorDetonatorExplode();
        }
        // Unlock runs before the key check, so a once-locked prison door always removes its "Key"
        // item here. The tile's door is toggled with true, unlike open and close.
        Unlock();
        gc.tileInfo.ToggleDoorAtPosition(tr.position.x, tr.position.y, true);
        TileData myTileData = gc.tileInfo.GetTileData(tr.position);
        myTileData.wallSide = string.Empty;
        if (wasLocked && !locked && wasPrisonDoor)
        {
            DestroyKeyItem("Key");
        }
        // Both helpers and the light obstacle go down with the door, after which the base
        // destruction runs.
        doorHelper.DestroyMe();
        doorHelper2.DestroyMe();
        Object.Destroy(lightObstacle);
        base.DestroyMe(damagerObject);
        if (gc.levelType == "Tutorial")
        {
            gc.tutorial.InteractedDoor();
        }
    }

    /// <summary>
    /// Waits 0.2 seconds so prisoners killed at once don't count, then awards one point per
    /// survivor: three freed with one dead gives 2.
    /// </summary>
    private IEnumerator FreePrisonerPointsIfNotDead(Agent myAgent, List<Agent> myFreedAgents)
    {
        yield return new WaitForSeconds(0.2f);
        int freedAgents = 0;
        for (int num = 0; num < myFreedAgents.Count; num++)
        {
            if (!myFreedAgents[num].dead)
            {
                freedAgents++;
            }
        }
        if (freedAgents > 0)
        {
            myAgent.skillPoints.AddPoints("FreedPrisoner", freedAgents);
        }
    }

    private void Update()
    {
        // The cooldown stands still while doorPaused is set.
        if (!doorPaused && doorCooldown > 0f)
        {
            doorCooldown -= Time.deltaTime;
        }
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        // The counts are static, so the first door whose LateUpdate sees them handles them and
        // resets freedPrisoners; each batch is therefore processed only once. Points go out only
        // when playerFreed is set, from a copy of the list, because the original is cleared right
        // after.
        if (freedPrisoners > 0)
        {
            if (freerAgent != null && playerFreed)
            {
                List<Agent> temporaryFreedAgents = new List<Agent>();
                for (int num = 0; num < freerAgent.freedAgents.Count; num++)
                {
                    temporaryFreedAgents.Add(freerAgent.freedAgents[num]);
                }
                StartCoroutine(FreePrisonerPointsIfNotDead(freerAgent, temporaryFreedAgents));
            }
            freedPrisoners = 0;
            if (freerAgent != null)
            {
                freerAgent.freedAgents.Clear();
            }
        }
    }
}
