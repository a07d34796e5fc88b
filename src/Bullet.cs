using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : PlayfieldObject
{
	public Agent agent; //the agent that shot the bullet

	public ObjectReal objectReal; //the realObject that shot the bullet (turret)

	public int bulletID; //unique Bullet id for identification after creation

	public int bulletNetID; //net ID for network stuff

	public int belongsToUID; //unique identification number for the player...used to identify teh owner of the bullet

	public int damage; //how much damage does it do?

	public int damageMod; //how much to modify the damage, this is based upon the damage the gun itself does

	public int speed; //how fast does it move each turn? (turns/second)

	public float timeSinceLaunch; //time since created through frames

	public float timeToDamage; //used for various types of timestamps for damage like laser, flames, etc

	public string cameFromWeapon; //the name of the weapon the gun shot from

	public InvItem gun; //the actual Gun object the bullet was shot from

	public float myParticleScale; //the size of the particles ejected

	public bool doingFakeHit; //the bullet has been registered as shot, the server is determining if in fact the target has been hit or not

	public bool fakeDestroyed; //bullet that has been determined as not damaging anything, but still useful for light visuals (flamethrower)

	public bool playedBulletHitEffect;

	public bool mustExplode; //the bullet will be made to explode, either by agent AI, or by alerted from player hit, etc

	public bool explosionFromNonLocalPlayer; //used to determine if DestroyMe will attempt to create the explosion itself, or if it is created from another script


	bool exploding; //will the rocket create an explosion or not. The rocket can only create one explosion at the end of its life

	string substance; //the substance on the floor that the bullet will burn?

	[NonSerialized] public GameObject particles; //the little particles that the bullet leaves with a few frames

	public bool fireParticlesStopped;

	public string statusEffect; //applies a timed status effect at the end of the bullets' life

	public Vector3 particleStoppingPoint;

	public Transform dirHelper;

	public Movement movement;

	[NonSerialized] public TileInfo tileInfo;

	[NonSerialized] public BulletHitbox bulletHitboxScript; //the collider script used for the bullet

	BoxCollider2D bulletHitbox; //the collider for the bullet

	tk2dSprite bulletSprite;

	RaycastHit2D[] hitsAlloc;


	public LayerMask myLayerMask;

	public float stoppingPointDistance; //distance to where the bullet will stop when it hits a wall. used for flamethrower etc.

	public PlayfieldObject stoppingPointObject; //the playfield object that the bullet will stop at. calculated by FindStoppingPoint()


	[NonSerialized] public bool bulletFireStopped;

    protected override void Awake()
    {
        base.Awake();

        movement = GetComponent<Movement>();
        // Holds up to 20 hits per ray cast; RaycastNonAlloc drops any further hits, so a crowded
        // line of sight can miss a farther collider.
        hitsAlloc = new RaycastHit2D[20];

        dirHelper = tr.FindChild("DirHelper").transform;
        NetworkobjectName = "Bullet";

        tileInfo = gc.GetComponent<TileInfo>();

        this.transform.SetParent(gc.bulletsNest.transform);

        bulletSprite = transform.GetChild(0).GetComponent<tk2dSprite>();
        bulletHitboxScript = bulletSprite.GetComponent<BulletHitbox>();

        if (gc.scaledDown) {
            this.transform.localScale = new Vector3(0.66f, 0.66f, 1f);
        }
    }

    void OnEnable() {
        // Every enable takes a fresh id from the shared counter, so pooled bullets never reuse an
        // id already placed in bulletDic. Reusing one would make Add throw on a duplicate key.
        bulletID = gc.bulletCount++;
        gc.bulletDic.Add(bulletID, this);
        gc.bulletList.Add(this);

        // Pooled bullets keep their old field values, so every per-shot field is reset here before
        // SetupBullet or the shooter fills it in again.
        agent = null;
        bulletNetID = -1;
        belongsToUID = 0;
        damage = 0;
        damageMod = 0;
        speed = 0;
        bulletType = string.Empty;
        exploding = false;

        timeSinceLaunch = 0;

        bulletFireStopped = false;

        cameFromWeapon = string.Empty;

        gun = null;

        // Starts high so the first GhostBlaster frame passes the 0.05 second damage check at once
        // instead of waiting one interval.
        timeToDamage = 100;

        fireParticlesStopped = false;

        statusEffect = string.Empty;

        particleStoppingPoint = Vector3.zero;

        myParticleScale = 1;

        doingFakeHit = false;
        fakeDestroyed = false;
        playedBulletHitEffect = false;

        mustExplode = false;
        explosionFromNonLocalPlayer = false;
    }

    void OnDisable() {
    }

	void Start()	
	{
	}

    /// <summary>
    /// Casts a ray up to 13.44 units from the shooter toward the aim direction and returns the
    /// position of the nearest blocking collider. It returns Vector2.zero when nothing blocks, and
    /// callers read that as a clear ray. It also sets stoppingPointDistance and
    /// stoppingPointObject, and stoppingPointObject stays null when a wall is what stops the ray.
    /// It reads agent without a null check, so the bullet must have a shooter.
    /// </summary>
    public Vector2 FindStoppingPoint() {
        //this function finds the furthest point the bullet can be before it will hit the nearest valid object. it does this for each frame. Ie. if there is a wall in the way, the bullet will
        //go up to that wall, then be destroyed.
        Vector2 playerI = Vector2.zero;
        Vector2 intersectPos = Vector2.zero;


        if (agent.controllerType == "Keyboard") {
            // Mouse aim converts the cursor from screen space to world space and subtracts the
            // shooter's position to get the direction.
            playerI = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition) - agent.tr.position;
        } else {
            //use the targeting position
            if (agent.target.AttackTowardTarget()) {
                playerI = agent.target.tr.position - agent.tr.position;

            } else { //1.28f
                tr.rotation = Quaternion.Euler(0, 0, agent.gun.FindWeaponAngleGamepad() - 90);
                // Places the helper 0.32 units (1/3 * 0.96) ahead along the freshly set rotation,
                // so its offset from the shooter gives the gamepad aim direction.
                dirHelper.localPosition = new Vector3(0, 1f / 3 * 0.96f, 0);
                playerI = dirHelper.position - agent.tr.position;
            }
        }


        //make new array to hold ALL the colliders hit in this ray
        int raycount = Physics2D.RaycastNonAlloc(agent.tr.position, playerI.normalized, hitsAlloc, 13.44f, myLayerMask);
        float myDistance = 13.44f;
        stoppingPointObject = null;
        Window hitWindow = null;

        //iterate array
        for (int i = 0; i < raycount; i++) {
            RaycastHit2D myHit = hitsAlloc[i];
  
            if (myHit.collider.CompareTag("Wall")) {
                //evaluate if it's the closest hit
                if (Vector2.Distance(agent.tr.position, myHit.collider.transform.position) < myDistance) {
                    //yep it was, set the initial pos
                    myDistance = myHit.distance;
                    intersectPos = myHit.collider.transform.position;
                    stoppingPointObject = null;

                }
            } else if (myHit.collider.CompareTag("ObjectRealSprite")) {

                //see if the object is in bullet heaven (ie. lets bullets pass through)
                bool think = true;
                
                ObjectReal myThing = (myHit.collider.transform.parent).GetComponent<ObjectReal>();
                if (myThing.bulletsCanPass) {
                    //either disable it from being hit (no animation)...
                    think = false;

                    //...or if it's a window, make it break and have special animations.
                    if (myThing.objectName == "Window") {
                        // GhostBlaster beams stop at every window and never record hitWindow, so
                        // they do not trigger the one-time window break.
                        if (bulletType == "GhostBlaster") {
                            think = true;
                        } else {
                            Window myWindow = (Window)myThing;
                            // A window blocks only until it has been hit once. After that it falls
                            // back to bulletsCanPass and the ray goes through.
                            if (!myWindow.hitWindowOnce) {
                                hitWindow = myWindow;
                                think = true;
                            }
                        }
                    }
                }

                //check if it's closer than the last hit
                if (think && Vector2.Distance(agent.tr.position, myHit.collider.transform.position) < myDistance) {
                    //yep it was, set the initial pos
                    myDistance = myHit.distance;
                    intersectPos = myHit.collider.transform.position;
                    stoppingPointObject = myThing;
                }
            } else if (myHit.collider.CompareTag("AgentSprite")) {
                // Skips the shooter's own sprite so the ray does not stop at its source.
                if (myHit.collider.gameObject != agent.agentSprite.gameObject) {
                    //check if the agent bullets can pass through the agent? it doesn't happen with real objects, just agents.
                    Agent myThing = (myHit.collider.transform.parent).GetComponent<Agent>();
                    // Ghosts block the ray even when bulletsCanPass is set, so ghost-hunting beams
                    // can reach them.
                    if (!myThing.bulletsCanPass || myThing.ghost) {
                        //check if it's closer than the last colliders
                        if (Vector2.Distance(agent.tr.position, myHit.collider.transform.position) < myDistance) {
                            //yep it was, set the initial pos
                            myDistance = myHit.distance;
                            intersectPos = myHit.collider.transform.position;
                            stoppingPointObject = (myHit.collider.transform.parent).GetComponent<PlayfieldObject>();
                        }
                    }
                }
            }
        }

        //a window is only hit the first time the ray stops at it
        if (hitWindow == stoppingPointObject && hitWindow != null) {
            hitWindow.hitWindowOnce = true;
            RayHit(hitWindow);
        }

        stoppingPointDistance = myDistance;
        return intersectPos;
    }

    /// <summary>
    /// Same ray logic as FindStoppingPoint, used for spray shots such as Fire and LeafBlower.
    /// Agents are not tested here, and the object that fired the spray is ignored. If no branch
    /// sets an aim, playerI stays zero, and the ray is cast with a zero direction.
    /// </summary>
    public Vector2 FindParticleStoppingPoint() {
        //this function finds the furthest point the bullet can be before it will hit the nearest valid object. it does this for each frame. Ie. if there is a wall in the way, the bullet will
        //go up to that wall, then be destroyed.


        Vector2 playerI = Vector2.zero;
        Vector2 intersectPos = Vector2.zero;

        // A spray from an object (a fire spewer) has no agent to aim from, so it gets no stopping point.
        if (agent == null) {
            return intersectPos;
        }

        if (agent.controllerType == "Keyboard") {
            playerI = agent.agentCamera.actualCamera.ScreenCamera.ScreenToWorldPoint(Input.mousePosition) - agent.tr.position;
        } else {
            // Only a local, in-control player aims with the gamepad target. Other non-keyboard
            // shooters leave playerI at zero unless the objectAgent branch below sets it.
            if (agent.isPlayer > 0 && !agent.outOfControl && agent.localPlayer) {
                if (agent.target.AttackTowardTarget()) {
                    playerI = agent.target.tr.position - agent.tr.position;

                } else { //1.28f
                    tr.rotation = Quaternion.Euler(0, 0, agent.gun.FindWeaponAngleGamepad() - 90);
                    dirHelper.localPosition = new Vector3(0, 1f / 3 * 0.96f, 0);
                    playerI = dirHelper.position - agent.tr.position;
                }
            }

            // Object agents such as turrets aim along their compass facing. The rotation is
            // applied only long enough to place dirHelper, then reset to zero.
            if (agent.objectAgent) {
                switch (agent.assignedObjectReal.direction) {
                    case "N":
                        tr.rotation = Quaternion.Euler(0, 0, 0);
                        break;

                    case "S":
                        tr.rotation = Quaternion.Euler(0, 0, 180);
                        break;

                    case "E":
                        tr.rotation = Quaternion.Euler(0, 0, 270);
                        break;

                    case "W":
                        tr.rotation = Quaternion.Euler(0, 0, 90);
                        break;

                    default:
                        break;
                }

                dirHelper.localPosition = new Vector3(0, 1f / 3 * 0.96f, 0);
                // Measured from the bullet's own position rather than the agent's, because the
                // helper is a child of this bullet.
                playerI = dirHelper.position - tr.position;
                tr.rotation = Quaternion.Euler(0, 0, 0);
            }
        }




        //make new array to hold ALL the colliders hit in this ray
        int raycount = Physics2D.RaycastNonAlloc(agent.tr.position, playerI.normalized, hitsAlloc, 13.44f, myLayerMask);
        float myDistance = 13.44f;
        stoppingPointObject = null;
        Window hitWindow = null;

        //iterate array
        for (int i = 0; i < raycount; i++) {
            RaycastHit2D myHit = hitsAlloc[i];

            if (myHit.collider.CompareTag("Wall")) {
                //evaluate if it's the closest hit
                if (Vector2.Distance(agent.tr.position, myHit.collider.transform.position) < myDistance) {
                    //yep it was, set the initial pos
                    myDistance = myHit.distance;
                    intersectPos = myHit.collider.transform.position;
                    stoppingPointObject = null;

                }
            } else if (myHit.collider.CompareTag("ObjectRealSprite")) {

                //see if the object is in bullet heaven (ie. lets bullets pass through)
                bool think = true;

                ObjectReal myThing = (myHit.collider.transform.parent).GetComponent<ObjectReal>();
                // The firing object never stops its own spray.
                if (objectReal == myThing) {
                    think = false;
                }

                if (myThing.bulletsCanPass) {
                    //either disable it from being hit (no animation)...
                    think = false;

                    //...or if it's a window, make it break and have special animations.
                    if (myThing.objectName == "Window") {
                        // LeafBlower sprays stop at every window without breaking it, which
                        // mirrors the GhostBlaster rule in FindStoppingPoint.
                        if (bulletType == "LeafBlower") {
                            think = true;
                        } else {
                            Window myWindow = (Window)myThing;
                            if (!myWindow.hitWindowOnce) {
                                hitWindow = myWindow;
                                think = true;
                            }
                        }
                    }
                }

                //check if it's closer than the last hit
                if (think && Vector2.Distance(agent.tr.position, myHit.collider.transform.position) < myDistance) {
                    //yep it was, set the initial pos
                    myDistance = myHit.distance;
                    intersectPos = myHit.collider.transform.position;
                    stoppingPointObject = myThing;
                }
            }
        }

        //a window is only hit the first time the ray stops at it
        if (hitWindow == stoppingPointObject && hitWindow != null) {
            hitWindow.hitWindowOnce = true;
            RayHit(hitWindow);
        }

        stoppingPointDistance = myDistance;
        return intersectPos;
    }

    /// <summary>
    /// Sets the sprite, damage and speed from bulletType, so bulletType must be assigned before
    /// this is called. Unknown types keep the zero values set in OnEnable.
    /// </summary>
    public void SetupBullet() {
		tk2dSprite mySprite = tr.GetChild(0).GetComponent<tk2dSprite>();

		switch (bulletType) {
		case "Normal":
			mySprite.SetSprite(mySprite.GetSpriteIdByName("Bullet"));
            damage = 5;
            speed = 17;

            break;

		case "Shotgun":
			mySprite.SetSprite(mySprite.GetSpriteIdByName("Bullet"));
            damage = 5;
            speed = 17;

			break;

		case "Fire":
			mySprite.SetSprite(mySprite.GetSpriteIdByName("Clear"));
            damage = 2;
            speed = 10;
            // Fire computes its stop point once at launch, so the flames do not follow later aim
            // changes.
            particleStoppingPoint = FindParticleStoppingPoint();
            break;

        case "GhostBlaster":
            mySprite.SetSprite(mySprite.GetSpriteIdByName("Clear"));
            damage = 2;
            // GhostBlaster does not travel. LateUpdate pins it to the shooter each frame and
            // stretches it as a beam instead.
            speed = 0;
            break;

        case "Rocket":
			mySprite.SetSprite(mySprite.GetSpriteIdByName(bulletType));
            damage = 0;
            speed = 10;

			break;

        case "Tranquilizer":
            mySprite.SetSprite(mySprite.GetSpriteIdByName("TranquilizerDart"));
            damage = 0;
            speed = 17;
            break;

        case "Dart":
            mySprite.SetSprite(mySprite.GetSpriteIdByName("TranquilizerDart"));
            damage = 0;
            speed = 17;
            break;

        case "Shrink":
            mySprite.SetSprite(mySprite.GetSpriteIdByName("ShrinkerBullet"));
            damage = 0;
            speed = 10;
            break;

        case "FreezeRay":
            mySprite.SetSprite(mySprite.GetSpriteIdByName("ShrinkerBullet"));
            damage = 0;
            speed = 10;
            break;

        case "WaterPistol":
            mySprite.SetSprite(mySprite.GetSpriteIdByName("TranquilizerDart"));
            damage = 0;
            speed = 17;
            break;

        case "LeafBlower":
            mySprite.SetSprite(mySprite.GetSpriteIdByName("Clear"));
            damage = 0;
            speed = 17;
            particleStoppingPoint = FindParticleStoppingPoint();
            break;

        default:
			break;
		}

	}

    void travelForward() {
        //this basically just moves the bullet... fast... thass about it

        switch (bulletType) {
            case "Normal":
                movement.MoveForwardAtSpeed(speed);
                break;

            case "Shotgun":
                movement.MoveForwardAtSpeed(speed);
                break;

            case "Fire":
                movement.MoveForwardAtSpeed(speed);                
                if (!fireParticlesStopped) {
                    // Moves the helper to 0.64 units ahead, twice the aiming offset.
                    dirHelper.localPosition = new Vector3(0, 1f / 3 * 0.96f * 2, 0);
                    bool particlesShouldStop = false;

                    // Once the spray is within 1.28 units of its precomputed stop point, the
                    // particles are detached so they linger, and the bullet is removed 0.075
                    // seconds later.
                    if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f) {
                        particlesShouldStop = true;
                    }

                    if (particlesShouldStop) {
                        particles.GetComponent<ParticleSystem>().Stop();
                        // The particles are reparented before the bullet is recycled, so they
                        // finish fading instead of vanishing along with it.
                        particles.transform.SetParent(gc.particleEffectsNest.transform);
                        particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
                        // This flag stops the stop coroutine from starting again on later frames.
                        fireParticlesStopped = true;
                        StartCoroutine(StopBulletInTime(0.075f));
                    }
                }

                break;

            case "Rocket":
                movement.MoveForwardAtSpeed(speed);
                break;

            case "Tranquilizer":
                movement.MoveForwardAtSpeed(speed);
                break;

            case "Dart":
                movement.MoveForwardAtSpeed(speed);
                break;

            case "Shrink":
                movement.MoveForwardAtSpeed(speed);
                break;

            case "FreezeRay":
                movement.MoveForwardAtSpeed(speed);
                break;

            case "WaterPistol":
                movement.MoveForwardAtSpeed(speed);
                break;

            case "LeafBlower":
                movement.MoveForwardAtSpeed(speed);
                if (!fireParticlesStopped)
                {
                    dirHelper.localPosition = new Vector3(0, 1f / 3 * 0.96f * 2, 0);
                    bool particlesShouldStop = false;
                    
                    if (Vector2.Distance(tr.position, particleStoppingPoint) < 1.28f)
                    {
                        particlesShouldStop = true;
                    }

                    if (particlesShouldStop)
                    {
                        particles.GetComponent<ParticleSystem>().Stop();
                        particles.transform.SetParent(gc.particleEffectsNest.transform);
                        particles.transform.localScale = new Vector3(myParticleScale, myParticleScale, myParticleScale);
                        fireParticlesStopped = true;
                        StartCoroutine(StopBulletInTime(0.075f));
                    }
                }
                break;


            default:
                break;
        }
    }

    IEnumerator StopBulletInTime(float stopInTime) {
        yield return new WaitForSeconds(stopInTime);
        DestroyMe();
    }

	public void BulletHitEffect(GameObject hitObject) {
        if (!fakeDestroyed) {
            if (hitObject.CompareTag("ObjectRealSprite") || hitObject.CompareTag("Wall")) {
                ObjectReal myObject = null;

                if (hitObject.CompareTag("ObjectRealSprite")) {
                    myObject = hitObject.GetComponent<ObjectSprite>().objectReal;
                }

                //normal bullets are for when residents use gun, new 'Shooter' reside use shotguns for some reason?
                //also shotguns will be used for the bullet hit effects too

                GameObject myEffect = null;

                // Sprays play no wall or object hit effect.
                if (bulletType == "Fire") {
                    //flames disappear after a bit of travelling, no need for this
                } else if (bulletType == "LeafBlower") {
                } else if (bulletType == "Normal" || bulletType == "Shotgun") {
                    //normal agent pistols hitting objects (also turrets hitting objects - they have a whole new set of sounds for hitting players and objects)
                    if (hitObject.CompareTag("ObjectRealSprite")) {

                        //only spawn the effect if it's justDamaged, or it destroys
                        if (myObject.destroying || myObject.justDamaged || doingFakeHit) {
                            myEffect = gc.spawnerMain.SpawnParticleEffect("BulletHit", tr.position, tr.eulerAngles.z);
                            playedBulletHitEffect = true;
                        }

                        //bullet hit effect for real objects
                        if (myObject.damagedAmount < myObject.damageThreshold && !myObject.damageAccumulates) {
                            gc.audioHandler.Play(myObject, "BulletHitIndestructibleObject");
                        } else {
                            gc.audioHandler.Play(myObject, "BulletHitObject");
                        }

                    } else {
                        myEffect = gc.spawnerMain.SpawnParticleEffect("BulletHit", tr.position, tr.eulerAngles.z);
                        playedBulletHitEffect = true;
                        gc.audioHandler.Play(this, "BulletHitWall");
                    }

                } else if (bulletType == "Tranquilizer") {
                    myEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitTranquilizer", tr.position, tr.eulerAngles.z);
                    gc.audioHandler.Play(this, "BulletHitWall");
                } else if (bulletType == "Dart") {
                    myEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitTranquilizer", tr.position, tr.eulerAngles.z);
                    gc.audioHandler.Play(this, "BulletHitWall");
                } else if (bulletType == "Shrink") {
                    myEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitShrinkRay", tr.position, tr.eulerAngles.z);
                    gc.audioHandler.Play(this, "BulletHitWall");
                } else if (bulletType == "FreezeRay") {
                    myEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitFreezeRay", tr.position, tr.eulerAngles.z);
                    gc.audioHandler.Play(this, "BulletHitWall");
                } else if (bulletType == "WaterPistol") {
                    myEffect = gc.spawnerMain.SpawnParticleEffect("BulletHitTranquilizer", tr.position, tr.eulerAngles.z);
                    gc.audioHandler.Play(this, "BulletHitWall");
                }

                //modify the size of the effect if the shooter is big / small
                if (myEffect != null && agent != null) {
                    // The shooter's sprite scale takes priority. The BigBullets doubling is used
                    // only at scale 1.
                    float scaleFactor = agent.spr.transform.localScale.x;
                    if (scaleFactor != 1) {
                        myEffect.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
                    } else if (agent.statusEffects.hasTrait("BigBullets")) {
                        myEffect.transform.localScale = new Vector3(2, 2, 2);
                    }
                }
            }
        }
	}

    public override void DestroyMe() {
        // The exploding check keeps a rocket to at most one explosion. Only the local side, or the
        // server for non-player shooters, spawns the explosion, unless mustExplode forces it.
        if (bulletType == "Rocket" && !exploding) {
            //spawn explosion temp
            bool spawnExplosion = true;
            if (agent != null && !mustExplode) {
                // On the server, a remote player's rocket explosion comes from that player's
                // machine, not from here.
                if (gc.serverPlayer && agent.isPlayer != 0 && !agent.localPlayer) {
                    spawnExplosion = false;
                } else if (!gc.serverPlayer && !agent.localPlayer) {
                    spawnExplosion = false;
                }
            }

            if (spawnExplosion) {
                var explosion = gc.spawnerMain.SpawnExplosion(this, tr.position, "Normal", false, mustExplode);
                explosion.tr.eulerAngles = tr.eulerAngles;
                // Pulls the explosion 0.32 units back along the rocket's facing.
                explosion.explosionHelperTr.transform.Translate(Vector3.up * -0.32f, Space.Self);
                explosion.agent = agent;
                // An explosion forced on behalf of a remote player is also sent over the network
                // from the local player.
                if (explosionFromNonLocalPlayer) {
                    gc.playerAgent.objectMult.SpawnExplosion(explosion);
                }
            }
        }

        //make the particle effect shower stop at the same time? lol
        if (particles != null && !fakeDestroyed) {
            if (bulletType == "Fire" || bulletType == "LeafBlower") {
                if (!bulletFireStopped) {
                    bulletFireStopped = true;
                    particles.GetComponent<ParticleSystem>().Stop();
                    float myNewParticleScale = myParticleScale;
                    particles.transform.SetParent(gc.particleEffectsNest.transform);
                    particles.transform.localScale = new Vector3(myNewParticleScale, myNewParticleScale, myNewParticleScale);
                }
            }
        }

        // Resets the scale before pooling, because GhostBlaster rescales its transform into a
        // beam.
        tr.localScale = Vector3.one; //reset the localscale after destroying

        base.DestroyMe();
    }

    /// <summary>
    /// Hides the bullet and removes its lights and effects while the server decides the hit. The
    /// pooled bullet is recycled only after 3 seconds. Each recycle is wrapped in a try block
    /// because the child may not exist.
    /// </summary>
    public void FakeDestroyMe() {
        //stop the particles the same time right?
        if (particles != null) {
            if (bulletType == "Fire" || bulletType == "LeafBlower") {
                if (!bulletFireStopped) {
                    bulletFireStopped = true;
                    particles.GetComponent<ParticleSystem>().Stop();
                    float myNewParticleScale = myParticleScale;
                    particles.transform.SetParent(gc.particleEffectsNest.transform);
                    particles.transform.localScale = new Vector3(myNewParticleScale, myNewParticleScale, myNewParticleScale);
                }
            }
        }

        bulletSprite.SetSprite(bulletSprite.GetSpriteIdByName("Clear"));

        try {
            ObjectPoolExtensions.Recycle(tr.FindChild("LightTemp(Clone)").gameObject);
        } catch { }

        try {
            ObjectPoolExtensions.Recycle(tr.FindChild("LightTemp2(Clone)").gameObject);
        } catch { }

        try {
            ObjectPoolExtensions.Recycle(tr.GetComponentInChildren<ParticleEffect>().gameObject);
        } catch { }

        StartCoroutine(FakeDestroyMe2());
    }

    IEnumerator FakeDestroyMe2() {
        yield return new WaitForSeconds(3);
        tr.localScale = Vector3.one; //reset the localscale after destroying

        base.DestroyMe();
    }

	public IEnumerator DestroyMeLate() {

		yield return new WaitForSeconds(1f);

		var bulletImage = tr.GetChild(0).GetComponent<tk2dSprite>();
		bulletImage.gameObject.SetActive(false);
		base.DestroyMe();
	}

    /// <summary>
    /// The range check runs after the move, so a bullet is tested at its new position.
    /// </summary>
    void FixedUpdate() {
        travelForward();

        //to check out-of-bounds bullets later
        bool hasAgent = true;
        if (agent != null) {
            // A bullet within 13 units of its shooter is never culled. With no shooter, hasAgent
            // stays true, so such a bullet is never culled here.
            if (Vector2.Distance(agent.tr.position, tr.position) > 13f) {
                hasAgent = false;
            }
        }

        //check out of bounds bullets
        if (!gc.splitScreen) {
            if (Vector2.Distance(gc.cameraContainer.transform.position, tr.position) > 13f && !hasAgent) {
                // Calls the base DestroyMe directly, which skips the rocket explosion and the
                // particle handoff in the override.
                base.DestroyMe();
            }
        } else {
            // In split screen the bullet must be out of range of both cameras before it is culled.
            if (Vector2.Distance(gc.cameraContainerS1.transform.position, tr.position) > 13f && Vector2.Distance(gc.cameraContainerS2.transform.position, tr.position) > 13f && !hasAgent) {
                base.DestroyMe();
            }
        }
    }

    /// <summary>
    /// Applies one tick of beam or spray contact. Objects take damage, except from GhostBlaster.
    /// Ghost agents take damage, and other agents are knocked back, gain hate toward the shooter,
    /// and record the shooter as their last attacker.
    /// </summary>
    public void RayHit(PlayfieldObject myObject) {
        //the gun ray passes through these objects!
        if (myObject.playfieldObjectType == "ObjectReal") {
            //the ghostblaster does not deal damage to objects
            if (bulletType != "GhostBlaster") {
                var testObject = ((ObjectReal)myObject);
                testObject.Damage(this);
                gc.OwnCheck(agent, testObject.go, "Normal", 1);
            }
        } else if (myObject.playfieldObjectType == "Agent") {
            //hit an agent for x amount of time per ?seconds?
            var testAgent = ((Agent)myObject);
            if (testAgent.ghost) {
                //ghosts take real damage from bullets
                testAgent.Damage(this);
            } else {

                //knock them back a little
                testAgent.movement.KnockBackBullet(go, 15f, false, this);

                //add hate, well, if we could add only 5 every ~5 seconds? sometimes it gets buggy
                testAgent.relationships.AddRelHate(agent, 5);
                testAgent.justHitByAgent = agent;
                testAgent.justHitByAgent2 = agent;
                testAgent.lastHitByAgent = agent;
            }
        }
    }


    protected override void LateUpdate() {
        if (Time.timeScale != 0) {
            // Depth goes from -2 by 0.001 per unit of height above 1.28, so a higher y draws
            // further back. For example, y = 11.28 gives z = -1.99.
            Vector3 myPos = new Vector3(tr.position.x, tr.position.y, -2 + (((tr.position.y) - 1.28f) * 100 / 100000));
            bulletSprite.transform.position =  myPos;

            timeSinceLaunch += Time.deltaTime;

            if (bulletType == "Fire" || bulletType == "LeafBlower") {
				// Particles stop at 0.35 seconds, and the bullet is removed at 0.4 seconds, which
				// leaves 0.05 seconds for the emission to tail off.
				if (timeSinceLaunch >= 0.35f && !bulletFireStopped) {
                    bulletFireStopped = true;
                    particles.GetComponent<ParticleSystem>().Stop();
                    float myNewParticleScale = myParticleScale;
                    particles.transform.SetParent(gc.particleEffectsNest.transform);
                    particles.transform.localScale = new Vector3(myNewParticleScale, myNewParticleScale, myNewParticleScale);
                } else if (timeSinceLaunch >= 0.4f) {
					DestroyMe();
				}

            } else if (bulletType == "GhostBlaster") {
                // The beam is re-anchored to the shooter and re-aimed every frame, then stretched
                // to the stop point.
                tr.position = agent.tr.position;

                if (agent.controllerType == "Keyboard") {
                    movement.RotateToMouse(agent.agentCamera.actualCamera);

                } else {
                    //use the targeting angle instead
                    if (agent.target.AttackTowardTarget()) {
                        tr.rotation = Quaternion.Euler(0, 0, agent.target.transform.eulerAngles.z);
                    } else {
                        tr.rotation = Quaternion.Euler(0, 0, agent.gun.FindWeaponAngleGamepad() - 90);
                    }
                }

                //draw a ray to see how far forward to set the bullet
                Vector2 stoppingPoint = FindStoppingPoint();
                // A zero result means the ray was not blocked.
                if (stoppingPoint != Vector2.zero) {
                    // The beam sprite grows from its centre, so it moves half the distance forward
                    // and scales to half the length. Emission rate is 150 per unit, so 4 units
                    // gives 600.
                    movement.MoveForwardTransform(stoppingPointDistance / 2);
                    tr.localScale = new Vector3(tr.localScale.x, stoppingPointDistance / 2, tr.localScale.z);
                    particles.GetComponent<ParticleSystem>().emissionRate = stoppingPointDistance * 150;
                    var testShape = particles.GetComponent<ParticleSystem>().shape;
                    testShape.length = stoppingPointDistance - 0.32f;

                } else {
                    //go max distance, cuz no point was found
                    //sometimes the player's mouse input isn't always updat
                    if (agent.controllerType == "Keyboard") {
                        movement.RotateToMouse(agent.agentCamera.actualCamera);
                    } else {
                    //use the targeting angle instead
                    if (agent.target.AttackTowardTarget()) {
                            tr.rotation = Quaternion.Euler(0, 0, agent.target.transform.eulerAngles.z);
                        } else {
                            tr.rotation = Quaternion.Euler(0, 0, agent.gun.FindWeaponAngleGamepad() - 90);
                        }

                    }

                    // The unblocked length is half the 13.44 unit range. The emission rate matches
                    // 150 * 13.44, and the shape length is 13.44 minus 0.32.
                    movement.MoveForwardTransform(6.72f);
					tr.localScale = new Vector3(tr.localScale.x, 6.72f, tr.localScale.z);
                    particles.GetComponent<ParticleSystem>().emissionRate = 2015.9999f;
                    var testShape = particles.GetComponent<ParticleSystem>().shape;
                    testShape.length = 13.12f;
                }

                //particle system offset
                particles.transform.position = agent.tr.position;
                particles.transform.Translate(Vector3.forward * 0.32f, Space.Self);

                //check if damaging stuff
                bool doesTimestamp = false;

                timeToDamage += Time.deltaTime;
                // Damage ticks at most once every 0.05 seconds, however many frames run in
                // between.
                if (timeToDamage >= 0.05f) {
                    doesTimestamp = true;
                    timeToDamage = 0;
                }

                if (stoppingPointObject != null && doesTimestamp) {
                    RayHit(stoppingPointObject);
                }

                // The beam bullet lives for 0.1 seconds, so holding fire must keep spawning new
                // ones.
                if (timeSinceLaunch >= 0.1f)
                {
                    bulletFireStopped = true;
                    DestroyMe();
                }
            }
        }
    }

    private void UNetVersion() {}

    public override bool OnSerialize(UnityEngine.Networking.NetworkWriter writer, bool forceAll) {
        bool dirty = false;
        bool rv = base.OnSerialize(writer, forceAll);
        // no more dirtybits1 for this class, so nothing to write.
        return dirty || rv;
    }

    public override void OnDeserialize(UnityEngine.Networking.NetworkReader reader, bool initialState) {
        base.OnDeserialize(reader, initialState);
    }
}
