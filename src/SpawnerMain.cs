using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Hands out everything the playfield spawns while the game runs: agents, items, objects, bullets,
/// explosions, fires, gases, noises, dangers, holes, lights, texts and effects. Each Spawn method
/// instantiates its prefab at the place asked, sets it up from its arguments and registers it as
/// the spawned class expects. Objects are found by name in objectRealPrefabs, particle effects by
/// name in particleEffectPrefabs (falling back to particleEffectPrefab).
/// </summary>
public class SpawnerMain : MonoBehaviour
{
	private GameController gc;

	public GameObject agentPrefab;
	public GameObject itemPrefab;
	public GameObject bulletPrefab;
	public GameObject explosionPrefab;
	public GameObject firePrefab;
	public GameObject gasPrefab;
	public GameObject noisePrefab;
	public GameObject dangerPrefab;
	public GameObject holePrefab;
	public GameObject bombFallingPrefab;
	public GameObject statusTextPrefab;
	public GameObject objectInfoPrefab;
	public GameObject stateIndicatorPrefab;
	public GameObject lightTempPrefab;
	public GameObject lightRealPrefab;
	public GameObject lightReal2Prefab;
	public GameObject floorPenaltyPrefab;
	public GameObject floorDecalPrefab;
	public GameObject uiAnimPrefab;
	public GameObject particleEffectPrefab;
	public tk2dSprite objectShadowPrefab;
	public List<GameObject> objectRealPrefabs = new List<GameObject>();
	public List<GameObject> particleEffectPrefabs = new List<GameObject>();

	public Material agentsMaterial;
	public Material bodiesMaterial;
	public Material hairsMaterial;
	public Material facialHairsMaterial;
	public Material headPiecesMaterial;
	public Material itemsMaterial;
	public Material objectRealsMaterial;
	public Material normalObjectShaderMaterial;
	public Material itemOff;
	public Material itemLightUp;
	public Material objectOff;
	public Material objectLightUp;
	public List<Material> offMaterials = new List<Material>();
	public List<Material> lightUpMaterials = new List<Material>();
	public bool setAgentMaterials;
	public bool setItemMaterials;
	public bool setObjectRealMaterials;
	public tk2dSpriteCollectionData itemSprites;
	public tk2dSpriteCollectionData objectSprites;

	private int explosionNetIDCount;
	private int fireNetIDCount;

	void Awake()
	{
		gc = GetComponent<GameController>();
	}

	void Start()
	{
		if (gc == null)
		{
			gc = GameController.gameController;
		}
	}

	private void SetNest(GameObject go, GameObject nest)
	{
		if (nest != null)
		{
			go.transform.SetParent(nest.transform);
		}
	}

	private void NetSpawn(GameObject go)
	{
		if (gc.multiplayerMode && gc.serverPlayer)
		{
			NetworkServer.Spawn(go);
		}
	}

	/// <summary>
	/// The agent a spawned thing is credited to: the agent itself, a bullet's shooter or an item's
	/// thrower.
	/// </summary>
	private Agent FindCauser(PlayfieldObject source)
	{
		if (source == null)
		{
			return null;
		}
		if (source is Agent)
		{
			return (Agent)source;
		}
		if (source is Bullet)
		{
			return ((Bullet)source).agent;
		}
		if (source is Item)
		{
			return ((Item)source).thrower;
		}
		if (source is Explosion)
		{
			return ((Explosion)source).agent;
		}
		if (source is Fire)
		{
			return ((Fire)source).agent;
		}
		if (source is ObjectReal)
		{
			return ((ObjectReal)source).lastHitByAgent;
		}
		return null;
	}

	private int FindChunkID(Vector3 pos)
	{
		if (gc.tileInfo == null || gc.tileInfo.tileArray == null)
		{
			return 0;
		}
		return gc.tileInfo.GetTileData(pos).chunkID;
	}

	public Agent SpawnAgent(Vector3 pos, PlayfieldObject objectSource, string agentType)
	{
		return SpawnAgent(pos, objectSource, agentType, string.Empty, null);
	}

	/// <summary>
	/// The agent that stands in for an object (it speaks and acts for it), kept on the object.
	/// </summary>
	public Agent SpawnAgent(Vector3 pos, PlayfieldObject objectSource, string agentType, ObjectReal objectReal)
	{
		Agent agent = SpawnAgent(pos, objectSource, agentType, "ObjectAgent", null);
		agent.objectAgent = true;
		agent.assignedObjectReal = objectReal;
		if (objectReal != null && objectReal.GetComponent<NetworkIdentity>() != null && agent.GetComponent<NetworkIdentity>() != null)
		{
			objectReal.objectAgentID = agent.GetComponent<NetworkIdentity>().netId;
		}
		return agent;
	}

