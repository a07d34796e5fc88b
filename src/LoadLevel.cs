using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lays out a floor when GameController calls loadStuff: picks chunks from the layouts in
/// Resources/Chunks (a block of 16 lines of 16 characters a chunk, see that file's head), writes
/// their walls and floors into TileInfo, creates the Chunk objects, places objects, spawners and
/// patrol points, lets the spawners decide, scans the pathfinding graph, puts the players on the
/// starting point and marks the load complete. Tutorial and HomeBase use their fixed rows of chunks;
/// other level types get a random block of chunks with a start and an end chunk.
/// The chunk grid is levelSizeAxis a side, row 0 at the top (as the minimap draws it).
/// </summary>
public class LoadLevel : MonoBehaviour
{
	private GameController gc;

	public int levelSizeAxis = 10;
	public float levelSizePixels = 102.4f;
	public float levelSizeModifier = 1f;
	public float halfChunkSize = 5.12f;
	public MapChunk1[,] mapChunkArray;
	public List<OneOfEachTracker> oneOfEachList = new List<OneOfEachTracker>();
	public string switchLevelMessage = string.Empty;
	public string chunkDataName = "Chunks";

	public GameObject agentPrefab;
	public GameObject itemPrefab;
	public GameObject patrolPointPrefab;
	public GameObject wallNormalPrefab;
	public GameObject wallNormalFrontPrefab;
	public GameObject wallWoodPrefab;
	public GameObject wallWoodFrontPrefab;
	public GameObject wallSteelPrefab;
	public GameObject wallSteelFrontPrefab;

	public Color32 lightingRendererColor = new Color32(255, 255, 255, 255);
	public bool loadingLevel;

	private const int chunkSize = 16;
	private const float tileSize = 0.64f;

	/// <summary>
	/// One layout read from the chunk file.
	/// </summary>
	private class ChunkDef
	{
		public string name;
		public string kind = "Normal";
		public int shape;
		public string description = string.Empty;
		public string wall = "Normal";
		public string floor = "Normal";
		public int owner;
		public int prison;
		public string[] rows = new string[chunkSize];
		public Dictionary<char, string[]> keys = new Dictionary<char, string[]>();
	}

	private class LevelDef
	{
		public int width = 1;
		public int height = 1;
		public List<string[]> rows = new List<string[]>();
	}

	private Dictionary<string, ChunkDef> chunkDefs;
	private Dictionary<string, LevelDef> levelDefs;
	private List<Chunk> chunksPlaced = new List<Chunk>();

	void Awake()
	{
		gc = GameController.gameController;
		if (gc == null)
		{
			gc = GetComponent<GameController>();
		}
		levelSizePixels = levelSizeAxis * chunkSize * tileSize;
		halfChunkSize = chunkSize * tileSize / 2f;
	}

	/// <summary>
	/// Sets the ambient light; 99 in every channel restores the level's own ambient.
	/// </summary>
	public void SetNewLightingAmbient(int r, int g, int b, int a)
	{
		if (r == 99 && g == 99 && b == 99)
		{
			if (gc.lightingType == "Full")
			{
				RenderSettings.ambientLight = new Color32(58, 58, 58, 255);
			}
			else
			{
				RenderSettings.ambientLight = new Color32(79, 79, 79, 255);
			}
		}
		else
		{
			RenderSettings.ambientLight = new Color32((byte)r, (byte)g, (byte)b, (byte)a);
		}
	}

	/// <summary>
	/// Tints the light layer over fadeTime seconds; -1 in every channel restores it to white.
	/// </summary>
	public void SetNewLightingRenderer(float r, float g, float b, float a, float fadeTime)
	{
		Color32 target = new Color32(255, 255, 255, 255);
		if (!(r == -1f && g == -1f && b == -1f))
		{
			target = new Color(r, g, b, a);
		}
		StartCoroutine(FadeLightingRenderer(target, fadeTime));
	}

	private IEnumerator FadeLightingRenderer(Color32 target, float fadeTime)
	{
		Color start = lightingRendererColor;
		float elapsed = 0f;
		while (elapsed < fadeTime)
		{
			elapsed += Time.deltaTime;
			lightingRendererColor = Color.Lerp(start, target, Mathf.Clamp01(elapsed / fadeTime));
			yield return null;
		}
		lightingRendererColor = target;
	}

	/// <summary>
	/// Ends the run (the player died): after waitTime seconds the run starts over from the first
	/// floor with a fresh character.
	/// </summary>
	public void RestartGame(float waitTime)
	{
		StartCoroutine(RestartGame2(waitTime));
	}

	private IEnumerator RestartGame2(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		gc.sessionDataBig.curLevel = 1;
		gc.sessionDataBig.nextLevelType = string.Empty;
		gc.sessionData.gotData = false;
		gc.sessionData.nextLevelFeeling = string.Empty;
		SceneManager.LoadScene("MainGame");
	}

	public void loadStuff()
	{
		StartCoroutine(LoadStuff2());
	}

