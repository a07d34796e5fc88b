/*
 * Runs a fire attached to a target GameObject (burningObject): it burns for 10 seconds, tries once
 * to spread to nearby objects and walls, hurts agents it touches, and on expiry destroys, or marks
 * as burned, what it was burning. The server drives all timing in Update and syncs the destroying
 * and timesDamaged flags. Clients mostly react to the synced destroying flag. Live fires share
 * gc.firesList and the static AgentCollisions list. Final removal is two-stage: DestroyMe stops
 * the effects, then ParticlesFaded calls the base DestroyMe a second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pathfinding;
using UnityEngine;
using UnityEngine.Networking;

public class Fire : PlayfieldObject
{
	protected override void Awake()
	{
		base.Awake();
		this.playfieldObjectType = "Fire";
		this.NetworkobjectName = "Fire";
		UnityEngine.Debug.Log("Fire " + this);
	}

	private void OnEnable()
	{
		// Sets a 10-second life. Update starts spreading when 5 seconds remain and destroys the
		// fire at 0.
		this.timeLeft = 10f;
		this.agent = null;
		this.fireID = 0;
		this.fireNetID = -1;
		this.damage = 10;
		this.generation = 0;
		this.NetworktimesDamaged = 0;
		this.objectList.Clear();
		this.burningObject = null;
		this.fireHasSpread = false;
		this.Networkdestroying = false;
		this.particles = null;
		// DestroyMe scans firesList to hand off a danger marker. OnDisable removes the entry
		// again.
		this.gc.firesList.Add(this);
		this.ownCheckWallHelper = this.tr.FindChild("OwnCheckWallHelper").transform;
		this.noObject = false;
		this.objectReal = null;
		this.mustDestroy = false;
		this.danger = null;
		this.clientDestroyed = false;
		// Only non-server players spawn particles and light in this method.
		if (!this.gc.serverPlayer)
		{
			this.SetParticlesAndLight();
			return;
		}
	}

	private void OnDisable()
	{
		this.gc.firesList.Remove(this);
		this.burningObject = null;
		base.CancelInvoke();
	}

	private void Start()
	{
		this.tileInfo = GameController.gameController.tileInfo;
		this.NetworkobjectName = "Fire";
		if (this.gc.multiplayerMode)
		{
			// AddTimesDamaged sends this id from clients so the server can find this fire.
			this.objectNetID = base.GetComponent<NetworkIdentity>().netId;
		}
	}

	public void SetParticlesAndLight()
	{
		GameObject gameObject = null;
		gameObject = this.gc.spawnerMain.SpawnParticleEffect("Fire", this.fireParticlesPosition, 0f);
		// Parenting plus a zero localPosition keeps the effect centred on the fire as it moves
		// with its target.
		gameObject.transform.SetParent(this.tr);
		gameObject.transform.localPosition = Vector3.zero;
		this.particles = gameObject;
		this.particles.GetComponent<ParticleSystem>().Play();
		this.gc.audioHandler.Play(this, "FirePersist");
		// DestroyMe fades this light, and a fire is removed only through that fade.
		this.lightTemp = this.gc.spawnerMain.SpawnLightTemp(this.tr.position, this, "Fire");
	}

	public void DoOwnChecks()
	{
		if (this.burningObject != null && this.agent != null)
		{
			this.gc.OwnCheck(this.agent, this.burningObject, "Fire", 0, this);
		}
	}

	/// <summary>
	/// Increments generation, then probes twelve points around the fire (left, right, above, below
	/// and diagonals). It yields a frame after each successful spawn, so new fires appear over
	/// several frames. Example: a fire at (1,1) probes (1.48,1), then (0.52,1), then (1,1.64), and
	/// so on. Children copy the incremented generation.
	/// </summary>
	public IEnumerator FireSpread()
	{
		this.generation++;
		float spreadOffset = 0.48f;
		float spreadOffsetUp = 0.64f;
		float spreadOffsetUp2 = 0.8f;
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x + spreadOffset, this.tr.position.y)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x - spreadOffset, this.tr.position.y)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x, this.tr.position.y + spreadOffsetUp)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x, this.tr.position.y + spreadOffsetUp2)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x, this.tr.position.y + spreadOffset)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x, this.tr.position.y - spreadOffsetUp)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x, this.tr.position.y - spreadOffsetUp2)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x, this.tr.position.y - spreadOffset)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x + spreadOffset, this.tr.position.y + spreadOffsetUp)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x - spreadOffset, this.tr.position.y - spreadOffsetUp)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x + spreadOffset, this.tr.position.y - spreadOffsetUp)))
		{
			yield return null;
		}
		if (this.SpreadFireIfPossible(new Vector2(this.tr.position.x - spreadOffset, this.tr.position.y + spreadOffsetUp)))
		{
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Returns true once a spawn is attempted, even if SpawnFire returned null. Burnable objects
	/// are tried before walls.
	/// </summary>
	public bool SpreadFireIfPossible(Vector2 pos)
	{
		bool result = false;
		GameObject gameObject = this.tileInfo.IsOverlapping(pos, "ObjectRealSprite");
		if (gameObject != null)
		{
			// The overlapped sprite is a child, so its parent carries the ObjectReal.
			gameObject = gameObject.transform.parent.gameObject;
			ObjectReal component = gameObject.GetComponent<ObjectReal>();
			// Only a visible, intact object that is not already burning, not already burned by
			// fire and not fireproof can catch.
			if (component.spr.GetComponent<MeshRenderer>().enabled && !component.destroyed && !component.destroying && component.fire == null && component.destroyedByFire == null && !component.fireProof)
			{
				Fire fire = this.gc.spawnerMain.SpawnFire(this, gameObject);
				if (fire != null)
				{
					fire.generation = this.generation;
				}
				result = true;
				return true;
			}
		}
		if (!result)
		{
			GameObject gameObject2 = this.tileInfo.IsOverlapping(pos, "Wall");
			if (gameObject2 != null)
			{
				Fire fire2 = this.gc.spawnerMain.SpawnFire(this, gameObject2);
				if (fire2 != null)
				{
					fire2.generation = this.generation;
				}
				return true;
			}
		}
		return false;
	}

	public override void DestroyMe()
	{
		UnityEngine.Debug.Log("Fire DestroyMe");
		// A chunk-sized danger marker moves to another live fire in the same starting chunk so
		// that it outlives this fire. If no such fire exists, the marker stays here.
		if (this.danger != null && this.danger.dangerSize == "ChunkSize")
		{
			for (int i = 0; i < this.gc.firesList.Count; i++)
			{
				if (this.gc.firesList[i] != this && !this.gc.firesList[i].destroying && this.gc.firesList[i].startingChunk == this.startingChunk)
				{
					this.danger.tr.SetParent(this.gc.firesList[i].tr);
					this.gc.firesList[i].danger = this.danger;
					this.danger.playfieldObject = this.gc.firesList[i];
					this.danger = null;
					break;
				}
			}
		}
		// Syncing this flag makes each client call DestroyMe once from its own Update.
		this.Networkdestroying = true;
		this.gc.audioHandler.Stop(this, "FirePersist");
		// Only the server applies consequences to the burning target.
		if (this.burningObject != null && this.gc.serverPlayer)
		{
			if (this.burningObject.CompareTag("ObjectReal") || this.burningObject.CompareTag("Item") || this.burningObject.CompareTag("Agent") || this.burningObject.CompareTag("Wall"))
			{
				if (this.burningObject.CompareTag("ObjectReal"))
				{
					// destroyedByFire is set before the object is destroyed. Windows go through
					// their own destroy path.
					this.burningObject.transform.GetComponent<PlayfieldObject>().destroyedByFire = this;
					this.burningObject.transform.GetComponent<PlayfieldObject>().fire = null;
					if (this.burningObject.transform.GetComponent<Window>() != null)
					{
						this.burningObject.transform.GetComponent<Window>().SpecialWindowDestroy(null);
					}
					else
					{
						this.burningObject.transform.GetComponent<PlayfieldObject>().DestroyMe();
					}
				}
				else if (this.burningObject.CompareTag("Agent"))
				{
					this.burningObject.transform.GetComponent<PlayfieldObject>().destroyedByFire = this;
					this.burningObject.transform.GetComponent<PlayfieldObject>().fire = null;
				}
				else if (this.burningObject.CompareTag("Wall"))
				{
					Door.freerAgent = this.agent;
					this.tileInfo.DestroyWallTileAtPosition(this.burningObject.transform.position.x, this.burningObject.transform.position.y, true, this.agent, true);
					this.gc.audioHandler.Play(this, "WallDestroy");
					// Moves the wall to layer 1, then applies GraphUpdateScene so the pathfinding
					// graph reflects the removed wall.
					this.burningObject.gameObject.layer = 1;
					this.burningObject.GetComponent<GraphUpdateScene>().Apply();
					this.gc.spawnerMain.SpawnNoise(this.burningObject.transform.position, 1f, null, null, this.agent);
					// The destruction stat is counted only for a local player agent, indexed by
					// player number.
					if (this.agent != null && this.agent.isPlayer > 0 && this.agent.localPlayer)
					{
						this.gc.stats.destruction[this.agent.isPlayer]++;
					}
				}
			}
		}
		this.particles.GetComponent<ParticleSystem>().Stop();
		// If the light is already inactive, nothing schedules the base removal here.
		if (this.lightTemp.gameObject.activeSelf)
		{
			this.lightTemp.LightFade();
			base.StartCoroutine(this.ParticlesFaded());
		}
	}

	private IEnumerator ParticlesFaded()
	{
		yield return new WaitForSeconds(1f);
		// Update sets timeLeft to 0 when the target vanishes, so that case also passes this check.
		if (this.timeLeft <= 0f || this.mustDestroy)
		{
			base.DestroyMe();
		}
		yield break;
	}

	private void OnDestroy()
	{
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		if (!other.CompareTag("Agent") || this.destroying)
		{
			return;
		}
		Agent component = other.GetComponent<Agent>();
		// The server skips remote players and each client handles only its own local agent, so
		// each contact is processed on exactly one machine.
		if ((this.gc.serverPlayer && component.isPlayer > 0 && !component.localPlayer) || (!this.gc.serverPlayer && !component.localPlayer))
		{
			return;
		}
		// A dead, unburnt body is set alight instead of being damaged. In coop or multiplayer
		// mode, dead players are excluded from this.
		if (component.dead && !component.burnt && !component.disappeared && (component.isPlayer <= 0 || (!this.gc.coopMode && !this.gc.multiplayerMode)) && !component.resurrect)
		{
			this.gc.spawnerMain.SpawnFire(component, component.go);
			component.statusEffects.ChangeHealth(0f);
			return;
		}
		// AgentCollisions is static and shared by all fires. An agent hit by any fire is immune to
		// every fire for 0.05 seconds, so overlapping fires do not stack hits.
		if (!Fire.AgentCollisions.Contains(component) && !component.dead && !component.ghost && !component.objectAgent && !component.hologram)
		{
			component.Damage(this);
			this.gc.audioHandler.Play(component, "Singe");
			component.movement.KnockBack(base.gameObject, 115f, this);
			Fire.AgentCollisions.Add(component);
			// A burning door opens for the agent that touched it.
			if (this.objectReal != null && this.objectReal.objectName == "Door")
			{
				Door door = (Door)this.objectReal;
				door.OpenDoor(component);
			}
			base.StartCoroutine(this.AgentCollisionTimer(component));
			this.AddTimesDamaged(component);
			return;
		}
	}

	/// <summary>
	/// The server increments the synced counter. The first agent hit makes it 1 and the second
	/// makes it 2, which forces destruction, so a fire survives at most two hits. Clients forward
	/// the request to the server by network id.
	/// </summary>
	public void AddTimesDamaged(Agent myAgent)
	{
		if (this.gc.serverPlayer)
		{
			this.NetworktimesDamaged = this.timesDamaged + 1;
			if (this.timesDamaged >= 2)
			{
				this.mustDestroy = true;
				this.DestroyMe();
				return;
			}
		}
		else
		{
			myAgent.objectMult.CallCmdFireAddTimesDamaged(this.objectNetID);
		}
	}

	private IEnumerator AgentCollisionTimer(Agent myAgent)
	{
		yield return new WaitForSeconds(0.05f);
		Fire.AgentCollisions.Remove(myAgent);
		yield break;
	}

	private void Update()
	{
		if (this.gc.serverPlayer)
		{
			// The target is gone and the fire was not meant to stand alone. Zeroing timeLeft lets
			// ParticlesFaded finish the removal.
			if (this.burningObject == null && !this.noObject)
			{
				this.timeLeft = 0f;
				if (!this.destroying)
				{
					this.DestroyMe();
					return;
				}
			}
			else if (!this.destroying && this.burningObject != null)
			{
				if (this.burningObject.CompareTag("Agent"))
				{
					// When the fire sits on an agent, it is drawn 0.1 units below the agent's
					// position.
					this.tr.position = new Vector3(this.burningObject.transform.position.x, this.burningObject.transform.position.y - 0.1f, this.burningObject.transform.position.z);
				}
				else
				{
					this.tr.position = this.burningObject.transform.position;
				}
			}
			if (this.timeLeft > 0f)
			{
				this.timeLeft -= Time.deltaTime;
				// Spreading is tried once, when 5 seconds remain. fireHasSpread is set even when
				// generation is 6 or more, so there is no retry. A generation-0 fire can lead to
				// children up to generation 6, and those do not spread.
				if (this.timeLeft <= 5f && !this.fireHasSpread)
				{
					if (this.generation < 6 && this.gc.serverPlayer)
					{
						base.StartCoroutine(this.FireSpread());
					}
					this.fireHasSpread = true;
				}
				if (this.timeLeft <= 0f && !this.destroying)
				{
					this.DestroyMe();
				}
			}
		}
		else if (!this.clientDestroyed && this.destroying)
		{
			this.clientDestroyed = true;
			this.DestroyMe();
		}
		
	}

	private void UNetVersion()
	{
	}

	/// <summary>
	/// Setter wrappers that mark dirty bits 1024, 2048 and 4096. OnSerialize and OnDeserialize test
	/// the same bits.
	/// </summary>
	public bool Networkdestroying
	{
		get
		{
			return this.destroying;
		}
		[param: In]
		set
		{
			base.SetSyncVar<bool>(value, ref this.destroying, 1024U);
		}
	}

	public int NetworktimesDamaged
	{
		get
		{
			return this.timesDamaged;
		}
		[param: In]
		set
		{
			base.SetSyncVar<int>(value, ref this.timesDamaged, 2048U);
		}
	}

	public Vector3 NetworkfireParticlesPosition
	{
		get
		{
			return this.fireParticlesPosition;
		}
		[param: In]
		set
		{
			base.SetSyncVar<Vector3>(value, ref this.fireParticlesPosition, 4096U);
		}
	}

	/// <summary>
	/// A full sync writes all three values with no mask. Otherwise the dirty mask is written once,
	/// before the first changed value, or on its own if nothing changed. The write order must match
	/// OnDeserialize.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		bool flag = base.OnSerialize(writer, forceAll);
		if (forceAll)
		{
			writer.Write(this.destroying);
			writer.WritePackedUInt32((uint)this.timesDamaged);
			writer.Write(this.fireParticlesPosition);
			return true;
		}
		bool flag2 = false;
		if ((base.syncVarDirtyBits & 1024U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.destroying);
		}
		if ((base.syncVarDirtyBits & 2048U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.WritePackedUInt32((uint)this.timesDamaged);
		}
		if ((base.syncVarDirtyBits & 4096U) != 0U)
		{
			if (!flag2)
			{
				writer.WritePackedUInt32(base.syncVarDirtyBits);
				flag2 = true;
			}
			writer.Write(this.fireParticlesPosition);
		}
		if (!flag2)
		{
			writer.WritePackedUInt32(base.syncVarDirtyBits);
		}
		return flag2 || flag;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
		if (initialState)
		{
			this.destroying = reader.ReadBoolean();
			this.timesDamaged = (int)reader.ReadPackedUInt32();
			this.fireParticlesPosition = reader.ReadVector3();
			return;
		}
		// Reads the mask, then reads only the flagged values, in the same bit order used when
		// writing.
		int num = (int)reader.ReadPackedUInt32();
		if ((num & 1024) != 0)
		{
			this.destroying = reader.ReadBoolean();
		}
		if ((num & 2048) != 0)
		{
			this.timesDamaged = (int)reader.ReadPackedUInt32();
		}
		if ((num & 4096) != 0)
		{
			this.fireParticlesPosition = reader.ReadVector3();
		}
	}

	/// <summary>
	/// The agent credited for walls destroyed and passed to ownership checks.
	/// </summary>
	public Agent agent;

	public int fireID;

	public int fireNetID;

	public int damage;

	public TileInfo tileInfo;

	/// <summary>
	/// The target the fire follows. If it becomes null while noObject is false, the fire ends.
	/// </summary>
	public GameObject burningObject;

	public ObjectReal objectReal;

	public float timeLeft;

	public bool fireHasSpread;

	public List<GameObject> objectList = new List<GameObject>();

	public GameObject particles;

	[SyncVar]
	public bool destroying;

	/// <summary>
	/// Spread depth. Update spreads only while this is below 6.
	/// </summary>
	public int generation;

	[SyncVar]
	public int timesDamaged;

	private static List<Agent> AgentCollisions = new List<Agent>();

	/// <summary>
	/// Lets the fire exist without a target.
	/// </summary>
	public bool noObject;

	/// <summary>
	/// Forces final removal in ParticlesFaded even when time remains.
	/// </summary>
	public bool mustDestroy;

	[SyncVar]
	public Vector3 fireParticlesPosition;

	public bool clientDestroyed;

	public Transform ownCheckWallHelper;
}