	public Agent SpawnAgent(Vector3 pos, PlayfieldObject objectSource, string agentType, string spawnType, Agent cameFromAgent)
	{
		if (!gc.serverPlayer && cameFromAgent != null && cameFromAgent.localPlayer)
		{
			cameFromAgent.objectMult.CallCmdSpawnAgent(pos, cameFromAgent.objectNetID, agentType, spawnType);
			return null;
		}
		GameObject go = Instantiate(agentPrefab, new Vector3(pos.x, pos.y, -1.5f), Quaternion.Euler(0f, 0f, 0f));
		Agent agent = go.GetComponent<Agent>();
		go.name = agentType + " (" + agent.UID + ")";
		agent.NetworkagentName = agentType;
		agent.NetworkobjectName = agentType;
		agent.mult_NotPlayer = false;
		int chunkID = FindChunkID(pos);
		if (objectSource != null && objectSource.startingChunk != 0)
		{
			chunkID = objectSource.startingChunk;
		}
		agent.NetworkstartingChunk = chunkID;
		agent.curChunk = chunkID;
		agent.NetworkstartingPosition = pos;
		if (objectSource != null)
		{
			agent.startingChunkReal = objectSource.startingChunkReal;
			if (objectSource.startingChunkReal != null)
			{
				agent.NetworkstartingChunkRealDescription = objectSource.startingChunkReal.description;
				agent.NetworkstartingSector = objectSource.startingChunkReal.sector;
				agent.chunkFunctionType = objectSource.startingChunkReal.functionType;
			}
		}
		agent.SetTraversable("Normal");
		if (gc.scaledDown)
		{
			agent.tr.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		if (agent.transform.parent == null)
		{
			SetNest(go, gc.agentsNest);
		}
		if (spawnType == "CloneMachine" && cameFromAgent != null)
		{
			agent.NetworkstartingPosition = pos;
			SpawnParticleEffect("Spawn", agent.tr.position, 0f);
		}
		NetSpawn(go);
		// Agents spawned during play (not bodies left behind by a possessor) get their belongings
		// once their parts have started.
		if (gc.loadComplete && (objectSource == null || spawnType == "CloneMachine"))
		{
			StartCoroutine(FillAgentLater(agent, spawnType == "CloneMachine" ? cameFromAgent : null));
		}
		return agent;
	}

	/// <summary>
	/// A kind with no weapon tables (the player's own, cloned) keeps what it has; a clone joins
	/// the one who made it, as a hired agent does.
	/// </summary>
	private IEnumerator FillAgentLater(Agent agent, Agent joinAgent)
	{
		yield return null;
		if (agent != null && agent.inventory != null && !agent.dead && gc.rnd.randomListTable.ContainsKey(agent.agentName + "Weapon1"))
		{
			agent.inventory.FillAgent();
		}
		if (agent != null && joinAgent != null && !agent.dead)
		{
			agent.agentInteractions.JoinUp(agent, joinAgent);
		}
	}

	/// <summary>
	/// Turns an agent into another kind of agent (possession, werewolf): new names, new looks.
	/// </summary>
	public void TransformAgent(Agent agent, string newAgentName, string transformType)
	{
		agent.NetworkagentName = newAgentName;
		agent.NetworkobjectName = newAgentName;
		agent.agentRealName = gc.nameDB.GetName(newAgentName, "Agent");
		agent.name = newAgentName + " (" + agent.UID + ")";
		if (agent.agentHitboxScript != null)
		{
			agent.agentHitboxScript.SetupBodyStrings();
			agent.agentHitboxScript.SetupFeatures();
		}
		SpawnParticleEffect("Spawn", agent.tr.position, 0f);
	}

	private Item CreateItem(Vector3 pos, InvItem invItem, GameObject nest)
	{
		GameObject go = Instantiate(itemPrefab, new Vector3(pos.x, pos.y, -0.8f), Quaternion.Euler(0f, 0f, 0f));
		Item item = go.GetComponent<Item>();
		SetNest(go, nest);
		go.name = invItem.invItemName + " (" + item.UID + ")";
		item.invItem = invItem;
		item.NetworkitemName = invItem.invItemName;
		tk2dSprite itemSprite = null;
		if (go.transform.childCount > 0 && go.transform.GetChild(0).childCount > 0)
		{
			itemSprite = go.transform.GetChild(0).GetChild(0).GetComponent<tk2dSprite>();
		}
		if (itemSprite != null)
		{
			SpawnItemSprite(invItem, itemSprite);
			itemSprite.transform.localPosition = Vector3.zero;
		}
		item.NetworkstartingChunk = FindChunkID(pos);
		item.NetworkstartingPosition = pos;
		if (gc.scaledDown)
		{
			item.tr.localScale = new Vector3(0.66f, 0.66f, 1f);
		}
		NetSpawn(go);
		return item;
	}

	public Item SpawnItem(Vector3 pos, InvItem invItem)
	{
		return CreateItem(pos, invItem, gc.itemsNest);
	}

	/// <summary>
	/// An item thrown as a weapon, owned by the throwing agent: one unit of the stack, the rest
	/// stays in the thrower's inventory.
	/// </summary>
	public Item SpawnItemWeapon(Vector3 pos, InvItem invItem, ObjectReal hoistingObject, Agent agent)
	{
		InvItem one = new InvItem();
		one.invItemName = invItem.invItemName;
		one.invItemCount = 1;
		one.contents = new List<string>(invItem.contents);
		one.SetupDetails(true);
		one.spriteName = invItem.spriteName;
		Item item = CreateItem(pos, one, gc.itemsNest);
		item.owner = agent;
		if (hoistingObject != null)
		{
			item.go.name = hoistingObject.objectName + " (" + item.UID + ")";
		}
		return item;
	}

	/// <summary>
	/// An item that falls out of a broken container or a dying agent: it lands a little away from
	/// the spot and counts as just spilled for a moment.
	/// </summary>
	public Item SpillItem(Vector3 pos, InvItem invItem)
	{
		Vector3 spillPos = new Vector3(pos.x + Random.Range(-0.32f, 0.32f), pos.y + Random.Range(-0.32f, 0.32f), pos.z);
		Item item = CreateItem(spillPos, invItem, gc.itemsNest);
		item.NetworkjustSpilled = true;
		if (item.rb != null)
		{
			item.rb.velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		}
		StartCoroutine(EndJustSpilled(item));
		return item;
	}

	private IEnumerator EndJustSpilled(Item item)
	{
		yield return new WaitForSeconds(0.5f);
		if (item != null)
		{
			item.NetworkjustSpilled = false;
			if (item.rb != null)
			{
				item.rb.velocity = Vector2.zero;
			}
		}
	}

	public Item SpawnWreckage(Vector3 pos, InvItem wreckageItem, PlayfieldObject source)
	{
		return SpawnWreckage(pos, wreckageItem, source, null, false);
	}

	/// <summary>
	/// A piece of what broke (object, wall, body): a copy of the wreckage item scattered around the
	/// spot, darkened when burnt.
	/// </summary>
	public Item SpawnWreckage(Vector3 pos, InvItem wreckageItem, PlayfieldObject source, PlayfieldObject damagerObject, bool burnt)
	{
		InvItem piece = new InvItem();
		piece.invItemName = wreckageItem.invItemName;
		piece.invItemCount = 1;
		piece.SetupDetails(false);
		piece.spriteName = wreckageItem.spriteName;
		Vector3 piecePos = new Vector3(pos.x + Random.Range(-0.24f, 0.24f), pos.y + Random.Range(-0.24f, 0.24f), pos.z);
		Item item = CreateItem(piecePos, piece, gc.wreckageNest != null ? gc.wreckageNest : gc.itemsNest);
		if (burnt && item.objectSprite != null)
		{
			tk2dSprite sprite = item.objectSprite.GetComponent<tk2dSprite>();
			if (sprite != null)
			{
				sprite.color = gc.burntColor;
			}
		}
		if (item.rb != null)
		{
			item.rb.velocity = new Vector2(Random.Range(-1.5f, 1.5f), Random.Range(-1.5f, 1.5f));
		}
		return item;
	}

	/// <summary>
	/// Shows the item's sprite (its spriteName, else its name) on the given sprite.
	/// </summary>
	public void SpawnItemSprite(InvItem invItem, tk2dSprite itemSprite)
	{
		string spriteName = invItem.spriteName;
		if (spriteName == null || spriteName == string.Empty)
		{
			spriteName = invItem.invItemName;
		}
		if (itemSprites != null)
		{
			itemSprite.SetSprite(itemSprites, spriteName);
		}
		else
		{
			itemSprite.SetSprite(spriteName);
		}
		Renderer renderer = itemSprite.GetComponent<Renderer>();
		if (renderer != null && itemsMaterial != null)
		{
			renderer.sharedMaterial = itemsMaterial;
		}
	}

	public GameObject FindObjectRealPrefab(string objectName)
	{
		for (int i = 0; i < objectRealPrefabs.Count; i++)
		{
			GameObject prefab = objectRealPrefabs[i];
			if (prefab == null)
			{
				continue;
			}
			if (prefab.name == objectName)
			{
				return prefab;
			}
			ObjectReal objectReal = prefab.GetComponent<ObjectReal>();
			if (objectReal != null && objectReal.objectName == objectName)
			{
				return prefab;
			}
		}
		return null;
	}

	/// <summary>
	/// Places the object of that name. Returns null (and logs) when no prefab has that name.
	/// </summary>
	public ObjectReal spawnObjectReal(Vector3 pos, PlayfieldObject spawner, string objectName)
	{
		GameObject prefab = FindObjectRealPrefab(objectName);
		if (prefab == null)
		{
			Debug.LogError("No object prefab named " + objectName);
			return null;
		}
		GameObject go = Instantiate(prefab, new Vector3(pos.x, pos.y, pos.z), Quaternion.Euler(0f, 0f, 0f));
		ObjectReal objectReal = go.GetComponent<ObjectReal>();
		objectReal.NetworkobjectName = objectName;
		go.name = objectName + " (" + objectReal.UID + ")";
		SetNest(go, gc.objectRealsNest);
		objectReal.startingChunk = FindChunkID(pos);
		if (spawner != null)
		{
			if (spawner.startingChunk != 0)
			{
				objectReal.startingChunk = spawner.startingChunk;
			}
			objectReal.startingChunkReal = spawner.startingChunkReal;
			objectReal.startingChunkRealDescription = spawner.startingChunkRealDescription;
			objectReal.startingSector = spawner.startingSector;
		}
		if (objectReal.objectCollider == null)
		{
			objectReal.objectCollider = go.GetComponent<BoxCollider2D>();
		}
		if (objectReal.objectCollider != null)
		{
			objectReal.startingBoxColliderSize = objectReal.objectCollider.size;
			objectReal.startingBoxColliderOffset = objectReal.objectCollider.offset;
		}
		NetSpawn(go);
		return objectReal;
	}

	/// <summary>
	/// Picks the shader the object's sprite is drawn with for the level's lighting: lit when lights
	/// are on, plain when lighting is off.
	/// </summary>
	public void SetLighting(PlayfieldObject myObject)
	{
		if (myObject == null)
		{
			return;
		}
		Shader shader = gc.litShader;
		if (gc.lightingType == "None" || shader == null)
		{
			shader = gc.normalShader;
		}
		if (shader != null)
		{
			myObject.defaultShader = shader;
		}
		if (myObject.spr != null)
		{
			Renderer renderer = myObject.spr.GetComponent<Renderer>();
			if (renderer != null)
			{
				Material material = objectRealsMaterial;
				if (myObject is Item)
				{
					material = itemsMaterial;
				}
				if (material != null)
				{
					renderer.sharedMaterial = material;
				}
				if (renderer.sharedMaterial != null && myObject.defaultShader != null)
				{
					renderer.sharedMaterial.shader = myObject.defaultShader;
				}
			}
		}
	}

	/// <summary>
	/// A bullet of the given type, credited to the shooting agent or object, facing as the shooter
	/// faces.
	/// </summary>
	public Bullet SpawnBullet(Vector3 pos, string bulletType, PlayfieldObject shooter)
	{
		return SpawnBullet(pos, bulletType, shooter, -1);
	}

	public Bullet SpawnBullet(Vector3 pos, string bulletType, PlayfieldObject shooter, int bulletNetID)
	{
		Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);
		if (shooter != null)
		{
			rotation = shooter.transform.rotation;
		}
		GameObject go = Instantiate(bulletPrefab, new Vector3(pos.x, pos.y, pos.z), rotation);
		Bullet bullet = go.GetComponent<Bullet>();
		SetNest(go, gc.bulletsNest);
		bullet.bulletType = bulletType;
		bullet.bulletNetID = bulletNetID;
		if (shooter is Agent)
		{
			bullet.agent = (Agent)shooter;
		}
		else if (shooter is ObjectReal)
		{
			bullet.objectReal = (ObjectReal)shooter;
		}
		if (shooter != null)
		{
			bullet.belongsToUID = shooter.UID;
		}
		go.name = bulletType + "Bullet (" + bullet.bulletID + ")";
		bullet.SetupBullet();
		// A spray fired by an object (a fire spewer's flames) carries its particles as a gun's does.
		if (bullet.particles == null && shooter is ObjectReal && (bulletType == "Fire" || bulletType == "LeafBlower"))
		{
			bullet.particles = SpawnParticleEffect(bulletType + "Bullet", bullet.tr.position, 0f);
			bullet.particles.transform.SetParent(bullet.tr);
		}
		return bullet;
	}

