/*
 * Resolves what a bullet does when its trigger collider touches an object, an agent or an item.
 * Each contact is first checked with a raycast from a point near the bullet, so a wall nearer than
 * the target blocks it. The bullet's type string then picks the effect: damage, a status effect,
 * knockback, fire, noise, screen shake and sound. In multiplayer, the bullet's doingFakeHit flag
 * marks contacts this machine only shows, not applies, and DestroyBullet then fakes the bullet's
 * end. A client reports its own bullets' hits to the server through the owner's objectMult
 * commands, and fakeDestroyed makes every later contact a no-op.
 */
using UnityEngine;

/// <summary>
/// Sits on a child of the Bullet's object and reads its Bullet, TileInfo and GameController from
/// that parent.
/// </summary>
public class BulletHitbox : MonoBehaviour
{
	public GameController gc;
	public Bullet myBullet;
	public TileInfo tileInfo;
    /// <summary>
    /// Preallocated buffer reused by every line-of-sight raycast; hits beyond the first 20 are
    /// dropped.
    /// </summary>
    private RaycastHit2D[] hitsAlloc;
    /// <summary>
    /// Layers the line-of-sight ray tests; among its hits only colliders tagged "Wall" can block.
    /// </summary>
    public LayerMask myLayerMask;

    /// <summary>
    /// Requires a Bullet on the parent and copies the tileInfo and gc it holds at this moment; if
    /// those are still unset, they stay null here.
    /// </summary>
    void Awake ()
	{
		myBullet = transform.parent.GetComponent<Bullet>();
		tileInfo = myBullet.tileInfo;
		gc = myBullet.gc;
        hitsAlloc = new RaycastHit2D[20];
	}

