/*
 * Turns what a melee swing's trigger collider touches into results: damage to objects, agents,
 * loose items and walls, clashes with another swing, and the sound, particles, screen shake,
 * freeze frames and vibration that go with them. OnTriggerStay2D passes each overlapping object to
 * HitObject. HitObject uses objectList so each object is handled once per swing, and HasLOSMelee
 * so walls, doors and bars block hits. In multiplayer, hits this machine does not decide go to
 * FakeHit, which shows feedback without damage and records the object with a short timer that
 * Update counts down. SetDisabled ends a swing and resets the state shared with Melee.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Pathfinding;

/// <summary>
/// Must sit two levels below the object holding the Melee, because Awake reaches the Melee through
/// the grandparent transform.
/// </summary>
public class MeleeHitbox : MonoBehaviour {
    public GameController gc;
    public Transform tr;
    public Melee myMelee;
    public TileInfo tileInfo;
    public tk2dSprite meleeSprite;
    public BoxCollider2D boxCollider2D;
    /// <summary>
    /// Objects already handled during the current swing. HitObject exits early for anything listed
    /// here, other hitboxes add entries to it during agent hits and clashes, and SetDisabled clears
    /// it.
    /// </summary>
    public List<GameObject> objectList = new List<GameObject>();
    /// <summary>
    /// Base collider size and offset, set in Start. Update multiplies them by the Melee's local
    /// scale every frame.
    /// </summary>
    public float boxColliderDefaultSizeX;
    public float boxColliderDefaultSizeY;
    public float boxColliderDefaultOffsetX;
    public float boxColliderDefaultOffsetY;
    /// <summary>
    /// Set once this swing has handled a wall, so later walls are ignored. It is put back to false
    /// when the attacker's sprite x scale is above 1, which lets a large attacker break several
    /// walls in one swing.
    /// </summary>
    public bool hitWall;
    /// <summary>
    /// Wall freeze-frame state for large attackers: 0 means no wall yet, 1 means the first wall is
    /// pending, 2 means its freeze has played. Trace: a large attacker hits a wall and goes 0 to 1;
    /// the wall breaks, FreezeFrames(3) runs and the value becomes 2; later walls in the swing get
    /// no freeze.
    /// </summary>
    public int hitWall2;
    /// <summary>
    /// Turned off after a no-damage item (chloroform, handcuffs, stealing glove) acts on an unaware
    /// or sleeping target, so it acts only once per swing. SetDisabled turns it back on.
    /// </summary>
    public bool canHitMore;
    /// <summary>
    /// Fixed buffer of 20 results for HasLOSMelee. Any ray hits past the twentieth are dropped.
    /// </summary>
    private RaycastHit2D[] hitsAlloc;
    public LayerMask myLayerMask;
    private static Dictionary<string, int> bdj;
    private static Dictionary<string, int> bdk;
    private static Dictionary<string, int> bdl;

    void Awake() {
        // GetComponent returns null if the grandparent has no Melee, and every later use of
        // myMelee depends on this lookup.
        myMelee = transform.parent.transform.parent.GetComponent<Melee>();
        meleeSprite = GetComponent<tk2dSprite>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        // Allocated once so each line-of-sight raycast reuses the same array.
        hitsAlloc = new RaycastHit2D[20];
    }

    void Start() {
        // Start runs after every Awake, so myMelee from Awake is already set here.
        gc = myMelee.gc;
        tr = transform;
        // The default box is 0.16 by 0.16 with no offset. Update scales these values with the
        // Melee rather than using them directly.
        boxColliderDefaultSizeX = .16f;
        boxColliderDefaultSizeY = .16f;
        boxColliderDefaultOffsetX = 0f;
        boxColliderDefaultOffsetY = 0f;
        canHitMore = true;
    }

    /// <summary>
    /// Ends the current swing. It lets the Melee move and attack again, hides it and turns off its
    /// collider, and clears this hitbox's per-swing bookkeeping, so the next swing can hit the same
    /// objects again.
    /// </summary>
    public void SetDisabled() {
        myMelee.attackAnimPlaying = false;
        myMelee.canMove = true;
        myMelee.specialLunge = false;
        myMelee.meshRendererMelee.enabled = false;
        myMelee.boxCollider2D.enabled = false;
        myMelee.depletedDuringThisAttack = false;
        myMelee.HideMelee();

        objectList.Clear();
        canHitMore = true;
        // With cooldown at zero and canAttackAgain set, a new attack can start at once, including
        // the chained one below.
        myMelee.agent.weaponCooldown = 0f;
        myMelee.canAttackAgain = true;
        myMelee.canDamage = false;
        myMelee.fakeHitAgent = false;
        hitWall = false;
        hitWall2 = 0;
        myMelee.successfullyBackstabbed = false;
        // Arms are shown again only when a weapon is equipped and it is not a projectile weapon.
        // With no weapon equipped they are left as they are.
        if (myMelee.agent.inventory.equippedWeapon != null && myMelee.agent.inventory.equippedWeapon.itemType != "WeaponProjectile") {
            myMelee.agent.agentHitboxScript.arm1.GetComponent<Renderer>().enabled = true;
            myMelee.agent.agentHitboxScript.arm2.GetComponent<Renderer>().enabled = true;
        }
        // The particle system is stopped, returned to its pool with Recycle, and the reference
        // cleared so a later SetDisabled does not recycle it a second time.
        if (myMelee.particles != null) {
            myMelee.particles.GetComponent<ParticleSystem>().Stop();
            myMelee.particles.gameObject.Recycle();
            myMelee.particles = null;
        }
        // A follow-up attack queued during this swing starts right away, with its special flag
        // passed on. Only when nothing is queued does a player's body turn to match the swing
        // direction.
        if (myMelee.didAttackAgain == true) {
            if (myMelee.didAttackAgainSpecial == true) {
                myMelee.agent.melee.Attack(true);
            } else {
                myMelee.agent.melee.Attack(false);
            }
        } else if (myMelee.agent.isPlayer > 0) {
            myMelee.agent.tr.eulerAngles = myMelee.meleeContainerTr.eulerAngles;
        }
    }

    /// <summary>
    /// Casts one ray from the attacker toward the target and records the distance to the nearest
    /// wall, door or bars along it. Returns true only when the target is strictly closer than that
    /// blocker. Example: a wall 1.0 away and a target 1.5 away gives false. With no blocker the
    /// distance stays at 1000000, so the result is true.
    /// </summary>
    public bool HasLOSMelee(PlayfieldObject playfieldObject) {
        Vector2 dir = playfieldObject.transform.position - myMelee.agent.tr.position;
        // The ray length is 13.44 and it is filtered by myLayerMask. The direction is normalized,
        // so ray length does not depend on how far away the target is.
        int hits = Physics2D.RaycastNonAlloc(myMelee.agent.tr.position, dir.normalized, hitsAlloc, 13.44f, myLayerMask);

        // Large starting value that means no blocker has been found yet.
        float clos = 1000000f;
        for (int i = 0; i < hits; i++) {
            RaycastHit2D col = hitsAlloc[i];
            if (col.collider.CompareTag("Wall")) {
                // Distances are measured to the blocker's transform position, not to the ray's hit
                // point, so a wall counts by its centre.
                if (Vector2.Distance(myMelee.agent.tr.position, col.collider.transform.position) < clos) {
                    clos = Vector2.Distance(myMelee.agent.tr.position, col.collider.transform.position);
                }
            } else if (col.collider.CompareTag("ObjectReal")) {
                ObjectReal objectReal = col.collider.GetComponent<ObjectReal>();
                // The target itself is skipped, so a door that is being hit does not block its own
                // hit.
                if (objectReal != playfieldObject) {
                    // Among ObjectReal hits, only Door and Bars block. Other objects the ray
                    // crosses do not.
                    if (objectReal.objectName == "Door" || objectReal.objectName == "Bars") {
                        if (Vector2.Distance(myMelee.agent.tr.position, col.collider.transform.position) < clos) {
                            clos = Vector2.Distance(myMelee.agent.tr.position, col.collider.transform.position);
                        }
                    }
                }
            }
        }
        // A target at exactly the blocker's distance fails this strict comparison.
        if (Vector2.Distance(playfieldObject.tr.position, myMelee.agent.tr.position) < clos) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unity calls this on every physics step while the collider overlaps, so HitObject relies on
    /// objectList and the fake-hit records to avoid handling the same object repeatedly. fromClient
    /// is false because the overlap was found locally.
    /// </summary>
    void OnTriggerStay2D(Collider2D other) {
        HitObject(other.gameObject, false);
    }

    /// <summary>
    /// Plays feedback only, chosen by the hit object's tag, and never changes health. Anything in
    /// recentFakeHitObjects is skipped. FakeHit calls this before adding the object to that list,
    /// so the first fake hit still plays and only repeats within the timer window are silenced.
    /// </summary>
    public void MeleeHitEffect(GameObject hitObject) {
        if (hitObject.CompareTag("ObjectRealSprite")) {
            ObjectReal objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
            if (myMelee.recentFakeHitObjects.Contains(objectReal.go)) {
                return;
            }
            // The indestructible sound plays at the object when its damage is below its threshold
            // and does not accumulate. Otherwise the normal hit sound plays at the attacker.
            if (objectReal.damagedAmount < objectReal.damageThreshold && objectReal.damageAccumulates != true) {
                gc.audioHandler.Play(objectReal, "BulletHitIndestructibleObject");
            } else {
                gc.audioHandler.Play(myMelee.agent, "BulletHitObject");
            }
        } else if (hitObject.CompareTag("AgentSprite")) {
            // fakeHitAgent is set by FakeHit after the first fake hit on an agent, so later agent
            // feedback in the same swing is skipped until SetDisabled clears it.
            if (myMelee.fakeHitAgent == true) {
                return;
            }
            Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
            if (myMelee.recentFakeHitObjects.Contains(agent.go)) {
                return;
            }
            // Cut weapons add a cut sound on top of the tier sound below: small when damagedAmount
            // is under 12, otherwise large.
            if (myMelee.agent.inventory.equippedWeapon.hitSoundType == "Cut") {
                if (agent.damagedAmount < 12) {
                    gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentCutSmall");
                } else {
                    gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentCutLarge");
                }
            }
            // Three tiers by damagedAmount: under 10 gives small blood and 1 freeze frame, 10 to
            // 14 gives medium blood and 2, 15 and above gives large blood and 3. Example:
            // damagedAmount 12 with a Cut weapon plays the large cut sound, medium particles and
            // FreezeFrames(2). Hit sound types other than Normal and WerewolfSlash play no tier
            // sound.
            if (agent.damagedAmount < 10) {
                switch (myMelee.agent.inventory.equippedWeapon.hitSoundType) {
                    case "Normal":
                        gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentSmall");
                        break;
                    case "WerewolfSlash":
                        gc.audioHandler.Play(myMelee.agent, "WerewolfSlash");
                        break;
                }
                // Inhuman agents get the yellow blood variant. Particles point along the swing
                // rotation minus 90 degrees.
                if (agent.inhuman == true) {
                    gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", agent.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                } else {
                    gc.spawnerMain.SpawnParticleEffect("BloodHit", agent.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                }
                // && binds tighter than ||, so frames freeze when either the attacker or the
                // victim is a local player.
                if (myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == true || agent.isPlayer > 0 && agent.localPlayer == true) {
                    gc.FreezeFrames(1);
                }
            } else if (agent.damagedAmount < 15) {
                switch (myMelee.agent.inventory.equippedWeapon.hitSoundType) {
                    case "Normal":
                        gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentLarge");
                        break;
                    case "WerewolfSlash":
                        gc.audioHandler.Play(myMelee.agent, "WerewolfSlash");
                        break;
                }
                if (agent.inhuman == true) {
                    gc.spawnerMain.SpawnParticleEffect("BloodHitYellowMed", agent.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                } else {
                    gc.spawnerMain.SpawnParticleEffect("BloodHitMed", agent.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                }
                if (myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == true || agent.isPlayer > 0 && agent.localPlayer == true) {
                    gc.FreezeFrames(2);
                }
            } else {
                switch (myMelee.agent.inventory.equippedWeapon.hitSoundType) {
                    case "Normal":
                        gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentLarge");
                        break;
                    case "WerewolfSlash":
                        gc.audioHandler.Play(myMelee.agent, "WerewolfSlash");
                        break;
                }
                gc.audioHandler.Play(myMelee.agent, "MeleeHitAgentLarge");
                if (agent.inhuman == true) {
                    gc.spawnerMain.SpawnParticleEffect("BloodHitYellowLarge", agent.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                } else {
                    gc.spawnerMain.SpawnParticleEffect("BloodHitLarge", agent.tr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                }
                if (myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == true || agent.isPlayer > 0 && agent.localPlayer == true) {
                    gc.FreezeFrames(3);
                }
            }
        } else if (hitObject.CompareTag("ItemImage")) {
            gc.audioHandler.Play(myMelee.agent, "BulletHitWall");
            if (myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == true) {
                gc.ScreenShake(.1f, 80, Vector2.zero, myMelee.agent);
                gc.FreezeFrames(0);
            }
        } else if (hitObject.CompareTag("MeleeHitbox")) {
            Agent otherAgent = hitObject.GetComponent<MeleeHitbox>().myMelee.agent;
            if (myMelee.recentFakeHitObjects.Contains(otherAgent.go)) {
                return;
            }
            if (myMelee.agent.inventory.equippedWeapon.hitSoundType == "Cut" || otherAgent.inventory.equippedWeapon.hitSoundType == "Cut") {
                gc.audioHandler.Play(myMelee.agent, "MeleeHitMeleeBlade");
            } else {
                gc.audioHandler.Play(myMelee.agent, "MeleeHitMelee");
            }
        }
    }

    /// <summary>
    /// Used when this machine does not decide the result of a hit. It shows flash, particles and
    /// sounds but applies no damage. Each call appends the object with a 0.15 second timer even
    /// when it is already listed, and Update removes expired entries.
    /// </summary>
    public void FakeHit(GameObject hitObject) {
        if (hitObject.CompareTag("ObjectRealSprite")) {
            ObjectReal objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
            // Effects play only when the object is not already in the recent list. Later overlaps
            // within the window add entries silently.
            if (!myMelee.recentFakeHitObjects.Contains(objectReal.go)) {
                // Only objects whose damage accumulates flash.
                if (hitObject.GetComponent<ObjectSprite>().objectReal.damageAccumulates == true) {
                    hitObject.GetComponent<ObjectSprite>().Flash();
                }
                gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", myMelee.hitParticlesTr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                MeleeHitEffect(hitObject);
            }
            myMelee.recentFakeHitObjects.Add(objectReal.go);
            myMelee.recentFakeHitObjectTimers.Add(0.15f);
        } else if (myMelee.fakeHitAgent == true) {
            return;
        } else if (hitObject.CompareTag("AgentSprite")) {
            Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
            if (!myMelee.recentFakeHitObjects.Contains(agent.go)) {
                hitObject.GetComponent<ObjectSprite>().Flash();
                MeleeHitEffect(hitObject);
            }
            myMelee.fakeHitAgent = true;
            myMelee.recentFakeHitObjects.Add(agent.go);
            myMelee.recentFakeHitObjectTimers.Add(0.15f);
        } else if (hitObject.CompareTag("MeleeHitbox")) {
            Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
            // A fake clash happens only when this attacker holds a real weapon and the other agent
            // is using fists. Any other pairing does nothing.
            if (myMelee.agent.inventory.equippedWeapon.invItemName != "Fist" && agent.inventory.equippedWeapon.invItemName == "Fist") {
                if (!myMelee.recentFakeHitObjects.Contains(agent.go)) {
                    hitObject.GetComponent<ObjectSprite>().Flash();
                    gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", myMelee.hitParticlesTr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                    MeleeHitEffect(hitObject);
                }
                myMelee.fakeHitAgent = true;
                myMelee.recentFakeHitObjects.Add(agent.go);
                myMelee.recentFakeHitObjectTimers.Add(0.15f);
            }
        } else {
            return;
        }
    }

    /// <summary>
    /// Main hit handler, reached from OnTriggerStay2D with fromClient false and also callable with
    /// fromClient true. It ignores objects already handled this swing, all contacts outside the
    /// Melee's damage window, and all contacts once canHitMore is off. It then branches on the tag,
    /// and every branch that handles the object adds it to objectList first.
    /// </summary>
    public void HitObject(GameObject hitObject, bool fromClient) {
        if (objectList.Contains(hitObject) || myMelee.canDamage == false || canHitMore == false) {
            return;
        }
        // On the server, a remote player's swing seen locally gets only fake feedback for objects,
        // agents, items and walls. Damage is applied when the same hit arrives with fromClient
        // true. The attacker's own sprite and local-player targets are excluded, so hits on the
        // server's own player are still applied for real here.
        if (gc.multiplayerMode && gc.serverPlayer == true && myMelee.agent.localPlayer == false && myMelee.agent.isPlayer != 0 && fromClient == false) {
            bool doFakeHit = true;
            if (!hitObject.CompareTag("ObjectRealSprite") && !hitObject.CompareTag("AgentSprite") && !hitObject.CompareTag("ItemImage") && !hitObject.CompareTag("Wall")) {
                doFakeHit = false;
            } else if (hitObject.CompareTag("AgentSprite")) {
                Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
                if (agent == myMelee.agent) {
                    doFakeHit = false;
                }
                if (agent.localPlayer == true && myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == false) {
                    doFakeHit = false;
                }
            }
            if (doFakeHit == true) {
                // This path does not add the object to objectList, so it repeats on every physics
                // step. FakeHit's recent list and fakeHitAgent keep the effects from repeating.
                FakeHit(hitObject);
                return;
            }
        }
        // With a no-damage item the object is not listed at all, and no later tag branch matches
        // it.
        if (hitObject.CompareTag("ObjectRealSprite") && !myMelee.invItem.meleeNoHit) {
            objectList.Add(hitObject);
            ObjectReal objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
            // A client seeing someone else's swing shows only fake feedback for objects.
            if (gc.serverPlayer == false && myMelee.agent.localPlayer == false) {
                FakeHit(hitObject);
                return;
            }
            // Real damage needs line of sight and a visible mesh. It is refused for objects marked
            // not real, on the floor, passable by melee, or temporarily immune.
            if (HasLOSMelee(objectReal) && objectReal.objectMeshRenderer.enabled == true && objectReal.notRealObject != true && objectReal.OnFloor != true && objectReal.meleeCanPass != true && objectReal.tempNoMeleeHits != true) {
                objectReal.Damage(myMelee, fromClient);
                gc.spawnerMain.SpawnNoise(objectReal.FindDamageNoisePos(objectReal.tr.position), objectReal.noiseHitVol, null, null, myMelee.agent);
                if (myMelee.agent != null) {
                    gc.OwnCheck(myMelee.agent, hitObject, "Normal", 1);
                }
                gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", myMelee.hitParticlesTr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                // Stronger shake and a freeze frame when the object is being destroyed or was just
                // damaged, but only for a local player attacker.
                if (objectReal.destroying == true || objectReal.justDamaged == true) {
                    if (myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == true) {
                        gc.ScreenShake(.2f, 80, Vector2.zero, myMelee.agent);
                        gc.FreezeFrames(1);
                    }
                } else {
                    if (myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == true) {
                        gc.ScreenShake(.1f, 80, Vector2.zero, myMelee.agent);
                        gc.FreezeFrames(0);
                    }
                }
                MeleeHitEffect(hitObject);
                // Vibration grows with damage and is capped. Example: damagedAmount 10 gives 0.15
                // and about 0.126. From 20 upward the first value stays at 0.25, and from 20
                // upward the second stays at 0.2.
                gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp((objectReal.damagedAmount / 100f) + .05f, 0f, .25f), Mathf.Clamp((objectReal.damagedAmount / 132f) + .05f, 0f, .2f));
                // A client player sends the hit to the server by network ID. The server in
                // multiplayer tells clients to show a fake hit.
                if (gc.serverPlayer == false && myMelee.agent.isPlayer > 0) {
                    myMelee.agent.objectMult.CallCmdMeleeHitObjectReal(objectReal.objectNetID);
                } else if (gc.serverPlayer == true && gc.multiplayerMode == true) {
                    Debug.Log("RpcMeleeHitObjectFake - " + objectReal + " - " + objectReal.objectNetID);
                    myMelee.agent.objectMult.CallRpcMeleeHitObjectFake(objectReal.objectNetID);
                }
            }
        } else if (hitObject.CompareTag("AgentSprite")) {
            // Listed before the ownership checks, so both the fake path and the real path stop
            // repeats for this agent.
            objectList.Add(hitObject);
            Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
            // Ownership rules. On the server, hits by the local player or an NPC on a remote
            // player are left to that player's machine. On a client, hits by NPCs or remote
            // players on non-local agents, and hits by the local player on remote players, are
            // fake. A client hitting an NPC falls through and reports the hit by command further
            // down.
            if (gc.multiplayerMode) {
                if (gc.serverPlayer && myMelee.agent.localPlayer && agent.isPlayer > 0 && !agent.localPlayer) {
                    FakeHit(hitObject);
                    return;
                } else if (gc.serverPlayer && myMelee.agent.isPlayer == 0 && agent.isPlayer > 0 && !agent.localPlayer) {
                    FakeHit(hitObject);
                    return;
                } else if (!gc.serverPlayer && myMelee.agent.isPlayer == 0 && !agent.localPlayer) {
                    FakeHit(hitObject);
                    return;
                } else if (!gc.serverPlayer && myMelee.agent.isPlayer > 0 && !myMelee.agent.localPlayer && !agent.localPlayer) {
                    FakeHit(hitObject);
                    return;
                } else if (!gc.serverPlayer && myMelee.agent.localPlayer && agent.isPlayer > 0 && !agent.localPlayer) {
                    FakeHit(hitObject);
                    return;
                } else if (!gc.serverPlayer && myMelee.agent.isPlayer != 0 && !myMelee.agent.localPlayer && agent.isPlayer != 0 && !agent.localPlayer) {
                    FakeHit(hitObject);
                    return;
                }
            }
            // Self-hits, ghosts and targets behind a wall, door or bars are ignored. The target's
            // own hitbox is then listed, so this swing does not also clash with the agent it just
            // hit.
            if (myMelee.agent != agent && agent.ghost != true && HasLOSMelee(agent)) {
                objectList.Add(agent.melee.meleeHitbox.gameObject);
                bool hitAgent = true;
                // No-damage items act only on living targets. The target's relationship to the
                // attacker is read first because every outcome below may change it.
                if (myMelee.invItem.meleeNoHit == true && agent.dead != true) {
                    Relationship rel = agent.relationships.RelDic[myMelee.agent.UID];
                    // The item works when the target's HasLOSObjectBehind check on the attacker
                    // fails, or when the target is asleep. canHitMore is cleared so it acts only
                    // once per swing.
                    if (agent.movement.HasLOSObjectBehind(myMelee.agent) != true || agent.sleeping == true) {
                        canHitMore = false;
                        if (myMelee.invItem.invItemName == "ChloroformHankie") {
                            // Invincible targets are unaffected. Otherwise the target is knocked
                            // out, health drops by 200, and the attacker and method are recorded
                            // as killer and cause, with "Chloroform" as the method.
                            if (agent.statusEffects.hasStatusEffect("Invincible") != true) {
                                agent.NetworkknockedOut = true;
                                gc.tileInfo.DirtyWalls();
                                agent.lastHitByAgent = myMelee.agent;
                                agent.justHitByAgent2 = myMelee.agent;
                                agent.healthBeforeKnockout = agent.health;
                                agent.deathMethod = "Chloroform";
                                agent.deathKiller = myMelee.agent.agentName;
                                gc.audioHandler.Play(myMelee.agent, "ChloroformAgent");
                                agent.statusEffects.ChangeHealth(-200f);
                                gc.ScreenShake(.25f, 160, Vector2.zero, myMelee.agent);
                                gc.playerControl.Vibrate(myMelee.agent.isPlayer, 0.15f, 0.2f);
                                gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.2f);
                            }
                        } else if (myMelee.invItem.invItemName == "Handcuffs") {
                            if (agent.statusEffects.hasStatusEffect("Invincible") != true) {
                                agent.NetworkknockedOut = true;
                                gc.tileInfo.DirtyWalls();
                                agent.lastHitByAgent = myMelee.agent;
                                agent.justHitByAgent2 = myMelee.agent;
                                agent.healthBeforeKnockout = agent.health;
                                agent.deathMethod = "Arrested";
                                agent.deathKiller = myMelee.agent.agentName;
                                agent.statusEffects.ChangeHealth(-200f);
                                gc.ScreenShake(.25f, 160, Vector2.zero, myMelee.agent);
                                gc.audioHandler.Play(myMelee.agent, "ChloroformAgent");
                                gc.playerControl.Vibrate(myMelee.agent.isPlayer, 0.15f, 0.2f);
                                gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.2f);
                            }
                        } else if (myMelee.invItem.invItemName == "StealingGlove" && myMelee.agent.movement.HasLOSObject(agent, "360", false, true)) {
                            // Probes a point 0.64 along the target's negative local x. The steal
                            // goes ahead only if that point is not inside a wall, or if the target
                            // is asleep.
                            agent.agentHelperTr.localPosition = new Vector3(-.64f, 0f, 0f);
                            if (!gc.tileInfo.IsOverlapping(agent.agentHelperTr.position, "Wall") || agent.sleeping == true) {
                                agent.agentHelperTr.localPosition = Vector3.zero;
                                // StealItem may return null, which shows an "Empty" status text
                                // instead.
                                InvItem item = agent.inventory.StealItem();
                                if (item != null) {
                                    // With no room the item stays with the target and the
                                    // full-inventory response runs. Otherwise the network layer is
                                    // told first, then the item is added to the thief and
                                    // destroyed in the target's inventory.
                                    if (myMelee.agent.inventory.hasEmptySlotForItem(item)) {
                                        myMelee.agent.objectMult.TakeItemFromAgent(agent, item.invItemName);
                                        myMelee.agent.inventory.AddItem(item);
                                        agent.inventory.DestroyItem(item);
                                        item.ShowPickingUpText(myMelee.agent);
                                        gc.playerControl.Vibrate(myMelee.agent.isPlayer, 0.15f, 0.2f);
                                        gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.2f);
                                        gc.audioHandler.Play(myMelee.agent, "SelectItem");
                                        // Stats and pickpocket points count only when the target
                                        // is not aligned with the attacker. One steal in ten also
                                        // triggers a line of dialogue.
                                        if (agent.relationships.GetRel(myMelee.agent) != "Aligned") {
                                            gc.stats.stoleItems[myMelee.agent.isPlayer]++;
                                            myMelee.agent.skillPoints.AddPoints("PickpocketPoints");
                                        }
                                        if (gc.percentChance(10)) {
                                            myMelee.agent.SayDialogue("Yoink");
                                        }
                                    } else {
                                        myMelee.agent.inventory.PlayerFullResponse(myMelee.agent);
                                    }
                                } else {
                                    myMelee.agent.gc.spawnerMain.SpawnStatusText(myMelee.agent, "ItemPickup", gc.nameDB.GetName("Empty", "Item"));
                                }
                                // A HurtFriendCheck that returns true emits a noise at zero volume
                                // from the attacker.
                                if (myMelee.agent.relationships.HurtFriendCheck(agent) == true) {
                                    gc.spawnerMain.SpawnNoise(myMelee.agent.tr.position, 0f, null, null, myMelee.agent);
                                }
                            }
                        }
                    } else {
                        // The target noticed: a glove attempt turns a target that is not aligned
                        // or submissive hateful at level 5, and a noise is emitted either way.
                        if (myMelee.invItem.invItemName == "StealingGlove" && rel.relType != "Aligned" && rel.relType != "Submissive" && myMelee.agent.movement.HasLOSObject(agent, "360", false, true)) {
                            agent.relationships.SetRel(myMelee.agent, "Hateful");
                            agent.relationships.SetRelHate(myMelee.agent, 5);
                        }
                        gc.spawnerMain.SpawnNoise(myMelee.agent.tr.position, 0f, null, null, myMelee.agent);

                    }
                    // Chloroform and handcuffs anger a target that is not aligned or submissive
                    // whether or not the knockout worked.
                    if (myMelee.invItem.invItemName == "ChloroformHankie" || myMelee.invItem.invItemName == "Handcuffs") {
                        if (rel.relType != "Aligned" && rel.relType != "Submissive") {
                            agent.relationships.SetRel(myMelee.agent, "Hateful");
                            agent.relationships.SetRelHate(myMelee.agent, 5);
                        }
                    }
                }
                // Damage is skipped when the attacker sees the target as aligned and has
                // DontHitAligned, when the item is a no-damage item, or when the target sees the
                // attacker as aligned and has that trait.
                if (myMelee.agent.relationships.GetRel(agent) == "Aligned" && myMelee.agent.statusEffects.hasTrait("DontHitAligned") || myMelee.invItem.meleeNoHit) {
                    hitAgent = false;
                } else if (agent.relationships.GetRel(myMelee.agent) == "Aligned" && agent.statusEffects.hasTrait("DontHitAligned")) {
                    hitAgent = false;
                }
                if (hitAgent) {
                    // The target's hitbox lists this hitbox and the attacker's sprite, so the
                    // target's own swing cannot clash with or hit the attacker during that swing.
                    agent.melee.meleeHitbox.objectList.Add(gameObject);
                    agent.melee.meleeHitbox.objectList.Add(myMelee.agent.spr.gameObject);
                    agent.Damage(myMelee, fromClient);
                    // In single player only, a player kill has a 25% chance of brief slow motion.
                    if (agent.justDied == true && myMelee.agent.isPlayer > 0 && gc.coopMode != true && gc.multiplayerMode != true) {
                        if (gc.percentChance(25)) {
                            gc.StartCoroutine(gc.SetSecondaryTimeScale(.1f, .13f));
                        }
                    }
                    // Agents alive or just killed are knocked back by damagedAmount times 20
                    // (damagedAmount 7 gives 140). Agents that were already dead get a fixed 80.
                    if (agent.dead == false || agent.justDied == true) {
                        if (agent.disappeared != true) {
                            agent.movement.KnockBackBullet(myMelee.meleeContainerTr.gameObject, agent.damagedAmount * 20, true, myMelee.agent);
                        }
                    } else {
                        if (agent.disappeared != true) {
                            agent.movement.KnockBackBullet(myMelee.meleeContainerTr.gameObject, 80, true, myMelee.agent);
                        }
                    }
                    // A client's local attacker pauses network transform syncing on the target
                    // before sending the hit, so the local knockback is not overwritten. The
                    // server broadcasts a fake hit.
                    if (gc.serverPlayer == false && myMelee.agent.localPlayer == true) {
                        myMelee.agent.objectMult.TempDisableNetworkTransform(agent);
                        myMelee.agent.objectMult.CallCmdMeleeHitAgent(agent.objectNetID);
                    } else if (gc.multiplayerMode == true && gc.serverPlayer == true) {
                        myMelee.agent.objectMult.CallRpcMeleeHitObjectFake(agent.objectNetID);
                    }
                    if ((myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == true) || (agent.isPlayer > 0 && agent.localPlayer == true)) {
                        if (agent.justDied == true) {
                            // Shake is 15 times damage, clamped to at most 500. A kill has a floor
                            // of 160. Example: damage 8 gives 120, raised to 160 on a kill; damage
                            // 40 gives 600, capped at 500.
                            gc.ScreenShake(.25f, Mathf.Clamp(15 * agent.damagedAmount, 160, 500), Vector2.zero, myMelee.agent);
                        } else {
                            gc.ScreenShake(.2f, Mathf.Clamp(15 * agent.damagedAmount, 0, 500), Vector2.zero, myMelee.agent);
                        }
                    }
                    // Restarts the attacker's just-hit timers from their start values.
                    myMelee.agent.combat.meleeJustHitCooldown = myMelee.agent.combat.meleeJustHitTimeStart;
                    myMelee.agent.combat.meleeJustHitCloseCooldown = myMelee.agent.combat.meleeJustHitCloseTimeStart;

                    gc.spawnerMain.SpawnNoise(tr.position, 1f, null, null, myMelee.agent);
                    MeleeHitEffect(hitObject);
                    gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp((agent.damagedAmount / 100f) + .05f, 0f, .25f), Mathf.Clamp((agent.damagedAmount / 132f) + .05f, 0f, .2f));
                    if (gc.levelType == "Tutorial") {
                        gc.tutorial.MeleeTarget(agent);
                    }
                }
            }
        } else if (hitObject.CompareTag("ItemImage")) {
            // The Item component is on the ImageItem's parent.
            objectList.Add(hitObject);
            Item item = hitObject.transform.parent.GetComponent<Item>();
            if (gc.serverPlayer == false && myMelee.agent.localPlayer == false) {
                FakeHit(hitObject);
                return;
            }
            // Items that were just spilled, items with an itemObject, and swings with a no-damage
            // item are skipped. justSpilled is cleared after any contact, so a later swing that
            // reaches the item again is not skipped for that reason.
            if (item.justSpilled != true && myMelee.invItem.meleeNoHit != true && item.itemObject == null) {
                if (HasLOSMelee(item)) {
                    // Knockback uses a fixed force of 250 and is applied before damage.
                    item.movement.KnockBackBullet(myMelee.meleeContainerTr.gameObject, 250, true, myMelee.agent);
                    item.Damage(myMelee, fromClient);
                    if (item.invItem.reactOnTouch == true) {
                        item.TouchMe(myMelee.agent);
                    }
                    item.thrower = myMelee.agent;
                    gc.spawnerMain.SpawnNoise(tr.position, 1f, null, null, myMelee.agent);
                    // Ownership is checked only for items that have a starting owner.
                    if (item.startingOwner != 0) {
                        gc.OwnCheck(myMelee.agent, hitObject.transform.parent.gameObject, "Normal", 1);
                    }
                    // Collisions between the item and the attacker's body and item colliders are
                    // ignored, so the knocked item does not bounce off the attacker.
                    Physics2D.IgnoreCollision(item.myCollider2D, myMelee.agent.myCollider2D, true);
                    Physics2D.IgnoreCollision(item.myCollider2D, myMelee.agent.agentItemCollider, true);
                    MeleeHitEffect(hitObject);
                    // Vibration here scales with the weapon's meleeDamage, not with damage dealt.
                    gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp((myMelee.invItem.meleeDamage / 100f) + .05f, 0f, .25f), Mathf.Clamp((myMelee.invItem.meleeDamage / 132f) + .05f, 0f, .2f));
                    if (gc.serverPlayer == false && myMelee.agent.localPlayer == true) {
                        myMelee.agent.objectMult.TempDisableNetworkTransform(item);
                        myMelee.agent.objectMult.CallCmdMeleeHitItem(item.objectNetID);
                    }
                }
            }
            item.NetworkjustSpilled = false;
        } else if (hitObject.CompareTag("MeleeHitbox")) {
            // Listed before the ownership returns, so a contact skipped here is not retried this
            // swing.
            objectList.Add(hitObject);
            Melee otherMelee = hitObject.GetComponent<MeleeHitbox>().myMelee;
            Agent agent = hitObject.GetComponent<MeleeHitbox>().myMelee.agent;
            // Swings on machines that do not decide the clash return here. A client that owns
            // either side goes on.
            if (gc.serverPlayer == true && myMelee.agent.isPlayer == 0 && agent.isPlayer > 0 && agent.localPlayer == false) {
                return;
            } else if (gc.serverPlayer == false && myMelee.agent.isPlayer == 0 && agent.localPlayer == false) {
                return;
            } else if (gc.serverPlayer == false && myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == false && agent.localPlayer == false) {
                return;
            }
            if (myMelee.agent != agent) {
                // Both agents' sprite x scales must differ from 3 and be above 0.34 before a clash
                // is handled.
                if (myMelee.agent.agentSpriteTransform.localScale.x != 3f) {
                    if (agent.agentSpriteTransform.localScale.x != 3f) {
                        if (myMelee.agent.agentSpriteTransform.localScale.x > .34f) {
                            if (agent.agentSpriteTransform.localScale.x > .34f) {
                                if (!myMelee.invItem.meleeNoHit) {
                                    // Both hitboxes mark each other and each other's sprite, so
                                    // neither processes this clash again or hits the other's body
                                    // this swing.
                                    otherMelee.meleeHitbox.objectList.Add(gameObject);
                                    objectList.Add(agent.spr.gameObject);
                                    otherMelee.meleeHitbox.objectList.Add(myMelee.agent.spr.gameObject);
                                    // Each side's test damage from the other's weapon sets the
                                    // knockback: damage times 10, or times 20 when the striker is
                                    // lunging, clamped to 100 to 200. Example: damage 8 gives 80,
                                    // raised to 100, or 160 during a lunge.
                                    int damage = myMelee.agent.FindDamageTestOnly(hitObject.GetComponent<MeleeHitbox>().myMelee);
                                    int otherDamage = agent.FindDamageTestOnly(myMelee);
                                    if (otherMelee.specialLunge == true) {
                                        myMelee.agent.movement.KnockBackBullet(otherMelee.meleeContainerTr.gameObject, Mathf.Clamp(damage * 20, 100, 200), true, otherMelee.agent);
                                    } else {
                                        myMelee.agent.movement.KnockBackBullet(otherMelee.meleeContainerTr.gameObject, Mathf.Clamp(damage * 10, 100, 200), true, otherMelee.agent);
                                    }
                                    if (myMelee.specialLunge == true) {
                                        agent.movement.KnockBackBullet(myMelee.meleeContainerTr.gameObject, Mathf.Clamp(otherDamage * 20, 100, 200), true, myMelee.agent);
                                    } else {
                                        agent.movement.KnockBackBullet(myMelee.meleeContainerTr.gameObject, Mathf.Clamp(otherDamage * 10, 100, 200), true, myMelee.agent);
                                    }
                                    if (gc.serverPlayer == false && myMelee.agent.localPlayer == true) {
                                        myMelee.agent.objectMult.TempDisableNetworkTransform(agent);
                                        myMelee.agent.objectMult.CallCmdMeleeHitMelee(agent.objectNetID);
                                    } else if (gc.multiplayerMode == true && gc.serverPlayer == true) {
                                        myMelee.agent.objectMult.CallRpcMeleeHitObjectFake(agent.objectNetID);
                                    }
                                    // When a real weapon meets fists, the fist user loses 1 health
                                    // and the armed agent is recorded as killer, weapon and cause.
                                    if (myMelee.agent.ghost != true && agent.ghost != true) {
                                        if (myMelee.agent.inventory.equippedWeapon.invItemName != "Fist" && agent.inventory.equippedWeapon.invItemName == "Fist") {
                                            agent.lastHitByAgent = myMelee.agent;
                                            agent.justHitByAgent2 = myMelee.agent;
                                            agent.lastHitByAgent = myMelee.agent;
                                            agent.deathMethodItem = myMelee.agent.inventory.equippedWeapon.invItemName;
                                            agent.deathMethodObject = myMelee.agent.inventory.equippedWeapon.invItemName;
                                            agent.deathMethod = myMelee.agent.inventory.equippedWeapon.invItemName;
                                            agent.deathKiller = myMelee.agent.agentName;
                                            agent.statusEffects.ChangeHealth(-1f);
                                        } else if (myMelee.agent.inventory.equippedWeapon.invItemName == "Fist" && agent.inventory.equippedWeapon.invItemName != "Fist") {
                                            myMelee.agent.lastHitByAgent = agent;
                                            myMelee.agent.justHitByAgent2 = agent;
                                            myMelee.agent.lastHitByAgent = agent;
                                            myMelee.agent.deathMethodItem = agent.inventory.equippedWeapon.invItemName;
                                            myMelee.agent.deathMethodObject = agent.inventory.equippedWeapon.invItemName;
                                            myMelee.agent.deathMethod = agent.inventory.equippedWeapon.invItemName;
                                            myMelee.agent.deathKiller = agent.agentName;
                                            // When this agent is the fist user, the server skips
                                            // the loss for a remote player so that player's own
                                            // machine applies it.
                                            if (gc.serverPlayer == false || myMelee.agent.localPlayer == true || myMelee.agent.isPlayer == 0) {
                                                myMelee.agent.statusEffects.ChangeHealth(-1f);
                                            }
                                        }
                                    }
                                    // Both weapons lose 5 durability in every handled clash.
                                    myMelee.agent.inventory.DepleteMelee(5);
                                    agent.inventory.DepleteMelee(5);
                                    MeleeHitEffect(hitObject);
                                    if ((myMelee.agent.isPlayer > 0 && myMelee.agent.localPlayer == true) || (otherMelee.agent.isPlayer > 0 && otherMelee.agent.localPlayer == true)) {
                                        gc.ScreenShake(.2f, 80, Vector2.zero, myMelee.agent);
                                        gc.FreezeFrames(1);
                                    }
                                    gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp((myMelee.invItem.meleeDamage / 100f) + .05f, 0f, .25f), Mathf.Clamp((myMelee.invItem.meleeDamage / 132f) + .05f, 0f, .2f));
                                    myMelee.agent.combat.meleeJustBlockedCooldown = myMelee.agent.combat.meleeJustBlockedTimeStart;
                                    agent.combat.meleeJustBlockedCooldown = agent.combat.meleeJustBlockedTimeStart;
                                    gc.spawnerMain.SpawnNoise(tr.position, 1f, null, null, myMelee.agent);
                                    gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", myMelee.hitParticlesTr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                                    // Each side with ChanceToKnockWeapons has a 15% chance to
                                    // disarm the other. The weapon is removed from inventory,
                                    // spilled at the hitbox position and announced. A client also
                                    // sends the status text by command.
                                    if (myMelee.agent.statusEffects.hasTrait("ChanceToKnockWeapons")) {
                                        if (agent.inventory.equippedWeapon.invItemName != "Fist" && gc.percentChance(15)) {
                                            InvItem droppedWeapon = agent.inventory.FindItem(agent.inventory.equippedWeapon.invItemName);
                                            agent.inventory.DestroyItem(droppedWeapon);
                                            gc.spawnerMain.SpillItem(tr.position, droppedWeapon);
                                            gc.spawnerMain.SpawnStatusText(agent, "OutOfAmmo", droppedWeapon.invItemRealName);
                                            if (gc.serverPlayer != true) {
                                                agent.objectMult.CallCmdSpawnStatusText("OutOfAmmo", droppedWeapon.invItemRealName, myMelee.agent.objectNetID);
                                            }
                                            agent.statusEffects.CreateBuffText("DroppedWeapon");
                                        }
                                    }
                                    if (agent.statusEffects.hasTrait("ChanceToKnockWeapons")) {
                                        if (myMelee.agent.inventory.equippedWeapon.invItemName != "Fist" && gc.percentChance(15)) {
                                            InvItem droppedWeapon = myMelee.agent.inventory.FindItem(myMelee.agent.inventory.equippedWeapon.invItemName);
                                            myMelee.agent.inventory.DestroyItem(droppedWeapon);
                                            gc.spawnerMain.SpillItem(tr.position, droppedWeapon);
                                            gc.spawnerMain.SpawnStatusText(myMelee.agent, "OutOfAmmo", droppedWeapon.invItemRealName);
                                            if (gc.serverPlayer != true && myMelee.agent.isPlayer != 0) {
                                                myMelee.agent.objectMult.CallCmdSpawnStatusText("OutOfAmmo", droppedWeapon.invItemRealName, myMelee.agent.objectNetID);
                                            }
                                            myMelee.agent.statusEffects.CreateBuffText("DroppedWeapon");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        } else if (hitObject.CompareTag("BulletHitbox")) {
            // Bullet hitboxes are only marked, so they are ignored for the rest of the swing.
            objectList.Add(hitObject);
        } else if (hitObject.CompareTag("Wall")) {
            objectList.Add(hitObject);
            // Only one wall per swing is handled, except by large attackers, as described for
            // hitWall.
            if (!hitWall && !myMelee.invItem.meleeNoHit) {
                hitWall = true;
                bool destroyedWall = false;
                // Attackers with sprite x scale above 1 use damage 200 instead of their computed
                // damage.
                int damage = myMelee.agent.FindDamage(myMelee, true, fromClient);
                if (myMelee.agent.agentSpriteTransform.localScale.x > 1f) {
                    damage = 200;
                    hitWall = false;
                    if (hitWall2 == 0) {
                        hitWall2 = 1;
                    }
                }
                if (damage >= 30) {
                    TileData tileData = gc.tileInfo.GetTileData(hitObject.transform.position);
                    // Thresholds: Wood breaks at 30 or more, Normal at 50 or more, and 200 breaks
                    // any material except Steel. Example: damage 40 breaks Wood but not Normal,
                    // and other materials break only at 200.
                    if ((tileData.wallMaterial == "Wood" && damage >= 30) || (tileData.wallMaterial == "Normal" && damage >= 50) || (damage == 200 && tileData.wallMaterial != "Steel")) {
                        // Door.freerAgent is set before the tile is destroyed.
                        Door.freerAgent = myMelee.agent;
                        gc.tileInfo.DestroyWallTileAtPosition(hitObject.transform.position.x, hitObject.transform.position.y, true, myMelee.agent);
                        gc.audioHandler.Play(myMelee.agent, "WallDestroy");
                        // The wall object's layer is changed and GraphUpdateScene updates the
                        // pathfinding graph around the removed tile.
                        hitObject.layer = 1;
                        hitObject.GetComponent<GraphUpdateScene>().Apply();
                        gc.ScreenShake(.25f, 160, Vector2.zero, myMelee.agent);
                        // A large attacker freezes frames only on the first wall it breaks. Walls
                        // broken by ordinary damage always freeze for 3.
                        if (hitWall2 == 1) {
                            gc.FreezeFrames(3);
                            hitWall2 = 2;
                        } else if (damage != 200) {
                            gc.FreezeFrames(3);
                        }
                        destroyedWall = true;
                    }
                }
                // Particles, noise, sound and vibration play for any handled wall, whether or not
                // it broke.
                gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", myMelee.hitParticlesTr.position, myMelee.meleeContainerTr.eulerAngles.z - 90f);
                gc.spawnerMain.SpawnNoise(myMelee.agent.tr.position, 1f, null, null, myMelee.agent);
                if (destroyedWall == true) {
                    if (myMelee.agent != null) {
                        gc.OwnCheck(myMelee.agent, hitObject, "Normal", 0);
                    }
                }
                gc.audioHandler.Play(myMelee.agent, "BulletHitWall");
                gc.playerControl.Vibrate(myMelee.agent.isPlayer, Mathf.Clamp((myMelee.invItem.meleeDamage / 100f) + .05f, 0f, .25f), Mathf.Clamp((myMelee.invItem.meleeDamage / 132f) + .05f, 0f, .2f));
                // A client's local player sends the wall's network ID to the server.
                if (gc.serverPlayer == false && myMelee.agent.localPlayer == true) {
                    myMelee.agent.objectMult.CallCmdMeleeHitWall(hitObject.GetComponent<NetworkIdentity>().netId);
                }
            }
        }
    }

    void Update() {
        // Resizes the collider each frame so the hit area follows the Melee's scale. Example: a
        // scale of 2 gives a 0.32 box.
        boxCollider2D.size = new Vector2(boxColliderDefaultSizeX * myMelee.tr.localScale.x, boxColliderDefaultSizeY * myMelee.tr.localScale.y);
        boxCollider2D.offset = new Vector2(boxColliderDefaultOffsetX * myMelee.tr.localScale.x, boxColliderDefaultOffsetY * myMelee.tr.localScale.y);
        // Fake-hit timers run only in multiplayer. Expired objects are collected first and removed
        // afterwards, so removals do not shift indices during the countdown loop.
        if (gc.multiplayerMode && myMelee.recentFakeHitObjects.Count > 0) {
            List<GameObject> objToRemove = new List<GameObject>();
            for (int i = 0; i < myMelee.recentFakeHitObjects.Count; i++) {
                myMelee.recentFakeHitObjectTimers[i] -= Time.deltaTime;
                if (myMelee.recentFakeHitObjectTimers[i] <= 0f) {
                    objToRemove.Add(myMelee.recentFakeHitObjects[i]);
                }
            }
            for (int i = 0; i < objToRemove.Count; i++) {
                // Removes the first entry matching each expired object, together with its timer at
                // the same index, which keeps both lists aligned.
                for (int j = 0; j < myMelee.recentFakeHitObjects.Count; j++) {
                    if (objToRemove[i] == myMelee.recentFakeHitObjects[j]) {
                        myMelee.recentFakeHitObjects.RemoveAt(j);
                        myMelee.recentFakeHitObjectTimers.RemoveAt(j);
                        break;
                    }
                }
            }
            
        }
    }
}