	public Explosion SpawnExplosion(PlayfieldObject source, Vector3 pos, string explosionType)
	{
		return SpawnExplosion(source, pos, explosionType, false, -1, false);
	}

	public Explosion SpawnExplosion(PlayfieldObject source, Vector3 pos, string explosionType, bool immediateHit, bool mustHitOnServer)
	{
		return SpawnExplosion(source, pos, explosionType, immediateHit, -1, mustHitOnServer);
	}

	/// <summary>
	/// Explosion.OnEnable clears its fields, so they are set here after the object wakes and before
	/// SetupExplosion gives it its size and damage.
	/// </summary>
	public Explosion SpawnExplosion(PlayfieldObject source, Vector3 pos, string explosionType, bool immediateHit, int explosionNetID, bool mustHitOnServer)
	{
		GameObject go = Instantiate(explosionPrefab, new Vector3(pos.x, pos.y, pos.z), Quaternion.Euler(0f, 0f, 0f));
		Explosion explosion = go.GetComponent<Explosion>();
		SetNest(go, gc.explosionsNest);
		explosion.agent = FindCauser(source);
		explosion.explosionType = explosionType;
		explosion.immediateHit = immediateHit;
		explosion.mustHitOnServer = mustHitOnServer;
		if (explosionNetID == -1)
		{
			explosionNetID = ++explosionNetIDCount;
		}
		explosion.explosionNetID = explosionNetID;
		go.name = "Explosion" + explosionType + " (" + explosionNetID + ")";
		explosion.SetupExplosion();
		return explosion;
	}

