/*
 * Runs one explosion: sets its size, damage and effects from a type string, applies its hits, and
 * removes it once its lifetime runs out. OnEnable clears all per-explosion state, so the caller
 * must set explosionType, agent, immediateHit and mustHitOnServer after enabling and before
 * calling SetupExplosion. Trigger callbacks and the optional immediate pass all go through
 * ExplosionHit. ExplosionHit handles each GameObject at most once, and only while canHit is
 * positive. In multiplayer it either applies a real hit or only flashes the target, and it
 * requires a line-of-sight raycast. It also sets initialBreak/initialHitSteel, which
 * PlaySoundAfterTick reads four frames later to choose a sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;

public class Explosion : PlayfieldObject
{
	protected override void Awake()
	{
		base.Awake();
		this.playfieldObjectType = "Explosion";
		base.NetworkobjectName = "Explosion";
	}

	private void OnEnable()
	{
		// timeLeft is a two-second lifetime counted down in Update. canHit is a 0.2-second window,
		// counted down in FixedUpdate, during which ExplosionHit accepts new targets.
		this.timeLeft = 2f;
		this.canHit = 0.2f;
		this.gc.explosionList.Add(this);
		this.agent = null;
		this.explosionNetID = -1;
		this.explosionType = string.Empty;
		this.damage = 0;
		this.objectList.Clear();
		// The first child is the origin for HasLOSExplosion raycasts, so it is snapped to the
		// explosion's own position.
		this.explosionHelperTr = this.tr.GetChild(0).transform;
		this.explosionHelperTr.position = new Vector3(this.tr.position.x, this.tr.position.y, this.tr.position.z);
		this.tileInfo = GameController.gameController.tileInfo;
		this.spawnedNoise = false;
		this.initialBreak = false;
		this.initialHitSteel = false;
		this.circleCollider2D = base.GetComponent<CircleCollider2D>();
		this.immediateHit = false;
		this.mustHitOnServer = false;
		this.circleCollider2D.gameObject.SetActive(true);
	}

	private void OnDisable()
	{
	}

	public void SetupExplosion()
	{
		// The server always replicates the explosion. A client replicates it only when
		// mustHitOnServer is false.
		if (this.gc.serverPlayer || !this.mustHitOnServer)
		{
			this.gc.playerAgent.objectMult.SpawnExplosion(this);
		}
		// Only Normal (30 damage, radius 1.28), Big (50, 1.92) and Huge (200, 5.12) set damage.
		// Every other type keeps the zero from OnEnable and goes down the non-damaging branches of
		// ExplosionHit and HasLOSExplosion.
		if (this.explosionType == "Normal")
		{
			base.StartCoroutine(this.SpawnNoiseLate());
			base.StartCoroutine(this.PlaySoundAfterTick());
			this.damage = 30;
			this.circleCollider2D.radius = 1.28f;
			this.gc.spawnerMain.SpawnParticleEffect("Explosion", this.tr.position, 0f);
			this.gc.spawnerMain.SpawnLightTemp(this.tr.position, this, "Explosion");
			this.gc.FreezeFrames(1);
		}
		else if (this.explosionType == "Big")
		{
			base.StartCoroutine(this.SpawnNoiseLate());
			base.StartCoroutine(this.PlaySoundAfterTick());
			this.damage = 50;
			this.circleCollider2D.radius = 1.92f;
			GameObject gameObject3 = this.gc.spawnerMain.SpawnParticleEffect("Explosion", this.tr.position, 0f);
			gameObject3.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			this.gc.spawnerMain.SpawnLightTemp(this.tr.position, this, "Explosion");
			// The secondary time-scale coroutine starts only outside multiplayer, and only when a
			// local player is within 13.44 units of the blast.
			bool flag2 = false;
			if (!this.gc.multiplayerMode)
			{
				if (Vector2.Distance(this.gc.playerAgent.tr.position, this.tr.position) < 13.44f)
				{
					flag2 = true;
				}
				if (this.gc.coopMode && Vector2.Distance(this.gc.playerAgent2.tr.position, this.tr.position) < 13.44f)
				{
					flag2 = true;
				}
			}
			if (flag2)
			{
				this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.5f, 0.8f));
			}
			this.gc.FreezeFrames(2);
		}
		else if (this.explosionType == "Huge")
		{
			base.StartCoroutine(this.SpawnNoiseLate());
			base.StartCoroutine(this.PlaySoundAfterTick());
			this.damage = 200;
			this.circleCollider2D.radius = 5.12f;
			GameObject gameObject2 = this.gc.spawnerMain.SpawnParticleEffect("Explosion", this.tr.position, 0f);
			gameObject2.transform.localScale = new Vector3(2f, 2f, 2f);
			this.gc.spawnerMain.SpawnLightTemp(this.tr.position, this, "Explosion");
			bool flag = false;
			if (!this.gc.multiplayerMode)
			{
				if (Vector2.Distance(this.gc.playerAgent.tr.position, this.tr.position) < 13.44f)
				{
					flag = true;
				}
				if (this.gc.coopMode && Vector2.Distance(this.gc.playerAgent2.tr.position, this.tr.position) < 13.44f)
				{
					flag = true;
				}
			}
			if (flag)
			{
				this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.3f, 0.8f));
			}
			this.gc.FreezeFrames(2);
		}
		else if (this.explosionType == "Ridiculous")
		{
			base.StartCoroutine(this.SpawnNoiseLate());
			base.StartCoroutine(this.PlaySoundAfterTick());
			// The collider is disabled, so no trigger hits occur and the radius is not set here.
			// An immediate-hit pass would use whatever radius the collider already has.
			this.circleCollider2D.enabled = false;
			GameObject gameObject = this.gc.spawnerMain.SpawnParticleEffect("Explosion", this.tr.position, 0f);
			gameObject.transform.localScale = new Vector3(15f, 15f, 15f);
			this.gc.spawnerMain.SpawnLightTemp(this.tr.position, this, "Explosion");
			this.gc.StartCoroutine(this.gc.SetSecondaryTimeScale(0.2f, 0.8f));
		}
		else if (this.explosionType == "EMP")
		{
			base.StartCoroutine(this.SpawnNoiseLate());
			base.StartCoroutine(this.PlaySoundAfterTick());
			this.circleCollider2D.radius = 1.92f;
			GameObject gameObject4 = this.gc.spawnerMain.SpawnParticleEffect("ExplosionEMP", this.tr.position, 0f);
			gameObject4.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			this.gc.spawnerMain.SpawnLightTemp(this.tr.position, this, "Explosion");
			this.gc.FreezeFrames(1);
		}
		else if (this.explosionType == "Dizzy")
		{
			base.StartCoroutine(this.SpawnNoiseLate());
			base.StartCoroutine(this.PlaySoundAfterTick());
			this.circleCollider2D.radius = 1.92f;
			GameObject gameObject5 = this.gc.spawnerMain.SpawnParticleEffect("ExplosionDizzy", this.tr.position, 0f);
			gameObject5.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
			this.gc.spawnerMain.SpawnLightTemp(this.tr.position, this, "Explosion");
			this.gc.FreezeFrames(1);
		}
		else if (this.explosionType == "Knocker")
		{
			// Knocker only spawns noise: no sound coroutine, no effects, and no damage or radius
			// change.
			base.StartCoroutine(this.SpawnNoiseLate());
		}
		// Immediate hits compare centre distance against the radius instead of waiting for trigger
		// overlap. Objects flagged notRealObject or lacking a hitbox are skipped. Because
		// ExplosionHit records each hitbox, later trigger events for the same hitboxes do nothing.
		if (this.immediateHit)
		{
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				if (Vector2.Distance(this.tr.position, this.gc.agentList[i].tr.position) <= this.circleCollider2D.radius)
				{
					this.ExplosionHit(this.gc.agentList[i].agentHitbox.gameObject, false);
				}
			}
			for (int j = 0; j < this.gc.objectRealList.Count; j++)
			{
				if (!this.gc.objectRealList[j].notRealObject && Vector2.Distance(this.tr.position, this.gc.objectRealList[j].tr.position) <= this.circleCollider2D.radius && this.gc.objectRealList[j].objectHitbox != null)
				{
					this.ExplosionHit(this.gc.objectRealList[j].objectHitbox.gameObject, false);
				}
			}
		}
	}

	/// <summary>
	/// The spawnedNoise guard makes the noise happen once, from whichever comes first: the first
	/// object damage, a wall break, or SpawnNoiseLate. The noise radius is 4 for Huge, 1 for EMP
	/// and Dizzy, and 3 otherwise.
	/// </summary>
	public void SpawnNoiseIfNotSpawned()
	{
		if (!this.spawnedNoise)
		{
			if (this.explosionType == "Huge")
			{
				this.gc.spawnerMain.SpawnNoise(this.tr.position, 4f, null, null, this.agent);
			}
			else if (this.explosionType == "EMP" || this.explosionType == "Dizzy")
			{
				this.gc.spawnerMain.SpawnNoise(this.tr.position, 1f, null, null, this.agent);
			}
			else
			{
				this.gc.spawnerMain.SpawnNoise(this.tr.position, 3f, null, null, this.agent);
			}
			this.spawnedNoise = true;
		}
	}

	/// <summary>
	/// Waiting four frames lets early ExplosionHit calls set initialBreak or initialHitSteel before
	/// the sound is chosen. For example, a Normal blast that broke a wall fails all three flag
	/// branches and plays nothing here; its WallDestroy sound came from ExplosionHit.
	/// </summary>
	public IEnumerator PlaySoundAfterTick()
	{
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		if (this.explosionType == "EMP")
		{
			this.gc.audioHandler.Play(this, "ExplodeEMP");
		}
		else if (this.explosionType == "Dizzy")
		{
			this.gc.audioHandler.Play(this, "ExplodeDizzy");
		}
		else if (this.initialBreak && this.explosionType != "Normal")
		{
			if (this.explosionType == "Big")
			{
				this.gc.audioHandler.Play(this, "ExplodeBreakWallBig");
			}
			else if (this.explosionType == "Huge")
			{
				this.gc.audioHandler.Play(this, "ExplodeBreakWallHuge");
			}
			else if (this.explosionType == "Ridiculous")
			{
				this.gc.audioHandler.Play(this, "ExplodeBreakWallRidiculous");
			}
			else
			{
				this.gc.audioHandler.Play(this, "ExplodeBreakWall");
			}
		}
		else if (this.initialHitSteel && !this.initialBreak)
		{
			if (this.explosionType == "Big")
			{
				this.gc.audioHandler.Play(this, "ExplodeHitSteelBig");
			}
			else if (this.explosionType == "Huge")
			{
				this.gc.audioHandler.Play(this, "ExplodeHitSteelHuge");
			}
			else if (this.explosionType == "Ridiculous")
			{
				this.gc.audioHandler.Play(this, "ExplodeHitSteelRidiculous");
			}
			else
			{
				this.gc.audioHandler.Play(this, "ExplodeHitSteel");
			}
		}
		else if (!this.initialBreak && !this.initialHitSteel)
		{
			if (this.explosionType == "Big")
			{
				this.gc.audioHandler.Play(this, "ExplodeBig");
			}
			else if (this.explosionType == "Huge")
			{
				this.gc.audioHandler.Play(this, "ExplodeHuge");
			}
			else if (this.explosionType == "Ridiculous")
			{
				this.gc.audioHandler.Play(this, "ExplodeRidiculous");
			}
			else
			{
				this.gc.audioHandler.Play(this, "Explode");
			}
		}
		yield break;
	}

	/// <summary>
	/// Enter and Stay both forward every overlapping collider. Repeats are absorbed by objectList,
	/// and all hits stop once canHit reaches zero.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{
		this.ExplosionHit(other.gameObject, false);
	}

	/// <summary>
	/// Delays the noise by 0.1 s so that a hit during that time can spawn it first; the
	/// spawnedNoise guard then makes this call a no-op.
	/// </summary>
	public IEnumerator SpawnNoiseLate()
	{
		yield return new WaitForSeconds(0.1f);
		this.SpawnNoiseIfNotSpawned();
		yield break;
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		this.ExplosionHit(other.gameObject, false);
	}

	/// <summary>
	/// Accepts any direction whose angle to the helper's right is under 180 degrees. It then casts
	/// up to 13.44 units and keeps num3 as the nearest blocking distance, starting at 1e6 for no
	/// blocker. Damaging blasts are blocked only by steel walls, and Huge ignores those too.
	/// Zero-damage blasts are blocked by any wall, any door, and windows not yet hit. Example: a
	/// steel wall centred 2 units away blocks a Big blast's target at 3 units but not one at 1.5.
	/// </summary>
	public bool HasLOSExplosion(GameObject otherGameObject)
	{
		float num = 360f;
		Vector2 vector = otherGameObject.transform.position - this.explosionHelperTr.position;
		float num2 = Vector2.Angle(vector, this.explosionHelperTr.right);
		if (num2 < num * 0.5f)
		{
			RaycastHit2D[] array;
			// The layer mask depends on damage, so damaging and non-damaging blasts can see
			// through different layers.
			if (this.damage > 0)
			{
				array = Physics2D.RaycastAll(this.explosionHelperTr.position, vector.normalized, 13.44f, this.myLayerMask);
			}
			else
			{
				array = Physics2D.RaycastAll(this.explosionHelperTr.position, vector.normalized, 13.44f, this.myLayerMaskOther);
			}
			float num3 = 1E+06f;
			for (int i = 0; i < array.Length; i++)
			{
				RaycastHit2D raycastHit2D = array[i];
				bool flag = false;
				if (this.explosionType == "Huge" && raycastHit2D.collider.name.Contains("Steel"))
				{
					flag = true;
				}
				if (raycastHit2D.collider.CompareTag("Wall") && ((raycastHit2D.collider.name.Contains("Steel") && !flag) || this.damage == 0) && Vector2.Distance(this.explosionHelperTr.position, raycastHit2D.collider.transform.position) < num3)
				{
					num3 = Vector2.Distance(this.explosionHelperTr.position, raycastHit2D.collider.transform.position);
				}
				if (raycastHit2D.collider.CompareTag("ObjectReal") && this.damage == 0)
				{
					ObjectReal component = raycastHit2D.collider.GetComponent<ObjectReal>();
					bool flag2 = false;
					if (component.objectName == "Window")
					{
						Window window = (Window)component;
						if (!window.hitWindowOnce)
						{
							flag2 = true;
						}
					}
					if (component.objectName == "Door")
					{
						flag2 = true;
					}
					if (flag2 && Vector2.Distance(this.explosionHelperTr.position, raycastHit2D.collider.transform.position) < num3)
					{
						// Walls are measured to the collider's transform position, but doors and
						// windows record the raycast hit distance.
						num3 = raycastHit2D.distance;
					}
				}
			}
			if (Vector2.Distance(otherGameObject.transform.position, this.explosionHelperTr.position) < num3)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Gives only visual feedback without applying any effect. Objects flash only if their damage
	/// accumulates; tags other than the two sprite tags get nothing.
	/// </summary>
	public void FakeHit(GameObject hitObject)
	{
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

	/// <summary>
	/// The target is added to objectList before any check. A fake, rejected or out-of-sight hit is
	/// therefore final for this explosion.
	/// </summary>
	public void ExplosionHit(GameObject hitObject, bool fromClient)
	{
		if (!this.objectList.Contains(hitObject) && this.canHit > 0f)
		{
			this.objectList.Add(hitObject);
			bool flag = false;
			// flag marks the server handling a remote player's explosion that hits the server's
			// own local player. Such hits are applied for real below.
			if (this.gc.multiplayerMode && this.agent != null)
			{
				if (hitObject.CompareTag("AgentSprite"))
				{
					Agent agent = hitObject.GetComponent<ObjectSprite>().agent;
					if (this.gc.serverPlayer && !this.agent.localPlayer && this.agent.isPlayer != 0 && agent.localPlayer)
					{
						flag = true;
					}
				}
				// On the server, a remote player's explosion only flashes targets unless the call
				// has fromClient set, mustHitOnServer is set, or flag applies.
				if (this.gc.serverPlayer && !this.agent.localPlayer && this.agent.isPlayer != 0 && !fromClient && !this.mustHitOnServer && !flag)
				{
					this.FakeHit(hitObject);
					return;
				}
			}
			if (hitObject.CompareTag("ObjectRealSprite"))
			{
				ObjectReal objectReal = hitObject.GetComponent<ObjectSprite>().objectReal;
				// A client handling an explosion it does not own only flashes objects unless
				// mustHitOnServer is set.
				if (this.agent != null && !this.gc.serverPlayer && !this.agent.localPlayer && !this.mustHitOnServer)
				{
					this.FakeHit(hitObject);
					return;
				}
				if (this.HasLOSExplosion(objectReal.go))
				{
					if (this.damage > 0)
					{
						if (!objectReal.notRealObject)
						{
							// damagerExplosion is assigned before Damage is called.
							objectReal.damagerExplosion = this;
							objectReal.Damage(this, fromClient);
							this.SpawnNoiseIfNotSpawned();
							if (this.agent != null)
							{
								this.gc.OwnCheck(this.agent, hitObject, "Explosion", 0);
							}
						}
					}
					else if (this.explosionType == "EMP")
					{
						// The hack sound and particle play only for functional electronics, but
						// MakeNonFunctional is called on every object in sight.
						if (objectReal.electronic && objectReal.functional)
						{
							this.gc.audioHandler.Play(objectReal, "Hack");
							this.gc.spawnerMain.SpawnParticleEffect("Hack", objectReal.tr.position, 0f);
						}
						objectReal.MakeNonFunctional(this);
					}
					// The owning client reports each real hit to the server by object and
					// explosion net IDs.
					if (this.agent != null && !this.gc.serverPlayer && this.agent.localPlayer)
					{
						this.agent.objectMult.CallCmdExplosionHitObject(objectReal.objectNetID, this.explosionNetID);
					}
				}
			}
			else if (hitObject.CompareTag("ItemImage"))
			{
				Item item = hitObject.GetComponent<ObjectSprite>().item;
				if (this.agent != null && !this.gc.serverPlayer && !this.agent.localPlayer && !this.mustHitOnServer)
				{
					this.FakeHit(hitObject);
					return;
				}
				// Items flagged justSpilled are skipped. An item is not damaged by the explosion
				// stored as its containerExplosion, but it is still knocked back with force 300.
				if (item != null && this.HasLOSExplosion(item.go) && !item.justSpilled)
				{
					if (this.damage > 0)
					{
						if (item.containerExplosion != this)
						{
							item.Damage(this, fromClient);
						}
						item.movement.KnockBack(base.gameObject, 300f, this);
						item.NetworkjustSpilled = false;
						if (this.agent != null)
						{
							if (item.startingOwner != 0)
							{
								this.gc.OwnCheck(this.agent, hitObject, "Explosion", 0);
							}
							// The item's thrower becomes the explosion's owner.
							item.thrower = this.agent;
						}
					}
					if (this.agent != null && !this.gc.serverPlayer && this.agent.localPlayer)
					{
						this.agent.objectMult.CallCmdExplosionHitObject(item.objectNetID, this.explosionNetID);
					}
				}
			}
			else if (hitObject.CompareTag("AgentSprite"))
			{
				Agent agent2 = hitObject.GetComponent<ObjectSprite>().agent;
				// On the server, an ownerless explosion only flashes remote players.
				if (this.gc.serverPlayer && this.agent == null && agent2.isPlayer > 0 && !agent2.localPlayer && !this.mustHitOnServer && !flag)
				{
					this.FakeHit(hitObject);
					return;
				}
				// Unless mustHitOnServer or flag applies, hits on remote players are faked on the
				// server. On a client, any agent other than the local player is faked, except that
				// the client's own explosion still really hits non-player agents.
				if (this.gc.multiplayerMode && this.agent != null)
				{
					if (!this.mustHitOnServer && !flag)
					{
						if (this.gc.serverPlayer && this.agent.isPlayer > 0 && !this.agent.localPlayer && agent2.isPlayer > 0 && !agent2.localPlayer)
						{
							this.FakeHit(hitObject);
							return;
						}
						if (this.gc.serverPlayer && this.agent.localPlayer && agent2.isPlayer > 0 && !agent2.localPlayer)
						{
							this.FakeHit(hitObject);
							return;
						}
						if (this.gc.serverPlayer && this.agent.isPlayer == 0 && agent2.isPlayer > 0 && !agent2.localPlayer)
						{
							this.FakeHit(hitObject);
							return;
						}
						if (!this.gc.serverPlayer && this.agent.isPlayer == 0 && !agent2.localPlayer)
						{
							this.FakeHit(hitObject);
							return;
						}
						if (!this.gc.serverPlayer && this.agent.isPlayer > 0 && !this.agent.localPlayer && !agent2.localPlayer)
						{
							this.FakeHit(hitObject);
							return;
						}
						if (!this.gc.serverPlayer && this.agent.localPlayer && agent2.isPlayer != 0 && !agent2.localPlayer)
						{
							this.FakeHit(hitObject);
							return;
						}
					}
					// A client always fakes a remote player's explosion hitting another remote
					// player, even when mustHitOnServer is set.
					if (!this.gc.serverPlayer && this.agent.isPlayer != 0 && !this.agent.localPlayer && agent2.isPlayer != 0 && !agent2.localPlayer)
					{
						this.FakeHit(hitObject);
						return;
					}
				}
				// Ghost agents are skipped.
				if (this.HasLOSExplosion(agent2.go) && !agent2.ghost)
				{
					if (this.damage > 0)
					{
						agent2.Damage(this, fromClient);
						// A stored rocket hit direction replaces the normal knockback and is then
						// cleared. A later explosion therefore uses the normal push from its own
						// position.
						if (agent2.hitByRocket == Vector3.zero)
						{
							agent2.movement.KnockBack(base.gameObject, 150f, this);
						}
						else
						{
							agent2.movement.KnockBackRocket(agent2.hitByRocket, 150f, this);
							agent2.hitByRocket = Vector3.zero;
						}
					}
					else if (this.explosionType == "Dizzy")
					{
						// The explosion's owner is passed as the cause of the Dizzy effect and may
						// be null.
						agent2.statusEffects.AddStatusEffect("Dizzy", this.agent, this.agent);
					}
					if (this.agent != null && !this.gc.serverPlayer && this.agent.localPlayer)
					{
						this.agent.objectMult.TempDisableNetworkTransform(agent2);
						this.agent.objectMult.CallCmdExplosionHitObject(agent2.objectNetID, this.explosionNetID);
					}
				}
			}
			else if (hitObject.CompareTag("Wall"))
			{
				// Line of sight is computed before the fake-hit check.
				bool flag2 = this.HasLOSExplosion(hitObject);
				if (this.agent != null && !this.gc.serverPlayer && !this.agent.localPlayer && !this.mustHitOnServer)
				{
					this.FakeHit(hitObject);
					return;
				}
				if (this.damage > 0)
				{
					// A steel wall struck by any damaging type except Huge sets initialHitSteel,
					// even without line of sight. Other walls break only when in sight.
					if (hitObject.name.Contains("Steel") && this.explosionType != "Huge")
					{
						this.initialHitSteel = true;
					}
					else if (!hitObject.name.Contains("Steel") || this.explosionType == "Huge")
					{
						if (flag2)
						{
							this.initialBreak = true;
							// Door.freerAgent is a static field set just before the tile is
							// destroyed, with the explosion's owner as its value.
							Door.freerAgent = this.agent;
							this.tileInfo.DestroyWallTileAtPosition(hitObject.transform.position.x, hitObject.transform.position.y, true, this.agent);
							if (this.explosionType == "Normal")
							{
								this.gc.audioHandler.Play(this, "WallDestroy");
							}
							// The broken wall is moved to layer 1, and GraphUpdateScene.Apply
							// refreshes the pathfinding graph around it.
							hitObject.layer = 1;
							hitObject.GetComponent<GraphUpdateScene>().Apply();
							this.gc.spawnerMain.SpawnNoise(hitObject.transform.position, 1f, null, null, this.agent);
							this.SpawnNoiseIfNotSpawned();
							if (this.agent != null)
							{
								this.gc.OwnCheck(this.agent, hitObject, "Explosion", 0);
								if (this.agent.isPlayer > 0 && this.agent.localPlayer)
								{
									// Destruction counts are tracked only for the local player,
									// indexed by isPlayer.
									this.gc.stats.destruction[this.agent.isPlayer]++;
								}
							}
						}
					}
				}
			}
		}
	}

	private void Update()
	{
		this.timeLeft -= Time.deltaTime;
		if (this.timeLeft <= 0f)
		{
			this.DestroyMe();
		}
	}

	private void FixedUpdate()
	{
		if (this.canHit > 0f)
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed step. With a 0.02 s step, the
			// 0.2 s window lasts ten physics steps.
			this.canHit -= Time.deltaTime;
		}
	}

	protected override void LateUpdate()
	{
		// Depth is derived from height: z = -2 + y/1000. For example, y = 5 gives z = -1.995.
		Vector3 position = new Vector3(this.tr.position.x, this.tr.position.y, -2f + this.tr.position.y * 100f / 100000f);
		this.tr.position = position;
	}

	private void UNetVersion()
	{
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		// result is always false, so this returns only the base class's answer and writes no state
		// of its own.
		bool result = default(bool);
		bool result2 = base.OnSerialize(writer, forceAll);
		return result || result2;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}

	/// <summary>
	/// The owner used for attribution and for the multiplayer ownership checks in ExplosionHit;
	/// null means the explosion has no owner.
	/// </summary>
	public Agent agent;

	/// <summary>
	/// Sent with each hit report; reset to -1 on every enable.
	/// </summary>
	public int explosionNetID;

	public string explosionType;

	/// <summary>
	/// Zero selects the non-damaging paths for hits and line of sight.
	/// </summary>
	public int damage;

	/// <summary>
	/// Every GameObject already handled by ExplosionHit, cleared on enable.
	/// </summary>
	public List<GameObject> objectList = new List<GameObject>();

	public TileInfo tileInfo;

	private float timeLeft;

	private float canHit;

	public Transform explosionHelperTr;

	public bool spawnedNoise;

	public CircleCollider2D circleCollider2D;

	public bool initialBreak;

	public bool initialHitSteel;

	/// <summary>
	/// When true, SetupExplosion hits everything within the radius at once instead of waiting for
	/// triggers.
	/// </summary>
	public bool immediateHit;

	/// <summary>
	/// Forces real hits in cases that would otherwise be faked, and stops clients from replicating
	/// the spawn.
	/// </summary>
	public bool mustHitOnServer;

	public AudioClip newClip;

	/// <summary>
	/// Raycast mask used when damage is positive; myLayerMaskOther is used when it is zero.
	/// </summary>
	public LayerMask myLayerMask;

	public LayerMask myLayerMaskOther;
}