    /// <summary>
    /// True when the target is nearer than the closest wall on the ray. Example: a wall collider
    /// centered 2.0 away and a target 3.0 away gives false. With no wall within the 13.44 ray
    /// length, wallDist stays 1000000, so any target counts as visible, even one beyond the ray.
    /// </summary>
    public bool HasLOSBullet(PlayfieldObject playfieldObject)
    {
        // dirHelper is moved to -0.16 local y to place the ray start, then set to -0.32 again
        // below; rayStart keeps the -0.16 point for the whole check.
        myBullet.dirHelper.localPosition = new Vector3(0, -0.16f, 0);
        Vector3 rayStart = myBullet.dirHelper.transform.position;
        // Vector3 subtraction converted to Vector2, so z is dropped from the direction.
        Vector2 rayDir = playfieldObject.transform.position - rayStart;
        int num = Physics2D.RaycastNonAlloc(rayStart, rayDir.normalized, hitsAlloc, 13.44f, myLayerMask);
        float wallDist = 1000000;
        for (int i = 0; i < num; i++)
        {
            RaycastHit2D raycastHit = hitsAlloc[i];

            // Wall distance is measured to the wall collider's transform position, not to
            // raycastHit.point, so a wide wall counts at its center's distance.
            if (raycastHit.collider.CompareTag("Wall") && Vector2.Distance(rayStart, raycastHit.collider.transform.position) < wallDist)
            {
                wallDist = Vector2.Distance(rayStart, raycastHit.collider.transform.position);
            }
        }
        myBullet.dirHelper.localPosition = new Vector3(0, -0.32f, 0);
        // Strict less-than: a target exactly as far as the nearest wall counts as blocked.
        if (Vector2.Distance(playfieldObject.tr.position, rayStart) < wallDist)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every trigger contact enters HitObject with fromClient false.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
	{
		HitObject(other.gameObject, false);
	}

	/// <summary>
	/// Chooses between a shown-only end and a real one from the doingFakeHit value HitObject set
	/// for this contact.
	/// </summary>
	public void DestroyBullet(GameObject hitObject)
	{
		if (myBullet.doingFakeHit)
		{
			FakeHit(hitObject);
		}
		else
		{
			myBullet.DestroyMe();
		}
	}

	/// <summary>
	/// Runs its body at most once per bullet through fakeDestroyed. Object sprites flash only if
	/// their damage accumulates, agent sprites whenever they are hit.
	/// </summary>
	public void FakeHit(GameObject hitObject)
	{
		if (!myBullet.fakeDestroyed)
		{
			myBullet.FakeDestroyMe();
			myBullet.fakeDestroyed = true;
			if (hitObject.CompareTag("ObjectRealSprite"))
			{
				if (hitObject.GetComponent<ObjectSprite>().objectReal.damageAccumulates)
				{
					hitObject.GetComponent<ObjectSprite>().Flash();
				}
			}
			else if (hitObject.CompareTag("AgentSprite"))
			{
				hitObject.GetComponent<ObjectSprite>().Flash();
			}
		}
	}
	
	/// <summary>
	/// Resets doingFakeHit at the start so an earlier contact's decision does not carry into this
	/// one; fromClient skips the server check below and is passed on to Damage.
	/// </summary>
	public void HitObject(GameObject hitObject, bool fromClient)
	{
		myBullet.doingFakeHit = false;
		// After a fake destroy the bullet ignores all further contacts.
		if (!myBullet.fakeDestroyed)
		{
			// On the server, a bullet fired by a remote player that touches something locally is
			// marked fake unless fromClient is set.
			if (gc.multiplayerMode && gc.serverPlayer && myBullet.agent != null && myBullet.agent.localPlayer == false && myBullet.agent.isPlayer != 0 && !fromClient)
			{
				bool calcHit = true;
				// Contacts with any other tag end the call here.
				if (!hitObject.CompareTag("ObjectRealSprite") && !hitObject.CompareTag("AgentSprite") && !hitObject.CompareTag("ItemImage"))
				{
					calcHit = false;
					return;
				}
				// A contact with the shooter itself, or with the server's local player by a remote
				// player's bullet, is not marked fake and is handled for real.
				if (hitObject.CompareTag("AgentSprite"))
				{
					Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
					if (agent == myBullet.agent)
					{
						calcHit = false;
					}
					if (agent.localPlayer && myBullet.agent.isPlayer > 0 && !myBullet.agent.localPlayer)
					{
						calcHit = false;
					}
				}
				if (calcHit)
				{
					myBullet.doingFakeHit = true;
				}
			}
			// GhostBlaster bullets get no hit handling here at all.
			if (myBullet.bulletType != "GhostBlaster")
			{
				// LeafBlower bullets skip objects and only go on to agents and items.
				if (hitObject.CompareTag("ObjectRealSprite") && myBullet.bulletType != "LeafBlower")
				{
					ObjectReal objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
					// On a client, a bullet not fired by the local player only shows its hit on
					// objects.
					if (!gc.serverPlayer && !myBullet.agent.localPlayer)
					{
						myBullet.doingFakeHit = true;
					}
					if (HasLOSBullet(objectReal))
					{
                        // Skips objects whose sprite is hidden and the object tied to this bullet.
                        if (objectReal.spr.GetComponent<MeshRenderer>().enabled && objectReal != myBullet.objectReal)
						{
							bool brokeWindow = false;
							// A window's first hit: the listed special types end the bullet
							// without breaking it; any other type sets hitWindowOnce and
							// brokeWindow. Later hits on that window skip this block.
							if (objectReal.objectName == "Window")
							{
								Window window = (Window)objectReal;
								if (!window.hitWindowOnce)
								{
									if (myBullet.bulletType == "Tranquilizer")
									{
										myBullet.BulletHitEffect(hitObject);
										DestroyBullet(hitObject);
									}
									else if (myBullet.bulletType == "Dart")
									{
										myBullet.BulletHitEffect(hitObject);
										DestroyBullet(hitObject);
									}
									else if (myBullet.bulletType == "Shrink")
									{
										myBullet.BulletHitEffect(hitObject);
										DestroyBullet(hitObject);
									}
									else if (myBullet.bulletType == "FreezeRay")
									{
										myBullet.BulletHitEffect(hitObject);
										DestroyBullet(hitObject);
									}
									else if (myBullet.bulletType == "WaterPistol")
									{
										myBullet.BulletHitEffect(hitObject);
										DestroyBullet(hitObject);
									}
									else if (myBullet.bulletType == "LeafBlower")
									{
										myBullet.BulletHitEffect(hitObject);
										DestroyBullet(hitObject);
									}
									else
									{
										brokeWindow = true;
										window.hitWindowOnce = true;
									}
								}
							}
							// calcHit: whether the object takes the hit; calcBulletHit: whether
							// the bullet registers on it. On pass-through objects calcHit holds
							// only right after a window breaks, and calcBulletHit only for Fire.
							bool calcHit = true;
							bool calcBulletHit = true;
							if (objectReal.bulletsCanPass && !brokeWindow)
							{
								calcHit = false;
							}
							if (objectReal.bulletsCanPass && myBullet.bulletType != "Fire")
							{
								calcBulletHit = false;
							}
							// Objects marked notRealObject or lying on the floor get no hit effect
							// or damage.
							if (!objectReal.notRealObject && !objectReal.OnFloor)
							{
								if (calcHit || calcBulletHit)
								{
									if (myBullet.bulletType == "Tranquilizer")
									{
										myBullet.BulletHitEffect(hitObject);
									}
									else if (myBullet.bulletType == "Dart")
									{
										myBullet.BulletHitEffect(hitObject);
									}
									else if (myBullet.bulletType == "Shrink")
									{
										myBullet.BulletHitEffect(hitObject);
									}
									else if (myBullet.bulletType == "FreezeRay")
									{
										myBullet.BulletHitEffect(hitObject);
									}
									else if (myBullet.bulletType == "WaterPistol")
									{
										myBullet.BulletHitEffect(hitObject);
									}
									else if (myBullet.bulletType == "LeafBlower")
									{
										myBullet.BulletHitEffect(hitObject);
									}
									else
									{
										// Damage, noise and ownership checks run only for hits
										// this machine applies; BulletHitEffect below runs for
										// fake hits too.
										if (!myBullet.doingFakeHit)
										{
											objectReal.Damage(myBullet, fromClient);
											// A bullet with no gun makes no noise here;
											// tranquilizer guns never do.
											if (myBullet.gun != null && myBullet.gun.invItemName != "TranquilizerGun")
											{
												Noise noise = gc.spawnerMain.SpawnNoise(objectReal.FindDamageNoisePos(objectReal.tr.position), objectReal.noiseHitVol, null, null, myBullet.agent, true);
												noise.bulletMadeNoise = true;
											}
											if (myBullet.agent != null)
											{
												if (myBullet.bulletType == "Fire")
												{
													gc.OwnCheck(myBullet.agent, hitObject, "Normal", 0);
												}
												else
												{
													gc.OwnCheck(myBullet.agent, hitObject, "Normal", 1);
												}
											}
											// Shake only when the shooter is the local player and
											// the object was damaged or is being destroyed; a
											// destroy adds a freeze frame.
											if (objectReal.destroying || objectReal.justDamaged)
											{
												if (myBullet.agent != null && myBullet.agent.isPlayer > 0)
												{
													if (myBullet.agent.localPlayer)
													{
														gc.ScreenShake(0.2f, 80f, Vector2.zero, myBullet.agent);
														if (objectReal.destroying)
														{
															gc.FreezeFrames(1);
														}
													}
												}
											}
											// Fire that destroys an object that isn't fireproof
											// marks it burnt.
											if (objectReal.destroying && myBullet.bulletType == "Fire")
											{
                                                if (!objectReal.fireProof)
                                                {
                                                    objectReal.burnt = true;
                                                }
											}
										}
										myBullet.BulletHitEffect(hitObject);
									}
								}
							}
							if (!objectReal.bulletsCanPass)  // destroy bullet if objectReal doesn't let bullets pass through
							{
								// Solid objects that aren't fireproof catch fire from a Fire
								// bullet.
								if (!myBullet.doingFakeHit && myBullet.bulletType == "Fire")
								{
                                    if (!objectReal.fireProof)
                                    {
                                        gc.spawnerMain.SpawnFire(myBullet, objectReal.gameObject);
                                    }
								}
								if (myBullet.bulletType == "Normal" || myBullet.bulletType == "Shotgun")
								{
									// Normal and Shotgun bullets get a hit puff unless a hit
									// effect already played or the bullet was faked away.
									if (!myBullet.fakeDestroyed && !myBullet.playedBulletHitEffect)
									{
										gc.spawnerMain.SpawnParticleEffect("BulletHit", myBullet.tr.position, myBullet.tr.eulerAngles.z);
									}
								}
								DestroyBullet(hitObject);
							}
							if (!myBullet.doingFakeHit)
							{
								// calcBulletHit stays true for Fire even on pass-through objects,
								// so fire also spawns on those, which the solid-object block
								// skips.
								if (calcBulletHit && myBullet.bulletType == "Fire")
								{
                                    if (!objectReal.fireProof)
                                    {
                                        gc.spawnerMain.SpawnFire(myBullet, objectReal.gameObject);
                                    }
								}
							}
							// A client reports its own bullet's object hit to the server by
							// network IDs.
							if (!gc.serverPlayer && myBullet.agent.localPlayer)
							{
								myBullet.agent.objectMult.CallCmdBulletHitObjectReal(objectReal.objectNetID, myBullet.bulletNetID);
							}
						}
					}
				}
				else if (hitObject.CompareTag("AgentSprite"))
				{
					Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
					if (HasLOSBullet(agent))
					{
						// Pass-through agents are still hit by Fire and LeafBlower; ghosts are
						// never hit.
						if (!agent.bulletsCanPass || myBullet.bulletType == "Fire" || myBullet.bulletType == "LeafBlower")
						{
							if (!agent.ghost)
							{
								// If either side is Aligned with the other and has DontHitAligned,
								// the whole block is skipped, so the bullet keeps flying and is
								// not destroyed.
								bool fightCheck = true;
                                if (myBullet.agent != null)
                                {
                                    if (myBullet.agent.relationships.GetRel(agent) == "Aligned" && myBullet.agent.statusEffects.hasTrait("DontHitAligned"))
                                    {
                                        fightCheck = false;
                                    }
                                    else if (agent.relationships.GetRel(myBullet.agent) == "Aligned" && agent.statusEffects.hasTrait("DontHitAligned"))
                                    {
                                        fightCheck = false;
                                    }
								}
								if (agent != myBullet.agent && fightCheck)
								{
									// In effect, a hit on a remote player is left to that player's
									// machine, and on a client, hits on non-local agents by NPCs
									// or other players are left to the server. The check at the
									// end of the chain matches a subset of the one before it.
									if (gc.multiplayerMode)
									{
										if (gc.serverPlayer && myBullet.agent.localPlayer && agent.isPlayer > 0 && !agent.localPlayer && agent != myBullet.agent)
										{
											myBullet.doingFakeHit = true;
										}
										if (gc.serverPlayer && myBullet.agent.isPlayer == 0 && agent.isPlayer > 0 && !agent.localPlayer && agent != myBullet.agent)
										{
											myBullet.doingFakeHit = true;
										}
										if (!gc.serverPlayer && myBullet.agent.isPlayer == 0 && !agent.localPlayer && agent != myBullet.agent)
										{
											myBullet.doingFakeHit = true;
										}
										if (!gc.serverPlayer && myBullet.agent.isPlayer > 0 && !myBullet.agent.localPlayer && !agent.localPlayer && agent != myBullet.agent)
										{
											myBullet.doingFakeHit = true;
										}
										if (!gc.serverPlayer && myBullet.agent.localPlayer && agent.isPlayer > 0 && !agent.localPlayer && agent != myBullet.agent)
										{
											myBullet.doingFakeHit = true;
										}
										if (!gc.serverPlayer && myBullet.agent.isPlayer != 0 && !myBullet.agent.localPlayer && agent.isPlayer != 0 && !agent.localPlayer && agent != myBullet.agent)
										{
											myBullet.doingFakeHit = true;
										}
									}
									// Stores the rocket's rotation on the agent. mustExplode is
									// set when the server's local player is hit, when a client's
									// local player is hit by a remote player, or when the server
									// sees one remote player hit another.
									if (myBullet.bulletType == "Rocket" && !myBullet.doingFakeHit)
									{
										agent.hitByRocket = new Vector3(myBullet.tr.eulerAngles.x, myBullet.tr.eulerAngles.y, myBullet.tr.eulerAngles.z);
										if (gc.serverPlayer && agent.localPlayer)
										{
											myBullet.mustExplode = true;
										}
										else if (!gc.serverPlayer && agent.localPlayer && myBullet.agent.isPlayer != 0 && !myBullet.agent.localPlayer)
										{
											myBullet.mustExplode = true;
											myBullet.explosionFromNonLocalPlayer = true;
										}
										else if (gc.serverPlayer && !agent.localPlayer && agent.isPlayer != 0 && !myBullet.agent.localPlayer && myBullet.agent.isPlayer != 0)
										{
											myBullet.mustExplode = true;
										}
									}
									// Fire on a dead body ignites it at most once, blocked by
									// burnt, disappeared or resurrect. Player bodies only burn
									// outside coop and multiplayer. Fire on a living agent goes to
									// the damage branch below.
									if (myBullet.bulletType == "Fire" && agent.dead)
									{
										if (!myBullet.doingFakeHit && !agent.burnt && !agent.disappeared)
										{
											if (agent.isPlayer <= 0 || (!gc.coopMode && !gc.multiplayerMode))
											{
                                                if (!agent.resurrect)
                                                {
                                                    gc.spawnerMain.SpawnFire(agent, agent.go);
                                                    agent.statusEffects.ChangeHealth(0);
                                                }
											}
										}
									}
									else if (myBullet.bulletType == "Tranquilizer")
									{
										// Hate by 5 is only added if the target can see the
										// shooter, and noise only if HurtFriendCheck passes. The
										// sound plays on fake hits too, unless the bullet was
										// faked away.
										if (!myBullet.doingFakeHit)
										{
											agent.statusEffects.AddStatusEffect("Tranquilized");
											agent.tranqer = myBullet.agent;
											if (agent.movement.HasLOSObjectNormal(myBullet.agent))
											{
												agent.relationships.AddRelHate(myBullet.agent, 5);
											}
											if (myBullet.agent.relationships.HurtFriendCheck(agent))
											{
												Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0f, null, "BulletHitAgent", myBullet.agent, true);
												noise.transform.eulerAngles = myBullet.tr.eulerAngles;
												noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
											}
											gc.tileInfo.DirtyWalls();
											gc.ScreenShake(0.2f, 80f, Vector2.zero, agent);
											if (agent.isPlayer > 0 && agent.localPlayer || myBullet.agent.isPlayer > 0 && myBullet.agent.localPlayer)
											{
												gc.FreezeFrames(1);
											}
											gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.1f);
										}
										if (!myBullet.fakeDestroyed)
										{
											gc.audioHandler.Play(agent, "TranquilizerHitAgent");
										}
									}
									else if (myBullet.bulletType == "Dart")
									{
										// Same flow as Tranquilizer with a random bad status
										// effect, but the shooter-based steps are skipped when the
										// bullet has no agent.
										if (!myBullet.doingFakeHit)
										{
											agent.statusEffects.GiveRandomBadStatusEffect();
											if (myBullet.agent != null)
											{
												agent.tranqer = myBullet.agent;
												if (agent.movement.HasLOSObjectNormal(myBullet.agent))
												{
													agent.relationships.AddRelHate(myBullet.agent, 5);
												}
												if (myBullet.agent.relationships.HurtFriendCheck(agent))
												{
													Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0f, null, "BulletHitAgent", myBullet.agent, true);
													noise.transform.eulerAngles = myBullet.tr.eulerAngles;
													noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
												}
											}
											gc.tileInfo.DirtyWalls();
											gc.ScreenShake(0.2f, 80f, Vector2.zero, agent);
											if (agent.isPlayer > 0 && agent.localPlayer)
											{
												gc.FreezeFrames(1);
											}
											else if (myBullet.agent != null && myBullet.agent.isPlayer > 0 && myBullet.agent.localPlayer)
											{
												gc.FreezeFrames(1);
											}
											gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.1f);
										}
										if (!myBullet.fakeDestroyed)
										{
											gc.audioHandler.Play(agent, "TranquilizerHitAgent");
										}
									}
									else if (myBullet.bulletType == "Shrink")
									{ 
										// Unlike Tranquilizer, hate and noise are added on every
										// applied hit.
										if (!myBullet.doingFakeHit)
										{
											agent.statusEffects.AddStatusEffect("Shrunk");
                                            agent.relationships.AddRelHate(myBullet.agent, 5);
                                            gc.tileInfo.DirtyWalls();
                                            Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0f, null, "BulletHitAgent", myBullet.agent, true);
                                            noise.transform.eulerAngles = myBullet.tr.eulerAngles;
                                            noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
                                            gc.ScreenShake(0.2f, 80f, Vector2.zero, agent);
											if (agent.isPlayer > 0 && agent.localPlayer || myBullet.agent.isPlayer > 0 && myBullet.agent.localPlayer)
											{
												gc.FreezeFrames(1);
											}
											gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.1f);
										}
										if (!myBullet.fakeDestroyed)
										{
											gc.audioHandler.Play(agent, "BulletHitAgent");
										}
									}
                                    else if (myBullet.bulletType == "FreezeRay")
                                    {
                                        if (!myBullet.doingFakeHit)
                                        {
                                            agent.statusEffects.AddStatusEffect("Frozen");
											agent.relationships.AddRelHate(myBullet.agent, 5);
											gc.tileInfo.DirtyWalls();
                                            Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0f, null, "BulletHitAgent", myBullet.agent, true);
                                            noise.transform.eulerAngles = myBullet.tr.eulerAngles;
                                            noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
                                            gc.ScreenShake(0.2f, 80f, Vector2.zero, agent);
                                            if (agent.isPlayer > 0 && agent.localPlayer || myBullet.agent.isPlayer > 0 && myBullet.agent.localPlayer)
                                            {
                                                gc.FreezeFrames(1);
                                            }
                                            gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.1f);
                                        }
                                        if (!myBullet.fakeDestroyed)
										{
											// If the agent blocks status effects, the plain hit
											// sound plays instead of the freeze sound.
											if (agent.preventStatusEffects)
											{
												gc.audioHandler.Play(agent, "BulletHitAgent");
											}
											else
											{
												gc.audioHandler.Play(agent, "Freeze");
											}
										}
									}
									else if (myBullet.bulletType == "WaterPistol")
									{
										if (!myBullet.doingFakeHit)
										{
											// Applies the bullet's own status effect with the
											// shooter as source, and adds it to
											// syringesIdentified.
											agent.statusEffects.AddStatusEffectSpecial(myBullet.statusEffect, myBullet.agent, myBullet.agent);
											gc.syringesIdentified.Add(myBullet.statusEffect);
											Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0f, null, "BulletHitAgent", myBullet.agent, true);
											noise.transform.eulerAngles = myBullet.tr.eulerAngles;
											noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
											gc.tileInfo.DirtyWalls();
											gc.ScreenShake(0.2f, 80f, Vector2.zero, agent);
											if (agent.isPlayer > 0 && agent.localPlayer || myBullet.agent.isPlayer > 0 && myBullet.agent.localPlayer)
											{
												gc.FreezeFrames(1);
											}
											gc.playerControl.Vibrate(agent.isPlayer, 0.15f, 0.1f);
										}
										if (!myBullet.fakeDestroyed)
										{
											gc.audioHandler.Play(agent, "TranquilizerHitAgent");
										}
									}
									else if (myBullet.bulletType == "LeafBlower")
									{
										// Pushes with force 200, against 30 for damaging bullets,
										// records the shooter in all three hit-by fields, and
										// plays no sound.
										if (!myBullet.doingFakeHit)
										{
											agent.relationships.AddRelHate(myBullet.agent, 5);
											Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0f, null, "BulletHitAgent", myBullet.agent, true);
											noise.transform.eulerAngles = myBullet.tr.eulerAngles;
											noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
											gc.tileInfo.DirtyWalls();
											agent.movement.KnockBackBullet(myBullet.go, 200f, false, myBullet);
											agent.justHitByAgent = myBullet.agent;
											agent.justHitByAgent2 = myBullet.agent;
											agent.lastHitByAgent = myBullet.agent;
										}
									}
									else if (myBullet.bulletType == "Normal" || myBullet.bulletType == "Shotgun" || myBullet.bulletType == "Fire")
									{
										if (!myBullet.doingFakeHit)
										{
											// Knockback follows damage only if the agent survived
											// and tickEndDamage is 0.
											agent.Damage(myBullet, fromClient);
											if (!agent.justDied && agent.tickEndDamage == 0)
											{
												agent.movement.KnockBackBullet(myBullet.go, 30f, false, myBullet);
											}
											Noise noise = gc.spawnerMain.SpawnNoise(agent.FindDamageNoisePos(transform.position), 0f, null, "BulletHitAgent", myBullet.agent, true);
											noise.transform.eulerAngles = myBullet.tr.eulerAngles;
											noise.transform.Translate(Vector3.up * -0.32f, Space.Self);
											// A kill of, or by, the local player gets the stronger
											// 0.25/160 shake plus a freeze frame.
											if (agent.justDied && agent.tickEndDamage == 0)
											{
												bool calcScreenShake = false;
												if (agent.isPlayer > 0 && agent.localPlayer)
												{
													calcScreenShake = true;
												}
												else if (myBullet.agent != null && myBullet.agent.isPlayer > 0 && myBullet.agent.localPlayer)
												{
													calcScreenShake = true;
												}
												if (calcScreenShake)
												{
													gc.ScreenShake(0.25f, 160f, Vector2.zero, myBullet.agent); ;
													gc.FreezeFrames(1);
												}
											}
											// allyKill is true whenever the local player fired,
											// kill or not; it is only read inside the justDied
											// check below.
											bool allyKill = false;
											if (myBullet.agent != null && myBullet.agent.isPlayer > 0 && myBullet.agent.localPlayer)
											{
												allyKill = true;
											}
											bool deathShake = false;
											if (agent.justDied)
											{
												if (agent.isPlayer > 0 && agent.localPlayer || allyKill)
												{
													if (agent.tickEndDamage == 0)
													{
														gc.ScreenShake(0.25f, 160f, Vector2.zero, myBullet.agent);
														gc.FreezeFrames(1);
														deathShake = true;
													}
												}
											}
											// Without a death shake: a hit on the local player
											// shakes at 0.2, a player's bullet hitting a local
											// agent at 0.1, and Fire adds no freeze frame.
											if (!deathShake)
											{
												if (agent.isPlayer > 0 && agent.localPlayer && agent.tickEndDamage == 0)
												{
													gc.ScreenShake(0.2f, 80f, Vector2.zero, agent);
													if (myBullet.bulletType != "Fire")
													{
														gc.FreezeFrames(1);
													}
												}
												else if (myBullet.agent != null && myBullet.agent.isPlayer > 0 && agent.localPlayer && agent.tickEndDamage == 0)
												{
													gc.ScreenShake(0.1f, 80f, Vector2.zero, agent);
													if (myBullet.bulletType != "Fire")
													{
														gc.FreezeFrames(0);
													}
												}
											}
											if (gc.levelType == "Tutorial")
											{
												gc.tutorial.ShootTarget(agent);
											}
										}
										if (!myBullet.fakeDestroyed)
										{
											if (myBullet.bulletType == "Fire")
											{
												gc.audioHandler.Play(agent, "FireHitShort");
											}
											else
											{
												gc.audioHandler.Play(agent, "BulletHitAgent");
											}
										}
									}
									// Blood particles are yellow for inhuman agents; none spawn
									// while tickEndDamage is nonzero or after a fake destroy.
									if (myBullet.bulletType == "Normal" || myBullet.bulletType == "Shotgun")
									{
										if (agent.tickEndDamage == 0 && !myBullet.fakeDestroyed)
										{
											if (agent.inhuman)
											{
												gc.spawnerMain.SpawnParticleEffect("BloodHitYellow", agent.tr.position, myBullet.tr.eulerAngles.z);
											}
											else
											{
												gc.spawnerMain.SpawnParticleEffect("BloodHit", agent.tr.position, myBullet.tr.eulerAngles.z);
											}
										}
									}
									// Fire bullets pass through agents; every other type ends
									// here, real or fake.
									if (myBullet.bulletType != "Fire")
									{
										DestroyBullet(hitObject);
									}
									// Before sending the agent hit to the server, the client
									// pauses that agent's network transform.
									if (!gc.serverPlayer && myBullet.agent.localPlayer && !myBullet.doingFakeHit)
									{
										myBullet.agent.objectMult.TempDisableNetworkTransform(agent);
										myBullet.agent.objectMult.CallCmdBulletHitAgent(agent.objectNetID, myBullet.bulletNetID);
									}
								}
							}
						}
					}
				}
				else if (hitObject.CompareTag("ItemImage"))
				{
					// Only LeafBlower bullets affect items.
					if (myBullet.bulletType == "LeafBlower")
					{
						Item item = hitObject.GetComponent<ItemHitbox>().item;
						if (!gc.serverPlayer && !myBullet.agent.localPlayer)
						{
							myBullet.doingFakeHit = true;
						}
						if (!myBullet.doingFakeHit)
						{
							// OwnCheck runs only for items with a starting owner.
							if (item.startingOwner != PlayerPersist.SplitscreenPlayer.None)
							{
								gc.OwnCheck(myBullet.agent, item.go, "Normal", 1);
							}
							// thrower is set even when the item is out of sight; only the
							// knockback needs line of sight.
							item.thrower = myBullet.agent;
							if (HasLOSBullet(item))
							{
								item.movement.KnockBackBullet(myBullet.go, 200f, false, myBullet);
							}
						}
						// When a client's local player fired, doingFakeHit was left false above,
						// so the report covers the hit that was just applied.
						if (!gc.serverPlayer && myBullet.agent.localPlayer)
						{
							myBullet.agent.objectMult.CallCmdBulletHitItem(item.objectNetID, myBullet.bulletNetID);
						}
					}
				}
			}
		}
	}
}