	public BombFalling SpawnBombFalling(Vector3 pos, string bombType)
	{
		GameObject go = Instantiate(bombFallingPrefab, new Vector3(pos.x, pos.y, pos.z), Quaternion.Euler(0f, 0f, 0f));
		BombFalling bomb = go.GetComponent<BombFalling>();
		SetNest(go, gc.bombsFallingNest);
		go.name = "BombFalling" + bombType;
		NetSpawn(go);
		return bomb;
	}

	public Fire SpawnFire(PlayfieldObject source, GameObject burningObject)
	{
		return SpawnFire(source, burningObject, burningObject.transform.position, false, false, -1);
	}

	public Fire SpawnFire(PlayfieldObject source, Vector3 pos)
	{
		return SpawnFire(source, null, pos, true, false, -1);
	}

	/// <summary>
	/// Sets something on fire, or a loose fire at pos when noObject. Returns null when the object
	/// already burns or cannot burn.
	/// </summary>
	public Fire SpawnFire(PlayfieldObject source, GameObject burningObject, Vector3 firePos, bool noObject, bool fromClient, int fireNetID)
	{
		PlayfieldObject burning = null;
		if (burningObject != null)
		{
			burning = burningObject.GetComponent<PlayfieldObject>();
			if (burning != null)
			{
				if (burning.fire != null)
				{
					return null;
				}
				ObjectReal burningObjectReal = burning as ObjectReal;
				if (burningObjectReal != null && (burningObjectReal.fireProof || burningObjectReal.destroyed))
				{
					return null;
				}
			}
			else
			{
				for (int i = 0; i < gc.firesList.Count; i++)
				{
					if (gc.firesList[i].burningObject == burningObject && !gc.firesList[i].destroying)
					{
						return null;
					}
				}
			}
			firePos = burningObject.transform.position;
		}
		GameObject go = Instantiate(firePrefab, new Vector3(firePos.x, firePos.y, firePos.z), Quaternion.Euler(0f, 0f, 0f));
		Fire fire = go.GetComponent<Fire>();
		SetNest(go, gc.firesNest);
		fire.agent = FindCauser(source);
		fire.burningObject = burningObject;
		fire.noObject = noObject;
		fire.objectReal = burning as ObjectReal;
		fire.fireParticlesPosition = new Vector3(firePos.x, firePos.y, firePos.z);
		fire.startingChunk = FindChunkID(firePos);
		if (fireNetID == -1)
		{
			fireNetID = ++fireNetIDCount;
		}
		fire.fireNetID = fireNetID;
		fire.fireID = fireNetID;
		go.name = "Fire (" + fireNetID + ")";
		if (burning != null)
		{
			burning.fire = fire;
		}
		if (gc.serverPlayer)
		{
			fire.SetParticlesAndLight();
		}
		fire.danger = SpawnDanger(fire, "Major", "Normal");
		NetSpawn(go);
		return fire;
	}

