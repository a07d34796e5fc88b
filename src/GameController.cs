/*
 * Holds the central per-scene game state: a static singleton, cached scene objects, registries of
 * agents, items, objects and other playfield things, and the time-scale and camera-effect helpers.
 * Awake caches components and named scene objects, applies what the persistent session objects
 * carry (pending level type, coop, controllers, lighting) and starts a short coroutine. In single
 * player that coroutine spawns player 1, and CreateMultPlayerAgent then builds the player agents
 * and calls RealAwake before AwakenObjects. AwakenObjects wires the HUD, starts cameras and GUIs,
 * spawns off-map dummy and backup agents and hands over to the level loader. Start loads unlock
 * data according to flags Awake set, and each LateUpdate recomputes Time.timeScale from the main
 * and secondary scales and any pending freeze frames.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using System;
using Rewired;
using UnityEngine.Networking;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Static handle to the live instance, assigned first in Awake; each new instance overwrites
	/// it.
	/// </summary>
	public static GameController gameController;
	public string version;
	public string versionDate;
	public bool debugMode;
	public bool debugControls;
	public bool showDebugInfo;
	public bool screenshotMode;
	public bool alphasMode;
	public bool demoMode;
	public bool twitchMode;
	public bool translationFiles;
	public bool showFPS;
	public bool multiplayerMode;
	public bool coopMode;
	public bool player1Joy;
	public bool player2Joy;
	public bool startInHomeBase;
	/// <summary>
	/// Read in Awake to pick the dialogue box and possibly replaced there by the session's pending
	/// next level type; this class compares it against "Tutorial", "HomeBase" and "Attract".
	/// </summary>
	public string levelType;
    /// <summary>
    /// Keeps its serialized value unless session curLevel is 4–6 (set to 1) or 7–9 (set to 2).
    /// </summary>
    public int levelTheme;
	public string staticChunk;
	public int staticChunkDifficulty;
	public string scenario;
	public int seedNum;
	public string seedString;
	public float musicVolume;
    public float SFXVolume;
	public bool musicOn;
	public bool SFXOn;
	public bool scaledDown;
	public bool allChunks;
	public int levelShape;
	public bool holeLevel;
	public string levelFeeling;
    public int __________________;
	public MainGUI mainGUIPrefab;
	public WorldSpaceGUI worldSpaceGUIPrefab;
	public NonClickableGUI nonClickableGUIPrefab;
	public GameObject chunkLeashPrefab;
	public RandomSelection rnd;
    public float timeSinceLoad;
    public bool cinematic;
    public bool movementStyle;

    static public int testGlobal;
    public int testGlobal2;

    public bool loadComplete;
	public bool finishedLevel;
	public bool splitScreen;

    public Agent ghostPlayer;

	public Agent finishedLevelPlayer;

	public Agent backupAgent1;
	public Agent backupAgent2;

	public bool screenShakeDisabled;
    public bool freezeFramesDisabled;
    public bool damageNumbersDisabled;
    public bool objectGlowDisabled;

    public bool gameEventsStarted;
    public bool pauseOnMenus;

    public int mainGUICount;
	public int worldSpaceGUICount;
	public int nonClickableGUICount;
	public int playfieldObjectCount;
	public int agentCount;
	public int bulletCount;
	public int itemCount;
	public int noiseCount;
	public int invItemCount;
	public int objectRealCount;
	public int chestCount;
	public int spawnerCount;
	public int floorPenaltiesCount;
    public int lightRealCount;

	public Agent playerAgent;
	public Agent playerAgent2;
    public string floorName;
    public string floorNameNum;
    /// <summary>
    /// Master registry keyed by each object's UID; the typed Get methods below all read from it
    /// except GetSpawner.
    /// </summary>
    public Dictionary<int, PlayfieldObject> playfieldObjectDic = new Dictionary<int, PlayfieldObject>();

    public PlayfieldObject GetPlayfieldObject(int id)
    {
        // Indexer lookup, so an unknown id throws KeyNotFoundException instead of returning null.
        return playfieldObjectDic[id];
    }

    /// <summary>
    /// Keyed by agentID, as SpawnDummyAndBackupAgents shows when it removes entries.
    /// </summary>
    public Dictionary<int, Agent> agentDic = new Dictionary<int, Agent>();

    /// <summary>
    /// Looks the id up in playfieldObjectDic, not agentDic, so the argument must be a UID; a UID
    /// belonging to a non-Agent object throws InvalidCastException at the cast.
    /// </summary>
    public Agent GetAgent (int id)
    {
        return (Agent)playfieldObjectDic[id];
    }

    /// <summary>
    /// Still holds the two backup agents after SpawnDummyAndBackupAgents runs; only the dummy is
    /// removed from it.
    /// </summary>
    public Dictionary<int, Agent> agentDicWithBackups = new Dictionary<int, Agent>();

    public List<Agent> agentList = new List<Agent>();
	public List<Agent> agentListWithBackups = new List<Agent>();

	public Dictionary<int, Bullet> bulletDic = new Dictionary<int, Bullet>();

    /// <summary>
    /// Same UID lookup and cast as GetAgent, so a UID of another object type throws at the cast.
    /// </summary>
    public Bullet GetBullet(int id)
    {
        return (Bullet)playfieldObjectDic[id];
    }

    public List<Bullet> bulletList = new List<Bullet>();
	public List<Explosion> explosionList = new List<Explosion>();

	public Dictionary<int, Item> itemDic = new Dictionary<int, Item>();

    public Item GetItem(int id)
    {
        return (Item)playfieldObjectDic[id];
    }

    public List<Item> itemList = new List<Item>();

	public List<PlayfieldObject> objectModifyEnvironmentList = new List<PlayfieldObject>();

	public Dictionary<int, Noise> noiseDic = new Dictionary<int, Noise>();
	public List<Noise> noiseList = new List<Noise>();
    public List<QuestMarkerSmall> questMarkerSmallList = new List<QuestMarkerSmall>();

    public Dictionary<int, InvItem> invItemDic = new Dictionary<int, InvItem>();

	public Dictionary<int, ObjectReal> objectRealDic = new Dictionary<int, ObjectReal>();

    public List<ObjectReal> objectRealList = new List<ObjectReal>();

    public ObjectReal GetObjectReal(int id)
    {
        return (ObjectReal)playfieldObjectDic[id];
    }

    public Dictionary<int, ObjectReal> chestDic = new Dictionary<int, ObjectReal>();

    public List<ObjectReal> objectRealListTemp = new List<ObjectReal>();

    public List<ObjectReal> chestList = new List<ObjectReal>();

	public Dictionary<int, Spawner> spawnerDic = new Dictionary<int, Spawner>();

    /// <summary>
    /// Reads spawnerDic rather than the master registry, and the cast matches its value type, so
    /// only a missing key can throw.
    /// </summary>
    public Spawner GetSpawner(int id)
    {
        return (Spawner)spawnerDic[id];
    }

    public Dictionary<int, GameObject> floorPenaltiesDic = new Dictionary<int, GameObject>();
	public List<ColliderInfo> collidersList = new List<ColliderInfo>();
	public List<LightReal> lightRealsList = new List<LightReal>();
    public List<LightReal> lightRealsAmbientList = new List<LightReal>();
    public List<Agent> playerAgentList = new List<Agent>();
    public List<PlayfieldObject> importantObjectList = new List<PlayfieldObject>();
    public List<Danger> dangerList = new List<Danger>();
    public List<SoundHelper> soundHelperList = new List<SoundHelper>();
    public List<Fire> firesList = new List<Fire>();
    public List<ObjectInfo> objectInfoList = new List<ObjectInfo>();
    public List<StatusText> statusTextList = new List<StatusText>();
    public List<string> syringesIdentified = new List<string>();
    public List<SyringeReference> syringeReferences = new List<SyringeReference>();
    /// <summary>
    /// RealAwake appends twelve colour names to it on each call without clearing it first.
    /// </summary>
    public List<string> syringeColorsAvailable = new List<string>();
    public List<string> challenges = new List<string>();
    
	public float selectedTimeScale = 1.0f;
	/// <summary>
	/// Base game speed; SetTimeScale applies it whenever it is 0 or no secondary scale is active.
	/// </summary>
	public float mainTimeScale = 1.0f;
	/// <summary>
	/// -1 is the sentinel for no secondary scale; SetSecondaryTimeScale sets it for a period and
	/// then restores -1.
	/// </summary>
	public float secondaryTimeScale = -1.0f;
	/// <summary>
	/// Remaining freeze length in 60 Hz frame units, counted down in SetTimeScale; -1 means no
	/// freeze.
	/// </summary>
	public float freezeFrame = -1.0f;
	/// <summary>
	/// Time scale applied on the previous SetTimeScale pass, used to retune sound pitch only when
	/// the scale changes.
	/// </summary>
	public float prevTimeScale;
	public RandomSelection randomSelection;
	public PlayerControl playerControl;
	public LoadLevel loadLevel;
	public ChunkLoad chunkLoad;
	public TileInfo tileInfo;
	public Quests quests;
	public SpawnerMain spawnerMain;
	public AudioHandler audioHandler;
	public AudioSource musicPlayer;
	public MouseCursorSet mouseCursorSet;
	public FPSCounter fpsCounter;
	public SaveLoad saveLoad;
	public SaveGame saveGame;
    public SessionData sessionData;
    public SessionDataBig sessionDataBig;
    public Unlocks unlocks;
	public Stats stats;
	public DialogueBox dialogueBox;
	public Cinematics cinematics;
	public Tutorial tutorial;
	public AnalyticsFunctions analyticsFunctions;
	public LevelFeelings levelFeelingsScript;
    public TwitchFunctions twitchFunctions;

    public CameraScript cameraScript;
	public GameObject cameraContainer;

	public CameraScript cameraScriptS1;
	public GameObject cameraContainerS1;

	public CameraScript cameraScriptS2;
	public GameObject cameraContainerS2;

	public MainGUI mainGUI;
	public MainGUI mainGUI2;
	public MenuGUI menuGUI;
	public WorldSpaceGUI worldSpaceGUI;
	public WorldSpaceGUI worldSpaceGUI2;
	public Transform worldSpaceGUIMainTr;
	public Transform worldSpaceGUIP1Tr;
	public Transform worldSpaceGUIP2Tr;
    public Transform worldSpaceGUIAltTr;
    public NonClickableGUI nonClickableGUI;
	public NonClickableGUI nonClickableGUI2;

	public Minimap minimap;
	public Minimap minimapBig;
	public Clock clock;
	public Text versionText;
	public Text versionText2;

	public StartingPoint startingPoint;
	public ExitPoint exitPoint;
	public Elevator elevatorUp;
	public Elevator elevatorDown;
	public Movie movie;

	public NameDB nameDB;
	public Google2u.AgentNameDB AgentNames;
	public Google2u.ItemNameDB ItemNames;
	public Google2u.ObjectNameDB ObjectNames;
	public Google2u.StatusEffectNameDB StatusEffectNames;
	public Google2u.InterfaceNameDB InterfaceNames;
	public Google2u.DialogueNameDB DialogueNames;
	public Google2u.DescriptionNameDB DescriptionNames;
    public Google2u.UnlockNameDB UnlockNames;

  	public GameObject invButton;
	public GameObject characterButton;
	public GameObject questButton;

	public Multiplayer multiplayer;

	public Chatlog chatLog;

    /// <summary>
    /// One of "Full", "Med" or "None" after Awake copies the session setting; RealAwake only tells
    /// "Full" apart from the rest when setting ambient light.
    /// </summary>
    public string lightingType = "Full";

	/// <summary>
	/// Awake sets this whenever multiplayerMode is off; OwnCheck and AddMultPlayerDetails branch on
	/// it.
	/// </summary>
	public bool serverPlayer;

	public GameObject agentsNest;
	public GameObject itemsNest;
	public GameObject wreckageNest;
	public GameObject objectRealsNest;
	public GameObject patrolPointsNest;
	public GameObject bulletsNest;
    public GameObject explosionsNest;
    public GameObject firesNest;
    public GameObject gasesNest;
    public GameObject bombsFallingNest;
    public GameObject noisesNest;
	public GameObject lightsNest;
	public GameObject particleEffectsNest;
    public GameObject spawnersNest;
	public GameObject soundHelpersNest;
	public GameObject wallsNest;
	public GameObject holesNest;
	public GameObject chunksNest;
    public GameObject dangersNest;
	public GameObject floorPenaltiesNest;
    public GameObject objectInfoNestP1;
    public GameObject objectInfoNestP2;
    public GameObject agentHealthBarNest;
    public GameObject operatingBarNest;
	public GameObject playerIndicatorNest;

	public List<GameObject> wallsList = new List<GameObject>();

	public Shader normalShader;
	public Shader litShader;
    public Shader lightUpShader;

    /// <summary>
    /// Overwritten in RealAwake from the session, or forced to "Full" on screens whose aspect is
    /// not about 16:9.
    /// </summary>
    public string splitScreenMode = "FullAndSplit";
    public bool autoSortInventory = true;
    public bool bloodEnabled = true;

    public Color32 normalColor;
	public Color32 darkerColor;
	public Color32 lightUpColor;
	public Color32 brightColor;
	public Color32 flashColor;
    public Color32 burntColor;
    public Color32 frozenColor;

    public bool clearDataBuild;
    /// <summary>
    /// Set in Awake from whether session data was already loaded and from debugMode, then read in
    /// Start to choose which unlock load runs.
    /// </summary>
    bool doLoadUnlockData;
    bool doLoadUnlockDataDebug;

    void Awake()
	{
		// Registers this instance as the singleton before any other setup.
		gameController = this;
		rnd = GetComponent<RandomSelection>();
		// GameObject.Find returns null for a missing or inactive object, so the chained
		// GetComponent would throw and the rest of Awake would not run; every named lookup below
		// depends on that object being active in the scene.
		sessionData = GameObject.Find("SessionData").GetComponent<SessionData>();
        sessionDataBig = GameObject.Find("SessionDataBig").GetComponent<SessionDataBig>();
		saveLoad = GetComponent<SaveLoad>();
		saveGame = GetComponent<SaveGame>();
		unlocks = GetComponent<Unlocks>();
		nameDB = GetComponent<NameDB>();
		spawnerMain = GetComponent<SpawnerMain>();
		playerControl = GetComponent<PlayerControl>();

        // Shares the session's list instance rather than copying it, so changes through either
        // reference are seen by both.
        challenges = sessionDataBig.challenges;

        randomSelection = GetComponent<RandomSelection>();
        loadLevel = GetComponent<LoadLevel>();
		chunkLoad = GetComponent<ChunkLoad>();
		tileInfo = GetComponent<TileInfo>();
		quests = GetComponent<Quests>();
		audioHandler = GetComponent<AudioHandler>();
		musicPlayer = GetComponent<AudioSource>();
		mouseCursorSet = GetComponent<MouseCursorSet>();
		fpsCounter = GameObject.Find("FPSCounter").GetComponent<FPSCounter>();
		stats = GetComponent<Stats>();
		cinematics = GetComponent<Cinematics>();
		tutorial = GetComponent<Tutorial>();
		// First choice of dialogue box, from the serialized levelType; it is chosen again below if
		// the session overrides levelType.
		if (levelType == "Tutorial")
		{
			dialogueBox = GameObject.Find("DialogueBox2").GetComponent<DialogueBox>();
		}
		else
		{
			dialogueBox = GameObject.Find("DialogueBox").GetComponent<DialogueBox>();
		}
		analyticsFunctions = GetComponent<AnalyticsFunctions>();
		levelFeelingsScript = GetComponent<LevelFeelings>();
        twitchFunctions = GetComponent<TwitchFunctions>();

        cameraContainer = GameObject.Find("CameraContainer");
		cameraScript = cameraContainer.transform.GetChild(0).GetComponent<CameraScript>();

		cameraContainerS1 = GameObject.Find("CameraContainerS1");
		cameraScriptS1 = cameraContainerS1.transform.GetChild(0).GetComponent<CameraScript>();

		cameraContainerS2 = GameObject.Find("CameraContainerS2");
		cameraScriptS2 = cameraContainerS2.transform.GetChild(0).GetComponent<CameraScript>();

		mainGUI = GameObject.Find("MainGUI").GetComponent<MainGUI>();

		worldSpaceGUI = GameObject.Find("WorldSpaceGUI").GetComponent<WorldSpaceGUI>();

		nonClickableGUI = GameObject.Find("NonClickableGUI").GetComponent<NonClickableGUI>();

		if (demoMode)
		{
			menuGUI = mainGUI.transform.FindChild("DemoMenu").GetComponent<MenuGUI>();
		}
		else
		{
			menuGUI = mainGUI.transform.FindChild("MainMenu").GetComponent<MenuGUI>();
		}

		// The second player's GUI objects may be absent; a failed lookup throws inside the try and
		// is ignored, so fields assigned before the failing step keep their values and the rest
		// stay unset.
		try
		{
			mainGUI2 = GameObject.Find("MainGUI2").GetComponent<MainGUI>();
			nonClickableGUI2 = GameObject.Find("NonClickableGUI2").GetComponent<NonClickableGUI>();
			worldSpaceGUI2 = GameObject.Find("WorldSpaceGUI2").GetComponent<WorldSpaceGUI>();
		}
		catch { }

		worldSpaceGUIMainTr = GameObject.Find("WorldSpaceGUIMain").transform;
		worldSpaceGUIP1Tr = GameObject.Find("WorldSpaceGUIP1").transform;
		worldSpaceGUIP2Tr = GameObject.Find("WorldSpaceGUIP2").transform;
        worldSpaceGUIAltTr = GameObject.Find("WorldSpaceGUIAlt").transform;
        minimap = GameObject.Find("Minimap").GetComponent<Minimap>();
		minimapBig = GameObject.Find("MinimapBig").GetComponent<Minimap>();
		clock = GameObject.Find("Clock").GetComponent<Clock>();

		versionText = GameObject.Find("VersionText").GetComponent<Text>();
		versionText2 = GameObject.Find("VersionText2").GetComponent<Text>();

		GameObject nameDatabases = GameObject.Find("Google2uDatabase").gameObject;
		AgentNames = nameDatabases.GetComponent<Google2u.AgentNameDB>();
		ItemNames = nameDatabases.GetComponent<Google2u.ItemNameDB>();
		ObjectNames = nameDatabases.GetComponent<Google2u.ObjectNameDB>();
		StatusEffectNames = nameDatabases.GetComponent<Google2u.StatusEffectNameDB>();
		InterfaceNames = nameDatabases.GetComponent<Google2u.InterfaceNameDB>();
		DialogueNames = nameDatabases.GetComponent<Google2u.DialogueNameDB>();
		DescriptionNames = nameDatabases.GetComponent<Google2u.DescriptionNameDB>();
        UnlockNames = nameDatabases.GetComponent<Google2u.UnlockNameDB>();

        movie = mainGUI.transform.FindChild("Movie").GetComponent<Movie>();
		chatLog = mainGUI.transform.FindChild("Chatlog").GetComponent<Chatlog>();

		agentsNest = GameObject.Find("Agents");
		itemsNest = GameObject.Find("Items");
		wreckageNest = GameObject.Find("Wreckages");
		objectRealsNest = GameObject.Find("ObjectReals");
		patrolPointsNest = GameObject.Find("PatrolPoints");
		bulletsNest = GameObject.Find("Bullets");
		explosionsNest = GameObject.Find("Explosions");
		firesNest = GameObject.Find("Fires");
		gasesNest = GameObject.Find("Gases");
		bombsFallingNest = GameObject.Find("BombsFalling");
		noisesNest = GameObject.Find("Noises");
		lightsNest = GameObject.Find("Lights");
		particleEffectsNest = GameObject.Find("ParticleEffects");
		spawnersNest = GameObject.Find("Spawners");
		soundHelpersNest = GameObject.Find("SoundHelpers");
		wallsNest = GameObject.Find("Walls");
		holesNest = GameObject.Find("Holes");
        dangersNest = GameObject.Find("Dangers");
        chunksNest = GameObject.Find("Chunks");
		floorPenaltiesNest = GameObject.Find("FloorPenalties");

        // FindChild looks only among direct children, so each player's world-space GUI must hold
        // Scaler and then ObjectInfoNest at exactly that depth.
        objectInfoNestP1 = worldSpaceGUIP1Tr.transform.FindChild("Scaler").transform.FindChild("ObjectInfoNest").gameObject;

        objectInfoNestP2 = worldSpaceGUIP2Tr.transform.FindChild("Scaler").transform.FindChild("ObjectInfoNest").gameObject;

        agentHealthBarNest = GameObject.Find("AgentHealthBarNest");
        operatingBarNest = GameObject.Find("OperatingBarNest");
		playerIndicatorNest = GameObject.Find("PlayerIndicatorNest");

		nameDB.RealAwake();

        // Set unlocks to be cleared if that flag is true
        if (!sessionDataBig.loaded && !debugMode)
        {
            // On a first load outside debug mode the builds are marked for clearing and settings
            // are loaded; doLoadUnlockData makes Start load the saved unlocks afterwards.
            saveLoad.SetBuildsToBeCleared();
            unlocks.SetBuildsToBeCleared();
            saveLoad.LoadSettings();
            doLoadUnlockData = true;
        }
        else if (!sessionDataBig.loaded && debugMode)
        {
            // In debug mode nothing is read here; Start loads the initial unlock set instead.
            doLoadUnlockDataDebug = true;
        }

        // Runs after the load checks above, so those checks see sessionDataBig.loaded as it was
        // before this setup.
        sessionDataBig.RealAwake();
        sessionData.RealAwake();

        // Example: curLevel 5 gives theme 1 and curLevel 8 gives theme 2; levels 1–3 and 10 upward
        // keep the serialized theme.
        if (sessionDataBig.curLevel >= 4 && sessionDataBig.curLevel <= 6)
        {
            levelTheme = 1;
        }
        else if (sessionDataBig.curLevel >= 7 && sessionDataBig.curLevel <= 9)
        {
            levelTheme = 2;
        }

        // A pending next level type is consumed once: copied into levelType and cleared on the
        // session, then the dialogue box is re-picked to match it.
        if (sessionDataBig.nextLevelType != string.Empty)
		{
			levelType = sessionDataBig.nextLevelType;
			sessionDataBig.nextLevelType = string.Empty;

			if (levelType == "Tutorial")
			{
				dialogueBox = GameObject.Find("DialogueBox2").GetComponent<DialogueBox>();
			}
			else
			{
				dialogueBox = GameObject.Find("DialogueBox").GetComponent<DialogueBox>();
			}
		}

		// With no session data, outside debug mode and before a game has started, both players
		// default to joystick input.
		if (!sessionData.gotData && !debugMode && !sessionDataBig.startedGame)
		{
			player1Joy = true;
			player2Joy = true;
		}

		if (levelType == "Attract")
		{
			player1Joy = true;
			player2Joy = true;
		}
		else if (sessionDataBig.startedGame)
		{
			// Once a game has started, coop, both controllers and the lighting level come from the
			// session; any controller value other than "Keyboard" means joystick, and any lighting
			// value other than "Med" or "None" becomes "Full".
			if (sessionDataBig.coopMode)
			{
				coopMode = true;
			}
			else
			{
				coopMode = false;
			}

			if (sessionDataBig.player1Controller == "Keyboard")
			{
				player1Joy = false;
			}
			else
			{
				player1Joy = true;
			}

			if (sessionDataBig.player2Controller == "Keyboard")
			{
				player2Joy = false;
			}
			else
			{
				player2Joy = true;
			}

			if (sessionDataBig.lightingType == "Med")
			{
				lightingType = "Med";
			}
			else if (sessionDataBig.lightingType == "None")
			{
				lightingType = "None";
			}
			else
			{
				lightingType = "Full";
			}
		}		

		// Both branches start the same coroutine; only single player also marks this side as
		// serverPlayer.
		if (multiplayerMode)
		{
			StartCoroutine(WaitForRealStart());
		}
		else
		{
			serverPlayer = true;
			StartCoroutine(WaitForRealStart());
		}

	}

	IEnumerator WaitForRealStart()
	{
		if (multiplayerMode)
		{
			// Multiplayer forces a 640x480 windowed resolution before the delay.
			Screen.SetResolution(640, 480, false);
		}

		// Scaled-time delay of 0.1 s, so the other objects' Start calls have run before players
		// are created; it would not elapse while Time.timeScale is 0.
		yield return new WaitForSeconds(0.1f);

		if (!multiplayerMode)
		{
			// In single player this is the only player spawn: one agent prefab at (7, 1, -1.5),
			// rotated 270 degrees about z, becomes slot 1.
			GameObject myMultPlayerAgent = (GameObject)Instantiate(spawnerMain.agentPrefab, new Vector3(7.0f, 1.0f, -1.5f), Quaternion.Euler(0, 0, 270));
			CreateMultPlayerAgent(myMultPlayerAgent, 1);
		}
	}

	/// <summary>
	/// Names the new agent by slot and marks it as a player. Slot 1 becomes "Playerr", slot 2
	/// becomes "Playerr2" only in coop, and any other slot becomes "PlayerrX" in multiplayer or
	/// keeps the prefab name otherwise. isPlayer takes the slot number when this side is the
	/// server, the agent has a nonzero playerUniqueNum, or it got one of the two local names;
	/// otherwise it is 0. Every call appends to playerAgentList, so calling twice for one agent
	/// adds it twice.
	/// </summary>
	public Agent AddMultPlayerDetails(GameObject myMultPlayerAgent, int playerNum)
	{
		Agent myAgent = myMultPlayerAgent.GetComponent<Agent>();

		if (playerNum == 1)
		{
			myAgent.name = "Playerr";
		}
		else if (playerNum == 2 && coopMode)
		{
			myAgent.name = "Playerr2";
		}
		else if (multiplayerMode)
		{
			myAgent.name = "PlayerrX";
		}

		if (serverPlayer || myAgent.playerUniqueNum != 0 || myAgent.name == "Playerr" || myAgent.name == "Playerr2")
		{
			myAgent.isPlayer = playerNum;
		}
		else
		{
			myAgent.isPlayer = 0;
		}

		myAgent.NetworkstartingChunk = 99;
		myAgent.stopTime = true;
		playerAgentList.Add(myAgent);
		return myAgent;
	}

	/// <summary>
	/// Builds the local players. Any slot below 3 becomes playerAgent, with controllerTypeSpecific
	/// "Xbox" when player1Joy is set and "Keyboard" otherwise. In coop a second agent is spawned
	/// and set up as slot 2 from player2Joy. Only slot 1 goes on to RealAwake and then
	/// AwakenObjects, in that order, because RealAwake assigns playerAgent.mainGUI and the GUIs'
	/// agents, which AwakenObjects reads.
	/// </summary>
	public void CreateMultPlayerAgent(GameObject myMultPlayerAgent, int playerNum)
	{
		Agent myAgent = AddMultPlayerDetails(myMultPlayerAgent, playerNum);

		if (playerNum < 3)
		{
			playerAgent = myAgent;
			playerAgent.localPlayer = true;
			playerAgent.controllerTypeSpecific = "Keyboard";

			if (player1Joy == false)
			{
				playerAgent.controllerTypeSpecific = "Keyboard";
			}
			else
			{
				playerAgent.controllerTypeSpecific = "Xbox";
			}
		}

		// Player 2 is placed at playerAgent's position, so playerAgent must be set by this point.
		if (coopMode)
		{
			GameObject myOtherMultPlayerAgent = (GameObject)Instantiate(GetComponent<SpawnerMain>().agentPrefab, playerAgent.transform.position, Quaternion.Euler(0, 0, 270));
			Agent myPlayer2 = AddMultPlayerDetails(myOtherMultPlayerAgent, 2);
			playerAgent2 = myPlayer2;
			playerAgent2.localPlayer = true;
			playerAgent2.controllerTypeSpecific = "Xbox";

			if (player2Joy == false)
			{
				playerAgent2.controllerTypeSpecific = "Keyboard";
			}
			else
			{
				playerAgent2.controllerTypeSpecific = "Xbox";
			}
		}

		if (playerNum == 1)
		{
			RealAwake();
			AwakenObjects();
		}
	}

	/// <summary>
	/// Second setup stage, run after RealAwake. Cameras start first, then each player's health bar,
	/// skill bar, status and trait displays are taken from that player's non-clickable GUI, then
	/// controls, GUIs, inventories, quests and HUD widgets get their RealAwake and RealStart calls,
	/// player 2's usually just before player 1's. It ends by spawning the off-map dummy and backup
	/// agents and calling loadLevel.loadStuff, so the level load starts only after every
	/// player-facing piece is set up.
	/// </summary>
	public void AwakenObjects()
	{
        gameEventsStarted = true;

        cameraScript.RealAwake();
		cameraScript.RealStart();

		if (coopMode)
		{
			cameraScriptS1.RealAwake();
			cameraScriptS1.RealStart();

			cameraScriptS2.RealAwake();
			cameraScriptS2.RealStart();
		}

		// These references have to be assigned before the RealAwake and RealStart calls below,
		// which run on them.
		playerAgent.healthBar = nonClickableGUI.GetComponentInChildren<HealthBar>();
        playerAgent.skillBar = nonClickableGUI.GetComponentInChildren<SkillBar>();
        playerAgent.statusEffects.myStatusEffectDisplay = nonClickableGUI.transform.FindChild("StatusEffectDisplay").GetComponentInChildren<StatusEffectDisplay>();
        playerAgent.statusEffects.myTraitDisplay = nonClickableGUI.transform.FindChild("TraitDisplay").GetComponent<StatusEffectDisplay>();

        if (coopMode)
		{
            playerAgent2.healthBar = nonClickableGUI2.GetComponentInChildren<HealthBar>();
            playerAgent2.skillBar = nonClickableGUI2.GetComponentInChildren<SkillBar>();
            playerAgent2.statusEffects.myStatusEffectDisplay = nonClickableGUI2.transform.FindChild("StatusEffectDisplay").GetComponentInChildren<StatusEffectDisplay>();
            playerAgent2.statusEffects.myTraitDisplay = nonClickableGUI2.transform.FindChild("TraitDisplay").GetComponent<StatusEffectDisplay>();
        }

        // Each component's RealAwake in this block comes before its RealStart further down,
        // matching Unity's Awake-then-Start order.
        playerControl.RealAwake();

        if (coopMode)
		{
			mainGUI2.RealAwake();
		}
			
		mainGUI.RealAwake();

		if (coopMode)
		{
			worldSpaceGUI2.RealAwake();
		}
			
		worldSpaceGUI.RealAwake();

		if (coopMode)
		{
			mainGUI2.invInterface.RealAwake();
		}
			
		mainGUI.invInterface.RealAwake();

		playerControl.RealStart();

		if (coopMode)
		{
			mainGUI2.RealStart();
		}
			
		mainGUI.RealStart();

		if (coopMode)
        {
			worldSpaceGUI2.RealStart();
        }			
       
        worldSpaceGUI.RealStart();
        quests.RealStart();

        if (coopMode)
		{
            playerAgent2.healthBar.RealAwake();
            playerAgent2.healthBar.RealStart();
            playerAgent2.skillBar.RealAwake();
            playerAgent2.skillBar.RealStart();
        }

        playerAgent.healthBar.RealAwake();
		playerAgent.healthBar.RealStart();
        playerAgent.skillBar.RealAwake();
		playerAgent.skillBar.RealStart();

        if (coopMode)
        {
            nonClickableGUI2.GetComponentInChildren<BuffDisplay>().transform.FindChild("MoneySlot").GetComponent<MoneySlot>().RealStart();
        }
        nonClickableGUI.GetComponentInChildren<BuffDisplay>().transform.FindChild("MoneySlot").GetComponent<MoneySlot>().RealStart();
        // GameObject.Find returns a single active object named MoneySlot, whichever one Unity
        // finds first.
        GameObject.Find("MoneySlot").GetComponent<MoneySlot>().RealStart();

        if (coopMode)
		{
            mainGUI2.characterSheetScript.RealStart();
        }
		mainGUI.characterSheetScript.RealStart();

        if (coopMode)
        {
            playerAgent2.statusEffects.myStatusEffectDisplay.RealStart();
        }
        playerAgent.statusEffects.myStatusEffectDisplay.RealStart();

        if (coopMode)
        {
            playerAgent2.statusEffects.myTraitDisplay.RealStart();
        }
        playerAgent.statusEffects.myTraitDisplay.RealStart();

        if (coopMode)
        {
            nonClickableGUI2.GetComponentInChildren<BuffDisplay>().RealStart();
        }
        nonClickableGUI.GetComponentInChildren<BuffDisplay>().RealStart();

        if (coopMode)
        {
            playerAgent2.mainGUI.characterSelectScript.RealStart();
        }
        playerAgent.mainGUI.characterSelectScript.RealStart();

        SpawnDummyAndBackupAgents();
        loadLevel.loadStuff();
    }

    /// <summary>
    /// First setup stage for the players, run for slot 1 before AwakenObjects. It links each player
    /// to its aim target and target images, sets ambient light, copies saved options from the
    /// session (skipped in debug mode), caches shaders and tint colours, fills the syringe colour
    /// list and binds each player to its main, world-space and non-clickable GUI. In coop it
    /// switches on the second player's GUI children and strips the parts only player 1's GUI keeps;
    /// otherwise it destroys the second player's GUIs.
    /// </summary>
    void RealAwake()
	{
        if (scaledDown)
        {
            // Shrinks only player 1 to 66% on x and y; z stays 1.
            playerAgent.transform.localScale = new Vector3(0.66f, 0.66f, 1.0f);
        }

        playerAgent.target = GameObject.Find("Target1").GetComponent<Target>();
		playerAgent.targetImage = GameObject.Find("TargetImage1").GetComponent<TargetImage>();
        playerAgent.targetImageThrow = GameObject.Find("TargetImageThrow1").GetComponent<TargetImage>();
        playerAgent.targetImage.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
		playerAgent.targetImage.agent = playerAgent;
        playerAgent.targetImageThrow.agent = playerAgent;

        // A keyboard player 2 gets no second aim target; only a joystick player 2 is linked to
        // Target2 and its images.
        if (coopMode && playerAgent2.controllerTypeSpecific != "Keyboard")
        {
            playerAgent2.target = GameObject.Find("Target2").GetComponent<Target>();
			playerAgent2.targetImage = GameObject.Find("TargetImage2").GetComponent<TargetImage>();
            playerAgent2.targetImageThrow = GameObject.Find("TargetImageThrow2").GetComponent<TargetImage>();
            playerAgent2.targetImage.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
            playerAgent2.targetImage.agent = playerAgent2;
            playerAgent2.targetImageThrow.agent = playerAgent2;
        }

        // Full lighting uses a darker ambient grey (58 per channel) than Med or None (79).
        if (lightingType == "Full")
		{
			RenderSettings.ambientLight = new Color32(58, 58, 58, 255);
		}
		else
		{
			RenderSettings.ambientLight = new Color32(79, 79, 79, 255);
		}
		
		if (!debugMode)
		{
			musicOn = sessionDataBig.musicOn;
			musicVolume = sessionDataBig.musicVolume;
			SFXVolume = sessionDataBig.SFXVolume;

			// On a session that was never loaded, music is forced on both here and in the session,
			// whatever the stored value.
			if (sessionDataBig.loaded == false)
			{
				musicOn = true;
				sessionDataBig.musicOn = true;
			}

            screenShakeDisabled = sessionDataBig.screenShakeDisabled;
            freezeFramesDisabled = sessionDataBig.freezeFramesDisabled;
            damageNumbersDisabled = sessionDataBig.damageNumbersDisabled;
            objectGlowDisabled = sessionDataBig.objectGlowDisabled;

            autoSortInventory = sessionDataBig.autoSortInventory;
            bloodEnabled = sessionDataBig.bloodEnabled;

            if (cameraScript.GetComponent<Camera>().aspect < 1.7f || cameraScript.GetComponent<Camera>().aspect > 1.8f) // If you have a 4:3 or 16:10 screen, always turn off splitscreen
            {
                // Example: 16:9 is about 1.78 and keeps the session's mode, while 16:10 (1.6) and
                // 4:3 (about 1.33) fall outside 1.7–1.8 and get "Full".
                splitScreenMode = "Full";
            }
            else
            {
                splitScreenMode = sessionDataBig.splitScreenMode;
            }

            if (sessionDataBig.vSyncEnabled)
            {
                // vSyncCount 1 waits for every vertical blank; 0 turns vsync off.
                QualitySettings.vSyncCount = 1;
            }
            else
            {
                QualitySettings.vSyncCount = 0;
            }
        }

        // Shader.Find returns null for a shader not included in the build, so these fields depend
        // on the tk2d shaders being present.
        normalShader = Shader.Find("tk2d/BlendVertexColor");
		litShader = Shader.Find("tk2d/LitBlendVertexColor");
        lightUpShader = Shader.Find("tk2d/BlendAdditiveVertexColor");

        normalColor = new Color32(255, 255, 255, 255);
		darkerColor = new Color32(170, 170, 170, 255);
		lightUpColor = new Color32(82, 75, 50, 255);
		brightColor = new Color32(25, 25, 25, 255);
		flashColor = new Color32(254, 254, 254, 254);
        burntColor = new Color32(64, 64, 64, 255);
        frozenColor = new Color32(0, 150, 255, 255);

		// Twelve names are appended on each RealAwake call; the list is not cleared first.
		syringeColorsAvailable.Add("Red");
		syringeColorsAvailable.Add("Blue");
		syringeColorsAvailable.Add("Cyan");
		syringeColorsAvailable.Add("Green");
		syringeColorsAvailable.Add("Purple");
		syringeColorsAvailable.Add("Pink");
		syringeColorsAvailable.Add("White");
		syringeColorsAvailable.Add("Yellow");
		syringeColorsAvailable.Add("Orange");
		syringeColorsAvailable.Add("Grey");
		syringeColorsAvailable.Add("Black");
		syringeColorsAvailable.Add("Brown");

		playerAgent.worldSpaceGUI = worldSpaceGUI;
		worldSpaceGUI.agent = playerAgent;

		if (coopMode)
		{
            // The second player's GUI is looked up again right after this, and GameObject.Find
            // only returns active objects.
            GameObject.Find("Player2GUI").transform.GetChild(1).gameObject.SetActive(true);
			worldSpaceGUI2 = GameObject.Find("WorldSpaceGUI2").GetComponent<WorldSpaceGUI>();
			playerAgent2.worldSpaceGUI = worldSpaceGUI2;
			worldSpaceGUI2.agent = playerAgent2;

			// Talk and status-effect text nests are removed from player 2's world-space GUI, so
			// those texts exist only under player 1's.
			foreach (Transform child in worldSpaceGUI2.transform)
			{
				if (child.name == "TalkTextNest" || child.name == "StatusEffectTextNest")
				{
					Destroy(child.gameObject);
				}
			}
		}
		else
		{
			try
			{
				// Outside coop the second GUI is destroyed; if it was never found, the null access
				// throws and the catch ignores it.
				Destroy(worldSpaceGUI2.gameObject);
			}
			catch { }
		}

		nonClickableGUI.agent = playerAgent;
		if (coopMode)
		{
            GameObject.Find("Player2GUI").transform.GetChild(2).gameObject.SetActive(true);
            nonClickableGUI2 = GameObject.Find("NonClickableGUI2").GetComponent<NonClickableGUI>();
			nonClickableGUI2.agent = playerAgent2;

			foreach (Transform child in nonClickableGUI2.transform)
			{
				// Player 2's HUD loses its minimap copies, leaving a single pair under player 1's.
				if (child.name == "Minimap" || child.name == "MinimapBig")
				{
					Destroy(child.gameObject);
				}
			}
		}
		else
		{
			try
			{
				Destroy(nonClickableGUI2.gameObject);
			}
			catch { }
		}
			
		playerAgent.mainGUI = mainGUI;
		mainGUI.agent = playerAgent;
		if (coopMode)
		{
            GameObject.Find("Player2GUI").transform.GetChild(0).gameObject.SetActive(true);
            mainGUI2 = GameObject.Find("MainGUI2").GetComponent<MainGUI>();
			mainGUI2.agent = playerAgent2;
			playerAgent2.mainGUI = mainGUI2;

			foreach (Transform child in mainGUI2.transform)
			{
				// Fader, menus, FPS counter, feedback button, version texts, divider and curtains
				// are removed from player 2's main GUI, leaving one copy of each on player 1's.
				if (child.name == "Fader" || child.name == "MainMenu" || child.name == "DemoMenu" || child.name == "FPSCounter" || child.name == "FeedbackButton" || child.name == "VersionText" || child.name == "VersionText2" || child.name == "Divider" || child.name == "Curtains")
				{
					Destroy(child.gameObject);
				}
			}
		}
		else
		{
			try
			{
				Destroy(mainGUI2.gameObject);
			}
			catch { }
		}
	}

	/// <summary>
	/// Runs after every Awake in the scene. It re-reads both session singletons and the challenge
	/// list and fills the version label: multi-line on the first label in single player, a short
	/// line on the second label in coop, hiding the other. It then loads unlock data by the flags
	/// Awake left: saved unlocks on a first non-debug load, the initial unlock set on a first debug
	/// load, nothing otherwise.
	/// </summary>
	void Start()
	{
        sessionData = SessionData.sessionData;
        sessionDataBig = SessionDataBig.sessionDataBig;
        challenges = sessionDataBig.challenges;

        if (!coopMode)
		{
			versionText2.gameObject.SetActive(false);
			versionText.text = "Streets of Rogue" + "\n" + "Version " + version + "\n" + versionDate + "\n" + "By Jane Doe" + "\n" + "www.game.example" +  "\n" + "@example_dev";
		}
		else
		{
			versionText.gameObject.SetActive(false);
			versionText2.text = "Streets of Rogue " + version;
		}

        if (doLoadUnlockData && !debugMode)
        {
            unlocks.LoadUnlockData();
        }
        else if (debugMode && doLoadUnlockDataDebug)
        {
            unlocks.LoadInitialUnlocks();
        }
    }

    /// <summary>
    /// Creates three agents from the player prefab far off the map at x 500, 503 and 506 (y 500),
    /// rotated 90 degrees. The first is flagged isDummy and taken out of agentDic, agentList, both
    /// backup collections and playfieldObjectDic. The two backups are taken out of agentDic,
    /// agentList and playfieldObjectDic but not the WithBackups collections. Loops over agentList,
    /// such as OwnCheck and EnforcerAlert, therefore skip all three, and Remove does nothing for an
    /// entry that is absent.
    /// </summary>
    public void SpawnDummyAndBackupAgents()
	{
		// spawn in dummy agent

		GameObject myMultPlayerAgent = (GameObject)Instantiate(spawnerMain.agentPrefab, new Vector3(500.0f, 500.0f, -1.5f), Quaternion.Euler(0, 0, 90));
		Agent myAgent = myMultPlayerAgent.GetComponent<Agent>();
		myAgent.name = "DummyAgent";

		GameObject backupMultPlayerAgent = (GameObject)Instantiate(spawnerMain.agentPrefab, new Vector3(503.0f, 500.0f, -1.5f), Quaternion.Euler(0, 0, 90));
		backupAgent1 = backupMultPlayerAgent.GetComponent<Agent>();
		backupAgent1.name = "BackupAgent1";

		GameObject backupMultPlayerAgent2 = (GameObject)Instantiate(spawnerMain.agentPrefab, new Vector3(506.0f, 500.0f, -1.5f), Quaternion.Euler(0, 0, 90));
		backupAgent2 = backupMultPlayerAgent2.GetComponent<Agent>();
		backupAgent2.name = "BackupAgent2";

		myAgent.isDummy = true;

		agentDic.Remove(myAgent.agentID);
		agentList.Remove(myAgent);

		agentDicWithBackups.Remove(myAgent.agentID);
		agentListWithBackups.Remove(myAgent);

		playfieldObjectDic.Remove(myAgent.UID);

		agentDic.Remove(backupAgent1.agentID);
		agentList.Remove(backupAgent1);
		playfieldObjectDic.Remove(backupAgent1.UID);

		agentDic.Remove(backupAgent2.agentID);
		agentList.Remove(backupAgent2);
		playfieldObjectDic.Remove(backupAgent2.UID);
	}

	/// <summary>
	/// Picks uniformly among a, b and the extra arguments. The int overload of Random.Range
	/// excludes its maximum, so r runs from 0 to p.Length + 1. Example: Choose(x, y, z) draws from
	/// 0..2, where 0 gives x, 1 gives y and 2 gives p[0], which is z. With no extras it is a coin
	/// flip.
	/// </summary>
	public T Choose<T>(T a, T b, params T[] p)
	{
		int r = UnityEngine.Random.Range(0, p.Length + 2);

		if (r == 0) return a;
		if (r == 1) return b;
		return p[r - 2];
	}

	/// <summary>
	/// Draws an integer from 0 to 99 and succeeds when it is below myChance, so myChance acts as a
	/// percentage: 25 succeeds for 25 of the 100 values, 0 or less never succeeds, and 100 or more
	/// always does.
	/// </summary>
	public bool percentChance(int myChance)
	{
		int r = UnityEngine.Random.Range(0, 100);

		if (r < myChance)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Scales y down by 10000 to get a z value: y 500 gives z 0.05, so objects further up get a
	/// larger z.
	/// </summary>
	public float FindZPosition(float yPosition)
	{
		return yPosition / 10000f;
	}

	/// <summary>
	/// Maps the object's scenarioChoice string to 1–5; any other value, null included, falls back
	/// to 1.
	/// </summary>
	public int FindScenarioDifficulty(PlayfieldObject myObject)
	{
		switch (myObject.scenarioChoice)
		{
			case "ScenarioDifficulty1": return 1;
			case "ScenarioDifficulty2": return 2;
			case "ScenarioDifficulty3": return 3;
			case "ScenarioDifficulty4": return 4;
			case "ScenarioDifficulty5": return 5;
		}

		return 1;
	}

	/// <summary>
	/// Builds the display name of the current floor and its world-stage code from the level type
	/// and session curLevel.
	/// </summary>
	public void findFloorName()
	{
        if (levelType == "Tutorial")
        {
            floorName = nameDB.GetName("Tutorial", "Interface");
        }

        // HomeBase takes its name only from this lookup; every other level type, Tutorial
        // included, then goes through the curLevel table below.
        if (levelType == "HomeBase")
        {
            floorName = nameDB.GetName("HomeBase", "Interface");
        }
        else
        {
            // Three levels per world: curLevel n maps to world (n - 1) / 3 + 1 and stage (n - 1) %
            // 3 + 1. For example, 5 gives "2-2" and the Floor2Name text plus " 2". Values outside
            // 1–15 leave both fields as they were.
            switch (sessionDataBig.curLevel)
            {
                case 1: floorNameNum = "1-1"; floorName = nameDB.GetName("Floor1Name", "Interface") + " 1"; break;
                case 2: floorNameNum = "1-2"; floorName = nameDB.GetName("Floor1Name", "Interface") + " 2"; break;
                case 3: floorNameNum = "1-3"; floorName = nameDB.GetName("Floor1Name", "Interface") + " 3"; break;
                case 4: floorNameNum = "2-1"; floorName = nameDB.GetName("Floor2Name", "Interface") + " 1"; break;
                case 5: floorNameNum = "2-2"; floorName = nameDB.GetName("Floor2Name", "Interface") + " 2"; break;
                case 6: floorNameNum = "2-3"; floorName = nameDB.GetName("Floor2Name", "Interface") + " 3"; break;
                case 7: floorNameNum = "3-1"; floorName = nameDB.GetName("Floor3Name", "Interface") + " 1"; break;
                case 8: floorNameNum = "3-2"; floorName = nameDB.GetName("Floor3Name", "Interface") + " 2"; break;
                case 9: floorNameNum = "3-3"; floorName = nameDB.GetName("Floor3Name", "Interface") + " 3"; break;
                case 10: floorNameNum = "4-1"; floorName = nameDB.GetName("Floor4Name", "Interface") + " 1"; break;
                case 11: floorNameNum = "4-2"; floorName = nameDB.GetName("Floor4Name", "Interface") + " 2"; break;
                case 12: floorNameNum = "4-3"; floorName = nameDB.GetName("Floor4Name", "Interface") + " 3"; break;
                case 13: floorNameNum = "5-1"; floorName = nameDB.GetName("Floor5Name", "Interface") + " 1"; break;
                case 14: floorNameNum = "5-2"; floorName = nameDB.GetName("Floor5Name", "Interface") + " 2"; break;
                case 15: floorNameNum = "5-3"; floorName = nameDB.GetName("Floor5Name", "Interface") + " 3"; break;
                default: break;
            }

            if (debugMode)
            {
                // Debug mode appends the raw level number, e.g. the name for curLevel 5 gains "
                // (5)".
                floorName = floorName + " (" + sessionDataBig.curLevel + ")";
            }
        }
    }

	static Dictionary<string, int> aof;

    public void OwnCheck(Agent otherAgent, GameObject affectedGameObject, string ownCheckType, int strikes)
    {
        // Overload for actions that involve no fire.
        OwnCheck(otherAgent, affectedGameObject, ownCheckType, strikes, null);
    }

	/// <summary>
	/// Reports an action on an object so other agents can react to it. On the server, when a
	/// non-null acting agent lacks a PropertyDeed item, every living agent in agentList other than
	/// the actor runs its own relationships.OwnCheck, while holding the deed suppresses every
	/// reaction. On a client the call is forwarded through the actor's objectMult, so there the
	/// actor must be non-null.
	/// </summary>
	public void OwnCheck(Agent otherAgent, GameObject affectedGameObject, string ownCheckType, int strikes, Fire fire)
	{
		if (serverPlayer)
		{
			if (otherAgent != null)
			{
				if (!otherAgent.inventory.HasItem("PropertyDeed"))
				{
                    for (int i = 0; i < agentList.Count; i++)
                    {
						if (agentList[i] != otherAgent && !agentList[i].dead)
						{
							agentList[i].relationships.OwnCheck(otherAgent, affectedGameObject, ownCheckType, strikes, fire);
						}
                    }
                }
            }
        }
        else
        {
            otherAgent.objectMult.OwnCheck(affectedGameObject, ownCheckType, strikes, fire);
        }
    }

	/// <summary>
	/// Alerts every enforcer whose brain is active and who is alive, except the criminal; the
	/// off-map dummy and backups are not in agentList and are never alerted.
	/// </summary>
	public void EnforcerAlert(Agent criminal, float noiseDist, int numStrikes)
	{
		for (int i = 0; i < agentList.Count; i++)
		{
			if (agentList[i].enforcer && agentList[i].brain.active && !agentList[i].dead && agentList[i] != criminal)
			{
				agentList[i].relationships.EnforcerAlert(criminal, noiseDist, numStrikes);
			}
		}
	}

    /// <summary>
    /// Acts only when at least one side is not a player (isPlayer 0 or below), so one player
    /// hitting another raises no alert. Matching enforcers other than the criminal and the victim
    /// are alerted with 0 strikes.
    /// </summary>
    public void EnforcerAlertAttack(Agent criminal, Agent victim, float noiseDist)
    {
		if (criminal.isPlayer <= 0 || victim.isPlayer <= 0)
		{
            for (int i = 0; i < agentList.Count; i++)
            {
                if (agentList[i].enforcer && agentList[i].brain.active && !agentList[i].dead && agentList[i] != criminal && agentList[i] != victim)
                {
                    agentList[i].relationships.EnforcerAlert(criminal, noiseDist, 0);
                }
            }
        }
    }

	/// <summary>
	/// In split screen an agent routes the shake to that player's camera; with no agent, a non-zero
	/// position shakes each camera whose player is within 13.44 units, and with neither nothing
	/// shakes. Without split screen the main camera always shakes. Example: a blast 10 units from
	/// player 1 and 20 from player 2 shakes only the first camera.
	/// </summary>
	public void ScreenShake(float time, float offset, Vector2 myPos, Agent myAgent)
	{

		if (splitScreen)
		{
			if (myAgent != null)
			{
				if (myAgent == playerAgent)
				{
					cameraScriptS1.StartScreenShake(time, offset);
				}
				else if (myAgent == playerAgent2)
				{
					cameraScriptS2.StartScreenShake(time, offset);
				}
			}
			else if (myPos != Vector2.zero)
			{
                if (Vector2.Distance(playerAgent.tr.position, myPos) < 13.44f)
                {
					cameraScriptS1.StartScreenShake(time, offset);
				}
		
				if (Vector2.Distance(playerAgent2.tr.position, myPos) < 13.44f)
				{
					cameraScriptS2.StartScreenShake(time, offset);
				}
			}
		}
		else
		{
			cameraScript.StartScreenShake(time, offset);
		}
	}

	/// <summary>
	/// Routes by agent like ScreenShake but has no position fallback, so in split screen an agent
	/// that is neither player bumps no camera.
	/// </summary>
	public void ScreenBump(float bumpTimeTotal, int bumpOffset, Agent myAgent)
	{
		if (splitScreen)
		{
			if (myAgent == playerAgent)
			{
				cameraScriptS1.StartScreenBump(bumpTimeTotal, bumpOffset, myAgent);
			}
			else if (myAgent == playerAgent2)
			{
				cameraScriptS2.StartScreenBump(bumpTimeTotal, bumpOffset, myAgent);
			}
		}
		else
		{
			cameraScript.StartScreenBump(bumpTimeTotal, bumpOffset, myAgent);
		}
	}

	/// <summary>
	/// Runs after every Update, so all time-scale changes made during the frame take effect
	/// together.
	/// </summary>
	void LateUpdate()
	{
        SetTimeScale();
    }

    void Update()
    {
        // Counts scaled seconds since loading finished, so it does not advance while time scale is
        // 0.
        if (loadComplete)
        {
            timeSinceLoad += Time.deltaTime;
        }
    }

    public void SetTimeScale()
    {
        // Skipped entirely in screenshotMode, which leaves Time.timeScale as it is.
        if (!screenshotMode)
        {
			// The secondary scale wins only while the game is not paused (mainTimeScale not 0) and
			// a secondary scale is active. Example: main 1 with secondary 0.3 gives 0.3, while
			// main 0 with secondary 0.3 gives 0.
			if (mainTimeScale != 0.0f && secondaryTimeScale != -1.0f)
			{
				Time.timeScale = secondaryTimeScale;
			}
			else
			{
				Time.timeScale = mainTimeScale;
			}

			// Pitch is rescaled only on passes where the scale changed and is above 0, and the
			// scale is capped at 1: 0.5 halves an original pitch of 1, while 2 keeps it at 1.
			// Sounds marked noSlowdown or twoDSound keep their pitch.
			if (Time.timeScale != prevTimeScale)
			{
				for (int i = 0; i < soundHelperList.Count; i++)
				{
					if (Time.timeScale > 0.0f)
					{
						if (!soundHelperList[i].noSlowdown && !soundHelperList[i].twoDSound)
						{
							soundHelperList[i].audioSource.pitch = soundHelperList[i].originalPitch * Mathf.Clamp(Time.timeScale, 0.0f, 1.0f);
						}
					}
				}
			}

			// A pending freeze forces time scale 0 and counts down in unscaled time, about one
			// unit per frame at 60 fps. FreezeFrames(3) therefore holds the game for roughly four
			// or five passes, until the value reaches -1 or drops below it and is reset to the -1
			// sentinel.
			if (freezeFrame != -1.0f && !freezeFramesDisabled)
            {
				if (!freezeFramesDisabled)
				{
					Time.timeScale = 0.0f;
				}

                freezeFrame -= Time.unscaledDeltaTime * 60.0f;

                if (freezeFrame < -1.0f)
                {
                    freezeFrame = -1.0f;
                }
            }
            else
            {
                // When paused with no freeze pending, controller vibration is stopped.
                if (Time.timeScale == 0.0f)
                {
                    playerControl.StopVibration();
                }
            }

			// With freeze frames disabled, any pending count is dropped at once.
			if (freezeFramesDisabled)
			{
				freezeFrame = -1;
			}

			// Recorded after the freeze step, so the freeze's 0 counts as a change on the next
			// pass and pitch is retuned once time resumes.
			prevTimeScale = Time.timeScale;
        }
    }

	/// <summary>
	/// Starts a freeze of numFrames 60 Hz frames for the following SetTimeScale passes and tells
	/// the audio handler the same length.
	/// </summary>
	public void FreezeFrames(int numFrames)
    {
        freezeFrame = numFrames;

		audioHandler.AccountForFreezeFrames(numFrames);
	}

	/// <summary>
	/// Iterator method, so it only takes effect when run through StartCoroutine. It applies amount
	/// as the secondary scale for myTime seconds and then restores the -1 sentinel. If a secondary
	/// scale is already active, the request is dropped, not queued. WaitForSeconds uses scaled
	/// time, so at 0.3 a 1-second request lasts about 3.3 real seconds.
	/// </summary>
	public IEnumerator SetSecondaryTimeScale(float amount, float myTime)
	{
		if (secondaryTimeScale == -1.0f)
		{
			secondaryTimeScale = amount;
			yield return new WaitForSeconds(myTime);
			secondaryTimeScale = -1.0f;
		}
		else
		{
			yield return null;
		}
	}
}