	private IEnumerator LoadStuff2()
	{
		loadingLevel = true;
		gc.loadComplete = false;
		RandomSelection rnd = gc.rnd;
		rnd.LoadRandomness();
		if (!rnd.randomListTable.ContainsKey("WallTiles"))
		{
			rnd.LoadRandomnessEarly();
		}
		if (agentPrefab == null)
		{
			agentPrefab = gc.spawnerMain.agentPrefab;
		}
		if (itemPrefab == null)
		{
			itemPrefab = gc.spawnerMain.itemPrefab;
		}
		ReadChunkData();
		if (gc.nameDB != null)
		{
			gc.findFloorName();
		}

		List<PlacedChunk> placed = ChooseLayout();
		LayTiles(placed);
		for (int i = 0; i < placed.Count; i++)
		{
			PlaceFloorSpawners(placed[i]);
		}
		gc.tileInfo.SetupWallTiles();
		gc.tileInfo.SetupFloorTiles();
		gc.tileInfo.tilemapWalls.Build();
		gc.tileInfo.tilemapWallTops.Build();
		gc.tileInfo.tilemapFloors.Build();
		gc.tileInfo.tilemapShadows.Build();

		List<Spawner> spawners = new List<Spawner>();
		for (int i = 0; i < placed.Count; i++)
		{
			PlaceContents(placed[i], spawners);
		}
		for (int i = 0; i < spawners.Count; i++)
		{
			if (spawners[i] != null && !spawners[i].spawned && !spawners[i].destroyed)
			{
				spawners[i].DetermineSpawnType();
				// An item whose layout names no count comes with its own (InvItem.initCount).
				SpawnerItem spawnerItem = spawners[i] as SpawnerItem;
				if (spawnerItem != null && spawnerItem.spawned && spawnerItem.itemCount == 0)
				{
					InvItem invItem = gc.itemList[gc.itemList.Count - 1].invItem;
					invItem.invItemCount = invItem.initCount;
				}
			}
		}

		// The players stand at the floor's start before anything placed can start and meet them.
		PlacePlayers(placed);
		// One frame lets every placed thing wake and start (objects register as chests, agents
		// build their parts) before the level-wide passes.
		yield return null;
		yield return null;

		gc.tileInfo.DeterminePrivateProperty();
		gc.tileInfo.DeterminePrisons();
		// The floor's feeling (which reads where the players stand) can force the floor's quest.
		if (gc.levelFeelingsScript != null && gc.levelType != "Tutorial" && gc.levelType != "HomeBase")
		{
			gc.levelFeelingsScript.StartLevelFeelings();
		}
		gc.quests.SetupQuests();
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent != null && agent.isPlayer == 0 && !agent.isDummy && agent.inventory != null && !agent.objectAgent)
			{
				agent.inventory.FillAgent();
			}
		}
		for (int i = 0; i < gc.chestList.Count; i++)
		{
			ObjectReal chest = gc.chestList[i];
			if (chest != null && chest.objectInvDatabase != null && chest.objectInvDatabase.CompareTag("ObjectReal"))
			{
				chest.objectInvDatabase.FillChest();
			}
		}

		ScanPathfinding();
		StartCoroutine(SpawnFollowers());
		if (gc.minimap != null)
		{
			gc.minimap.UpdateMiniMap();
		}

		// The exit checks for itself whether the floor is done, so it can be walked into from now on.
		if (gc.exitPoint != null && gc.exitPoint.GetComponent<BoxCollider2D>() != null)
		{
			gc.exitPoint.GetComponent<BoxCollider2D>().enabled = true;
		}
		gc.loadComplete = true;
		loadingLevel = false;
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			gc.playerAgentList[i].stopTime = false;
		}
		if (gc.levelFeelingsScript != null)
		{
			gc.levelFeelingsScript.startFeeling = true;
		}
		gc.cinematics.enabled = true;
		gc.clock.StartClock();
		if (gc.levelType == "Tutorial" && gc.tutorial != null)
		{
			gc.tutorial.enabled = true;
			yield return null;
			gc.tutorial.StartCinematics();
		}
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			gc.playerAgentList[i].mainGUI.proTip.ClearProTip();
		}
		Debug.Log("Level loaded: " + gc.floorName + " (" + gc.levelType + "), " + placed.Count + " chunks, " + gc.agentList.Count + " agents, " + gc.objectRealList.Count + " objects, " + gc.itemList.Count + " items");
	}

	/// <summary>
	/// The followers that came along from the floor before (SessionData.StoreFollowers) appear beside
	/// their leader; once they have started, they are the leader's again, as a hired agent is.
	/// </summary>
	private IEnumerator SpawnFollowers()
	{
		List<Agent> followers = new List<Agent>();
		for (int num = 3; num < gc.sessionData.employerNum.Length; num++)
		{
			if (gc.sessionData.gotData && gc.sessionData.employerNum[num] != 0)
			{
				Agent leader = gc.sessionData.employerNum[num] == 2 ? gc.playerAgent2 : gc.playerAgent;
				Agent follower = gc.spawnerMain.SpawnAgent(leader.tr.position + new Vector3(0f, -0.64f, 0f), null, gc.sessionData.agentName[num]);
				follower.npcFromPreviousLevel = num;
				follower.canGoBetweenLevels = true;
				follower.employer = leader;
				followers.Add(follower);
			}
		}
		yield return null;
		foreach (Agent follower in followers)
		{
			follower.relationships.SetRel(follower.employer, "Aligned");
			follower.employer.relationships.SetRel(follower, "Aligned");
			follower.relationships.StartCoroutine(follower.relationships.joinPartyDelay(follower.employer));
		}
	}

	private void ScanPathfinding()
	{
		AstarPath astar = AstarPath.active;
		if (astar == null)
		{
			GameObject astarObject = GameObject.Find("A*");
			if (astarObject != null)
			{
				astar = astarObject.GetComponent<AstarPath>();
			}
		}
		if (astar != null)
		{
			astar.Scan();
		}
	}

	private void PlacePlayers(List<PlacedChunk> placed)
	{
		Vector3 startPos = Vector3.zero;
		if (gc.startingPoint != null)
		{
			startPos = gc.startingPoint.tr.position;
		}
		else
		{
			for (int i = 0; i < placed.Count; i++)
			{
				if (placed[i].def.kind == "Start" || i == placed.Count - 1)
				{
					startPos = TileToWorld(placed[i].tileX + chunkSize / 2, placed[i].tileY + chunkSize / 2);
					break;
				}
			}
		}
		for (int i = 0; i < gc.playerAgentList.Count; i++)
		{
			Agent player = gc.playerAgentList[i];
			float offsetX = i == 0 ? 0f : 0.64f * i;
			player.tr.position = new Vector3(startPos.x + offsetX, startPos.y, player.tr.position.z);
			if (player.rb != null)
			{
				player.rb.velocity = Vector2.zero;
			}
		}
	}

	private void ReadChunkData()
	{
		if (chunkDefs != null)
		{
			return;
		}
		chunkDefs = new Dictionary<string, ChunkDef>();
		levelDefs = new Dictionary<string, LevelDef>();
		TextAsset asset = Resources.Load<TextAsset>(chunkDataName);
		string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
		ChunkDef chunk = null;
		LevelDef level = null;
		int row = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			string trimmed = lines[i].Trim();
			if (trimmed.Length == 0 || trimmed.StartsWith("//"))
			{
				continue;
			}
			string[] words = trimmed.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (chunk != null && row < chunkSize && words.Length == 1 && trimmed.Length == chunkSize && trimmed != "end")
			{
				chunk.rows[row] = trimmed;
				row++;
				continue;
			}
			switch (words[0])
			{
				case "chunk":
					chunk = new ChunkDef();
					chunk.name = words[1];
					chunk.kind = words.Length > 2 ? words[2] : "Normal";
					chunk.shape = words.Length > 3 ? int.Parse(words[3]) : 0;
					chunk.description = words.Length > 4 ? words[4] : string.Empty;
					row = 0;
					level = null;
					break;
				case "wall":
					chunk.wall = words[1];
					break;
				case "floor":
					chunk.floor = words[1];
					break;
				case "owner":
					chunk.owner = int.Parse(words[1]);
					break;
				case "prison":
					chunk.prison = int.Parse(words[1]);
					break;
				case "key":
					string[] rest = new string[words.Length - 2];
					Array.Copy(words, 2, rest, 0, rest.Length);
					chunk.keys[words[1][0]] = rest;
					break;
				case "end":
					if (chunk != null)
					{
						chunkDefs[chunk.name] = chunk;
					}
					chunk = null;
					level = null;
					break;
				case "level":
					level = new LevelDef();
					levelDefs[words[1]] = level;
					if (words.Length > 3)
					{
						level.width = int.Parse(words[2]);
						level.height = int.Parse(words[3]);
					}
					chunk = null;
					break;
				case "row":
					string[] names = new string[words.Length - 1];
					Array.Copy(words, 1, names, 0, names.Length);
					level.rows.Add(names);
					level.height = level.rows.Count;
					level.width = Mathf.Max(level.width, names.Length);
					break;
			}
		}
	}

	private class PlacedChunk
	{
		public ChunkDef def;
		public int gridX;
		public int gridY;
		public int tileX;
		public int tileY;
		public int chunkID;
		public Chunk chunk;
		public string wallMaterial;
		public string floorName;
	}

	/// <summary>
	/// Chooses which chunk goes where. Fixed level types read their rows; the others get a block of
	/// chunks with the start on the block's edge, the end as far from it as the block allows and the
	/// rest drawn from the normal layouts, each used once before any repeats.
	/// </summary>
	private List<PlacedChunk> ChooseLayout()
	{
		mapChunkArray = new MapChunk1[levelSizeAxis, levelSizeAxis];
		GameObject mapChunkHolder = new GameObject("MapChunks");
		if (gc.chunksNest != null)
		{
			mapChunkHolder.transform.SetParent(gc.chunksNest.transform);
		}
		for (int x = 0; x < levelSizeAxis; x++)
		{
			for (int y = 0; y < levelSizeAxis; y++)
			{
				MapChunk1 mapChunk = mapChunkHolder.AddComponent<MapChunk1>();
				mapChunk.posX = x;
				mapChunk.posY = y;
				mapChunk.special = string.Empty;
				mapChunk.challenge = string.Empty;
				mapChunkArray[x, y] = mapChunk;
			}
		}

		string[,] names;
		int gridOffsetX = 1, gridOffsetY = 1, tileOffset = 0;
		string levelKey = gc.levelType;
		if (gc.staticChunk != null && gc.staticChunk != string.Empty && chunkDefs.ContainsKey(gc.staticChunk))
		{
			names = new string[1, 1];
			names[0, 0] = gc.staticChunk;
		}
		else if (levelDefs.ContainsKey(levelKey) && levelDefs[levelKey].rows.Count > 0)
		{
			LevelDef level = levelDefs[levelKey];
			names = new string[level.width, level.height];
			for (int y = 0; y < level.height; y++)
			{
				for (int x = 0; x < level.rows[y].Length; x++)
				{
					names[x, y] = level.rows[y][x];
				}
			}
		}
		else
		{
			LevelDef level = levelDefs.ContainsKey("Normal") ? levelDefs["Normal"] : new LevelDef();
			names = RandomLayout(level.width, level.height);
			// A random block lies in the grid's lower left corner, its tiles from 2 (its border wall on
			// 1, as the tile passes skip the edge), so that levelSizePixels, counted from 0, is its size.
			gridOffsetX = 0;
			gridOffsetY = levelSizeAxis - level.height;
			tileOffset = 2;
		}

		int width = names.GetLength(0);
		int height = names.GetLength(1);
		levelSizeModifier = Mathf.Clamp((float)(width * height) / 25f, 0.2f, 1f);
		List<PlacedChunk> placed = new List<PlacedChunk>();
		int chunkID = 0;
		int farTile = 0;
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				if (names[x, y] == null || !chunkDefs.ContainsKey(names[x, y]))
				{
					continue;
				}
				chunkID++;
				PlacedChunk pc = new PlacedChunk();
				pc.def = chunkDefs[names[x, y]];
				pc.gridX = x + gridOffsetX;
				pc.gridY = y + gridOffsetY;
				pc.tileX = pc.gridX * chunkSize + tileOffset;
				pc.tileY = (levelSizeAxis - 1 - pc.gridY) * chunkSize + tileOffset;
				pc.chunkID = chunkID;
				pc.wallMaterial = Pick(pc.def.wall, "Walls");
				pc.floorName = pc.def.floor;
				placed.Add(pc);

				MapChunk1 mapChunk = mapChunkArray[pc.gridX, pc.gridY];
				mapChunk.filled = true;
				mapChunk.chunkID = chunkID;
				mapChunk.roomNum = chunkID;
				mapChunk.exitN = y > 0;
				mapChunk.exitS = y < height - 1;
				mapChunk.exitW = x > 0;
				mapChunk.exitE = x < width - 1;
				if (pc.def.kind == "Start")
				{
					mapChunk.special = "LevelStart";
				}
				else if (pc.def.kind == "End")
				{
					mapChunk.special = "LevelEnd";
				}

				GameObject chunkObject = new GameObject("Chunk" + chunkID + " " + pc.def.name);
				chunkObject.transform.position = TileToWorld(pc.tileX, pc.tileY);
				if (gc.chunksNest != null)
				{
					chunkObject.transform.SetParent(gc.chunksNest.transform);
				}
				Chunk chunk = chunkObject.AddComponent<Chunk>();
				chunk.chunkID = chunkID;
				chunk.chunkX = pc.gridX;
				chunk.chunkY = pc.gridY;
				chunk.shape = pc.def.shape;
				chunk.description = pc.def.description;
				chunk.functionType = pc.def.description;
				chunk.difficultyLevel = Mathf.Max(1, gc.sessionDataBig.curLevel);
				pc.chunk = chunk;
				chunksPlaced.Add(chunk);
				farTile = Mathf.Max(farTile, Mathf.Max(pc.tileX, pc.tileY) + chunkSize);
			}
		}
		// The level reaches as far as the border wall one tile outside what is laid out.
		levelSizePixels = (farTile + 1) * tileSize;
		return placed;
	}

	private string[,] RandomLayout(int width, int height)
	{
		List<string> starts = new List<string>();
		List<string> ends = new List<string>();
		List<string> normals = new List<string>();
		HashSet<string> fixedChunks = new HashSet<string>();
		foreach (KeyValuePair<string, LevelDef> level in levelDefs)
		{
			foreach (string[] rowNames in level.Value.rows)
			{
				fixedChunks.UnionWith(rowNames);
			}
		}
		foreach (KeyValuePair<string, ChunkDef> pair in chunkDefs)
		{
			if (fixedChunks.Contains(pair.Key))
			{
				continue;
			}
			if (pair.Value.kind == "Start")
			{
				starts.Add(pair.Key);
			}
			else if (pair.Value.kind == "End")
			{
				ends.Add(pair.Key);
			}
			else if (pair.Value.kind == "Normal")
			{
				normals.Add(pair.Key);
			}
		}
		starts.Sort();
		ends.Sort();
		normals.Sort();
		string[,] names = new string[width, height];
		int startX = UnityEngine.Random.Range(0, width);
		int startY = gc.percentChance(50) ? 0 : height - 1;
		int endX = width - 1 - startX;
		int endY = height - 1 - startY;
		if (width * height > 1 && endX == startX && endY == startY)
		{
			endX = (startX + 1) % width;
		}
		names[startX, startY] = starts[UnityEngine.Random.Range(0, starts.Count)];
		if (width * height > 1)
		{
			names[endX, endY] = ends[UnityEngine.Random.Range(0, ends.Count)];
		}
		List<string> pool = new List<string>();
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				if (names[x, y] != null)
				{
					continue;
				}
				if (pool.Count == 0)
				{
					pool.AddRange(normals);
				}
				int pick = UnityEngine.Random.Range(0, pool.Count);
				names[x, y] = pool[pick];
				pool.RemoveAt(pick);
			}
		}
		return names;
	}

	/// <summary>
	/// A name that is a pick-list is drawn from; any other name is itself.
	/// </summary>
	private string Pick(string name, string category)
	{
		try
		{
			return gc.rnd.RandomSelect(name, category);
		}
		catch
		{
			return name;
		}
	}

	private Vector3 TileToWorld(int x, int y)
	{
		return new Vector3(x * tileSize, y * tileSize, 0f);
	}

	private void SetWallTileData(int x, int y, string material, int chunkID)
	{
		TileData td = gc.tileInfo.tileArray[x, y];
		td.wallMaterial = material;
		td.chunkID = chunkID;
		switch (material)
		{
			case "Wood":
				td.wallMaterialOffset = 36;
				td.wallMaterialOffsetTop = 46;
				break;
			case "Steel":
				td.wallMaterialOffset = 108;
				td.wallMaterialOffsetTop = 138;
				break;
			case "Border":
				td.wallMaterialOffset = 72;
				td.wallMaterialOffsetTop = 92;
				break;
			default:
				td.wallMaterialOffset = 0;
				td.wallMaterialOffsetTop = 0;
				break;
		}
		gc.tileInfo.tilemapWalls.SetTile(x, y, 0, td.wallMaterialOffset);
	}

	/// <summary>
	/// The floor tile offsets of the named floors, as floor spawners use them.
	/// </summary>
	public static int FloorMaterialOffset(string floorName)
	{
		switch (floorName)
		{
			case "Normal": return 110;
			case "MetalFloor": return 86;
			case "GreyTile": return 13;
			case "PurpleRug": return 30;
			case "BlueRug": return 252;
			case "DarkBlueRug": return 272;
			case "GreenRug": return 212;
			case "RedRug": return 232;
			case "BathroomTile": return 46;
			case "Checkerboard": return 66;
			case "OfficeFloor": return 152;
			case "CasinoFloor": return 152;
			case "HideoutFloor": return 172;
			case "BankFloor": return 172;
			case "HospitalFloor": return 172;
			case "ArmoryFloor": return 172;
			case "PoliceStationFloor": return 172;
			case "Hole": return 192;
		}
		return 0;
	}

	private void SetFloorTileData(int x, int y, string floorName, int owner, int prison, int chunkID)
	{
		TileData td = gc.tileInfo.tileArray[x, y];
		td.floorMaterial = floorName;
		td.floorMaterialOffset = FloorMaterialOffset(floorName);
		td.owner = owner;
		if (td.prison == 0)
		{
			td.prison = prison;
		}
		td.chunkID = chunkID;
		gc.tileInfo.tilemapFloors.SetTile(x, y, 0, 1);
	}

	private bool IsLegendIndoor(char c)
	{
		return char.IsUpper(c);
	}

	/// <summary>
	/// Writes each chunk's walls and floors into the tile grid, then closes the used block with a
	/// border wall one tile outside it.
	/// </summary>
	private void LayTiles(List<PlacedChunk> placed)
	{
		int minX = int.MaxValue, minY = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue;
		for (int i = 0; i < placed.Count; i++)
		{
			PlacedChunk pc = placed[i];
			string floorName = Pick(pc.floorName, "FloorsWalls");
			minX = Mathf.Min(minX, pc.tileX);
			minY = Mathf.Min(minY, pc.tileY);
			maxX = Mathf.Max(maxX, pc.tileX + chunkSize - 1);
			maxY = Mathf.Max(maxY, pc.tileY + chunkSize - 1);
			for (int row = 0; row < chunkSize; row++)
			{
				string line = pc.def.rows[row] ?? new string(',', chunkSize);
				int y = pc.tileY + chunkSize - 1 - row;
				for (int col = 0; col < chunkSize; col++)
				{
					int x = pc.tileX + col;
					char c = line[col];
					gc.tileInfo.tileArray[x, y].chunkID = pc.chunkID;
					switch (c)
					{
						case '#':
							SetWallTileData(x, y, pc.wallMaterial, pc.chunkID);
							break;
						case 'w':
							SetWallTileData(x, y, "Wood", pc.chunkID);
							break;
						case 's':
							SetWallTileData(x, y, "Steel", pc.chunkID);
							break;
						case 'b':
							SetWallTileData(x, y, "Border", pc.chunkID);
							break;
						case '.':
							SetFloorTileData(x, y, floorName, pc.def.owner, pc.def.prison, pc.chunkID);
							break;
						default:
							if (pc.def.keys.ContainsKey(c) && IsLegendIndoor(c))
							{
								string[] key = pc.def.keys[c];
								int prison = pc.def.prison;
								for (int k = 2; k < key.Length; k++)
								{
									if (key[k].StartsWith("prison="))
									{
										prison = int.Parse(key[k].Substring(7));
									}
								}
								SetFloorTileData(x, y, key[0] == "Floor" ? key[1] : floorName, pc.def.owner, prison, pc.chunkID);
								if (key[0] == "Object" && (key[1] == "Door" || key[1] == "Window" || key[1] == "Bars"))
								{
									gc.tileInfo.tileArray[x, y].wallMaterial = key[1];
								}
							}
							break;
					}
				}
			}
		}
		// Border one tile outside the block.
		for (int x = minX - 1; x <= maxX + 1; x++)
		{
			SetWallTileData(x, minY - 1, "Border", 0);
			SetWallTileData(x, maxY + 1, "Border", 0);
		}
		for (int y = minY; y <= maxY; y++)
		{
			SetWallTileData(minX - 1, y, "Border", 0);
			SetWallTileData(maxX + 1, y, "Border", 0);
		}
		// Tiles beside a door know it, so the wall setup picks the door-side pieces.
		for (int x = minX; x <= maxX; x++)
		{
			for (int y = minY; y <= maxY; y++)
			{
				if (gc.tileInfo.tileArray[x, y].wallMaterial == "Door")
				{
					gc.tileInfo.tileArray[x - 1, y].isNearDoorGeneral = true;
					gc.tileInfo.tileArray[x + 1, y].isNearDoorGeneral = true;
					gc.tileInfo.tileArray[x, y - 1].isNearDoorGeneral = true;
					gc.tileInfo.tileArray[x, y + 1].isNearDoorGeneral = true;
				}
			}
		}
	}

	private bool WallOrOpening(int x, int y)
	{
		string material = gc.tileInfo.tileArray[x, y].wallMaterial;
		return material != string.Empty;
	}

	private bool Indoors(int x, int y)
	{
		return gc.tileInfo.tilemapFloors.GetTile(x, y, 0) > 0;
	}

	/// <summary>
	/// Doors and windows face their inside, across the wall (N or S when the wall runs east-west,
	/// E or W otherwise; N or E between two rooms); other objects face away from a wall beside
	/// them, south when free-standing.
	/// </summary>
	private string FindDirection(int x, int y, string objectName)
	{
		if (objectName.StartsWith("Door") || objectName == "Window")
		{
			if (WallOrOpening(x - 1, y) || WallOrOpening(x + 1, y))
			{
				return Indoors(x, y - 1) && !Indoors(x, y + 1) ? "S" : "N";
			}
			return Indoors(x - 1, y) && !Indoors(x + 1, y) ? "W" : "E";
		}
		if (WallOrOpening(x, y + 1))
		{
			return "S";
		}
		if (WallOrOpening(x, y - 1))
		{
			return "N";
		}
		if (WallOrOpening(x - 1, y))
		{
			return "E";
		}
		if (WallOrOpening(x + 1, y))
		{
			return "W";
		}
		return "S";
	}

	/// <summary>
	/// Places what a chunk's legend letters name: objects at once, agents, items, lights and floors
	/// through their spawners (left for DetermineSpawnType), patrol points for the digits.
	/// </summary>
	private void PlaceContents(PlacedChunk pc, List<Spawner> spawners)
	{
		for (int row = 0; row < chunkSize; row++)
		{
			string line = pc.def.rows[row];
			if (line == null)
			{
				continue;
			}
			int y = pc.tileY + chunkSize - 1 - row;
			for (int col = 0; col < chunkSize; col++)
			{
				int x = pc.tileX + col;
				char c = line[col];
				if (c >= '1' && c <= '9')
				{
					PlacePatrolPoint(pc, x, y, 1, c - '0');
					continue;
				}
				if (!pc.def.keys.ContainsKey(c))
				{
					continue;
				}
				string[] key = pc.def.keys[c];
				Dictionary<string, string> fields = ReadFields(key);
				Vector3 pos = TileToWorld(x, y);
				switch (key[0])
				{
					case "Object":
						PlaceObject(pc, x, y, key[1], fields, IsLegendIndoor(c) ? pc.def.owner : 0);
						break;
					case "Agent":
						spawners.Add(MakeSpawner<SpawnerAgent>(pc, pos, key[1], fields, -1.5f, IsLegendIndoor(c) ? pc.def.owner : 0));
						break;
					case "Item":
						SpawnerItem spawnerItem = MakeSpawner<SpawnerItem>(pc, pos, key[1], fields, -0.8f, IsLegendIndoor(c) ? pc.def.owner : 0);
						// 0 marks a count the layout leaves to the item (given once it is spawned).
						if (!fields.ContainsKey("itemCount"))
						{
							spawnerItem.itemCount = 0;
						}
						spawners.Add(spawnerItem);
						break;
					case "Light":
						spawners.Add(MakeSpawner<SpawnerLight>(pc, pos, key[1], fields, -0.5f, 0));
						break;
					case "Floor":
					case "FloorSpawner":
						break;
					case "Patrol":
						PlacePatrolPoint(pc, x, y, fields.ContainsKey("patrolNum") ? int.Parse(fields["patrolNum"]) : 1, fields.ContainsKey("pointNum") ? int.Parse(fields["pointNum"]) : 1);
						break;
				}
			}
		}
	}

	/// <summary>
	/// Each FloorSpawner letter becomes one floor spawner over the box its cells span; it lays its
	/// floor (with owner, prison or hole) before the walls and floors are set up.
	/// </summary>
	private void PlaceFloorSpawners(PlacedChunk pc)
	{
		foreach (KeyValuePair<char, string[]> pair in pc.def.keys)
		{
			if (pair.Value[0] != "FloorSpawner" || gc.spawnerMain.floorPenaltyPrefab == null)
			{
				continue;
			}
			int minCol = chunkSize, maxCol = -1, minRow = chunkSize, maxRow = -1;
			for (int row = 0; row < chunkSize; row++)
			{
				for (int col = 0; col < chunkSize; col++)
				{
					if (pc.def.rows[row] != null && pc.def.rows[row][col] == pair.Key)
					{
						minCol = Mathf.Min(minCol, col);
						maxCol = Mathf.Max(maxCol, col);
						minRow = Mathf.Min(minRow, row);
						maxRow = Mathf.Max(maxRow, row);
					}
				}
			}
			if (maxCol < 0)
			{
				continue;
			}
			Dictionary<string, string> fields = ReadFields(pair.Value);
			float centerX = (pc.tileX + (minCol + maxCol) / 2f) * tileSize;
			float centerY = (pc.tileY + chunkSize - 1 - (minRow + maxRow) / 2f) * tileSize;
			SpawnerFloor spawner = MakeSpawner<SpawnerFloor>(pc, new Vector3(centerX, centerY, 0f), pair.Value[1], fields, 0f, IsLegendIndoor(pair.Key) ? pc.def.owner : 0);
			spawner.gameObject.AddComponent<MeshRenderer>();
			spawner.transform.localScale = new Vector3((maxCol - minCol + 1) * tileSize, (maxRow - minRow + 1) * tileSize, 1f);
			spawner.DetermineSpawnType();
		}
	}

	private Dictionary<string, string> ReadFields(string[] key)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		for (int i = 2; i < key.Length; i++)
		{
			int eq = key[i].IndexOf('=');
			if (eq > 0)
			{
				fields[key[i].Substring(0, eq)] = key[i].Substring(eq + 1);
			}
		}
		return fields;
	}

	private T MakeSpawner<T>(PlacedChunk pc, Vector3 pos, string spawnName, Dictionary<string, string> fields, float z, int owner) where T : Spawner
	{
		GameObject go = new GameObject(spawnName);
		go.transform.position = new Vector3(pos.x, pos.y, z);
		go.transform.SetParent(pc.chunk.transform);
		T spawner = go.AddComponent<T>();
		spawner.spawnChance = 100;
		spawner.startingChunk = pc.chunkID;
		spawner.ownerID = owner;
		SpawnerAgent spawnerAgent = spawner as SpawnerAgent;
		if (spawnerAgent != null)
		{
			spawnerAgent.direction = string.Empty;
			spawnerAgent.defaultGoal = string.Empty;
		}
		SetFields(spawner, fields);
		return spawner;
	}

	private void PlaceObject(PlacedChunk pc, int x, int y, string name, Dictionary<string, string> fields, int owner)
	{
		if (fields.ContainsKey("chance") && !gc.percentChance(int.Parse(fields["chance"])))
		{
			return;
		}
		string objectName = Pick(name, "Objects");
		if (objectName == "Empty")
		{
			return;
		}
		Vector3 pos = TileToWorld(x, y);
		ObjectReal objectReal = gc.spawnerMain.spawnObjectReal(pos, null, objectName);
		if (objectReal == null)
		{
			return;
		}
		objectReal.startingChunk = pc.chunkID;
		objectReal.startingChunkReal = pc.chunk;
		objectReal.startingChunkRealDescription = pc.chunk.description;
		objectReal.startingSector = pc.chunk.sector;
		objectReal.owner = owner;
		objectReal.direction = FindDirection(x, y, objectName);
		// A door's DoorHelper and a window's helper mark the inside, a tile from it.
		Vector3 inside = objectReal.direction == "N" ? new Vector3(0f, 0.64f, 0f) : objectReal.direction == "S" ? new Vector3(0f, -0.64f, 0f) : objectReal.direction == "E" ? new Vector3(0.64f, 0f, 0f) : new Vector3(-0.64f, 0f, 0f);
		if (objectReal is Door)
		{
			((Door)objectReal).doorHelper.transform.localPosition = inside;
		}
		else if (objectReal is Window)
		{
			((Window)objectReal).windowHelper.transform.localPosition = inside;
			((Window)objectReal).windowHelperDir = objectReal.direction;
		}
		if (objectName.StartsWith("Door") || objectName == "Window" || objectName == "StartingPoint" || objectName == "ExitPoint" || objectName == "Elevator")
		{
			pc.chunk.importantObjects.Add(objectReal);
		}
		SetFields(objectReal, fields);
		bool wallN = WallOrOpening(x, y + 1);
		bool wallS = WallOrOpening(x, y - 1);
		bool wallE = WallOrOpening(x + 1, y);
		bool wallW = WallOrOpening(x - 1, y);
		if (objectReal.destroyIfBetweenWalls && ((wallN && wallS) || (wallE && wallW)))
		{
			Destroy(objectReal.gameObject);
			return;
		}
		// Objects meant to stand against a wall move toward the wall they turn their back on.
		if (objectReal.shiftTowardWalls && !objectName.StartsWith("Door") && objectName != "Window")
		{
			Vector3 shifted = objectReal.transform.position;
			if (objectReal.direction == "S" && wallN)
			{
				shifted.y += objectReal.shiftAmountN != 99f ? objectReal.shiftAmountN : 0.16f;
			}
			else if (objectReal.direction == "N" && wallS)
			{
				shifted.y -= objectReal.shiftAmountS != 99f ? objectReal.shiftAmountS : 0.16f;
			}
			else if (objectReal.direction == "E" && wallW)
			{
				shifted.x -= objectReal.shiftAmountEW != 99f ? objectReal.shiftAmountEW : 0.16f;
			}
			else if (objectReal.direction == "W" && wallE)
			{
				shifted.x += objectReal.shiftAmountEW != 99f ? objectReal.shiftAmountEW : 0.16f;
			}
			objectReal.transform.position = shifted;
		}
	}

	private void PlacePatrolPoint(PlacedChunk pc, int x, int y, int patrolNum, int pointNum)
	{
		Vector3 pos = TileToWorld(x, y);
		GameObject go;
		if (patrolPointPrefab != null)
		{
			go = Instantiate(patrolPointPrefab, pos, Quaternion.Euler(0f, 0f, 0f));
		}
		else
		{
			go = new GameObject();
			go.transform.position = pos;
			go.tag = "PatrolPoint";
			go.AddComponent<PatrolPoint>();
		}
		go.name = "PatrolPoint" + pc.chunkID + "-" + patrolNum + "-" + pointNum;
		if (gc.patrolPointsNest != null)
		{
			go.transform.SetParent(gc.patrolPointsNest.transform);
		}
		PatrolPoint point = go.GetComponent<PatrolPoint>();
		point.patrolNum = patrolNum;
		point.pointNum = pointNum;
		point.startingChunk = pc.chunkID;
		point.startingChunkReal = pc.chunk;
	}

	/// <summary>
	/// Applies a legend's name=value settings to the public fields of the same name (whole numbers,
	/// numbers, true/false and text).
	/// </summary>
	private void SetFields(object target, Dictionary<string, string> fields)
	{
		foreach (KeyValuePair<string, string> pair in fields)
		{
			if (pair.Key == "chance" && target is Spawner)
			{
				((Spawner)target).spawnChance = int.Parse(pair.Value);
				continue;
			}
			FieldInfo field = target.GetType().GetField(pair.Key, BindingFlags.Public | BindingFlags.Instance);
			if (field == null)
			{
				continue;
			}
			if (field.FieldType == typeof(int))
			{
				field.SetValue(target, int.Parse(pair.Value));
			}
			else if (field.FieldType == typeof(float))
			{
				field.SetValue(target, float.Parse(pair.Value, System.Globalization.CultureInfo.InvariantCulture));
			}
			else if (field.FieldType == typeof(bool))
			{
				field.SetValue(target, pair.Value == "true");
			}
			else if (field.FieldType == typeof(string))
			{
				field.SetValue(target, pair.Value);
			}
		}
	}
}