	/// <summary>
	/// A cloud of gas that carries what it is made of (a syringe's effect, poison...).
	/// </summary>
	public Gas SpawnGas(PlayfieldObject gasObject, Vector3 pos, List<string> contents, Agent agent)
	{
		GameObject go = Instantiate(gasPrefab, new Vector3(pos.x, pos.y, pos.z), Quaternion.Euler(0f, 0f, 0f));
		Gas gas = go.GetComponent<Gas>();
		SetNest(go, gc.gasesNest);
		gas.agent = agent;
		gas.playfieldObject = gasObject;
		gas.contents = new List<string>(contents);
		go.name = "Gas";
		if (gc.playerAgent != null && gc.playerAgent.objectMult != null)
		{
			gc.playerAgent.objectMult.SpawnGas(gas, gasObject, pos, contents, agent);
		}
		NetSpawn(go);
		return gas;
	}

	/// <summary>
	/// A pit of the given size; a pit laid out with the floor is a danger from the start.
	/// </summary>
	public Hole SpawnHole(PlayfieldObject source, Vector3 pos, Vector3 scale, Quaternion rotation, bool fromFloor)
	{
		GameObject go = Instantiate(holePrefab, new Vector3(pos.x, pos.y, pos.z), rotation);
		go.transform.localScale = scale;
		Hole hole = go.GetComponent<Hole>();
		SetNest(go, gc.holesNest);
		go.name = "Hole";
		if (fromFloor)
		{
			SpawnDanger(hole, "Hole", "HoleSize");
		}
		NetSpawn(go);
		return hole;
	}

	public Danger SpawnDanger(MonoBehaviour dangerObject, string dangerType, string dangerSize)
	{
		return SpawnDanger(dangerObject, dangerType, dangerSize, null);
	}

