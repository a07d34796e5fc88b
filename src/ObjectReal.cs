/*
 * Base component for placed level objects. It registers each instance in the shared
 * game-controller tables, sends Unity 2D collision and trigger callbacks to overridable hooks, and
 * turns hits into damage. Destruction is staged: the object spills its inventory and scatters
 * wreckage before the base teardown. Most level-setup coroutines wait until gc.loadComplete is set
 * before they act. In multiplayer the server player does the work and mirrors visible effects to
 * clients through objectMult, while clients forward requests to the server instead of acting. Ten
 * SyncVar fields are replicated by OnSerialize and OnDeserialize, which must write and read them
 * in the same order under the same dirty bits.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Subclasses fill in the empty virtual hooks declared below, such as ObjectCollide, Trap,
/// DamagedObject and DestroyMe3. Several methods here cast to a subclass when objectName matches a
/// string such as "Door" or "Turret". An object's objectName must therefore agree with its
/// component type, or the cast throws InvalidCastException.
/// </summary>
public class ObjectReal : PlayfieldObject
{

    /// <summary>
    /// Key into gc.objectRealDic, assigned in Awake from a running counter. RemoveMe and
    /// RemoveMeLight use it to unregister the object.
    /// </summary>
    public int objectRealID;
    /// <summary>
    /// Set only for objects that carry an InvDatabase, taken from gc.chestCount, and used as the
    /// key into gc.chestDic.
    /// </summary>
    public int chestID;
    /// <summary>
    /// Copied onto spilled items as startingOwner, but only for items whose canHaveStartingOwner is
    /// true.
    /// </summary>
    public int owner;
    public int prisonObject;

    //hittage
    public Agent usedQuestObject;
    /// <summary>
    /// When set, a destruction whose last hitter is a player adds one to that player's tally in
    /// this quest. Start resets it to null.
    /// </summary>
    public Quest destroyForQuest;
    /// <summary>
    /// Start resets this to null, and RemoveUseObjectIfNoQuest removes the object if it is still
    /// null once loading completes. It must therefore be assigned after Start and before that check
    /// for the object to stay.
    /// </summary>
    public Quest useForQuest;
    public bool noStrikesIfDestroyed;
    public bool cantBeDestroyed;
    public bool strikeOnHit;
    public bool destroyableForQuest;
    public int chestMoneyTier;

    //menu stuff
    public bool noInterest;

    //need defaults
    [SyncVar]
    public string direction;
    [SyncVar]
    public Vector2 startingBoxColliderSize;
    [SyncVar]
    public Vector2 startingBoxColliderOffset;
    [SyncVar]
    public Vector2 startingSpriteBoxColliderSize;
    [SyncVar]
    public Vector2 startingSpriteBoxColliderOffset;
    //general stuff
    [SyncVar]
    public bool destroyed;
    [SyncVar]
    public bool cantMakeFollowersAttack;

    //definitely need defaults
    [SyncVar]
    public int damageThreshold;
    [SyncVar]
    public float damageTotal;
    [SyncVar]
    public NetworkInstanceId objectAgentID;

    /// <summary>
    /// When true, Start skips the spawner's lighting setup for this object.
    /// </summary>
    public bool removeClientVersion;
    /// <summary>
    /// Destruction spills the inventory only when this is true and the code runs on the server.
    /// </summary>
    public bool canSpill = true;

    //flags/settings        
    public bool movingObject;
    public bool fireProof;
    public bool electronic;
    public bool usable;
    public bool plantable;
    public bool OnFloor;
    public bool noLight;
    public bool noWreckage;
    public bool noShadow;
    public bool faceAwayFromWalls;
    public bool faceAwayFromWallsFlipEW;
    public bool shiftTowardWalls;
    public bool shiftTowardWallsExclusive;
    public bool fourDirection;
    public bool destroyIfBetweenWalls;
    public bool needsHitBox;
    public bool startedFlashing;
    public bool questChest;
    public string chestType;
    public float shiftAmountN = 99;
    public float shiftAmountS = 99;
    public float shiftAmountEW = 99;
    public bool lookedInChest;
    public bool noBrokenSprite;
    public bool noDestroySound;
    public bool allowedToSteal;
    public bool attachedToWall;
    public bool pickUppable;
    public bool notInOriginalLocation;
    public int maxCount = 999999;
    public Agent tossedBy;
    public bool customShadow;
    public bool tookTreasure;
    /// <summary>
    /// When false, each hit passes its own damage to DamagedObject instead of a running total, and
    /// the hit flash is not shown.
    /// </summary>
    public bool damageAccumulates = true;
    public int fireDamage;
    /// <summary>
    /// Set at the very start of DestroyMe2. Both DestroyMe overloads check it, so a second destroy
    /// request made while the first is running starts nothing.
    /// </summary>
    public bool destroying;
    /// <summary>
    /// True for exactly one frame after the JustDamaged coroutine starts.
    /// </summary>
    public bool justDamaged;
    public bool collidersDontDisappear;
    public Explosion damagerExplosion;
    public ParticleEffect attachedParticleEffect;
    /// <summary>
    /// Decides whether a client may forward damage to the server, and which player gets quest and
    /// destruction credit.
    /// </summary>
    public Agent lastHitByAgent;
    /// <summary>
    /// Noise volume passed to SpawnNoise by DestroyMeGeneric.
    /// </summary>
    public int noiseHitVol = 1;

    // names and types
    public string objectType;
    public string colliderSize;
    public string objectRealRealName;
    public string objectRealRealName2;
    public int mult_ID;

    // components
    public Animator animator;
    public tk2dSpriteAnimator tk2dAnimator;
    public tk2dSprite objectShadow;
    public tk2dSprite objectShadowCustom;
    public BoxCollider2D objectCollider;
    public BoxCollider2D objectHitbox;
    public MeshRenderer objectMeshRenderer;

    // collisions
    private List<Agent> AgentCollisions = new List<Agent>();
    /// <summary>
    /// Frame number of the last wall hit that was handled. The starting value of -1 matches no real
    /// frame, so the first wall contact is always handled.
    /// </summary>
    private int wallHitFrame = -1;
    /// <summary>
    /// Parallel lists filled by FindTraps: potentialTrapTypes[i] holds the objectName of
    /// potentialTraps[i]. TrapOperate relies on both lists keeping the same length.
    /// </summary>
    public List<ObjectReal> potentialTraps = new List<ObjectReal>();
    public List<string> potentialTrapTypes = new List<string>();

    // agent stuff
    public Agent objectAgent;

    public PlayfieldObject dangerHelper;
    public PlayfieldObject pathingHelper;

    public bool activeObject;

    public ParticleSystem myParticleSystem;

    public bool hackingToolUsed;

    /// <summary>
    /// The object registers itself as soon as it is created, before its own Start runs.
    /// gc.objectRealCount is read and then incremented, so IDs count up 0, 1, 2 in creation order.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        objectRealID = gc.objectRealCount++;
        gc.objectRealDic.Add(objectRealID, this);
        gc.objectRealList.Add(this);
    }

    //base classes derived from PlayfieldObject
    protected virtual void Start()
    {

        // In multiplayer, only objects with a NetworkIdentity get an objectNetID. The forwarding
        // calls below send that id to the server.
        if (gc.multiplayerMode && GetComponent<NetworkIdentity>() != null)
        {
            objectNetID = GetComponent<NetworkIdentity>().netId;
        }

        playfieldObjectType = "ObjectReal";

        // get setup
        mainGUI = gc.mainGUI;
        worldSpaceGUI = gc.worldSpaceGUI;

        animator = GetComponent<Animator>();
        if (objectSprite != null)
        {
            tk2dAnimator = objectSprite.GetComponent<tk2dSpriteAnimator>();
        }

        if (transform.parent == null)
        {
            // Objects created without a parent are gathered under gc.objectRealsNest.
            transform.SetParent(gc.objectRealsNest.transform);
        }

        objectCollider = GetComponent<BoxCollider2D>();
        try
        {
            // The hit box is expected on the first child. With no children, GetChild throws and
            // the empty catch leaves objectHitbox null.
            objectHitbox = transform.GetChild(0).GetComponent<BoxCollider2D>();
        }
        catch { }
        if (objectHitbox != null)
        {
            try
            {
                objectMeshRenderer = objectHitbox.GetComponent<MeshRenderer>();
            }
            catch { }
        }
        objectInvDatabase = GetComponent<InvDatabase>();
        if (objectInvDatabase != null)
        {
            // Only objects that carry an InvDatabase are counted and registered as chests.
            chestID = gc.chestCount++;
            gc.chestDic.Add(chestID, this);
            gc.chestList.Add(this);
        }
        objectRealRealName = gc.nameDB.GetName(objectName, "Object");
        objectRealRealName2 = null;
        description = gc.nameDB.GetName(objectName, "Description");
        destroyForQuest = null;
        useForQuest = null;
        if (!removeClientVersion)
        {
            gc.spawnerMain.SetLighting(this);
        }
        // Floor objects and objects with no sprite get no shadow coroutine.
        if (spr != null && !OnFloor)
        {
            StartCoroutine(SpawnShadow());
        }

        //settings for non-server games (initial setup from starting positions)
        if (!gc.serverPlayer)
        {

            if (objectCollider != null)
            {
                objectCollider.size = startingBoxColliderSize;
                objectCollider.offset = startingBoxColliderOffset;
            }

            if (objectHitbox != null)
            {
                objectHitbox.size = startingSpriteBoxColliderSize;
                objectHitbox.offset = startingSpriteBoxColliderOffset;
            }

            if (destroyed)
            {
                DestroyObjectExtras();
            }

            if (objectAgentID != NetworkInstanceId.Invalid)
            {
                GameObject localAgent = ClientScene.FindLocalObject(objectAgentID);
                // If the agent does not exist on this client yet, FindLocalObject returns null and
                // objectAgent stays unset.
                if (localAgent != null)
                {
                    objectAgent = localAgent.GetComponent<Agent>();
                    objectAgent.assignedObjectReal = this;
                }
            }
        }
    }


    void OnCollisionEnter2D(Collision2D other)
    {
        CollisionEnter(other.collider, false);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger contacts are ignored while danger is set. Solid collisions get no such filter.
        if (danger == null)
        {
            CollisionEnter(other, true);
        }
    }

    /// <summary>
    /// Dispatches by the other collider's tag. Agents and item images are always handled; walls and
    /// other objects' sprites are handled only for moving objects. For example, a thrown moving
    /// object touching three wall tiles in one frame calls ObjectCollideWall once.
    /// </summary>
    public void CollisionEnter(Collider2D collider2D, bool isTrigger)
    {
        if (collider2D.CompareTag("Agent"))
        {
            Agent myAgent = collider2D.GetComponent<Agent>();
            if (gc.multiplayerMode)
            {
                // In multiplayer each agent's contact is handled on one machine. The server skips
                // player agents other than its own, and a client skips every agent except its
                // local player.
                if (gc.serverPlayer && myAgent.isPlayer != 0 && !myAgent.localPlayer)
                {
                    return;
                }
                else if (!gc.serverPlayer && !myAgent.localPlayer)
                {
                    return;
                }

            }
            // Agents with the DontTriggerFloorHazards trait cross floor objects without any hook
            // being called. The same test also guards the stay and exit handlers.
            if (!AgentCollisions.Contains(myAgent) && !(OnFloor && myAgent.statusEffects.hasTrait("DontTriggerFloorHazards")))
            {
                ObjectCollide(myAgent, isTrigger);
                AgentCollisions.Add(myAgent);
                StartCoroutine(AgentCollisionTimer(myAgent));
            }
        }
        else if (collider2D.CompareTag("ItemImage"))
        {
            // Item contacts are handled only by the server or in single-player.
            if (gc.multiplayerMode && !gc.serverPlayer)
            {
                return;
            }
            // The Item component sits on the parent of the collider tagged ItemImage.
            Item myItem = collider2D.transform.parent.GetComponent<Item>();
            ObjectCollide(myItem, isTrigger);
        }
        else if (movingObject)
        {
            // Walls are laid tile by tile, so the tiles met in one frame are one wall hit.
            if (collider2D.CompareTag("Wall") && wallHitFrame != Time.frameCount)
            {
                wallHitFrame = Time.frameCount;
                ObjectCollideWall(collider2D.gameObject, isTrigger);
            }
            else if (collider2D.CompareTag("ObjectRealSprite"))
            {
                // Sprite colliders of objects are children, so the other ObjectReal is found on
                // the collider's parent.
                ObjectReal otherObjectReal = collider2D.transform.parent.GetComponent<ObjectReal>();
                if (gc.multiplayerMode && !gc.serverPlayer)
                {
                    return;
                }
                // This object's own sprite collider is ignored.
                if (otherObjectReal != this)
                {
                    ObjectCollide(otherObjectReal, isTrigger);
                }
            }
        }
    }

    /// <summary>
    /// Ends the 0.05 s block on repeat ObjectCollide calls for one agent.
    /// </summary>
    private IEnumerator AgentCollisionTimer(Agent myAgent)
    {
        yield return new WaitForSeconds(0.05f);
        AgentCollisions.Remove(myAgent);
    }

    void OnCollisionStay2D(Collision2D other)
    {
        CollisionStay(other.collider, false);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (danger == null)
        {
            CollisionStay(other, true);
        }
    }

    /// <summary>
    /// Unlike CollisionEnter, stay and exit have no multiplayer filter and no debounce, so
    /// ObjectCollideStay runs on every stay callback for any agent.
    /// </summary>
    void CollisionStay(Collider2D collider2D, bool isTrigger)
    {
        if (collider2D.CompareTag("Agent"))
        {
            Agent myAgent = collider2D.GetComponent<Agent>();
            if (!(OnFloor && myAgent.statusEffects.hasTrait("DontTriggerFloorHazards")))
            {
                ObjectCollideStay(myAgent, isTrigger);
            }
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        CollisionExit(other.collider, false);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (danger == null)
        {
            CollisionExit(other, true);
        }
    }

    void CollisionExit(Collider2D collider2D, bool isTrigger)
    {
        if (collider2D.CompareTag("Agent"))
        {
            Agent myAgent = collider2D.GetComponent<Agent>();
            if (!(OnFloor && myAgent.statusEffects.hasTrait("DontTriggerFloorHazards")))
            {
                ObjectExit(myAgent, isTrigger);
            }
        }
    }

    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        // Base objects accept no item use and return false. Subclasses override this to accept
        // items.
        return false;
    }

    public virtual void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
    {

    }

    public virtual void ObjectCollideStay(PlayfieldObject collidingObject, bool isTrigger)
    {

    }

    public virtual void ObjectExit(PlayfieldObject collidingObject, bool isTrigger)
    {

    }

    public virtual void ObjectCollideWall(GameObject collidingObject, bool isTrigger)
    {

    }

    public virtual void Trap(Agent myAgent)
    {

    }

    /// <summary>
    /// Entry point for named actions, including those clients send with objectMult.ObjectAction.
    /// Each handled name runs the matching method below and then sets noMoreObjectActions.
    /// </summary>
    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

        switch (myAction)
        {
            case "MakeNonFunctional":
                MakeNonFunctional(null);
                noMoreObjectActions = true;
                break;
            case "MakeFunctional":
                MakeFunctional();
                noMoreObjectActions = true;
                break;
            case "LaptopHack":
                LaptopHack(causerAgent);
                noMoreObjectActions = true;
                break;
            case "HackingToolHack":
                HackingToolHack(causerAgent);
                noMoreObjectActions = true;
                break;
        }
    }

    /// <summary>
    /// With gc.serverPlayer true, this makes noise, plays the hack sound and particle, runs an
    /// ownership check, and starts HackOwnCheck. Otherwise it only sends "LaptopHack", which
    /// ObjectAction maps back to this method. The test reads agent.gc, not this object's gc.
    /// </summary>
    public void LaptopHack(Agent agent)
    {
        if (agent.gc.serverPlayer)
        {
            StartCoroutine(HackOwnCheck());
            gc.spawnerMain.SpawnNoise(tr.position, 1, agent, "Normal", agent);
            gc.audioHandler.Play(this, "Hack");
            SpawnParticleEffect("Hack", tr.position);
            gc.OwnCheck(agent, go, "Normal", 0);
        }
        else
        {
            agent.objectMult.ObjectAction(objectNetID, "LaptopHack");
        }
    }

    public void HackingToolHack(Agent agent)
    {
        // Unlike LaptopHack, this makes no noise, sound or particle and runs no immediate
        // ownership check; it only starts the repeating check.
        if (agent.gc.serverPlayer)
        {
            StartCoroutine(HackOwnCheck());
        }
        else
        {
            agent.objectMult.ObjectAction(objectNetID, "HackingToolHack");
        }
    }

    override public void Interact(Agent agent)
    {
        base.Interact(agent);
        playerInvDatabase = agent.GetComponent<InvDatabase>();
    }

    override public void InteractFar(Agent agent)
    {
        base.InteractFar(agent);
        playerInvDatabase = agent.GetComponent<InvDatabase>();
    }

    override public void Damage(PlayfieldObject damagerObject)
    {
        // Same as a hit that did not come from a client.
        Damage(damagerObject, false);
    }

    /// <summary>
    /// The base call always runs first. After that, everything depends on FindDamage and on
    /// damageAccumulates.
    /// </summary>
    public override void Damage(PlayfieldObject damagerObject, bool fromClient)
    {
        base.Damage(damagerObject, fromClient);
        int thisDamage = FindDamage(damagerObject, false, fromClient);
        // If FindDamage returns 9999, nothing below runs.
        if (thisDamage != 9999)
        {
            // For objects whose damage does not accumulate, the server hands this single hit's
            // damage to DamagedObject. A client forwards it only when its own local player made
            // the last hit.
            if (!damageAccumulates && !fromClient)
            {
                if (gc.serverPlayer)
                {
                    DamagedObject(damagerObject, thisDamage);
                }
                else if (!gc.serverPlayer && lastHitByAgent != null
                        && lastHitByAgent.localPlayer)
                {
                    lastHitByAgent.objectMult.CallCmdDamageObject(objectNetID, thisDamage);
                }
            }
            else
            {
                // The flash shows only for positive damage, and GhostBlaster bullets use their own
                // flash style. It runs even when fromClient is true.
                if (thisDamage > 0)
                {
                    if (damagerObject.bulletType == "GhostBlaster")
                    {
                        objectSprite.Flash("GhostBlaster");
                    }
                    else
                    {
                        objectSprite.Flash();
                    }
                }

                // When fromClient is true, only the flash above runs; the total is neither changed
                // nor forwarded.
                if (!fromClient)
                {
                    if (gc.serverPlayer)
                    {
                        // Example: damageTotal 10 and a hit of 5 set the total to 15, flag it for
                        // replication, and pass 15 to DamagedObject.
                        NetworkdamageTotal = damageTotal + thisDamage;
                        DamagedObject(damagerObject, damageTotal);
                    }
                    else if (!gc.serverPlayer && lastHitByAgent != null
                        && lastHitByAgent.localPlayer)
                    {
                        // A client sends the proposed new total rather than the hit. With
                        // damageTotal 10.7 and a hit of 5 it sends 15, because the cast drops the
                        // fraction before the addition.
                        lastHitByAgent.objectMult.CallCmdDamageObject(objectNetID, (int)damageTotal + thisDamage);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Raises justDamaged, yields one frame, then lowers it again.
    /// </summary>
    public IEnumerator JustDamaged()
    {
        justDamaged = true;
        yield return null;
        justDamaged = false;
    }

    /// <summary>
    /// Receives either a single hit's damage or the running total, depending on damageAccumulates.
    /// The base does nothing.
    /// </summary>
    public virtual void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {

    }

    public override void DestroyMe()
    {
        // Routes through the overload below, which repeats the same guard.
        if (!destroying)
        {
            DestroyMe(null);
        }
    }

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        if (!destroying)
        {
            StartCoroutine(DestroyMe2(damagerObject));
        }
    }

    /// <summary>
    /// Applies one Damage call rather than destroying the object directly, then makes noise near
    /// the hit position. With a causer, it also runs the ownership check and shakes the causer's
    /// screen.
    /// </summary>
    public void DestroyMeGeneric(PlayfieldObject damagerObject, Agent causerAgent)
    {
        Damage(damagerObject);
        gc.spawnerMain.SpawnNoise(FindDamageNoisePos(tr.position), noiseHitVol, null, "Normal", causerAgent);
        if (causerAgent != null)
        {
            gc.OwnCheck(causerAgent, go, "Normal", 0);
            gc.ScreenShake(0.2f, 80, Vector2.zero, causerAgent);
        }
    }

    /// <summary>
    /// Runs in stages. First the flash, layer change, graph tags, quest credit and sound happen at
    /// once. Then, after 0.05 s, come the spill, wreckage, stats and particle shutdown. Finally the
    /// DestroyMe3 hook and the base teardown run.
    /// </summary>
    public IEnumerator DestroyMe2(PlayfieldObject damagerObject)
    {
        // This is set before any yield, so the DestroyMe guards refuse further calls during the
        // wait below.
        destroying = true;

        objectSprite.Flash();

        go.layer = 1;

        // Chooses the tag written into the graph update for this object's area. An outside door
        // that was locked or of type DoorNoEntry gets 8, a window gets 8 with modifyTag enabled,
        // and everything else gets 0. Apply then pushes the change.
        if (objectName == "Door")
        {
            // The cast needs a Door component on any object named "Door".
            Door myDoor = (Door)this;
            if (myDoor.wasLocked == true || myDoor.doorType == "DoorNoEntry")
            {
                if (myDoor.outsideDoor == true)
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
        }
        else if (objectName == "Window")
        {
            graphUpdateScene.modifyTag = true;
            graphUpdateScene.setTag = 8;
        }
        else
        {
            graphUpdateScene.setTag = 0;
        }
        graphUpdateScene.Apply();

        // playerTally is indexed from zero while player numbers start at 1, so player 1 fills slot
        // 0.
        if (destroyForQuest != null && lastHitByAgent != null && lastHitByAgent.isPlayer > 0)
        {
            destroyForQuest.playerTally[lastHitByAgent.isPlayer - 1]++;
        }

        if (!noDestroySound)
        {
            gc.audioHandler.Play(this, "ObjectDestroy");
        }

        // Everything after this line runs 0.05 s later, after the flash, graph change and sound.
        yield return new WaitForSeconds(0.05f);

        // Only the server spills items. Each spilled item is marked pickable and inherits this
        // object's chunk, sector, explosion and source.
        if (objectInvDatabase != null && canSpill && gc.serverPlayer)
        {
            //spill items from inventory
            foreach (InvItem item in objectInvDatabase.InvItemList)
            {
                // Entries with no name, or with doSpill false, are not spilled.
                if (item.invItemName != null && item.doSpill == true)
                {
                    Item spawnedItem = gc.spawnerMain.SpillItem(transform.position, item);
                    spawnedItem.SetCantPickUp(false);
                    spawnedItem.containerExplosion = damagerExplosion;
                    spawnedItem.NetworkstartingChunk = startingChunk;
                    spawnedItem.NetworkstartingSector = startingSector;
                    if (item.canHaveStartingOwner)
                    {
                        spawnedItem.startingOwner = owner;
                    }
                    spawnedItem.source = this;
                }
            }
        }

        //spawn wreckages
        if (noWreckage == false && notRealObject == false)
        {
            // One InvItem is reused for all five pieces. Its sprite is reloaded before each spawn,
            // so a door produces pieces with sprites DoorWreckage1 through DoorWreckage5.
            InvItem wreckageItem = new InvItem();
            wreckageItem.invItemName = "Wreckage";
            wreckageItem.SetupDetails(false);

            //wreckage 1
            wreckageItem.LoadItemSprite(objectName + "Wreckage1");
            gc.spawnerMain.SpawnWreckage(tr.position, wreckageItem, this, damagerObject, false);

            //wreckage 2
            wreckageItem.LoadItemSprite(objectName + "Wreckage2");
            gc.spawnerMain.SpawnWreckage(tr.position, wreckageItem, this, damagerObject, false);

            //wreckage 3
            wreckageItem.LoadItemSprite(objectName + "Wreckage3");
            gc.spawnerMain.SpawnWreckage(tr.position, wreckageItem, this, damagerObject, false);

            //wreckage 4
            wreckageItem.LoadItemSprite(objectName + "Wreckage4");
            gc.spawnerMain.SpawnWreckage(tr.position, wreckageItem, this, damagerObject, false);

            //wreckage 5
            wreckageItem.LoadItemSprite(objectName + "Wreckage5");
            gc.spawnerMain.SpawnWreckage(tr.position, wreckageItem, this, damagerObject, false);

            gc.spawnerMain.SpawnParticleEffect("ObjectDestroyedSmoke", tr.position, 0);

        }
        // Only real objects destroyed by a local player count toward destruction stats.
        if (notRealObject == false && lastHitByAgent != null && lastHitByAgent.isPlayer > 0 && lastHitByAgent.localPlayer)
        {
            gc.stats.destruction[lastHitByAgent.isPlayer]++;
        }
        // Emission is switched off rather than destroying the effect, so particles already emitted
        // can play out.
        if (attachedParticleEffect != null)
        {
            var myParticleSystem = attachedParticleEffect.GetComponent<ParticleSystem>();
            var emission = myParticleSystem.emission;
            emission.enabled = false;
        }

        // Any exception from StopInteraction is swallowed, so teardown still reaches DestroyMe3
        // and base.DestroyMe.
        try
        {
            StopInteraction();
        }
        catch { }
        DestroyMe3();
        base.DestroyMe();
    }

    public virtual void DestroyMe3()
    {

    }

    /// <summary>
    /// Starts one coroutine for every registered object. Each coroutine waits a frame, so the
    /// switching happens after this loop over gc.objectRealDic has finished.
    /// </summary>
    public void SwitchLinkOperate(string type, string state, Agent myAgent)
    {
        foreach (KeyValuePair<int, ObjectReal> entry in gc.objectRealDic)
        {
            ObjectReal otherObject = entry.Value;
            StartCoroutine(SwitchLinkOperate2(type, state, myAgent, otherObject));
        }
    }

    IEnumerator SwitchLinkOperate2(string type, string state, Agent myAgent, ObjectReal otherObject)
    {
        yield return null;
        // Links objects that share this object's starting chunk, or share a starting sector that
        // is not 0.
        if (otherObject.startingChunk == startingChunk || (otherObject.startingSector == startingSector && startingSector != 0))
        {
            if (otherObject.objectName == "Door")
            {
                // Throughout this method, a null type acts on every kind. A null state toggles,
                // and "On" and "Off" force a setting. Any other state does nothing for the kinds
                // that read it.
                if (type == "Doors" || type == null)
                {
                    Door myDoor = (Door)otherObject;
                    // Only doors marked wasLocked are switched.
                    if (myDoor.wasLocked == true)
                    {
                        if (state == null)
                        {
                            myDoor.ToggleLock();
                        }
                        else if (state == "On")
                        {
                            myDoor.Lock();
                            myDoor.CloseDoor(myAgent, true);
                        }
                        else if (state == "Off")
                        {
                            // "Off" disarms a door that had a detonator placed at start instead of
                            // unlocking it. In both cases the door then opens.
                            if (myDoor.placedDetonatorInitial)
                            {
                                myDoor.Disarm();
                            }
                            else
                            {
                                myDoor.Unlock();
                            }
                            myDoor.OpenDoor(myAgent, true);
                        }
                    }
                }
            }
            // Switch floors, gas vents, trap doors, crushers and safes ignore state and perform
            // their one action.
            if (otherObject.objectName == "SwitchFloor")
            {
                if (type == "SwitchFloors" || type == null)
                {
                    SwitchFloor mySwitchFloor = (SwitchFloor)otherObject;
                    mySwitchFloor.SwitchOn(myAgent);
                }
            }
            if (otherObject.objectName == "GasVent")
            {
                if (type == "GasVents" || type == null)
                {
                    GasVent myGasVent = (GasVent)otherObject;
                    myGasVent.Operate(myAgent);
                }
            }
            if (otherObject.objectName == "TrapDoor")
            {
                if (type == "TrapDoors" || type == null)
                {
                    TrapDoor myTrapDoor = (TrapDoor)otherObject;
                    myTrapDoor.OpenTrapDoor(false);
                }
            }
            if (otherObject.objectName == "Crusher")
            {
                if (type == "Crushers" || type == null)
                {
                    Crusher myCrusher = (Crusher)otherObject;
                    // The crusher is given this object's interactingAgent, not myAgent.
                    myCrusher.Crush(interactingAgent);
                }
            }
            if (otherObject.objectName == "LaserEmitter")
            {
                if (type == "LaserEmitters" || type == null)
                {
                    LaserEmitter myLaserEmitter = (LaserEmitter)otherObject;
                    if (state == null)
                    {
                        myLaserEmitter.ToggleLaser();
                    }
                    else if (state == "On")
                    {
                        myLaserEmitter.LaserOn();
                    }
                    else if (state == "Off")
                    {
                        myLaserEmitter.LaserOff();
                    }
                }
            }
            if (otherObject.objectName == "FireSpewer")
            {
                if (type == "FireSpewers" || type == null)
                {
                    FireSpewer myFireSpewer = (FireSpewer)otherObject;
                    if (state == null)
                    {
                        myFireSpewer.ToggleFunctional();
                    }
                    else if (state == "On")
                    {
                        myFireSpewer.MakeFunctional();
                    }
                    else if (state == "Off")
                    {
                        myFireSpewer.MakeNonFunctional(null);
                    }
                }
            }
            if (otherObject.objectName == "SecurityCam")
            {
                if (type == "SecurityCams" || type == null)
                {
                    SecurityCam mySecurityCam = (SecurityCam)otherObject;
                    if (state == null)
                    {
                        mySecurityCam.ToggleFunctional();
                    }
                    else if (state == "On")
                    {
                        mySecurityCam.MakeFunctional();
                    }
                    else if (state == "Off")
                    {
                        mySecurityCam.MakeNonFunctional(null);
                    }
                }
            }
            if (otherObject.objectName == "Turret")
            {
                if (type == "Turrets" || type == null)
                {
                    Turret myTurret = (Turret)otherObject;
                    if (state == null)
                    {
                        myTurret.ToggleFunctional();
                    }
                    else if (state == "On")
                    {
                        myTurret.MakeFunctional();
                    }
                    else if (state == "Off")
                    {
                        myTurret.MakeNonFunctional(null);
                    }
                }
            }
            if (otherObject.objectName == "Safe")
            {
                if (type == "Safes" || type == null)
                {
                    Safe mySafe = (Safe)otherObject;
                    mySafe.UnlockSafe();
                }
            }
        }
    }

    /// <summary>
    /// On a client, the base only asks the server to run this action through ObjectAction. On the
    /// server the base does nothing, and overrides provide the effect.
    /// </summary>
    public virtual void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        if (!gc.serverPlayer)
        {
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "MakeNonFunctional");
        }
    }

    public virtual void MakeFunctional()
    {
        if (!gc.serverPlayer)
        {
            gc.playerAgent.objectMult.ObjectAction(objectNetID, "MakeFunctional");
        }
    }

    /// <summary>
    /// Restarts the animation from normalized time 0; layer -1 plays the first state with that
    /// name. In multiplayer the animation is then relayed through the causer's objectMult.
    /// </summary>
    public void PlayAnim(string animType, Agent causerAgent)
    {
        animator.Play(animType, -1, 0f);
        if (gc.multiplayerMode)
        {
            if (gc.serverPlayer && causerAgent == null)
            {
                causerAgent = gc.playerAgent;
            }

            // A client relays only animations caused by its own local player. On the server, any
            // causer relays, and a null causer is replaced by the host's player agent.
            if (!gc.serverPlayer && !causerAgent.localPlayer)
            {
                return;
            }
            causerAgent.objectMult.PlayObjectAnim(this, animType);
        }
    }

    /// <summary>
    /// Changes the sprite locally, then the server mirrors it to clients.
    /// </summary>
    public void SetObjectSprite(string newSprite)
    {
        spr.SetSprite(spr.GetSpriteIdByName(newSprite));
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            objectMult.SetObjectSprite(newSprite);
        }
    }

    public void SpawnParticleEffect(string effectType, Vector3 particlePosition)
    {
        // Keeps a reference in attachedParticleEffect so DestroyMe2 can stop its emission.
        attachedParticleEffect = gc.spawnerMain.SpawnParticleEffect(effectType, particlePosition, 0).GetComponent<ParticleEffect>();
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            objectMult.SpawnParticleEffect(effectType, particlePosition);
        }
    }

    public void PlayObjectSpriteEffect(string effectType)
    {
        // Only "FlashingRepeatedly" has a local effect. On the server, any name is still mirrored
        // to clients.
        switch (effectType)
        {
            case "FlashingRepeatedly":
                startedFlashing = true;
                objectSprite.flashingRepeatedly = true;
                break;
        };
        if (gc.multiplayerMode && gc.serverPlayer)
        {
            objectMult.PlayObjectSpriteEffect(effectType);
        }
    }

    /// <summary>
    /// Waits for the level to finish loading, then collects every registered trap-type object in
    /// the same chunk or the same nonzero sector whose extraVar equals this object's. Laser
    /// emitters then finish their setup, because it needs the list.
    /// </summary>
    public IEnumerator FindTraps()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }
        foreach (KeyValuePair<int, ObjectReal> entry in gc.objectRealDic)
        {
            ObjectReal otherObject = entry.Value;
            if (startingChunk == entry.Value.startingChunk || (startingSector == entry.Value.startingSector && startingSector != 0))
            {
                if (otherObject.objectName == "DartTrap" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add("DartTrap");
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "Crusher" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add("Crusher");
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "TrapDoor" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add("TrapDoor");
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "Turret" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add("Turret");
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "FireSpewer" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add("FireSpewer");
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "FlameGrate" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add("FlameGrate");
                    potentialTraps.Add(otherObject);
                }
                else if (otherObject.objectName == "GasVent" && extraVar == otherObject.extraVar)
                {
                    potentialTrapTypes.Add("GasVent");
                    potentialTraps.Add(otherObject);
                }
            }
        }

        if (objectName == "LaserEmitter")
        {
            //after finding potential traps, do additional setup
            LaserEmitter myLaserEmitter = (LaserEmitter)this;
            myLaserEmitter.SetupAfterLoadComplete();
        }
    }

    /// <summary>
    /// Picks one trap type at random and fires every trap of that type that is not destroyed or
    /// being destroyed. A type is listed once per trap, so types with more traps are likelier.
    /// Example: two DartTraps and one Turret give DartTrap a 2 in 3 chance, and then both darts
    /// fire.
    /// </summary>
    public void TrapOperate(Agent myAgent)
    {
        if (potentialTraps.Count > 0)
        {
            // The integer overload of Random.Range excludes its upper bound, so the index stays in
            // range.
            string thisPotentialTrapType = potentialTrapTypes[Random.Range(0, potentialTraps.Count)];
            for (int i = 0; i < potentialTraps.Count; i++)
            {
                if (potentialTraps[i].objectName == thisPotentialTrapType
                    && potentialTraps[i].destroyed == false
                    && potentialTraps[i].destroying == false)
                {
                    potentialTraps[i].Trap(myAgent);
                }
            }
        }
    }

    /// <summary>
    /// Returns false while functional. Otherwise it makes interactingAgent say the broken line,
    /// ends the interaction, and returns true, so interactingAgent must be set.
    /// </summary>
    public bool isBroken()
    {
        if (functional)
        {
            return false;
        }
        else
        {
            interactingAgent.SayDialogue("ObjectBroken");
            StopInteraction();
            return true;
        }
    }

    /// <summary>
    /// Always waits at least one frame; clients also wait for loading to finish. It then builds the
    /// plain shadow unless noShadow is set, and the custom shadow when customShadow is set.
    /// </summary>
    public IEnumerator SpawnShadow()
    {
        yield return null;

        //don't spawn shadows until the level is loaded
        if (!gc.serverPlayer)
        {
            while (!gc.loadComplete)
            {
                yield return null;
            }
        }


        if (noShadow == false)
        {
            // The shadow is parented to the sprite, offset slightly, and given the sprite frame
            // the object shows at this moment.
            objectShadow = Instantiate(gc.spawnerMain.objectShadowPrefab, tr.position, Quaternion.Euler(0, 0, 0));
            objectShadow.transform.parent = spr.transform;
            objectShadow.transform.localPosition = new Vector3(0.04f, 0.04f, 0);
            objectShadow.SetSprite(spr.GetSpriteIdByName(spr.CurrentSprite.name));
            // For objects mirrored by a negative x scale, the shadow's local scale is reset to 1.
            if (tr.localScale.x < 0)
            {
                objectShadow.transform.localScale = new Vector3(1, 1, 1);
            }
            // The material is copied first, so changing its shader affects only this shadow and
            // not the spawner's shared material.
            Material litObjectShaderMaterial = Instantiate(gc.spawnerMain.normalObjectShaderMaterial);
            litObjectShaderMaterial.shader = gc.litShader;
            objectShadow.GetComponent<Renderer>().sharedMaterial = litObjectShaderMaterial;
        }
        if (customShadow)
        {
            objectShadowCustom = Instantiate(gc.spawnerMain.objectShadowPrefab, tr.position, Quaternion.Euler(0, 0, 0));
            objectShadowCustom.transform.parent = spr.transform;
            objectShadowCustom.transform.localPosition = new Vector3(0, -0.08f, 0);
            // The custom shadow is tinted black at alpha 96 and uses the current sprite name plus
            // "Shadow", or "DoorShadow" for doors.
            objectShadowCustom.color = new Color32(0, 0, 0, 96);
            if (objectName == "Door")
            {
                objectShadowCustom.SetSprite(spr.GetSpriteIdByName("DoorShadow"));
            }
            else
            {
                objectShadowCustom.SetSprite(spr.GetSpriteIdByName(spr.CurrentSprite.name + "Shadow"));
            }
            if (tr.localScale.x < 0)
            {
                objectShadowCustom.transform.localScale = new Vector3(1, 1, 1);
            }
            Material litObjectShaderMaterial = Instantiate(gc.spawnerMain.normalObjectShaderMaterial);
            litObjectShaderMaterial.shader = gc.litShader;
            objectShadowCustom.GetComponent<Renderer>().sharedMaterial = litObjectShaderMaterial;
        }
    }

    /// <summary>
    /// Removes at most one interest pointing at this object from each agent.
    /// </summary>
    public void RemoveAgentInterests()
    {
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            Agent myAgent = gc.agentList[i];
            foreach (Interest thisInterest in myAgent.interests)
            {
                if (thisInterest.playfieldObject == this)
                {
                    myAgent.interests.Remove(thisInterest);
                    // The break leaves the foreach right after Remove, because advancing the
                    // enumerator of a modified list throws.
                    break;
                }
            }
        }
    }

    //puts quest items in chest after quest is assigned
    public void FillChestAfterQuestAssigned()
    {
        foreach (Quest myQuest in gc.quests.mainQuestList)
        {
            if (myQuest.chunkTarget == startingChunk && myQuest.questType != "Retrieve"
                                                && myQuest.questType != "RetrieveDontKill" && myQuest.questType != "FindBombs"
                || (myQuest.chunkQuestGiver == startingChunk || myQuest.chunkQuestEnder == startingChunk))
            {
                objectInvDatabase.ClearInventory();
                objectInvDatabase.FillChest(true);
            }
        }
    }

    /// <summary>
    /// Undoes the Awake registration, drops agent interests, reapplies the graph update, and
    /// destroys the GameObject.
    /// </summary>
    public void RemoveMe()
    {
        RemoveAgentInterests();
        gc.playfieldObjectDic.Remove(UID);
        gc.objectRealDic.Remove(objectRealID);
        gc.objectRealList.Remove(this);
        graphUpdateScene.Apply();
        Destroy(gameObject);
    }

    /// <summary>
    /// Unregisters the object like RemoveMe but keeps the GameObject. It strips the extras and sets
    /// the sprite to "Clear" instead of destroying it.
    /// </summary>
    public void RemoveMeLight()
    {
        RemoveAgentInterests();
        gc.playfieldObjectDic.Remove(UID);
        gc.objectRealDic.Remove(objectRealID);
        gc.objectRealList.Remove(this);
        graphUpdateScene.Apply();
        DestroyObjectExtras();
        spr.SetSprite("Clear");
    }

    protected IEnumerator RemoveAtStartOfLevel()
    {
        // do-while waits at least one frame, even when loading has already finished.
        do
        {
            yield return null;
        } while (!gc.loadComplete);

        RemoveMe();
    }

    //remove objects when a quest is going to be spawned into that chunk
    protected IEnumerator RemoveIfChunkHasQuest()
    {
        do
        {
            yield return null;
        } while (!gc.loadComplete);

        foreach (Quest myQuest in gc.quests.mainQuestList)
        {
            if (myQuest.chunkTarget == startingChunk && myQuest.questType != "Retrieve"
                                                     && myQuest.questType != "RetrieveDontKill" && myQuest.questType != "FindBombs"
                || (myQuest.chunkQuestGiver == startingChunk || myQuest.chunkQuestEnder == startingChunk))
            {
                //remove safe combinations from starting chunk agents before spawning in safe object setup to do list
                for (int i = 0; i < gc.agentList.Count; i++)
                {
                    Agent myAgent = gc.agentList[i];
                    if (myAgent.startingChunk == startingChunk && myAgent.inventory.HasItem("SafeCombination"))
                    {
                        InvItem thisItem = myAgent.inventory.FindItem("SafeCombination");
                        myAgent.inventory.DestroyItem(thisItem);
                    }
                }
                RemoveMe();
            }
        }
    }

    //remove materials that are used to make an item only if player doesn't have a quest
    //to make an object at thsi time
    protected IEnumerator RemoveUseObjectIfNoQuest()
    {
        do
        {
            yield return null;
        } while (!gc.loadComplete);

        if (useForQuest == null)
        {
            RemoveMe();
        }

    }

    // remove objects if they're near another object and outside
    protected IEnumerator RemoveIfNextToObject()
    {
        do
        {
            yield return null;
        } while (!gc.loadComplete);

        bool doRemove = false;
        if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x + 0.88f, tr.position.y), "ObjectReal", "Any")
            && !gc.tileInfo.IsIndoors(new Vector3(tr.position.x + 0.64f, tr.position.y, 0)))
        {
            doRemove = true;
        }
        else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x - 0.88f, tr.position.y), "ObjectReal", "Any")
            && !gc.tileInfo.IsIndoors(new Vector3(tr.position.x - 0.64f, tr.position.y, 0)))
        {
            doRemove = true;
        }
        else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + 0.64f), "ObjectReal", "Any")
            && !gc.tileInfo.IsIndoors(new Vector3(tr.position.x, tr.position.y + 0.88f, 0)))
        {
            doRemove = true;
        }
        else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - 0.64f), "ObjectReal", "Any")
            && !gc.tileInfo.IsIndoors(new Vector3(tr.position.x, tr.position.y - 0.88f, 0)))
        {
            doRemove = true;
        }


        if (doRemove)
        {
            RemoveMe();
        }
    }

    /// <summary>
    /// Only the server spawns the agent. Clients learn of it through objectAgentID in Start.
    /// </summary>
    public IEnumerator SpawnObjectAgentAtStart()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }
        if (gc.serverPlayer)
        {
            objectAgent = gc.spawnerMain.SpawnAgent(tr.position, this, "ObjectAgent", this);
        }
    }

    /// <summary>
    /// On a client this spawns nothing and returns the current objectAgent, which may be null.
    /// </summary>
    public Agent SpawnObjectAgent()
    {
        if (gc.serverPlayer)
        {
            objectAgent = gc.spawnerMain.SpawnAgent(tr.position, this, "ObjectAgent", this);
        }
        return objectAgent;
    }

    /// <summary>
    /// Marks the agent dead, which is replicated through Networkdead, makes it disappear, and drops
    /// the reference. Calling it with no agent does nothing.
    /// </summary>
    public void RemoveObjectAgent()
    {
        if (objectAgent != null)
        {
            objectAgent.Networkdead = true;
            objectAgent.statusEffects.Disappear();
            objectAgent = null;
        }
    }

    /// <summary>
    /// Records the user, and a player user adds one to useForQuest's tally, so useForQuest must be
    /// set for players.
    /// </summary>
    public void UseObjectForQuest(Agent myAgent)
    {
        usedQuestObject = myAgent;
        if (usedQuestObject.isPlayer > 0)
        {
            useForQuest.playerTally[usedQuestObject.isPlayer - 1]++;
        }
    }

    /// <summary>
    /// Runs the ownership check at least once, then every 0.4 s until interactingAgent becomes
    /// null.
    /// </summary>
    public IEnumerator HackOwnCheck()
    {
        do
        {
            gc.OwnCheck(interactingAgent, go, "Normal", 0);
            yield return new WaitForSeconds(0.4f);
        }
        while (interactingAgent != null);
    }

    public void TreasureBonus(Agent myAgent)
    {

    }

    public void SetLightBrightness()
    {

    }
    void UNetVersion()
    {} // Generated by UNET

    /// <summary>
    /// Each setter goes through SetSyncVar with its own dirty bit. These run from bit 10 for
    /// direction up to bit 19 for objectAgentID, and OnSerialize reads the bits.
    /// </summary>
    public string Networkdirection {
        get {
            return direction;
        }
        set {
            SetSyncVar(value, ref direction, 1u << 10);
        }
    }

    public Vector2 NetworkstartingBoxColliderSize {
        get {
            return startingBoxColliderSize;
        }
        set {
            SetSyncVar(value, ref startingBoxColliderSize, 1u << 11);
        }
    }

    public Vector2 NetworkstartingBoxColliderOffset {
        get {
            return startingBoxColliderOffset;
        }
        set {
            SetSyncVar(value, ref startingBoxColliderOffset, 1u << 12);
        }
    }

    public Vector2 NetworkstartingSpriteBoxColliderSize {
        get {
            return startingSpriteBoxColliderSize;
        }
        set {
            SetSyncVar(value, ref startingSpriteBoxColliderSize, 1u << 13);
        }
    }

    public Vector2 NetworkstartingSpriteBoxColliderOffset {
        get {
            return startingSpriteBoxColliderOffset;
        }
        set {
            SetSyncVar(value, ref startingSpriteBoxColliderOffset, 1u << 14);
        }
    }

    public bool Networkdestroyed {
        get {
            return destroyed;
        }
        set {
            SetSyncVar(value, ref destroyed, 1u << 15);
        }
    }

    public bool NetworkcantMakeFollowersAttack {
        get {
            return cantMakeFollowersAttack;
        }
        set {
            SetSyncVar(value, ref cantMakeFollowersAttack, 1u << 16);
        }
    }

    public int NetworkdamageThreshold {
        get {
            return damageThreshold;
        }
        set {
            SetSyncVar(value, ref damageThreshold, 1u << 17);
        }
    }

    public float NetworkdamageTotal {
        get {
            return damageTotal;
        }
        set {
            SetSyncVar(value, ref damageTotal, 1u << 18);
        }
    }

    public NetworkInstanceId NetworkobjectAgentID {
        get {
            return objectAgentID;
        }
        set {
            SetSyncVar(value, ref objectAgentID, 1u << 19);
        }
    }

    /// <summary>
    /// Appends this class's SyncVars after whatever the base wrote, so OnDeserialize must read them
    /// after the base in the same order.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool wroteSyncVar = base.OnSerialize(writer, forceAll);

        // For a full update, all ten values are written with no mask. This matches the
        // initialState branch of OnDeserialize.
        if (forceAll)
        {
            writer.Write(direction);
            writer.Write(startingBoxColliderSize);
            writer.Write(startingBoxColliderOffset);
            writer.Write(startingSpriteBoxColliderSize);
            writer.Write(startingSpriteBoxColliderOffset);
            writer.Write(destroyed);
            writer.Write(cantMakeFollowersAttack);
            // The int is stored as a packed unsigned value and cast back to int when read.
            writer.WritePackedUInt32((uint) damageThreshold);
            writer.Write(damageTotal);
            writer.Write(objectAgentID);
            return true;
        }
        // The mask is written once, just before the first dirty value, and each dirty value
        // follows in bit order.
        bool wroteSyncVarHere = false;
        if ((syncVarDirtyBits & 1u << 10) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.Write(direction);
        }
        if ((syncVarDirtyBits & 1u << 11) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.Write(startingBoxColliderSize);
        }
        if ((syncVarDirtyBits & 1u << 12) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.Write(startingBoxColliderOffset);
        }
        if ((syncVarDirtyBits & 1u << 13) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.Write(startingSpriteBoxColliderSize);
        }
        if ((syncVarDirtyBits & 1u << 14) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.Write(startingSpriteBoxColliderOffset);
        }
        if ((syncVarDirtyBits & 1u << 15) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.Write(destroyed);
        }
        if ((syncVarDirtyBits & 1u << 16) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.Write(cantMakeFollowersAttack);
        }
        if ((syncVarDirtyBits & 1u << 17) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.WritePackedUInt32((uint) damageThreshold);
        }
        if ((syncVarDirtyBits & 1u << 18) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.Write(damageTotal);
        }
        if ((syncVarDirtyBits & 1u << 19) != 0)
        {
            if (!wroteSyncVarHere)
            {
                writer.WritePackedUInt32 (syncVarDirtyBits);
                wroteSyncVarHere = true;
            }
            writer.Write(objectAgentID);
        }
        // With nothing dirty here, the mask is still written, because the reader always reads one
        // on a non-initial update.
        if (!wroteSyncVarHere)
        {
            writer.WritePackedUInt32 (syncVarDirtyBits);
        }
        return wroteSyncVarHere | wroteSyncVar;
    }

    /// <summary>
    /// Reads in exactly the order OnSerialize writes: all ten values for the initial state,
    /// otherwise a mask followed by only the values whose bits are set.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        if (initialState)
        {
            direction = reader.ReadString();
            startingBoxColliderSize = reader.ReadVector2();
            startingBoxColliderOffset = reader.ReadVector2();
            startingSpriteBoxColliderSize = reader.ReadVector2();
            startingSpriteBoxColliderOffset = reader.ReadVector2();
            destroyed = reader.ReadBoolean();
            cantMakeFollowersAttack = reader.ReadBoolean();
            damageThreshold = (int)reader.ReadPackedUInt32();
            damageTotal = reader.ReadSingle();
            objectAgentID = reader.ReadNetworkId();
            return;
        }
        // This local mask shadows the field of the same name, so only the bits sent in this
        // message decide what is read.
        int syncVarDirtyBits = (int)reader.ReadPackedUInt32();
        if ((syncVarDirtyBits & (1u << 10)) != 0)
        {
            direction = reader.ReadString();
        }
        if ((syncVarDirtyBits & (1u << 11)) != 0)
        {
            startingBoxColliderSize = reader.ReadVector2();
        }
        if ((syncVarDirtyBits & (1u << 12)) != 0)
        {
            startingBoxColliderOffset = reader.ReadVector2();
        }
        if ((syncVarDirtyBits & (1u << 13)) != 0)
        {
            startingSpriteBoxColliderSize = reader.ReadVector2();
        }
        if ((syncVarDirtyBits & (1u << 14)) != 0)
        {
            startingSpriteBoxColliderOffset = reader.ReadVector2();
        }
        if ((syncVarDirtyBits & (1u << 15)) != 0)
        {
            destroyed = reader.ReadBoolean();
        }
        if ((syncVarDirtyBits & (1u << 16)) != 0)
        {
            cantMakeFollowersAttack = reader.ReadBoolean();
        }
        if ((syncVarDirtyBits & (1u << 17)) != 0)
        {
            damageThreshold = (int)reader.ReadPackedUInt32();
        }
        if ((syncVarDirtyBits & (1u << 18)) != 0)
        {
            damageTotal = reader.ReadSingle();
        }
        if ((syncVarDirtyBits & (1u << 19)) != 0)
        {
            objectAgentID = reader.ReadNetworkId();
        }
    }
}
