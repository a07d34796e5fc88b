/*
 * Each agent gathers its parts in Awake, either from its own object or from the first match among
 * its descendants, and registers itself in GameController's agent lists and dictionaries under an
 * ID taken from gc.agentCount; DestroyMe undoes that registration. Start loads stats, from
 * SessionData for players or by kind for NPCs, sets the speed and builds relationships with every
 * other agent before switching the brain on. On the server, Update runs Think each frame for NPCs
 * and out-of-control players: Look refreshes sightings ten times a second, ChooseGoal names the
 * goal wanted now, and Think either moves the agent itself when fleeing or following, or hands the
 * brain a default goal from MakeDefaultGoal. Damage, teleporting, dialogue and interaction calls
 * change the same state from outside, and the Network properties together with OnSerialize and
 * OnDeserialize carry the synced fields to clients.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Every person on the playfield. Holds the agent's state and wires its parts (movement, brain,
/// relationships, status effects, combat, inventory...) found on its object and children; the
/// parts do most of the work. Non-player agents think here: the brain's first goal carries the
/// agent's current aim (its default goal, Battle, Flee or Follow) and its subgoals do the walking.
/// SyncVars of this class use dirty bits 10 to 23.
/// </summary>
public class Agent : PlayfieldObject
{
	public static int gangCount;

	public Movement movement;
	public Brain brain;
	public Relationships relationships;
	public StatusEffects statusEffects;
	public Combat combat;
	public InvDatabase inventory;
	public InvDatabase agentInvDatabase;
	public Melee melee;
	public Gun gun;
	public AgentHitbox agentHitboxScript;
	public BoxCollider2D agentHitbox;
	public BoxCollider2D agentItemCollider;
	public Transform agentItemColliderTr;
	public CircleCollider2D agentCollider;
	public Collider2D myCollider2D;
	public Rigidbody2D rigidBody2D;
	public tk2dSprite agentSprite;
	public Transform agentSpriteTransform;
	public Transform agentHelperTr;
	public AgentMouseBox agentMouseBox;
	public InteractionHelper interactionHelper;
	public AgentInteractions agentInteractions;
	public PathfindingAI pathfindingAI;
	public SkillPoints skillPoints;
	public SkillBar skillBar;
	public AgentHealthBar agentHealthBar;
	public HealthBar healthBar;
	public AgentCamera agentCamera;
	public GoalDetails goalDetails;
	public SpecialAbilityIndicator specialAbilityIndicator;
	public SpriteAnimConfig spriteAnimConfig;
	public WallDestroyDetector wallDestroyDetector;
	public WholeBody wholeBody;
	public LightReal lightReal;
	public PlayerIndicator playerIndicator;
	public Target target;
	public TargetImage targetImage;
	public TargetImage targetImageThrow;
	public QuestMarker questObjectMarker;
	public QuestMarker nonQuestObjectMarker;
	public TalkText talkTextTemplate;

	/// <summary>
	/// "Playerr" marks a player with no name yet; for players without saved data, Start replaces
	/// it, or an empty name, with "Custom".
	/// </summary>
	[SyncVar] public string agentName = "Playerr";
	public string agentRealName;
	public int agentID;
	/// <summary>
	/// 0 for NPCs, 1 or 2 for a player. It indexes the SessionData arrays directly and, minus one,
	/// PlayerControl.cantPressGameplayButtonsP.
	/// </summary>
	public int isPlayer;
	public bool localPlayer;
	public bool isDummy;
	public string controllerType = "Keyboard";
	public string controllerTypeSpecific = "Keyboard";
	public int playerColor;
	public string playerUniqueID;
	public int playerUniqueNum;
	public string playerDir = "X";
	public bool mult_NotPlayer = true;
	[SyncVar] public string job = string.Empty;
	public string jobBig = string.Empty;
	/// <summary>
	/// When empty, ChooseGoal falls back to "Guard", and MakeDefaultGoal turns that into
	/// GoBackOrWait.
	/// </summary>
	public string defaultGoal = string.Empty;
	[SyncVar] public string mostRecentGoal = string.Empty;
	public string specialAbility = string.Empty;
	public string chunkFunctionType = string.Empty;
	public int ownerID;
	public int gang;
	public int moneyTier;
	public int curChunk;
	/// <summary>
	/// CanFight lets two agents fight only when their prisoner values are equal, and
	/// CanCommandAttack requires a follower whose value is 0.
	/// </summary>
	[SyncVar] public int prisoner;
	public int prisonEscape;
	/// <summary>
	/// When above 0, Start copies health from SessionData.health at this index.
	/// </summary>
	public int npcFromPreviousLevel;
	public bool important;
	public bool objectAgent;
	public ObjectReal assignedObjectReal;
	public Vector3 assignedPos;
	public bool enforcer;
	public bool aboveTheLaw;
	public bool inhuman;
	public bool rioter;
	public bool hologram;
	public bool scary;
	public bool shirtless;
	public bool pantsless;
	public bool usesNewHead = true;
	public bool lowerItemChance;
	public bool canGoBetweenLevels;
	public bool wontFlee;
	public bool dontLeavePost;
	public bool gotSlaveLegit;
	public int killsForEmployer;

	/// <summary>
	/// Writes that must reach clients go through Networkhealth; assigning the field directly sets
	/// no dirty bit.
	/// </summary>
	[SyncVar] public float health = 100f;
	public float healthMax = 100f;
	public float healthBeforeKnockout;
	public bool settingNewHealth;
	/// <summary>
	/// The stat mods default to 1. SetEndurance turns endurance into healthMax, and FindSpeed turns
	/// speed into speedMax.
	/// </summary>
	public int strengthStatMod = 1;
	public int enduranceStatMod = 1;
	public int accuracyStatMod = 1;
	public int speedStatMod = 1;
	/// <summary>
	/// The default equals what FindSpeed gives: 4 plus the default speed mod of 1.
	/// </summary>
	public int speedMax = 5;
	public int critChance;
	public bool critted;
	public bool halfEndurance;
	public bool halfEndurancePlus;
	public int modMeleeSkill = 1;
	public int modGunSkill = 1;
	public int modToughness;
	public int modVigilant;
	public int modProtectsProperty;
	public float LOSRange = 13.44f;
	public float LOSCone = 96f;
	public float hearingRange = 100f;
	public float hardToSeeFromDistance = 1f;
	public float rotationThreshold = 5f;

	[SyncVar] public bool dead;
	[SyncVar] public bool knockedOut;
	[SyncVar] public bool sleeping;
	[SyncVar] public bool walking;
	[SyncVar] public bool tripped;
	[SyncVar] public bool disappeared;
	[SyncVar] public bool isOperating;
	[SyncVar] public byte influenceAngle;
	[SyncVar] public int syncRotation;
	public bool agentActive = true;
	public bool ghost;
	public bool fakeDead;
	public bool resurrect;
	public bool justDied;
	public bool justDied2;
	public bool justSpawned = true;
	public bool justGotUp;
	public bool bloodyMessed;
	public bool bodyVanished;
	public bool sleepKnockedOut;
	public bool suicided;
	public bool arrested;
	public bool frozen;
	public bool dizzy;
	public bool confused;
	public bool enraged;
	public bool invisible;
	public bool shrunk;
	public bool dancing;
	public bool underBox;
	public bool overHole;
	public bool fellInHole;
	public bool teleporting;
	public bool possessing;
	public bool wasPossessing;
	public bool transforming;
	public bool preventStatusEffects;
	public bool outOfControl;
	public bool stopTime;
	public bool finishedLevel;
	public bool finishedLevelImmediate;
	public bool reachedExit;
	public bool wantsToExit;
	public bool checkUseWithItemsAgain;
	public bool cantSleep;
	public bool haterated;
	public bool hasAttacked;
	public bool hasFled;
	public bool answeringDoor;
	public bool doorFollow;
	public bool investigatingCrime;
	public float deadTime;
	public float knockedOutTime;
	public int tranqTime;
	public int tickEndDamage;
	public string deathMethod = string.Empty;
	public string deathMethodItem = string.Empty;
	public string deathMethodObject = string.Empty;
	public string deathKiller = string.Empty;
	public Vector3 knockBackFrom;
	public Vector3 hitByRocket;
	public Vector3 mostRecentLandPos2;

	public Agent opponent;
	public Agent employer;
	public Agent commander;
	public Agent following;
	public Agent lastHitByAgent;
	public Agent justHitByAgent;
	public Agent justHitByAgent2;
	public Agent killedByAgent;
	public Agent killedByAgentIndirect;
	public Agent tranqer;
	public Agent arrestingAgent;
	public Agent gettingArrestedByAgent;
	public Agent bitingAgent;
	public Agent gettingBitByAgent;
	public Agent formerPossessor;
	public Agent listeningToAgentsJoke;
	public Agent justWarned;
	public Agent canWarn;
	public float canWarnBestDist = 9999f;
	public List<Agent> freedAgents = new List<Agent>();
	public List<Agent> slaveOwners = new List<Agent>();
	public Quest killForQuest;
	public Quest rescueForQuest;
	public Quest questGiverQuest;
	public Quest questEnderQuest;
	public List<Quest> myQuests = new List<Quest>();
	public InvItem interactingUsingItem;
	public ObjectReal hoistingObject;
	public Door blockedByDoor;
	public float blockedByDoorTime;

	public bool inCombat;
	public bool inFleeCombat;
	/// <summary>
	/// 0 means standing still. Flee and FollowEmployer set 1 to walk to finalDestObject or
	/// finalDestPosition, and with 2 Flee looks for a new spot every 0.5 s instead of every 3 s.
	/// </summary>
	public int pathing;
	public float pause;
	public PlayfieldObject finalDestObject;
	public Vector3 finalDestPosition;
	public Vector3 wanderFarDest;
	public bool runBackToPosition;
	public bool goBackToPosition;
	public bool alwaysRun;
	public bool tempRun;
	public bool tempDontMove;
	public bool turning;
	public bool bouncy;
	public bool chargingForward;
	public float justKnocked;
	public float attackCooldown;
	public float weaponCooldown;
	public float startingAngle;
	public int patrolNum;
	/// <summary>
	/// Stays at -1 until a patrol point is chosen; MakeDefaultGoal only patrols to a point with
	/// this number and wanders otherwise.
	/// </summary>
	public int curPatrolPoint = -1;
	public int totalPatrolPoints;
	public bool reversePatrol;
	public PatrolPointInterest patrolPointInterest;
	public List<PatrolPointInterest> patrolPointInterests = new List<PatrolPointInterest>();
	public List<Interest> interests = new List<Interest>();
	public List<Danger> dangers = new List<Danger>();
	public List<Danger> dangersAvoid = new List<Danger>();
	public List<DangerRel> dangerRels = new List<DangerRel>();
	public float previousAngle;
	public float previousPreviousAngle;
	public byte previousInfluenceAngle;
	public Vector3 previousPosition;
	public Quaternion previousRotation;
	public bool previousWalking;
	public bool previousActiveState;

	/// <summary>
	/// Set once SetupRelationships has finished; agents that start later check it to decide whether
	/// to set up the relationship back to this one.
	/// </summary>
	bool startedRelationships;
	/// <summary>
	/// Interests are set up on the first Think, not in Start.
	/// </summary>
	bool setupInterests;
	/// <summary>
	/// Counts down to the next Look; Think resets it to 0.1 s.
	/// </summary>
	float thinkTimer;
	/// <summary>
	/// Seconds the current opponent has been out of sight; at 10, ChooseGoal stops the fight and
	/// turns to searching.
	/// </summary>
	float lostOpponentTime;
	/// <summary>
	/// Counts down to Flee's next choice of spot. A goal change sets it to 0, so the first choice
	/// comes at once.
	/// </summary>
	float fleeRepathTime;
	/// <summary>
	/// The lost opponent being searched for; it is cleared when a foe is found or when the search
	/// ends.
	/// </summary>
	Agent searchFor;

	protected override void Awake()
	{
		// The base set-up runs first; rb, tr and gc are read from the base class below.
		base.Awake();
		playfieldObjectType = "Agent";
		rigidBody2D = rb;
		// These main parts must sit on the agent's own object, while the rest go through Part,
		// which also searches descendants.
		brain = GetComponent<Brain>();
		movement = GetComponent<Movement>();
		relationships = GetComponent<Relationships>();
		statusEffects = GetComponent<StatusEffects>();
		combat = GetComponent<Combat>();
		pathfindingAI = GetComponent<PathfindingAI>();
		skillPoints = GetComponent<SkillPoints>();
		agentCollider = GetComponent<CircleCollider2D>();
		myCollider2D = agentCollider;
		inventory = GetComponent<InvDatabase>();
		agentInvDatabase = inventory;
		agentHitboxScript = Part<AgentHitbox>();
		melee = Part<Melee>();
		gun = Part<Gun>();
		interactionHelper = Part<InteractionHelper>();
		agentInteractions = Part<AgentInteractions>();
		goalDetails = Part<GoalDetails>();
		specialAbilityIndicator = Part<SpecialAbilityIndicator>();
		agentCamera = Part<AgentCamera>();
		wallDestroyDetector = Part<WallDestroyDetector>();
		wholeBody = Part<WholeBody>();
		agentHealthBar = Part<AgentHealthBar>();
		agentMouseBox = Part<AgentMouseBox>();
		// Searches the whole hierarchy, inactive objects included. The loop never stops early, so
		// the last database tagged SpecialInvDatabase wins.
		foreach (InvDatabase database in GetComponentsInChildren<InvDatabase>(true))
		{
			if (database.CompareTag("SpecialInvDatabase"))
			{
				specialInvDatabase = database;
			}
		}
		talkTextTemplate = Part<TalkText>();
		// The template is hidden at once; Say clones it into a live talk text the first time the
		// agent speaks.
		if (talkTextTemplate != null)
		{
			talkTextTemplate.gameObject.SetActive(false);
		}
		// The sprite, its transform and the hitbox collider all come from the object holding
		// AgentHitbox.
		if (agentHitboxScript != null)
		{
			agentSpriteTransform = agentHitboxScript.transform;
			agentSprite = agentHitboxScript.GetComponent<tk2dSprite>();
			agentHitbox = agentHitboxScript.GetComponent<BoxCollider2D>();
		}
		agentItemColliderTr = tr.Find("AgentItemCollider");
		if (agentItemColliderTr != null)
		{
			agentItemCollider = agentItemColliderTr.GetComponent<BoxCollider2D>();
		}
		agentHelperTr = tr.Find("AgentHelper");
		// When the object has no AgentHelper child, one is made at the agent's origin, so
		// agentHelperTr is never null after Awake.
		if (agentHelperTr == null)
		{
			agentHelperTr = new GameObject("AgentHelper").transform;
			agentHelperTr.SetParent(tr);
			agentHelperTr.localPosition = Vector3.zero;
		}
		if (wholeBody != null)
		{
			wholeBody.gc = gc;
			wholeBody.agent = this;
		}
		if (agentHealthBar != null)
		{
			agentHealthBar.agent = this;
			agentHealthBar.playfieldObject = this;
		}
		playerIndicator = Part<PlayerIndicator>();
		if (playerIndicator != null)
		{
			playerIndicator.agent = this;
		}
		lightReal = Part<LightReal>();
		if (gc != null)
		{
			spriteAnimConfig = gc.GetComponent<SpriteAnimConfig>();
			// agentCount++ yields the old value, so the first agent gets ID 0 and leaves the
			// counter at 1. DestroyMe later removes the agent from both dictionaries under this
			// same ID.
			agentID = gc.agentCount++;
			gc.agentDic[agentID] = this;
			gc.agentDicWithBackups[agentID] = this;
			gc.agentList.Add(this);
			gc.agentListWithBackups.Add(this);
		}
	}

	T Part<T>() where T : Component
	{
		// The agent's own object is tried first; descendants are searched only when it lacks T.
		T part = GetComponent<T>();
		return part != null ? part : FindPart<T>(transform);
	}

	static T FindPart<T>(Transform parent) where T : Component
	{
		// Searches depth first, covering a child's whole subtree before its next sibling. With
		// children A and B, where only A's child X and B itself carry T, X's component is
		// returned. Returns null when nothing below has T.
		foreach (Transform child in parent)
		{
			T part = child.GetComponent<T>();
			if (part == null)
			{
				part = FindPart<T>(child);
			}
			if (part != null)
			{
				return part;
			}
		}
		return null;
	}

	/// <summary>
	/// Players get their character from the session (or a plain one), NPCs the stats of their kind;
	/// then relationships and interests are set up and the brain wakes.
	/// </summary>
	void Start()
	{
		// In multiplayer the network ID comes from the NetworkIdentity, when the object has one.
		if (gc.multiplayerMode && GetComponent<NetworkIdentity>() != null)
		{
			objectNetID = GetComponent<NetworkIdentity>().netId;
		}
		if (isPlayer > 0)
		{
			SessionData sd = gc.sessionData;
			// Saved stats are used only when the session has data and a positive healthMax for
			// this player slot; otherwise the player starts from defaults.
			if (sd != null && sd.gotData && sd.healthMax != null && sd.healthMax[isPlayer] > 0f)
			{
				if (!string.IsNullOrEmpty(sd.agentName[isPlayer]))
				{
					NetworkagentName = sd.agentName[isPlayer];
				}
				strengthStatMod = sd.strengthStatMod[isPlayer];
				enduranceStatMod = sd.enduranceStatMod[isPlayer];
				accuracyStatMod = sd.accuracyStatMod[isPlayer];
				speedStatMod = sd.speedStatMod[isPlayer];
				critChance = sd.critChance[isPlayer];
				modMeleeSkill = sd.modMeleeSkill[isPlayer];
				modGunSkill = sd.modGunSkill[isPlayer];
				modToughness = sd.modToughness[isPlayer];
				modVigilant = sd.modVigilant[isPlayer];
				healthMax = sd.healthMax[isPlayer];
				health = sd.health[isPlayer];
			}
			else
			{
				if (agentName == "Playerr" || string.IsNullOrEmpty(agentName))
				{
					NetworkagentName = "Custom";
				}
				// With the default endurance mod of 1 this gives healthMax 40 + 20 = 60, and
				// health starts full.
				SetEndurance(enduranceStatMod);
				health = healthMax;
			}
		}
		else
		{
			SetupStats();
			// A follower from the floor before keeps the health it had there.
			if (npcFromPreviousLevel > 0)
			{
				health = gc.sessionData.health[npcFromPreviousLevel];
			}
		}
		// objectName mirrors agentName through the synced property; the display name comes from
		// nameDB when there is one.
		NetworkobjectName = agentName;
		agentRealName = gc.nameDB != null ? gc.nameDB.GetName(agentName, "Agent") : agentName;
		FindSpeed();
		// Zero counts as unset, so a preset starting position is kept; GoBackOrWait walks the
		// agent back here.
		if (startingPosition == Vector3.zero)
		{
			startingPosition = tr.position;
		}
		// GoBackOrWait turns the agent back to this facing.
		startingAngle = tr.eulerAngles.z;
		SetupRelationships();
		// Players are active too (cameras and turrets watch active agents); only NPCs think (Update).
		if (gc.agentList.Contains(this) && !objectAgent)
		{
			brain.active = true;
		}
		// justSpawned stays true for one second after Start.
		StartCoroutine(EndJustSpawned());
	}

	IEnumerator EndJustSpawned()
	{
		yield return new WaitForSeconds(1f);
		justSpawned = false;
	}

	/// <summary>
	/// The stats that go with an NPC's kind; everyone else stays average.
	/// </summary>
	void SetupStats()
	{
		// Kinds not listed keep the default mods of 1.
		switch (agentName)
		{
		case "Cop":
		case "Cop2":
		case "Guard":
		case "Guard2":
		case "Soldier":
		case "Bouncer":
			enduranceStatMod = 2;
			modMeleeSkill = 2;
			modGunSkill = 2;
			modToughness = 1;
			// Only Cop and Cop2 become enforcers; guards, soldiers and bouncers get the same stats
			// without the flag.
			enforcer = agentName.StartsWith("Cop");
			break;
		case "Gorilla":
		case "Werewolf":
		case "WerewolfB":
		case "Wrestler":
		case "Mobster":
		case "Assassin":
			enduranceStatMod = 2;
			strengthStatMod = 2;
			modMeleeSkill = 2;
			modToughness = 1;
			break;
		case "Slave":
		case "Hobo":
		case "Scientist":
		case "OfficeDrone":
		case "UpperCruster":
			enduranceStatMod = 0;
			modMeleeSkill = 0;
			modGunSkill = 0;
			break;
		case "Robot":
		case "Zombie":
		case "Ghost":
			inhuman = true;
			wontFlee = true;
			break;
		}
		// The money it carries (InvDatabase.FindMoneyAmt): none for the inhuman, beasts and slaves,
		// little for the poor, more for the rich and the mob.
		moneyTier = inhuman || agentName == "Gorilla" || agentName == "Slave" ? 0 : agentName == "Hobo" ? 1 : agentName == "UpperCruster" || agentName == "Mobster" ? 3 : 2;
		// Health starts full at the new maximum: a Cop with endurance 2 gets 40 + 40 = 80, and a
		// Hobo with 0 gets 40. The money tiers work out as, for example, 0 for a Robot, 1 for a
		// Hobo, 2 for a Cop and 3 for a Mobster.
		SetEndurance(enduranceStatMod);
		health = healthMax;
	}

	/// <summary>
	/// Each agent meets every other: the lists in both directions, then the starting attitudes
	/// by role, both ways for agents that have already met everyone.
	/// </summary>
	void SetupRelationships()
	{
		relationships.SetupRelationshipList();
		relationships.SetupRelationshipList2();
		// The loop runs over a copy, so RelList may change inside it without breaking the
		// enumeration; blank entries and the agent's own entry are skipped.
		foreach (Relationship rel in new List<Relationship>(relationships.RelList))
		{
			if (rel.agent == null || rel.agent == this)
			{
				continue;
			}
			relationships.SetupRelationshipOriginal(rel.agent);
			// Only agents whose own Start has already run get the reverse set-up here; agents that
			// start later do it themselves when they reach this loop.
			if (rel.agent.startedRelationships)
			{
				rel.agent.relationships.SetupRelationshipOriginal(this);
			}
		}
		startedRelationships = true;
	}

	void Update()
	{
		float dt = Time.deltaTime;
		// The timers count down by the frame time and may end slightly below zero.
		if (pause > 0f)
		{
			pause -= dt;
		}
		if (weaponCooldown > 0f)
		{
			weaponCooldown -= dt;
		}
		if (justKnocked > 0f)
		{
			justKnocked -= dt;
		}
		if (knockedOut)
		{
			knockedOutTime += dt;
		}
		// Only the server runs the AI, only after loading completes, and only for NPCs or
		// out-of-control players whose brain is on and who are still registered.
		if (gc.serverPlayer && !dead && brain != null && brain.active && (isPlayer == 0 || outOfControl) && gc.loadComplete && gc.agentList.Contains(this))
		{
			Think();
		}
	}

	/// <summary>
	/// Ten times a second the agent looks at the others; every frame the brain's first goal is set
	/// to what the agent wants now and its subgoals are processed. A goal that ran out of subgoals
	/// gets a fresh one from the default goal.
	/// </summary>
	void Think()
	{
		// The first goal always exists and stays at index 0; it is created here on first use.
		if (brain.Goals.Count == 0)
		{
			Goal initial = new Goal();
			initial.goalName = "InitialGoal";
			brain.Goals.Add(initial);
		}
		if (!setupInterests)
		{
			setupInterests = true;
			relationships.SetupInterests();
		}
		Goal main = brain.Goals[0];
		// The first goal is tied to this agent lazily, the first time it is found without one.
		if (main.agent == null)
		{
			main.agent = this;
			main.brain = brain;
			main.gc = gc;
			main.baseGoal = true;
		}
		thinkTimer -= Time.deltaTime;
		if (thinkTimer <= 0f)
		{
			thinkTimer = 0.1f;
			Look();
		}
		// Look has already run above, so sightings stay fresh while the agent is knocked out,
		// frozen, dizzy, tripped, arresting, being arrested or operating; only the goal is held.
		if (knockedOut || frozen || dizzy || tripped || arrestingAgent != null || gettingArrestedByAgent != null || isOperating)
		{
			return;
		}
		string want = ChooseGoal();
		// On a change of goal the old subgoals are dropped, the combat flags follow the new goal,
		// any path stops, and the flee timer is zeroed so Flee picks a spot at once.
		if (main.goalName != want)
		{
			brain.RemoveAllSubgoals(main);
			main.goalName = want;
			inCombat = want == "Battle";
			inFleeCombat = want == "Flee";
			if (!inCombat && !inFleeCombat)
			{
				opponent = null;
			}
			pathing = 0;
			tempRun = false;
			movement.PathStop();
			NetworkmostRecentGoal = want;
			fleeRepathTime = 0f;
		}
		// Battle adds no subgoals here.
		if (want == "Battle")
		{
			return;
		}
		if (want == "Flee" || want == "FleeDanger")
		{
			Flee();
			return;
		}
		if (want == "Follow")
		{
			FollowEmployer();
			return;
		}
		// A fresh default goal is added only when the previous one has run out of subgoals and
		// goalDetails holds no order.
		if (main.SubGoals.Count == 0 && (goalDetails == null || goalDetails.order == string.Empty))
		{
			brain.AddSubgoal(main, MakeDefaultGoal(want));
		}
		brain.ActivateIfInactive(main);
		brain.ProcessSubgoals(main);
	}

	/// <summary>
	/// Sees the others through Relationships.LastSaw, which notes sightings and sets line of sight.
	/// </summary>
	void Look()
	{
		foreach (Relationship rel in relationships.RelList)
		{
			// An agent counts only while it is still registered and its own relationships already
			// include this one.
			if (rel.agent != null && rel.agent != this && gc.agentList.Contains(rel.agent) && rel.agent.relationships.RelDic.ContainsKey(UID))
			{
				relationships.LastSaw(rel.agent);
			}
		}
		// The previous angle and position are stored at each Look, every 0.1 s rather than every
		// frame.
		previousPreviousAngle = previousAngle;
		previousAngle = tr.eulerAngles.z;
		previousPosition = tr.position;
		previousActiveState = brain.active;
	}

	/// <summary>
	/// Battle against a hated agent it sees (or that just hit it), unless fleeing looks wiser; one
	/// that lost its opponent searches for it; followers follow; everyone else pursues the default
	/// goal. One that wants to leave walks to the exit (and does nothing once there); a robot
	/// follows the players.
	/// </summary>
	string ChooseGoal()
	{
		// The checks run in priority order: leaving, robot, the current fight, new foes, dangers
		// to flee, dangers to wait out, the search, the job, far wandering, then the default goal.
		if (wantsToExit)
		{
			return reachedExit ? "DoNothing" : "WalkToExit";
		}
		if (agentName == "Robot")
		{
			return "RobotFollow";
		}
		if (opponent != null && (inCombat || inFleeCombat))
		{
			Relationship cur = relationships.RelDic.ContainsKey(opponent.UID) ? relationships.RelDic[opponent.UID] : null;
			if (cur != null && CanFight(opponent) && cur.relType == "Hateful")
			{
				// Sight by either HasLOS check resets the timer; otherwise it grows by each
				// frame's time, since Think calls this method every frame. After 10 s unseen, the
				// opponent becomes searchFor.
				lostOpponentTime = cur.HasLOS("360") || cur.HasLOS(string.Empty) ? 0f : lostOpponentTime + Time.deltaTime;
				if (lostOpponentTime < 10f)
				{
					return FightOrFlee(opponent, cur);
				}
				searchFor = opponent;
			}
			// Reached when the opponent can no longer be fought, is no longer hated, or was lost.
			opponent = null;
		}
		Agent foe = null;
		Relationship foeRel = null;
		float bestDist = 9999f;
		foreach (Relationship rel in relationships.RelList)
		{
			if (rel.agent == null || rel.relType != "Hateful" || !CanFight(rel.agent))
			{
				continue;
			}
			// Without line of sight, an agent is a candidate only if it just hit this one, and not
			// even then when it is the one being searched for.
			if (!rel.HasLOS(string.Empty) && (rel.agent != justHitByAgent || rel.agent == searchFor))
			{
				continue;
			}
			float dist = Vector2.Distance(tr.position, rel.agent.tr.position);
			if (dist < bestDist)
			{
				bestDist = dist;
				foe = rel.agent;
				foeRel = rel;
			}
		}
		if (foe != null)
		{
			opponent = foe;
			lostOpponentTime = 0f;
			searchFor = null;
			return FightOrFlee(foe, foeRel);
		}
		// Dangers that can be fled come before dangers to wait out.
		if (FindDanger() != null)
		{
			return "FleeDanger";
		}
		if (FindDangerToWaitOut() != null)
		{
			return "WaitForDangerEnd";
		}
		if (searchFor != null)
		{
			// The search goes on until its places have all been looked at.
			if (CanFight(searchFor) && relationships.GetRel(searchFor) == "Hateful" && (brain.Goals[0].goalName != "Search" || brain.Goals[0].SubGoals.Count > 0))
			{
				return "Search";
			}
			// When the search ends, a hit from the same agent is forgotten, so the next choice no
			// longer treats that agent as a foe without line of sight.
			if (justHitByAgent == searchFor)
			{
				justHitByAgent = null;
			}
			searchFor = null;
		}
		// An employed agent uses its job name as its goal while the employer lives.
		if (employer != null && !employer.dead && !string.IsNullOrEmpty(job))
		{
			return job;
		}
		if (wanderFarDest != Vector3.zero)
		{
			return "WanderFar";
		}
		// Players only get here while out of control, because Think runs for no other player.
		if (isPlayer > 0)
		{
			return "Wander";
		}
		return string.IsNullOrEmpty(defaultGoal) ? "Guard" : defaultGoal;
	}

	Danger FindDanger()
	{
		// Returns the first danger in dangersAvoid that may be fled; list order decides, not
		// distance.
		foreach (Danger danger in dangersAvoid)
		{
			if (danger != null && !danger.noFlee)
			{
				return danger;
			}
		}
		return null;
	}

	/// <summary>
	/// A danger in reach that is not to be fled (noFlee) is waited out, facing it.
	/// </summary>
	Danger FindDangerToWaitOut()
	{
		foreach (Danger danger in dangersAvoid)
		{
			if (danger != null && danger.noFlee)
			{
				return danger;
			}
		}
		return null;
	}

	bool CanFight(Agent other)
	{
		return other != null && other != this && !other.dead && !other.ghost && !other.invisible && other.prisoner == prisoner && gc.agentList.Contains(other);
	}

	string FightOrFlee(Agent foe, Relationship rel)
	{
		// Agents that never flee, and any fight against an object agent, go straight to battle.
		if (wontFlee || inhuman || enraged || foe.objectAgent)
		{
			return "Battle";
		}
		int teamSize = relationships.GetTeamSize(false);
		int otherTeamSize = foe.relationships.GetTeamSize(false);
		// Distance is held at 0.32 or more and hate at 1 or more before both weighings. A tie goes
		// to battle, since flee must be strictly higher.
		float dist = Mathf.Max(Vector2.Distance(tr.position, foe.tr.position), 0.32f);
		float battle = relationships.AssessBattle(foe, teamSize, otherTeamSize, dist, Mathf.Max(rel.relHate, 1f), rel);
		float flee = relationships.AssessFlee(foe, teamSize, otherTeamSize, dist, Mathf.Max(rel.relHate, 1f), rel);
		return flee > battle ? "Flee" : "Battle";
	}

	/// <summary>
	/// Runs to a spot away from the opponent (or the danger in reach), picking a new one on
	/// arrival or every few seconds.
	/// </summary>
	void Flee()
	{
		fleeRepathTime -= Time.deltaTime;
		// A new spot is chosen when the timer runs out, or while walking (pathing 1) once within
		// 0.64 of the current spot.
		if (fleeRepathTime <= 0f || (pathing == 1 && Vector2.Distance(tr.position, finalDestPosition) < 0.64f))
		{
			// The next search comes in 0.5 s when pathing is 2, otherwise in 3 s. The timer is
			// reset before the null check, so with nothing to flee from the agent simply tries
			// again later.
			fleeRepathTime = pathing == 2 ? 0.5f : 3f;
			// Fleeing from combat ignores dangers and runs from the opponent.
			Danger danger = inFleeCombat ? null : FindDanger();
			if (danger == null && opponent == null)
			{
				return;
			}
			finalDestPosition = danger != null ? gc.tileInfo.FindFleeDangerLocation(this, danger, false) : gc.tileInfo.FindFleeAgentLocation(this, opponent);
			finalDestObject = null;
			// With nowhere better than where it stands, the agent waits for the next search.
			pathing = Vector2.Distance(tr.position, finalDestPosition) < 0.64f ? 0 : 1;
			hasFled = true;
		}
		// Running is requested every frame while fleeing, even between searches.
		tempRun = true;
	}

	void FollowEmployer()
	{
		following = employer;
		float dist = Vector2.Distance(tr.position, employer.tr.position);
		// Two thresholds: the follower starts walking beyond 1.6 and stops within 1.0, and between
		// them keeps doing what it was doing, so at 1.3 a walking follower walks on and a standing
		// one stays.
		if (dist > 1.6f)
		{
			finalDestObject = employer;
			finalDestPosition = Vector3.zero;
			pathing = 1;
		}
		else if (dist < 1f && pathing != 0)
		{
			pathing = 0;
			movement.PathStop();
		}
	}

	/// <summary>
	/// The goal the default goal stands for, one round at a time.
	/// </summary>
	Goal MakeDefaultGoal(string goalName)
	{
		switch (goalName)
		{
		case "Patrol":
			// Patrols to the interest whose point number equals curPatrolPoint; with no match the
			// agent wanders.
			foreach (PatrolPointInterest ppi in patrolPointInterests)
			{
				if (ppi.patrolPoint != null && ppi.patrolPoint.pointNum == curPatrolPoint)
				{
					GoalPatrol patrol = new GoalPatrol();
					patrol.patrolPoint = ppi.patrolPoint;
					patrol.patrolPointInterest = ppi;
					return patrol;
				}
			}
			return new GoalWander();
		case "Wander":
			return new GoalWander();
		case "WanderFar":
			return new GoalWanderFar();
		case "Search":
			// First to where the opponent was last seen, then the places it may have gone.
			GoalPathToLastSawAgent lastSaw = new GoalPathToLastSawAgent();
			lastSaw.pathToAgent = searchFor;
			// The path to the last sighting goes onto the first goal now, and Think adds the
			// returned search after it, so the agent walks there before searching.
			brain.AddSubgoal(brain.Goals[0], lastSaw);
			GoalSearch search = new GoalSearch();
			search.searchObject = searchFor;
			return search;
		case "WalkToExit":
			GoalWalkToExit walk = new GoalWalkToExit();
			walk.myObject = gc.exitPoint;
			return walk;
		case "DoNothing":
			return new GoalDoNothing();
		case "WaitForDangerEnd":
			GoalWaitForDangerEnd wait = new GoalWaitForDangerEnd();
			wait.danger = FindDangerToWaitOut();
			return wait;
		case "RobotFollow":
			GoalRobotFollow follow = new GoalRobotFollow();
			// Robots follow gc.playerAgent.
			follow.followingAgent = gc.playerAgent;
			return follow;
		case "Sleep":
			if (cantSleep)
			{
				return GoBackOrWait();
			}
			return new GoalSleep();
		case "CuriousObject":
			// The strongest interest wins; when it is below 10 the agent keeps its post instead.
			Interest best = null;
			foreach (Interest interest in interests)
			{
				if (interest.playfieldObject != null && (best == null || interest.interestValue > best.interestValue))
				{
					best = interest;
				}
			}
			if (best == null || best.interestValue < 10f)
			{
				return GoBackOrWait();
			}
			// The chosen interest's value is zeroed, so the same object is not picked again
			// straight away.
			best.interestValue = 0f;
			GoalPathTo look = new GoalPathTo();
			look.pathToPosition = gc.tileInfo.FindCuriousObjectLocation(best.playfieldObject);
			return look;
		default:
			return GoBackOrWait();
		}
	}

	/// <summary>
	/// Guards and the like keep to their post: back to the starting position, then a pause facing
	/// the starting angle.
	/// </summary>
	Goal GoBackOrWait()
	{
		// More than 0.48 from the starting position sends the agent back first; once within that,
		// it turns to its starting angle and pauses for 2 s.
		if (Vector2.Distance(tr.position, startingPosition) > 0.48f)
		{
			goBackToPosition = true;
			GoalPathTo back = new GoalPathTo();
			back.pathToPosition = startingPosition;
			return back;
		}
		// This is an exact float comparison, so any leftover difference triggers the turn.
		if (tr.eulerAngles.z != startingAngle)
		{
			movement.RotateToAngleTransform(startingAngle);
		}
		GoalPause wait = new GoalPause();
		wait.pauseTime = 2f;
		return wait;
	}

	public void SetStrength(int mod)
	{
		strengthStatMod = mod;
	}

	public void SetAccuracy(int mod)
	{
		accuracyStatMod = mod;
	}

	/// <summary>
	/// Endurance sets the maximum health: 40 plus 20 a point (halved by halfEndurance, which
	/// halfEndurancePlus softens). Health follows a rise and is cut to a lower maximum.
	/// </summary>
	public void SetEndurance(int mod)
	{
		enduranceStatMod = mod;
		float oldMax = healthMax;
		// Mod 2 gives 80. halfEndurance halves that to 40, or with halfEndurancePlus cuts it to
		// 60, and SuperchargeHealth then adds 20.
		float newMax = 40f + 20f * mod;
		if (halfEndurance)
		{
			newMax *= halfEndurancePlus ? 0.75f : 0.5f;
		}
		if (statusEffects != null && statusEffects.hasTrait("SuperchargeHealth"))
		{
			newMax += 20f;
		}
		// The maximum never goes below 1, so mod -3 gives -20 and is stored as 1.
		healthMax = Mathf.Max(newMax, 1f);
		// A living agent's health gains any rise in the maximum: going from 60 to 80 takes health
		// 50 to 70. When oldMax is 0, nothing is added.
		if (!dead && healthMax > oldMax && oldMax > 0f)
		{
			health = Mathf.Min(health + healthMax - oldMax, healthMax);
		}
		if (health > healthMax)
		{
			health = healthMax;
		}
		// The health bar is refreshed only once loading has completed.
		if (agentHealthBar != null && gc.loadComplete)
		{
			agentHealthBar.ChangeHealth();
		}
	}

	public void SetSpeed(int mod)
	{
		speedStatMod = mod;
		FindSpeed();
	}

	/// <summary>
	/// speedMax from the speed stat and the effects on it.
	/// </summary>
	public void FindSpeed()
	{
		// Base 4 plus the mod, so the default of 1 gives 5. Fast adds 2 and Slow takes 2, each
		// once whether it comes as effect or trait. FastWhenHealthLow adds 2 at a third of the
		// maximum or less, and Paralyzed sets 0 whatever came before.
		int speed = 4 + speedStatMod;
		if (statusEffects != null)
		{
			if (statusEffects.hasStatusEffect("Fast") || statusEffects.hasTrait("Fast"))
			{
				speed += 2;
			}
			if (statusEffects.hasStatusEffect("Slow") || statusEffects.hasTrait("Slow"))
			{
				speed -= 2;
			}
			if (statusEffects.hasTrait("FastWhenHealthLow") && health <= healthMax / 3f)
			{
				speed += 2;
			}
			if (statusEffects.hasStatusEffect("Paralyzed"))
			{
				speed = 0;
			}
		}
		// Clamped at 0, so Slow with a mod of -3 gives 4 - 3 - 2 = -1, stored as 0.
		speedMax = Mathf.Max(speed, 0);
	}

	/// <summary>
	/// The force that moves the agent at full speed: with the agents' mass 0.5 and drag 10 it
	/// settles at about 1.2 units a second per point of speedMax.
	/// </summary>
	public float GetCurSpeed()
	{
		// No force while frozen, tripped, or knocked out and alive.
		if (frozen || (knockedOut && !dead) || tripped)
		{
			return 0f;
		}
		// For example, speedMax 5 gives a force of 30.
		return speedMax * 6f;
	}

	public IEnumerator SetHealthDelay(float newHealth)
	{
		// settingNewHealth stays true for the one frame waited; the new health then goes through
		// Networkhealth, capped at healthMax.
		settingNewHealth = true;
		yield return null;
		Networkhealth = Mathf.Min(newHealth, healthMax);
		settingNewHealth = false;
		if (agentHealthBar != null)
		{
			agentHealthBar.ChangeHealth();
		}
	}

	/// <summary>
	/// The damager's harm (PlayfieldObject.FindDamage) is taken off the health; StatusEffects
	/// handles what follows, death included.
	/// </summary>
	public override void Damage(PlayfieldObject damagerObject, bool fromClient)
	{
		// The base handling runs first, and the amount then comes from FindDamage.
		base.Damage(damagerObject, fromClient);
		int damage = FindDamage(damagerObject, false, fromClient);
		Agent causer = FindCauser(damagerObject);
		// The agent behind the hit fills every hit slot and gives the killer's name; harm from the
		// agent itself leaves these untouched.
		if (causer != null && causer != this)
		{
			justHitByAgent = causer;
			justHitByAgent2 = causer;
			lastHitByAgent = causer;
			deathKiller = causer.agentName;
		}
		deathMethod = damagerObject == null ? string.Empty : damagerObject.playfieldObjectType;
		object damager = damagerObject;
		// For a melee or bullet hit, the death method becomes the attacker's equipped weapon.
		if (causer != null && causer.inventory != null && causer.inventory.equippedWeapon != null && (damager is Melee || damager is Bullet))
		{
			deathMethodItem = causer.inventory.equippedWeapon.invItemName;
			deathMethodObject = deathMethodItem;
			deathMethod = deathMethodItem;
		}
		// A crit doubles the damage, with the causer's critChance taken as a percentage.
		if (causer != null && causer != this && gc.percentChance(causer.critChance))
		{
			damage *= 2;
			critted = true;
		}
		// Resistance traits stack, and each step truncates: 20 doubled by a crit is 40,
		// ResistDamageMed makes it 32, and ResistDamageLarge as well makes it 19.
		if (statusEffects.hasTrait("ResistDamageSmall"))
		{
			damage = (int)(damage * 0.9f);
		}
		if (statusEffects.hasTrait("ResistDamageMed"))
		{
			damage = (int)(damage * 0.8f);
		}
		if (statusEffects.hasTrait("ResistDamageLarge"))
		{
			damage = (int)(damage * 0.6f);
		}
		damagedAmount = damage;
		// damagedAmount is kept even when the method stops here for a client-side call or zero
		// damage.
		if (fromClient || damage <= 0)
		{
			return;
		}
		// Health changes only on the server or for the local player.
		if (gc.serverPlayer || localPlayer)
		{
			statusEffects.ChangeHealth(-damage, damagerObject);
		}
		if (causer != null && causer != this && !dead)
		{
			// An attack on someone who was at peace with the attacker is a crime: the law nearby is told.
			if (relationships.GetRel(causer) != "Hateful" && causer.relationships.GetRel(this) != "Hateful")
			{
				gc.EnforcerAlertAttack(causer, this, 7.4f);
			}
			// Hate rises by the damage, but by no less than 5 and no more than 200 per hit.
			relationships.AddRelHate(causer, Mathf.Clamp(damage, 5, 200));
		}
	}

	static Agent FindCauser(PlayfieldObject damagerObject)
	{
		// Checks the damager's type in this order and returns the agent behind it; a thrown item
		// gives its thrower. An agent hitting directly is its own causer, and anything else gives
		// null.
		object damager = damagerObject;
		if (damager is Melee)
		{
			return ((Melee)damager).agent;
		}
		if (damager is Bullet)
		{
			return ((Bullet)damager).agent;
		}
		if (damager is Explosion)
		{
			return ((Explosion)damager).agent;
		}
		if (damager is Fire)
		{
			return ((Fire)damager).agent;
		}
		if (damager is Item)
		{
			return ((Item)damager).thrower;
		}
		return damager as Agent;
	}

	/// <summary>
	/// What a melee swing would do to this agent, without anything happening.
	/// </summary>
	public int FindDamageTestOnly(Melee myMelee)
	{
		return FindDamage(myMelee, true, false);
	}

	public void Suicide()
	{
		suicided = true;
		lastHitByAgent = this;
		justHitByAgent2 = this;
		deathMethod = "Suicide";
		deathKiller = string.Empty;
		// Subtracts |health| + 200, which leaves health at -200 or lower whatever it was before.
		statusEffects.ChangeHealth(-(Mathf.Abs(health) + 200f));
	}

	/// <summary>
	/// Trips over (a banana peel): falls, hurts, and gets up again.
	/// </summary>
	public void Trip()
	{
		// Ignored while already tripped, dead, a ghost, or with the Diminutive trait.
		if (tripped || dead || ghost || statusEffects.hasTrait("Diminutive"))
		{
			return;
		}
		StartCoroutine(TripRoutine());
	}

	IEnumerator TripRoutine()
	{
		Networktripped = true;
		pathing = 0;
		movement.PathStop();
		if (isPlayer > 0)
		{
			// Blocks the player's gameplay buttons; the array is indexed from 0, so player 1 uses
			// slot 0.
			gc.playerControl.cantPressGameplayButtonsP[isPlayer - 1] = 1;
		}
		gc.audioHandler.Play(this, "Slip");
		// Half a second of slipping, then the fall, then a second on the ground before getting up.
		yield return new WaitForSeconds(0.5f);
		if (wholeBody != null)
		{
			wholeBody.FallOnGround();
		}
		yield return new WaitForSeconds(1f);
		if (wholeBody != null)
		{
			wholeBody.GetUpFromGround();
		}
		else
		{
			// Without a WholeBody, tripped is cleared here directly.
			Networktripped = false;
		}
	}

	public override void DestroyMe()
	{
		// Unregisters the agent from every list and dictionary, then removes its relationship from
		// each remaining agent's RelList and RelDic before the base destroys it.
		gc.agentList.Remove(this);
		gc.agentListWithBackups.Remove(this);
		gc.agentDic.Remove(agentID);
		gc.agentDicWithBackups.Remove(agentID);
		gc.playerAgentList.Remove(this);
		foreach (Agent other in gc.agentListWithBackups)
		{
			if (other != null && other.relationships.RelDic.ContainsKey(UID))
			{
				other.relationships.RelList.Remove(other.relationships.RelDic[UID]);
				other.relationships.RelDic.Remove(UID);
			}
		}
		base.DestroyMe();
	}

	/// <summary>
	/// Talking to an agent: AgentInteractions decides what it offers and shows the buttons.
	/// </summary>
	public override void Interact(Agent agent)
	{
		// A player's own GUI references are saved and restored around base.Interact, whatever that
		// call sets them to.
		MainGUI myMainGUI = mainGUI;
		WorldSpaceGUI myWorldSpaceGUI = worldSpaceGUI;
		base.Interact(agent);
		if (isPlayer > 0)
		{
			mainGUI = myMainGUI;
			worldSpaceGUI = myWorldSpaceGUI;
		}
		if (agentInteractions != null)
		{
			agentInteractions.Interact(this, agent);
		}
	}

	public override void DetermineButtons()
	{
		base.DetermineButtons();
		if (agentInteractions != null)
		{
			agentInteractions.DetermineButtons(this, interactingAgent);
		}
	}

	public override void PressedButton(string buttonText, int buttonPrice)
	{
		base.PressedButton(buttonText, buttonPrice);
		// Done always ends the interaction; every other button goes to AgentInteractions.
		if (buttonText == "Done")
		{
			StopInteraction();
		}
		else if (agentInteractions != null)
		{
			agentInteractions.PressedButton(this, interactingAgent, buttonText, buttonPrice);
		}
	}

	public override void StopInteraction()
	{
		// An arrest in progress is released on both sides before the base clean-up.
		if (gettingArrestedByAgent != null)
		{
			gettingArrestedByAgent.arrestingAgent = null;
			gettingArrestedByAgent = null;
		}
		base.StopInteraction();
	}

	/// <summary>
	/// The end of an agent working on this one: an arrest knocks this agent out for good.
	/// </summary>
	public override void FinishedOperating()
	{
		// The arrester is the operating agent, or else the interacting one.
		Agent arrester = operatingAgent != null ? operatingAgent : interactingAgent;
		// An arrest has no effect on a dead or Invincible target. Otherwise the target is knocked
		// out, its health is saved and then cut by 200.
		if (operatingBarType == "Arresting" && arrester != null && !dead && !statusEffects.hasStatusEffect("Invincible"))
		{
			arrested = true;
			NetworkknockedOut = true;
			lastHitByAgent = arrester;
			justHitByAgent2 = arrester;
			healthBeforeKnockout = health;
			deathMethod = "Arrested";
			deathKiller = arrester.agentName;
			arrester.arrestingAgent = null;
			gettingArrestedByAgent = null;
			statusEffects.ChangeHealth(-200f);
		}
		base.FinishedOperating();
	}

	/// <summary>
	/// The dialogue text of a type for this agent's kind, else the common one.
	/// </summary>
	string DialogueText(string type)
	{
		// Falls back from this kind's key to the NA_ key, then to the bare type, treating an
		// answer of "E_" plus the key as missing. For a Cop and the type Greet, it tries
		// Cop_Greet, then NA_Greet, then Greet.
		string text = gc.nameDB.GetName(agentName + "_" + type, "Dialogue");
		if (text == "E_" + agentName + "_" + type)
		{
			text = gc.nameDB.GetName("NA_" + type, "Dialogue");
		}
		if (text == "E_NA_" + type)
		{
			text = gc.nameDB.GetName(type, "Dialogue");
		}
		return text;
	}

	public void SayDialogue(string type)
	{
		SayDialogue(type, false);
	}

	public void SayDialogue(string type, bool importantText)
	{
		Say(DialogueText(type), importantText);
		// In multiplayer the server also sends the dialogue type, not the text, to clients.
		if (gc.serverPlayer && gc.multiplayerMode)
		{
			objectMult.CallRpcSayDialogue(type, importantText);
		}
	}

	public void Say(string myDialogue)
	{
		Say(myDialogue, false);
	}

	/// <summary>
	/// Shows the line over the agent (its talk text) and logs it; an empty line clears the talk
	/// text. A less important line does not replace an important one still showing.
	/// </summary>
	public void Say(string myDialogue, bool importantText)
	{
		if (string.IsNullOrEmpty(myDialogue))
		{
			if (talkText != null)
			{
				talkText.textTimer = 0f;
				talkText.isActive = false;
			}
			return;
		}
		// Dead agents stay silent unless they are ghosts.
		if (dead && !ghost)
		{
			return;
		}
		if (talkText != null && talkText.isActive && talkText.importantText && !importantText)
		{
			return;
		}
		// Every spoken line also goes to the Unity log under the agent's display name.
		Debug.Log(agentRealName + ": " + myDialogue);
		// The talk text is made from the hidden template on first use and reused after that.
		if (talkText == null && talkTextTemplate != null)
		{
			GameObject textGo = (GameObject)Instantiate(talkTextTemplate.gameObject);
			textGo.SetActive(true);
			talkText = textGo.GetComponent<TalkText>();
			talkText.playfieldObject = this;
		}
		if (talkText != null)
		{
			talkText.myText.text = myDialogue;
			talkText.importantText = importantText;
			talkText.isActive = true;
			talkText.setTalkTextTime = false;
			// Each line shows for 3 s.
			talkText.textTimer = 3f;
		}
	}

	/// <summary>
	/// Whether this agent is showing the line of that dialogue type right now.
	/// </summary>
	public bool SomeoneSaying(string type)
	{
		// Compares the shown text with a fresh lookup of that type, so the two must match exactly.
		return talkText != null && talkText.isActive && talkText.myText.text == DialogueText(type);
	}

	/// <summary>
	/// True when the two cannot understand each other: one speaks no English and the other speaks
	/// neither its tongue nor every language.
	/// </summary>
	public bool CanUnderstandEachOther(Agent otherAgent, bool otherAgentTalking)
	{
		bool mine = statusEffects.hasTrait("CantSpeakEnglish");
		bool theirs = otherAgent.statusEffects.hasTrait("CantSpeakEnglish");
		// Equal traits, where both speak English or neither does, give false.
		if (mine == theirs)
		{
			return false;
		}
		// The listener is this agent when the other one is talking; a listener who speaks every
		// language makes the result false.
		Agent listener = otherAgentTalking ? this : otherAgent;
		return !listener.statusEffects.hasTrait("CanSpeakAllLanguages");
	}

	/// <summary>
	/// A follower attacks on command unless it would rather run: the same weighing as in battle.
	/// </summary>
	public bool CanCommandAttack(Agent follower, Agent leader)
	{
		// Requires a living, non-ghost follower whose prisoner value is 0 and who has this leader
		// as commander or employer; a job of "Follow" qualifies whatever leader is given.
		return follower != null && leader != null && !follower.dead && !follower.ghost && follower.prisoner == 0 && (follower.job == "Follow" || follower.commander == leader || follower.employer == leader);
	}

	/// <summary>
	/// Followers are capped: 3, more with MoreFollowers, none with NoFollowers. With
	/// sayDialogue the agent says why not.
	/// </summary>
	public bool CanHaveMoreFollowers(bool sayDialogue)
	{
		// Counts living registered agents employed by this one. With MoreFollowers the cap is 5,
		// so an agent that already has five gets false.
		int max = statusEffects.hasTrait("NoFollowers") ? 0 : statusEffects.hasTrait("MoreFollowers") ? 5 : 3;
		int count = 0;
		foreach (Agent other in gc.agentList)
		{
			if (other != this && !other.dead && other.employer == this)
			{
				count++;
			}
		}
		if (count < max)
		{
			return true;
		}
		if (sayDialogue)
		{
			SayDialogue("CantHaveMoreFollowers");
		}
		return false;
	}

	public IEnumerator DisplayPlayerIndicator(float time)
	{
		if (playerIndicator == null)
		{
			yield break;
		}
		playerIndicator.gameObject.SetActive(true);
		yield return new WaitForSeconds(time);
		// The indicator is checked again after the wait, since it may have been destroyed in the
		// meantime.
		if (playerIndicator != null)
		{
			playerIndicator.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The graph tags this agent may walk (on its Seeker): "Normal" keeps off lasers (3, 6), locked
	/// doors (4, 5) and fire spewer strips (7); "IgnoreFireSpewer" crosses the strips; anything else
	/// ("TraverseAll", empty) walks everywhere.
	/// </summary>
	public void SetTraversable()
	{
		// With no argument, every tag becomes walkable.
		SetTraversable("TraverseAll");
	}

	public void SetTraversable(string traversableType)
	{
		Pathfinding.Seeker seeker = GetComponent<Pathfinding.Seeker>();
		if (seeker == null)
		{
			return;
		}
		// Bits 3 to 7, which together make 248.
		int blocked = (1 << 3) | (1 << 4) | (1 << 5) | (1 << 6) | (1 << 7);
		if (traversableType == "Normal")
		{
			// Normal clears those five bits and keeps all others.
			seeker.traversableTags = ~blocked;
		}
		else if (traversableType == "IgnoreFireSpewer")
		{
			// Bit 7 is put back, so fire spewer strips can be crossed.
			seeker.traversableTags = ~blocked | (1 << 7);
		}
		else
		{
			// -1 has every bit set.
			seeker.traversableTags = -1;
		}
		if (pathfindingAI != null)
		{
			// The AI is told to repath, so the new tags apply to its next path.
			pathfindingAI.rePath = true;
		}
	}

	/// <summary>
	/// "Yes", or the name key of the reason the agent cannot teleport now.
	/// </summary>
	public string CanTeleport(bool sayDialogue)
	{
		string message = "Yes";
		if (dead || ghost || knockedOut || tripped || frozen)
		{
			message = "CantTeleportNow";
		}
		else
		{
			// Any living agent that hates this one, is in combat and has it as opponent blocks the
			// teleport.
			foreach (Agent other in gc.agentList)
			{
				if (other != this && !other.dead && other.relationships.RelDic.ContainsKey(UID) && other.relationships.RelDic[UID].relType == "Hateful" && other.inCombat && other.opponent == this)
				{
					message = "CantTeleportEnemies";
					break;
				}
			}
		}
		if (sayDialogue && message != "Yes")
		{
			SayDialogue(message);
		}
		// Returns the dialogue key, so callers compare the result with "Yes".
		return message;
	}

	public string CanTeleportToObject(PlayfieldObject myObject, bool sayDialogue)
	{
		if (myObject == null)
		{
			if (sayDialogue)
			{
				SayDialogue("CantTeleportNoTarget");
			}
			return "CantTeleportNoTarget";
		}
		return CanTeleport(sayDialogue);
	}

	public void TeleportToObject(PlayfieldObject myObject)
	{
		if (CanTeleportToObject(myObject, true) == "Yes")
		{
			// Asks for a spot 0.32 to 1.28 from the object; Teleport ignores a zero result.
			Teleport(gc.tileInfo.FindLocationNearLocation(myObject.tr.position, this, 0.32f, 1.28f, true, false));
		}
	}

	public void TeleportToOtherPlayer()
	{
		// Picks whichever of gc.playerAgent and gc.playerAgent2 is not this agent.
		Agent other = gc.playerAgent == this ? gc.playerAgent2 : gc.playerAgent;
		if (other != null && other != this && !other.dead && CanTeleport(true) == "Yes")
		{
			Teleport(gc.tileInfo.FindLocationNearLocation(other.tr.position, this, 0.32f, 0.96f, true, false));
		}
	}

	public void Teleport(Vector3 position)
	{
		// Vector3.zero means no position was found, so nothing happens.
		if (position == Vector3.zero)
		{
			return;
		}
		teleporting = true;
		StopInteraction();
		pathing = 0;
		movement.PathStop();
		// The agent keeps its own z.
		Vector3 newPos = new Vector3(position.x, position.y, tr.position.z);
		tr.position = newPos;
		// The rigidbody is moved too and loses its velocity, so it does not carry momentum from
		// the old spot.
		if (rb != null)
		{
			rb.position = newPos;
			rb.velocity = Vector2.zero;
		}
		gc.audioHandler.Play(this, "Teleport");
		gc.spawnerMain.SpawnParticleEffect("Spawn", newPos, 0f);
		gc.tileInfo.DirtyWalls();
		teleporting = false;
	}

	public string NetworkagentName
	{
		get { return agentName; }
		// Each property writes through SetSyncVar with its own bit, 10 to 23 in declaration order,
		// and OnSerialize and OnDeserialize test the same bits.
		set { SetSyncVar(value, ref agentName, 1u << 10); }
	}

	public string Networkjob
	{
		get { return job; }
		set { SetSyncVar(value, ref job, 1u << 11); }
	}

	public string NetworkmostRecentGoal
	{
		get { return mostRecentGoal; }
		set { SetSyncVar(value, ref mostRecentGoal, 1u << 12); }
	}

	public int Networkprisoner
	{
		get { return prisoner; }
		set { SetSyncVar(value, ref prisoner, 1u << 13); }
	}

	public float Networkhealth
	{
		get { return health; }
		set { SetSyncVar(value, ref health, 1u << 14); }
	}

	public bool Networkdead
	{
		get { return dead; }
		set { SetSyncVar(value, ref dead, 1u << 15); }
	}

	public bool NetworkknockedOut
	{
		get { return knockedOut; }
		set { SetSyncVar(value, ref knockedOut, 1u << 16); }
	}

	public bool Networksleeping
	{
		get { return sleeping; }
		set { SetSyncVar(value, ref sleeping, 1u << 17); }
	}

	public bool Networkwalking
	{
		get { return walking; }
		set { SetSyncVar(value, ref walking, 1u << 18); }
	}

	public bool Networktripped
	{
		get { return tripped; }
		set { SetSyncVar(value, ref tripped, 1u << 19); }
	}

	public bool Networkdisappeared
	{
		get { return disappeared; }
		set { SetSyncVar(value, ref disappeared, 1u << 20); }
	}

	public bool NetworkisOperating
	{
		get { return isOperating; }
		set { SetSyncVar(value, ref isOperating, 1u << 21); }
	}

	public byte NetworkinfluenceAngle
	{
		get { return influenceAngle; }
		set { SetSyncVar(value, ref influenceAngle, 1u << 22); }
	}

	public int NetworksyncRotation
	{
		get { return syncRotation; }
		set { SetSyncVar(value, ref syncRotation, 1u << 23); }
	}

	/// <summary>
	/// After the base fields: everything on the first write, else this class's dirty mask and the
	/// dirty fields in bit order. OnDeserialize reads the same.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		bool wrote = base.OnSerialize(writer, forceAll);
		// forceAll sets every bit and writes no mask, which matches OnDeserialize reading no mask
		// for the initial state.
		uint mask = forceAll ? 0xFFFFFFFFu : syncVarDirtyBits;
		if (!forceAll)
		{
			writer.WritePackedUInt32(mask);
		}
		if ((mask & 1u << 10) != 0) { writer.Write(agentName); wrote = true; }
		if ((mask & 1u << 11) != 0) { writer.Write(job); wrote = true; }
		if ((mask & 1u << 12) != 0) { writer.Write(mostRecentGoal); wrote = true; }
		// prisoner and syncRotation travel as packed unsigned values; the int casts round-trip,
		// negative numbers included.
		if ((mask & 1u << 13) != 0) { writer.WritePackedUInt32((uint)prisoner); wrote = true; }
		if ((mask & 1u << 14) != 0) { writer.Write(health); wrote = true; }
		if ((mask & 1u << 15) != 0) { writer.Write(dead); wrote = true; }
		if ((mask & 1u << 16) != 0) { writer.Write(knockedOut); wrote = true; }
		if ((mask & 1u << 17) != 0) { writer.Write(sleeping); wrote = true; }
		if ((mask & 1u << 18) != 0) { writer.Write(walking); wrote = true; }
		if ((mask & 1u << 19) != 0) { writer.Write(tripped); wrote = true; }
		if ((mask & 1u << 20) != 0) { writer.Write(disappeared); wrote = true; }
		if ((mask & 1u << 21) != 0) { writer.Write(isOperating); wrote = true; }
		if ((mask & 1u << 22) != 0) { writer.WritePackedUInt32(influenceAngle); wrote = true; }
		if ((mask & 1u << 23) != 0) { writer.WritePackedUInt32((uint)syncRotation); wrote = true; }
		// True when anything was written here or by the base.
		return wrote;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
		// Fields are read in the same order and encodings as OnSerialize writes them; changing one
		// side alone would misalign the stream.
		uint mask = initialState ? 0xFFFFFFFFu : reader.ReadPackedUInt32();
		if ((mask & 1u << 10) != 0) { agentName = reader.ReadString(); }
		if ((mask & 1u << 11) != 0) { job = reader.ReadString(); }
		if ((mask & 1u << 12) != 0) { mostRecentGoal = reader.ReadString(); }
		if ((mask & 1u << 13) != 0) { prisoner = (int)reader.ReadPackedUInt32(); }
		if ((mask & 1u << 14) != 0) { health = reader.ReadSingle(); }
		if ((mask & 1u << 15) != 0) { dead = reader.ReadBoolean(); }
		if ((mask & 1u << 16) != 0) { knockedOut = reader.ReadBoolean(); }
		if ((mask & 1u << 17) != 0) { sleeping = reader.ReadBoolean(); }
		if ((mask & 1u << 18) != 0) { walking = reader.ReadBoolean(); }
		if ((mask & 1u << 19) != 0) { tripped = reader.ReadBoolean(); }
		if ((mask & 1u << 20) != 0) { disappeared = reader.ReadBoolean(); }
		if ((mask & 1u << 21) != 0) { isOperating = reader.ReadBoolean(); }
		// influenceAngle is narrowed back to a byte.
		if ((mask & 1u << 22) != 0) { influenceAngle = (byte)reader.ReadPackedUInt32(); }
		if ((mask & 1u << 23) != 0) { syncRotation = (int)reader.ReadPackedUInt32(); }
	}
}