	/// <summary>
	/// A zone agents avoid, following its object. Its size comes from dangerSize: Normal about a
	/// tile around, Huge and ChunkSize about a chunk, HoleSize and Varied the object's own collider
	/// or a tile, which the object's scale stretches (the danger is its child), AnnoyedAgent the
	/// space around an agent, aimed at targetAgent.
	/// </summary>
	public Danger SpawnDanger(MonoBehaviour dangerObject, string dangerType, string dangerSize, Agent targetAgent)
	{
		Vector3 pos = dangerObject.transform.position;
		GameObject go = Instantiate(dangerPrefab, new Vector3(pos.x, pos.y, pos.z), Quaternion.Euler(0f, 0f, 0f));
		Danger danger = go.GetComponent<Danger>();
		go.transform.SetParent(dangerObject.transform);
		go.transform.localPosition = Vector3.zero;
		go.name = "Danger" + dangerType;
		danger.dangerType = dangerType;
		danger.dangerSize = dangerSize;
		PlayfieldObject playfieldObject = dangerObject as PlayfieldObject;
		danger.playfieldObject = playfieldObject;
		danger.objectReal = dangerObject as ObjectReal;
		danger.agent = dangerObject as Agent;
		danger.item = dangerObject as Item;
		if (playfieldObject != null)
		{
			danger.startingChunk = playfieldObject.startingChunk;
			playfieldObject.danger = danger;
			if (playfieldObject is Fire)
			{
				danger.agent = ((Fire)playfieldObject).agent;
			}
		}
		Hole hole = dangerObject as Hole;
		if (hole != null)
		{
			hole.danger = danger;
		}
		Door door = dangerObject as Door;
		if (door != null)
		{
			danger.prison = door.prisonDoor;
		}
		if (targetAgent != null)
		{
			danger.dangerTargets.Add(targetAgent);
		}
		if (dangerType == "Targeted" || dangerType == "Prison")
		{
			danger.noFlee = true;
		}
		SizeDanger(danger, dangerObject);
		if (dangerType == "MajorMinor" || dangerSize == "AnnoyedAgent")
		{
			danger.timer = 10f;
		}
		return danger;
	}

	private void SizeDanger(Danger danger, MonoBehaviour dangerObject)
	{
		float radius = 0.96f;
		Vector2 boxSize = Vector2.zero;
		Vector2 boxOffset = Vector2.zero;
		switch (danger.dangerSize)
		{
			case "Huge":
				radius = 5.12f;
				break;
			case "ChunkSize":
				radius = gc.loadLevel.halfChunkSize;
				break;
			case "ChunkSizePlus":
				radius = gc.loadLevel.halfChunkSize + 1.28f;
				break;
			case "AnnoyedAgent":
				radius = 1.6f;
				break;
			case "HoleSize":
			case "Varied":
				BoxCollider2D box = dangerObject != null ? dangerObject.GetComponent<BoxCollider2D>() : null;
				if (box != null)
				{
					boxSize = new Vector2(box.size.x + 0.32f, box.size.y + 0.32f);
					boxOffset = box.offset;
				}
				else
				{
					radius = 0.64f;
				}
				break;
		}
		BoxCollider2D dangerBox = danger.GetComponent<BoxCollider2D>();
		CircleCollider2D dangerCircle = danger.GetComponent<CircleCollider2D>();
		if (boxSize != Vector2.zero && dangerBox != null)
		{
			dangerBox.enabled = true;
			dangerBox.isTrigger = true;
			dangerBox.size = boxSize;
			dangerBox.offset = boxOffset;
			if (dangerCircle != null)
			{
				dangerCircle.enabled = false;
			}
		}
		else if (dangerCircle != null)
		{
			dangerCircle.enabled = true;
			dangerCircle.isTrigger = true;
			dangerCircle.radius = boxSize != Vector2.zero ? Mathf.Max(boxSize.x, boxSize.y) / 2f : radius;
			if (dangerBox != null)
			{
				dangerBox.enabled = false;
			}
		}
		else if (dangerBox != null)
		{
			dangerBox.isTrigger = true;
			dangerBox.size = boxSize != Vector2.zero ? boxSize : new Vector2(radius * 2f, radius * 2f);
		}
	}

	/// <summary>
	/// Dangers laid out with the level are sized again once everything stands where it will stay.
	/// </summary>
	public IEnumerator UpdateDangerAfterLoad(Danger danger)
	{
		while (!gc.loadComplete)
		{
			yield return null;
		}
		yield return null;
		if (danger != null && danger.tr != null && danger.tr.parent != null)
		{
			MonoBehaviour dangerObject = danger.tr.parent.GetComponent<PlayfieldObject>();
			if (dangerObject == null)
			{
				dangerObject = danger.tr.parent.GetComponent<MonoBehaviour>();
			}
			SizeDanger(danger, dangerObject);
		}
	}

	/// <summary>
	/// A noise agents within hearing may react to. type names the kind ("Alarm", "Attract",
	/// "Normal"...), searchAgentSource the agent it betrays, targetAgent the one it concerns.
	/// </summary>
	public Noise SpawnNoise(Vector3 pos, float volume, PlayfieldObject noiseSource, string noiseType)
	{
		return SpawnNoise(pos, volume, noiseSource, noiseType, null, false, null);
	}

	public Noise SpawnNoise(Vector3 pos, float volume, PlayfieldObject noiseSource, string noiseType, Agent searchAgentSource)
	{
		return SpawnNoise(pos, volume, noiseSource, noiseType, searchAgentSource, false, null);
	}

	public Noise SpawnNoise(Vector3 pos, float volume, PlayfieldObject noiseSource, string noiseType, Agent searchAgentSource, bool dontAttract)
	{
		return SpawnNoise(pos, volume, noiseSource, noiseType, searchAgentSource, dontAttract, null);
	}

	public Noise SpawnNoise(Vector3 pos, float volume, PlayfieldObject noiseSource, string noiseType, Agent searchAgentSource, bool dontAttract, Agent targetAgent)
	{
		GameObject go = Instantiate(noisePrefab, new Vector3(pos.x, pos.y, pos.z), Quaternion.Euler(0f, 0f, 0f));
		Noise noise = go.GetComponent<Noise>();
		SetNest(go, gc.noisesNest);
		go.name = "Noise" + noiseType;
		noise.volume = volume;
		noise.playfieldObject = noiseSource;
		noise.type = noiseType == null ? string.Empty : noiseType;
		noise.searchAgentSource = searchAgentSource;
		noise.dontAttract = dontAttract;
		noise.targetAgent = targetAgent;
		if (!gc.noiseList.Contains(noise))
		{
			gc.noiseList.Add(noise);
			gc.noiseDic.Add(gc.noiseCount++, noise);
		}
		return noise;
	}

	public LightTemp SpawnLightTemp(Vector3 pos, PlayfieldObject source, string lightType)
	{
		GameObject go = Instantiate(lightTempPrefab, new Vector3(pos.x, pos.y, pos.z), Quaternion.Euler(0f, 0f, 0f));
		LightTemp lightTemp = go.GetComponent<LightTemp>();
		if (source != null)
		{
			go.transform.SetParent(source.transform);
		}
		else
		{
			SetNest(go, gc.lightsNest);
		}
		go.name = "LightTemp" + lightType;
		lightTemp.lightType = lightType;
		lightTemp.SetupLight();
		return lightTemp;
	}

	public GameObject SpawnParticleEffect(string particleType, Vector3 pos)
	{
		return SpawnParticleEffect(particleType, pos, 0f);
	}

	public GameObject SpawnParticleEffect(string particleType, Vector3 pos, float angle)
	{
		GameObject prefab = particleEffectPrefab;
		for (int i = 0; i < particleEffectPrefabs.Count; i++)
		{
			if (particleEffectPrefabs[i] != null && particleEffectPrefabs[i].name == particleType)
			{
				prefab = particleEffectPrefabs[i];
				break;
			}
		}
		GameObject go = Instantiate(prefab, new Vector3(pos.x, pos.y, pos.z), Quaternion.Euler(0f, 0f, angle));
		SetNest(go, gc.particleEffectsNest);
		go.name = particleType;
		// One-shot bursts stop after a moment, so ParticleEffect gives them back; lasting ones
		// (fire, smoke on an object, beams) are stopped by their owners.
		if (particleType.StartsWith("Blood") || particleType.StartsWith("BulletHit") || particleType.StartsWith("Explosion") || particleType.StartsWith("ObjectDestroyed") || particleType.StartsWith("Hack") || particleType == "Spawn" || particleType == "WallDestroyed")
		{
			StartCoroutine(StopParticlesLater(go, 1f));
		}
		return go;
	}

	private IEnumerator StopParticlesLater(GameObject go, float delay)
	{
		yield return new WaitForSeconds(delay);
		if (go != null)
		{
			ParticleSystem particles = go.GetComponent<ParticleSystem>();
			if (particles != null)
			{
				particles.Stop();
			}
			else
			{
				Destroy(go);
			}
		}
	}

	public void SpawnFloorDecal(Vector3 pos, string decalType)
	{
		if (decalType.Contains("Blood") && !gc.bloodEnabled)
		{
			return;
		}
		GameObject go = Instantiate(floorDecalPrefab, new Vector3(pos.x, pos.y, 0f), Quaternion.Euler(0f, 0f, Random.Range(0, 4) * 90f));
		SetNest(go, gc.wreckageNest);
		go.name = decalType;
		tk2dSprite sprite = go.GetComponent<tk2dSprite>();
		if (sprite != null)
		{
			sprite.SetSprite(decalType);
		}
	}

	/// <summary>
	/// A short interface animation (an item flying to its slot) on the player's screen.
	/// </summary>
	public void SpawnUIAnim(string animType, Vector3 pos, Sprite sprite, MainGUI mainGUI)
	{
		GameObject go = Instantiate(uiAnimPrefab, pos, Quaternion.Euler(0f, 0f, 0f));
		go.transform.SetParent(mainGUI.transform);
		go.transform.position = pos;
		go.name = animType;
		Image image = go.GetComponentInChildren<Image>();
		if (image != null)
		{
			image.sprite = sprite;
		}
		Animator animator = go.GetComponent<Animator>();
		if (animator != null)
		{
			animator.Play(animType);
		}
		Destroy(go, 0.5f);
	}

	public StatusText SpawnStatusText(PlayfieldObject myObject, string textType, string myText)
	{
		return SpawnStatusText(myObject, textType, myText, NetworkInstanceId.Invalid);
	}

	/// <summary>
	/// The rising text over an object (damage, buffs, pickups). Texts over the same object stack
	/// upward; each goes away after a moment.
	/// </summary>
	public StatusText SpawnStatusText(PlayfieldObject myObject, string textType, string myText, NetworkInstanceId cameFromClient)
	{
		if (myObject == null)
		{
			return null;
		}
		if (gc.damageNumbersDisabled && textType.Contains("HealthDown"))
		{
			return null;
		}
		Transform nest = null;
		if (gc.worldSpaceGUI != null)
		{
			nest = gc.worldSpaceGUI.transform.FindChild("StatusEffectTextNest");
			if (nest == null)
			{
				nest = gc.worldSpaceGUI.transform;
			}
		}
		GameObject go = Instantiate(statusTextPrefab, myObject.transform.position, Quaternion.Euler(0f, 0f, 0f));
		if (nest != null)
		{
			go.transform.SetParent(nest);
		}
		StatusText statusText = go.GetComponent<StatusText>();
		statusText.playfieldObject = myObject;
		int offset = 0;
		for (int i = 0; i < gc.statusTextList.Count; i++)
		{
			if (gc.statusTextList[i] != null && gc.statusTextList[i].playfieldObject == myObject)
			{
				offset++;
			}
		}
		statusText.textOffset = offset;
		if (statusText.myText != null)
		{
			statusText.myText.text = myText;
		}
		if (statusText.animator != null)
		{
			statusText.animator.Play(textType);
		}
		go.name = "StatusText" + textType;
		gc.statusTextList.Add(statusText);
		StartCoroutine(StatusTextLife(statusText));
		return statusText;
	}

	/// <summary>
	/// The label (name, and a person's attitude) over an agent or object that a player attends to, in
	/// that player's ObjectInfoNest; one per player and thing, until it fades out of range. An object
	/// gets one only where the player can point at it (mouseable, and a real object).
	/// </summary>
	public ObjectInfo SpawnObjectInfo(PlayfieldObject myObject, Agent myAgent)
	{
		ObjectReal objectReal = myObject as ObjectReal;
		if (!(myObject is Agent || (objectReal != null && objectReal.mouseable && !objectReal.notRealObject)) || myObject.objectInfo[myAgent.isPlayer - 1] != null)
		{
			return null;
		}
		GameObject nest = myAgent.isPlayer == 2 ? gc.objectInfoNestP2 : gc.objectInfoNestP1;
		ObjectInfo objectInfo = Instantiate(objectInfoPrefab, nest.transform).GetComponent<ObjectInfo>();
		objectInfo.playfieldObject = myObject;
		objectInfo.myAgent = myAgent;
		objectInfo.otherAgent = myObject as Agent;
		objectInfo.objectReal = myObject as ObjectReal;
		myObject.objectInfo[myAgent.isPlayer - 1] = objectInfo;
		gc.objectInfoList.Add(objectInfo);
		return objectInfo;
	}

	private IEnumerator StatusTextLife(StatusText statusText)
	{
		yield return new WaitForSeconds(1.5f);
		if (statusText != null && gc.statusTextList.Contains(statusText))
		{
			statusText.DestroyMe();
		}
	}

	/// <summary>
	/// Shows an indicator over an object (sleeping, dizzy, searching, loud); an empty type turns
	/// it off.
	/// </summary>
	public void SpawnStateIndicator(PlayfieldObject myObject, string indicatorType)
	{
		if (myObject == null)
		{
			return;
		}
		if (myObject.stateIndicator == null)
		{
			if (indicatorType == string.Empty)
			{
				return;
			}
			GameObject go = Instantiate(stateIndicatorPrefab, myObject.transform.position, Quaternion.Euler(0f, 0f, 0f));
			go.transform.SetParent(myObject.transform);
			go.transform.localPosition = new Vector3(0f, 0.64f, 0f);
			go.name = "StateIndicator";
			myObject.stateIndicator = go.GetComponent<StateIndicator>();
		}
		if (indicatorType == string.Empty)
		{
			myObject.stateIndicator.StateIndicatorOff();
			return;
		}
		myObject.stateIndicator.gameObject.SetActive(true);
		myObject.stateIndicator.curAnim = indicatorType;
	}
}
