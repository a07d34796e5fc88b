/*
 * Builds, animates and resolves contacts for an agent's layered sprite rig. Awake caches every
 * part sprite, transform and animator by child index or by name. StartSetup rolls skin, hair and
 * facial hair through RandomSelection and fills the per-facing sprite-name lists. It then starts
 * SpawnMaterialsLate, which registers all 29 parts in parallel lists; the first agent to run it
 * also builds the shared normal and light-up materials. Update drives UpdateAnim, which swaps
 * directional sprites when the facing changes and uses wholeBodyMode to switch between the four
 * part animators and the whole-body animator. Trigger callbacks feed HitAgent and the NPC
 * separation bumps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AgentHitbox : MonoBehaviour
{
    /// <summary>
    /// Awake always overwrites this with GameController.gameController, so a value set in the
    /// inspector does not survive.
    /// </summary>
    public GameController gc;
    /// <summary>
    /// Awake takes this from the parent transform, and nearly every method reads it, so this
    /// component must sit directly under a GameObject that has an Agent.
    /// </summary>
    public Agent agent;
    public ObjectSprite objectSprite;
    /// <summary>
    /// Facing for which objectSprite.RefreshRenderer last ran. It is kept apart from prevDir
    /// because it updates every frame, dead or alive, while prevDir only changes for living agents.
    /// </summary>
    public string curPlayerDir;
    public tk2dSprite hair;
    public tk2dSprite facialHair;
    public tk2dSprite headPiece;
    public tk2dSprite eyes;
    public tk2dSprite head;
    public tk2dSprite body;
    public tk2dSprite arm1;
    public tk2dSprite arm2;
    public tk2dSprite heldItem;
    public tk2dSprite heldItem2;
    public tk2dSprite leg1;
    public tk2dSprite leg2;
    public tk2dSprite meleeArm1;
    public tk2dSprite meleeArm2;
    public tk2dSprite meleeWeapon;
    public tk2dSprite gunArm1;
    public tk2dSprite gunArm2;
    public tk2dSprite gunWeapon;
    public Transform wholeBodyContainer;
    public Transform hairTR;
    public Transform hairWBTR;
    public Transform headPieceTr;
    public Transform headPieceWBTr;
    public Transform heldItemTR;
    public Transform heldItem2TR;
    /// <summary>
    /// Each ...H sprite is found by name next to its main part. SpawnMaterialsLate registers it in
    /// the ...ListH lists at the same index as that main part, so agentSpriteList[i] and
    /// agentSpriteListH[i] belong together.
    /// </summary>
    public tk2dSprite hairH;
    public tk2dSprite facialHairH;
    public tk2dSprite headPieceH;
    public tk2dSprite eyesH;
    public tk2dSprite headH;
    public tk2dSprite bodyH;
    public tk2dSprite arm1H;
    public tk2dSprite arm2H;
    public tk2dSprite heldItemH;
    public tk2dSprite heldItem2H;
    public tk2dSprite leg1H;
    public tk2dSprite leg2H;
    public tk2dSprite meleeArm1H;
    public tk2dSprite meleeArm2H;
    public tk2dSprite meleeWeaponH;
    public tk2dSprite gunArm1H;
    public tk2dSprite gunArm2H;
    public tk2dSprite gunWeaponH;
    /// <summary>
    /// Six parallel lists that SpawnMaterialsLate fills in one fixed order of 29 parts: 12 main-rig
    /// parts, 10 whole-body parts, the two melee arms, the two gun arms, the two weapons, then
    /// heldItemWB. An index means the same part in every list.
    /// </summary>
    public List<tk2dSprite> agentSpriteList = new List<tk2dSprite>();
    public List<Renderer> agentSpriteRendererList = new List<Renderer>();
    public List<GameObject> agentSpriteGoList = new List<GameObject>();
    /// <summary>
    /// Per-agent lists copied from spawnerMain's lists after the first agent has filled them. They
    /// hold references, so every agent points at the same Material objects.
    /// </summary>
    public List<Material> offMaterials = new List<Material>();
    public List<Material> lightUpMaterials = new List<Material>();
    public List<Transform> agentSpriteTrList = new List<Transform>();
    public List<tk2dSprite> agentSpriteListH = new List<tk2dSprite>();
    public List<Renderer> agentSpriteRendererListH = new List<Renderer>();
    public List<GameObject> agentSpriteGoListH = new List<GameObject>();
    public List<Transform> agentSpriteTrListH = new List<Transform>();
    /// <summary>
    /// Last facing whose directional sprites were applied. The starting value "None" matches no
    /// real facing, so the first UpdateAnim of a living agent always sets every directional sprite.
    /// </summary>
    public string prevDir = "None";
    /// <summary>
    /// Sprite names per facing, indexed N=0, NE=1, E=2, SE=3, S=4, SW=5, W=6, NW=7. The first
    /// direction switch in UpdateAnim must use the same order to pick entries.
    /// </summary>
    public List<string> agentBodyStrings = new List<string>();
    public List<string> headStrings = new List<string>();
    public List<string> eyesStrings = new List<string>();
    public List<string> eyesDeadStrings = new List<string>();
    public List<string> eyesNarrowStrings = new List<string>();
    public List<string> eyesWideStrings = new List<string>();
    /// <summary>
    /// Whole-body copies of the parts, shown instead of the separate part animators while the agent
    /// is dead, asleep, tripped or dancing. SetWBSprites poses them from the main rig.
    /// </summary>
    public tk2dSprite hairWB;
    public tk2dSprite facialHairWB;
    public tk2dSprite headPieceWB;
    public tk2dSprite eyesWB;
    public tk2dSprite headWB;
    public tk2dSprite bodyWB;
    public tk2dSprite arm1WB;
    public tk2dSprite arm2WB;
    public tk2dSprite leg1WB;
    public tk2dSprite leg2WB;
    public tk2dSprite heldItemWB;
    public tk2dSprite shadow;
    public GameObject shadowGO;
    public tk2dSprite hairWBH;
    public tk2dSprite facialHairWBH;
    public tk2dSprite headPieceWBH;
    public tk2dSprite eyesWBH;
    public tk2dSprite headWBH;
    public tk2dSprite bodyWBH;
    public tk2dSprite arm1WBH;
    public tk2dSprite arm2WBH;
    public tk2dSprite leg1WBH;
    public tk2dSprite leg2WBH;
    public tk2dSprite heldItemWBH;
    public tk2dSprite attachmentImage;
    /// <summary>
    /// Chosen per agent by chooseSkinColor and chooseHairColor. Awake starts skin, hair, facial
    /// hair and body at opaque white, so an agent with no roll yet gets a neutral tint.
    /// </summary>
    public Color32 skinColor;
    public Color32 hairColor;
    public Color32 facialHairColor;
    public Color32 bodyColor;
    public Color32 legsColor;
    public Color32 eyesColor;
    /// <summary>
    /// Table names behind the chosen colors and styles. hairType and facialHairType build sprite
    /// names (style plus facing), and local players store all of these names in sessionDataBig.
    /// </summary>
    public string hairColorName;
    public string facialHairColorName;
    public string skinColorName;
    public string hairType;
    public string facialHairType;
    public string headPieceType;
    /// <summary>
    /// chooseFacialHairType sets this to true when the hair type allows facial hair or the agent is
    /// a player. Only the first-time branch of SetupFeatures sets it back to false.
    /// </summary>
    public bool canHaveFacialHair;
    public bool cantShowHairUnderHeadPiece;
    /// <summary>
    /// When true, SetupFeatures and chooseFacialHairType keep the existing skin, hair and facial
    /// hair instead of rolling new ones, and only refresh visibility and flags.
    /// </summary>
    public bool hasSetup;
    /// <summary>
    /// Last preset applied by ChangeHitBox. Because it starts at "Normal", the first "Normal"
    /// request changes nothing, so the colliders keep their authored values until a "Dead" preset
    /// has been applied once.
    /// </summary>
    private string hitBoxType = "Normal";
    /// <summary>
    /// Static guard. The first Awake of any instance fills the shared palette below and later
    /// instances skip it, so every agent reads the same static Color32 values.
    /// </summary>
    public static bool setColors;
    public static Color32 white;
    public static Color32 black;
    public static Color32 grey;
    public static Color32 brown;
    public static Color32 blonde;
    public static Color32 orange;
    public static Color32 red;
    public static Color32 green;
    public static Color32 pink;
    public static Color32 blue;
    public static Color32 purple;
    public static Color32 skinSuperPale;
    public static Color32 skinPink;
    public static Color32 skinPale;
    public static Color32 skinWhite;
    public static Color32 skinMixed;
    public static Color32 skinGold;
    public static Color32 skinLightBlack;
    public static Color32 skinBlack;
    public static Color32 skinGorilla;
    public static Color32 skinRobot;
    public static Color32 skinWerewolf;
    public static Color32 skinClear;
    /// <summary>
    /// Cached GameObject of eyesWB, so SetWBSprites can check activeSelf and toggle the whole-body
    /// eyes without another lookup.
    /// </summary>
    public GameObject eyesWBGO;
    /// <summary>
    /// Objects this hitbox has already handled. HitAgent ignores anything in it, and Update clears
    /// it once a dead agent slows to 4 or less.
    /// </summary>
    public List<GameObject> objectList = new List<GameObject>();
    int walkSpeedHash;
    int dirHash;
    public Vector3 hairPos;
    public Vector3 facialHairPos;
    public Vector3 headPiecePos;
    public Vector3 eyesPos;
    public Vector3 headPos;
    public Vector3 bodyPos;
    public Vector3 arm1Pos;
    public Vector3 arm2Pos;
    public Vector3 heldItemPos;
    public Vector3 heldItem2Pos;
    public Vector3 leg1Pos;
    public Vector3 leg2Pos;
    /// <summary>
    /// SetWBSprites copies heldItemRenderer.enabled to heldItemWBRenderer, so the whole-body held
    /// item shows only when the main held item does (and never on a corpse).
    /// </summary>
    public Renderer heldItemRenderer;
    public Renderer heldItem2Renderer;
    public Renderer heldItemWBRenderer;
    /// <summary>
    /// The part animators sit on children 0 to 3 and the whole-body animator on child 4. UpdateAnim
    /// turns their GameObjects on and off as a group when it changes wholeBodyMode.
    /// </summary>
    public Animator headAnim;
    public Animator bodyAnim;
    public Animator armsAnim;
    public Animator legsAnim;
    public Animator wholeBodyAnim;
    /// <summary>
    /// 0 means the separate part animators run, and 1 means a whole-body or hidden-parts state. 2
    /// is a one-frame value set when leaving state 1, and UpdateAnim turns it back into 0 at the
    /// end. On that transition frame the idle branch therefore skips resetting the Walking flags
    /// and the direction parameters.
    /// </summary>
    public int wholeBodyMode;
    /// <summary>
    /// StartSetup sets this before anything else, and Start checks it, so an agent already set up
    /// from elsewhere is not set up a second time.
    /// </summary>
    public bool didSetup;
    RandomSelection rnd;
    /// <summary>
    /// Starts true. Update clears it once a dead agent has slowed to a speed of 4 or less; until
    /// then a flying corpse does not knock items back in HitAgent.
    /// </summary>
    public bool dontHitItems = true;

    /// <summary>
    /// Resolves the rig by hierarchy. Child 0 holds the head parts (hair, facialHair, headPiece,
    /// eyes, head at child indices 0 to 4), child 1 the body, child 2 the arms, child 3 the legs,
    /// and child 4 the whole-body copy. The ...H parts, melee and gun parts, shadow and attachment
    /// image are found by name. Reordering or renaming prefab children breaks these lookups with a
    /// null reference.
    /// </summary>
    void Awake()
    {
        gc = GameController.gameController;
        // Runs once across all instances because setColors is static; the colors assigned below
        // are shared by every agent.
        if (setColors == false)
        {
            setColors = true;
            white = new Color32(255, 255, 255, 255);
            black = new Color32(70, 70, 70, 255);
            grey = new Color32(120, 120, 120, 255);
            brown = new Color32(133, 65, 28, 255);
            blonde = new Color32(232, 226, 35, 255);
            orange = new Color32(199, 70, 0, 255);
            red = new Color32(133, 14, 14, 255);
            green = new Color32(0, 161, 14, 255);
            pink = new Color32(217, 60, 161, 255);
            blue = new Color32(60, 81, 217, 255);
            purple = new Color32(152, 0, 161, 255);
            skinPink = new Color32(255, 166, 133, 255);
            skinPale = new Color32(249, 197, 158, 255);
            skinSuperPale = new Color32(255, 225, 225, 255);
            skinWhite = new Color32(248, 179, 128, 255);
            skinGold = new Color32(221, 152, 89, 255);
            skinMixed = new Color32(199, 129, 75, 255);
            skinLightBlack = new Color32(156, 104, 26, 255);
            skinBlack = new Color32(128, 80, 7, 255);
            skinGorilla = new Color32(128, 128, 128, 255);
            skinRobot = new Color32(23, 76, 90, 255);
            skinWerewolf = new Color32(128, 128, 128, 255);
            skinClear = new Color32(0, 0, 0, 0);
        }
        // The Agent must be on the direct parent; the whole component depends on this reference.
        agent = transform.parent.GetComponent<Agent>();
        eyesColor = Color.white;
        legsColor = new Color32(64, 64, 64, 255);
        // Index-based lookups. Each held item is the first child of its arm sprite, so heldItem
        // follows arm1 and heldItem2 follows arm2.
        hair = transform.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
        facialHair = transform.GetChild(0).transform.GetChild(1).GetComponent<tk2dSprite>();
        headPiece = transform.GetChild(0).transform.GetChild(2).GetComponent<tk2dSprite>();
        eyes = transform.GetChild(0).transform.GetChild(3).GetComponent<tk2dSprite>();
        head = transform.GetChild(0).transform.GetChild(4).GetComponent<tk2dSprite>();
        body = transform.GetChild(1).GetComponent<tk2dSprite>();
        arm1 = transform.GetChild(2).transform.GetChild(0).GetComponent<tk2dSprite>();
        arm2 = transform.GetChild(2).transform.GetChild(1).GetComponent<tk2dSprite>();
        heldItem = arm1.transform.GetChild(0).GetComponent<tk2dSprite>();
        heldItem2 = arm2.transform.GetChild(0).GetComponent<tk2dSprite>();
        leg1 = transform.GetChild(3).transform.GetChild(0).GetComponent<tk2dSprite>();
        leg2 = transform.GetChild(3).transform.GetChild(1).GetComponent<tk2dSprite>();
        // Melee and gun parts sit three containers deep and are reached by name. meleeWeapon is
        // the MeleeHitbox child of the first melee arm, while the gun sprite is a sibling of the
        // gun arms.
        Transform meleeObject = transform.FindChild("MeleeContainer").transform.FindChild("MeleeContainer2").transform.FindChild("Melee").transform;
        meleeArm1 = meleeObject.FindChild("MeleeArm1").GetComponent<tk2dSprite>();
        meleeArm2 = meleeObject.FindChild("MeleeArm2").GetComponent<tk2dSprite>();
        meleeWeapon = meleeArm1.transform.FindChild("MeleeHitbox").GetComponent<tk2dSprite>();
        Transform gunObject = transform.FindChild("GunContainer").transform.FindChild("GunContainer2").transform.FindChild("Gun").transform;
        gunArm1 = gunObject.FindChild("GunArm1").GetComponent<tk2dSprite>();
        gunArm2 = gunObject.FindChild("GunArm2").GetComponent<tk2dSprite>();
        gunWeapon = gunObject.FindChild("GunSprite").GetComponent<tk2dSprite>();
        shadowGO = transform.FindChild("Shadow").gameObject;
        shadow = shadowGO.GetComponent<tk2dSprite>();
        hairH = transform.GetChild(0).transform.FindChild("HairH").GetComponent<tk2dSprite>();
        headH = transform.GetChild(0).transform.FindChild("HeadH").GetComponent<tk2dSprite>();
        facialHairH = transform.GetChild(0).transform.FindChild("FacialHairH").GetComponent<tk2dSprite>();
        headPieceH = transform.GetChild(0).transform.FindChild("HeadPieceH").GetComponent<tk2dSprite>();
        eyesH = transform.GetChild(0).transform.FindChild("EyesH").GetComponent<tk2dSprite>();
        bodyH = transform.FindChild("BodyH").GetComponent<tk2dSprite>();
        arm1H = transform.GetChild(2).transform.FindChild("Arm1H").GetComponent<tk2dSprite>();
        arm2H = transform.GetChild(2).transform.FindChild("Arm2H").GetComponent<tk2dSprite>();
        heldItemH = arm1H.transform.FindChild("HeldItemH").GetComponent<tk2dSprite>();
        heldItem2H = arm2H.transform.FindChild("HeldItem2H").GetComponent<tk2dSprite>();
        leg1H = transform.GetChild(3).transform.FindChild("Leg1H").GetComponent<tk2dSprite>();
        leg2H = transform.GetChild(3).transform.FindChild("Leg2H").GetComponent<tk2dSprite>();
        meleeArm1H = meleeObject.FindChild("MeleeArm1H").GetComponent<tk2dSprite>();
        meleeArm2H = meleeObject.FindChild("MeleeArm2H").GetComponent<tk2dSprite>();
        meleeWeaponH = meleeArm1H.transform.FindChild("MeleeHitboxH").GetComponent<tk2dSprite>();
        gunArm1H = gunObject.FindChild("GunArm1H").GetComponent<tk2dSprite>();
        gunArm2H = gunObject.FindChild("GunArm2H").GetComponent<tk2dSprite>();
        gunWeaponH = gunObject.FindChild("GunSpriteH").GetComponent<tk2dSprite>();
        // Neutral white tints until chooseSkinColor and chooseHairColor run; legs and eyes were
        // given their own fixed colors above.
        skinColor = new Color32(255, 255, 255, 255);
        hairColor = new Color32(255, 255, 255, 255);
        facialHairColor = new Color32(255, 255, 255, 255);
        bodyColor = new Color32(255, 255, 255, 255);
        objectSprite = GetComponent<ObjectSprite>();
        // RandomSelection sits on the same GameObject as gc. Every feature roll in this class goes
        // through this reference.
        rnd = gc.GetComponent<RandomSelection>();
        headAnim = transform.GetChild(0).GetComponent<Animator>();
        bodyAnim = transform.GetChild(1).GetComponent<Animator>();
        armsAnim = transform.GetChild(2).GetComponent<Animator>();
        legsAnim = transform.GetChild(3).GetComponent<Animator>();
        wholeBodyAnim = transform.GetChild(4).GetComponent<Animator>();
        wholeBodyContainer = transform.FindChild("WholeBody").transform.FindChild("WholeBodyContainer").transform;
        // The first child of child 4 repeats the main rig's layout, so the same index pattern
        // finds the whole-body parts. Only the held item and the ...H parts there are found by
        // name.
        Transform wbContainerTr = transform.GetChild(4).transform.GetChild(0).transform;
        hairWB = wbContainerTr.GetChild(0).transform.GetChild(0).GetComponent<tk2dSprite>();
        facialHairWB = wbContainerTr.GetChild(0).transform.GetChild(1).GetComponent<tk2dSprite>();
        headPieceWB = wbContainerTr.GetChild(0).transform.GetChild(2).GetComponent<tk2dSprite>();
        eyesWB = wbContainerTr.GetChild(0).transform.GetChild(3).GetComponent<tk2dSprite>();
        headWB = wbContainerTr.GetChild(0).transform.GetChild(4).GetComponent<tk2dSprite>();
        bodyWB = wbContainerTr.GetChild(1).GetComponent<tk2dSprite>();
        arm1WB = wbContainerTr.GetChild(2).transform.GetChild(0).GetComponent<tk2dSprite>();
        arm2WB = wbContainerTr.GetChild(2).transform.GetChild(1).GetComponent<tk2dSprite>();
        leg1WB = wbContainerTr.GetChild(3).transform.GetChild(0).GetComponent<tk2dSprite>();
        leg2WB = wbContainerTr.GetChild(3).transform.GetChild(1).GetComponent<tk2dSprite>();
        heldItemWB = arm1WB.transform.FindChild("HeldItem").GetComponent<tk2dSprite>();
        hairWBH = wbContainerTr.GetChild(0).transform.FindChild("HairH").GetComponent<tk2dSprite>();
        facialHairWBH = wbContainerTr.GetChild(0).transform.FindChild("FacialHairH").GetComponent<tk2dSprite>();
        headPieceWBH = wbContainerTr.GetChild(0).transform.FindChild("HeadPieceH").GetComponent<tk2dSprite>();
        eyesWBH = wbContainerTr.GetChild(0).transform.FindChild("EyesH").GetComponent<tk2dSprite>();
        headWBH = wbContainerTr.GetChild(0).transform.FindChild("HeadH").GetComponent<tk2dSprite>();
        bodyWBH = wbContainerTr.FindChild("BodyH").GetComponent<tk2dSprite>();
        arm1WBH = wbContainerTr.GetChild(2).transform.FindChild("Arm1H").GetComponent<tk2dSprite>();
        arm2WBH = wbContainerTr.GetChild(2).transform.FindChild("Arm2H").GetComponent<tk2dSprite>();
        leg1WBH = wbContainerTr.GetChild(3).transform.FindChild("Leg1H").GetComponent<tk2dSprite>();
        leg2WBH = wbContainerTr.GetChild(3).transform.FindChild("Leg2H").GetComponent<tk2dSprite>();
        heldItemWBH = arm1WBH.transform.FindChild("HeldItemH").GetComponent<tk2dSprite>();
        attachmentImage = transform.FindChild("AttachmentImage").GetComponent<tk2dSprite>();
        eyesWBGO = eyesWB.gameObject;
        // Cached so SetWBSprites and UpdateAnim can reach these renderers and transforms each
        // frame without GetComponent calls.
        heldItemRenderer = heldItem.GetComponent<Renderer>();
        heldItem2Renderer = heldItem2.GetComponent<Renderer>();
        heldItemWBRenderer = heldItemWB.GetComponent<Renderer>();
        hairTR = hair.transform;
        hairWBTR = hairWB.transform;
        headPieceTr = headPiece.transform;
        headPieceWBTr = headPieceWB.transform;
        heldItemTR = heldItem.transform;
        heldItem2TR = heldItem2.transform;
    }

    /// <summary>
    /// Runs after every Awake. On a client whose randomness tables are not set up yet,
    /// gc.rnd.LoadRandomness runs first, because the feature rolls in SetupFeatures read
    /// rnd.randomListTable.
    /// </summary>
    void Start()
    {
        if (gc.serverPlayer == false && gc.rnd.setupRandomness == false)
        {
            gc.rnd.LoadRandomness();
        }
        // Skipped if StartSetup already ran, since StartSetup sets didSetup as its first step.
        if (didSetup == false)
        {
            StartSetup();
        }
    }

    /// <summary>
    /// Decides whether features are rolled now or only the body names are rebuilt later, fills the
    /// six per-facing name lists, then starts SpawnMaterialsLate and poses the whole-body sprites.
    /// The lists are cleared first, so calling this again rebuilds them instead of appending.
    /// </summary>
    public void StartSetup()
    {
        didSetup = true;
        agentBodyStrings.Clear();
        headStrings.Clear();
        eyesStrings.Clear();
        eyesDeadStrings.Clear();
        eyesNarrowStrings.Clear();
        eyesWideStrings.Clear();

        if (agent.name != "DummyAgent" && agent.name != "BackupAgent1" && agent.name != "BackupAgent2" && agent.name.Contains("Playerr") == false && agent.npcFromPreviousLevel == 0)
        {
            SetupFeatures();
        }
        else if (gc.multiplayerMode && agent.localPlayer == false)
        {
            // In multiplayer, agents not controlled on this machine still run SetupFeatures, so
            // their facial hair visibility and head-piece flag get set.
            SetupFeatures();
        }
        else
        {
            StartCoroutine(SetupStringsLate());
        }
        // string format: North, NorthEast, East, SouthEast, South, SouthWest, West, NorthWest;

        string newDirString = string.Empty;
        // Adds one entry per facing. For example, agentName "Cop" gives "CopN" at index 0 through
        // "CopNW" at index 7, and headStrings gets "HeadN" through "HeadNW" at the same indices.
        for (int i = 0; i < 8; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        newDirString = "N";
                        break;
                    }
                case 1:
                    {
                        newDirString = "NE";
                        break;
                    }
                case 2:
                    {
                        newDirString = "E";
                        break;
                    }
                case 3:
                    {
                        newDirString = "SE";
                        break;
                    }
                case 4:
                    {
                        newDirString = "S";
                        break;
                    }
                case 5:
                    {
                        newDirString = "SW";
                        break;
                    }
                case 6:
                    {
                        newDirString = "W";
                        break;
                    }
                case 7:
                    {
                        newDirString = "NW";
                        break;
                    }
            }

            agentBodyStrings.Add(agent.agentName + newDirString);
            headStrings.Add("Head" + newDirString);
            eyesStrings.Add("Eyes" + newDirString);
            eyesDeadStrings.Add("EyesDead" + newDirString);
            eyesNarrowStrings.Add("EyesNarrow" + newDirString);
            eyesWideStrings.Add("EyesWide" + newDirString);
        }

        // Runs as a coroutine so that part registration can wait a frame for gc.loadComplete.
        StartCoroutine(SpawnMaterialsLate());

        // Poses the whole-body copy right away, so it already matches hair and body before the
        // first death, sleep or dance switches it on.
        SetWBSprites();
    }
        
    /// <summary>
    /// Registers every part in the six parallel lists. The first agent to get here also builds the
    /// shared material pairs; every later agent only copies the shared lists.
    /// </summary>
    public IEnumerator SpawnMaterialsLate()
    {
        // A single yield, not a loop: registration goes ahead after one frame whether or not
        // loading has finished by then.
        if (!gc.loadComplete)
        {
            yield return null;
        }

        agentSpriteList.Add(hair);
        agentSpriteListH.Add(hairH);
        agentSpriteGoList.Add(hair.gameObject);
        agentSpriteGoListH.Add(hairH.gameObject);
        agentSpriteTrList.Add(hair.transform);
        agentSpriteTrListH.Add(hairH.transform);
        agentSpriteRendererList.Add(hair.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(hairH.GetComponent<Renderer>());
        // Each part adds its material block in the same order as the sprite lists, so for the
        // first agent offMaterials[i] and lightUpMaterials[i] line up with agentSpriteList[i].
        Material newHairMaterial;
        Material newHairMaterialLightUp;
        // Runs only while spawnerMain.setAgentMaterials is false. The spawner's material itself is
        // given the normal shader and goes into offMaterials, while Instantiate makes a separate
        // copy with the light-up shader. Each of the 29 slots thus holds a shared normal material
        // and its own light-up copy.
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.hairsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(facialHair);
        agentSpriteListH.Add(facialHairH);
        agentSpriteGoList.Add(facialHair.gameObject);
        agentSpriteGoListH.Add(facialHairH.gameObject);
        agentSpriteTrList.Add(facialHair.transform);
        agentSpriteTrListH.Add(facialHairH.transform);
        agentSpriteRendererList.Add(facialHair.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(facialHairH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.facialHairsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(headPiece);
        agentSpriteListH.Add(headPieceH);
        agentSpriteGoList.Add(headPiece.gameObject);
        agentSpriteGoListH.Add(headPieceH.gameObject);
        agentSpriteTrList.Add(headPiece.transform);
        agentSpriteTrListH.Add(headPieceH.transform);
        agentSpriteRendererList.Add(headPiece.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(headPieceH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.headPiecesMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(eyes);
        agentSpriteListH.Add(eyesH);
        agentSpriteGoList.Add(eyes.gameObject);
        agentSpriteGoListH.Add(eyesH.gameObject);
        agentSpriteTrList.Add(eyes.transform);
        agentSpriteTrListH.Add(eyesH.transform);
        agentSpriteRendererList.Add(eyes.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(eyesH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            // Eyes, head, arms, legs and the melee and gun arms all use agentsMaterial. That one
            // material appears 16 times in offMaterials, each time paired with a new light-up
            // copy.
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(head);
        agentSpriteListH.Add(headH);
        agentSpriteGoList.Add(head.gameObject);
        agentSpriteGoListH.Add(headH.gameObject);
        agentSpriteTrList.Add(head.transform);
        agentSpriteTrListH.Add(headH.transform);
        agentSpriteRendererList.Add(head.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(headH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(body);
        agentSpriteListH.Add(bodyH);
        agentSpriteGoList.Add(body.gameObject);
        agentSpriteGoListH.Add(bodyH.gameObject);
        agentSpriteTrList.Add(body.transform);
        agentSpriteTrListH.Add(bodyH.transform);
        agentSpriteRendererList.Add(body.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(bodyH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.bodiesMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(arm1);
        agentSpriteListH.Add(arm1H);
        agentSpriteGoList.Add(arm1.gameObject);
        agentSpriteGoListH.Add(arm1H.gameObject);
        agentSpriteTrList.Add(arm1.transform);
        agentSpriteTrListH.Add(arm1H.transform);
        agentSpriteRendererList.Add(arm1.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(arm1H.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(arm2);
        agentSpriteListH.Add(arm2H);
        agentSpriteGoList.Add(arm2.gameObject);
        agentSpriteGoListH.Add(arm2H.gameObject);
        agentSpriteTrList.Add(arm2.transform);
        agentSpriteTrListH.Add(arm2H.transform);
        agentSpriteRendererList.Add(arm2.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(arm2H.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(heldItem);
        agentSpriteListH.Add(heldItemH);
        agentSpriteGoList.Add(heldItem.gameObject);
        agentSpriteGoListH.Add(heldItemH.gameObject);
        agentSpriteTrList.Add(heldItem.transform);
        agentSpriteTrListH.Add(heldItemH.transform);
        agentSpriteRendererList.Add(heldItem.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(heldItemH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            // Held items and weapons use itemsMaterial, which fills five of the 29 slots;
            // hairsMaterial, facialHairsMaterial, headPiecesMaterial and bodiesMaterial fill two
            // slots each.
            newHairMaterial = gc.spawnerMain.itemsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(heldItem2);
        agentSpriteListH.Add(heldItem2H);
        agentSpriteGoList.Add(heldItem2.gameObject);
        agentSpriteGoListH.Add(heldItem2H.gameObject);
        agentSpriteTrList.Add(heldItem2.transform);
        agentSpriteTrListH.Add(heldItem2H.transform);
        agentSpriteRendererList.Add(heldItem2.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(heldItem2H.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.itemsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(leg1);
        agentSpriteListH.Add(leg1H);
        agentSpriteGoList.Add(leg1.gameObject);
        agentSpriteGoListH.Add(leg1H.gameObject);
        agentSpriteTrList.Add(leg1.transform);
        agentSpriteTrListH.Add(leg1H.transform);
        agentSpriteRendererList.Add(leg1.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(leg1H.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(leg2);
        agentSpriteListH.Add(leg2H);
        agentSpriteGoList.Add(leg2.gameObject);
        agentSpriteGoListH.Add(leg2H.gameObject);
        agentSpriteTrList.Add(leg2.transform);
        agentSpriteTrListH.Add(leg2H.transform);
        agentSpriteRendererList.Add(leg2.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(leg2H.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        // wholebody sprites;
        agentSpriteList.Add(hairWB);
        agentSpriteListH.Add(hairWBH);
        agentSpriteGoList.Add(hairWB.gameObject);
        agentSpriteGoListH.Add(hairWBH.gameObject);
        agentSpriteTrList.Add(hairWB.transform);
        agentSpriteTrListH.Add(hairWBH.transform);
        agentSpriteRendererList.Add(hairWB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(hairWBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.hairsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(facialHairWB);
        agentSpriteListH.Add(facialHairWBH);
        agentSpriteGoList.Add(facialHairWB.gameObject);
        agentSpriteGoListH.Add(facialHairWBH.gameObject);
        agentSpriteTrList.Add(facialHairWB.transform);
        agentSpriteTrListH.Add(facialHairWBH.transform);
        agentSpriteRendererList.Add(facialHairWB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(facialHairWBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.facialHairsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(headPieceWB);
        agentSpriteListH.Add(headPieceWBH);
        agentSpriteGoList.Add(headPieceWB.gameObject);
        agentSpriteGoListH.Add(headPieceWBH.gameObject);
        agentSpriteTrList.Add(headPieceWB.transform);
        agentSpriteTrListH.Add(headPieceWBH.transform);
        agentSpriteRendererList.Add(headPieceWB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(headPieceWBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.headPiecesMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(eyesWB);
        agentSpriteListH.Add(eyesWBH);
        agentSpriteGoList.Add(eyesWB.gameObject);
        agentSpriteGoListH.Add(eyesWBH.gameObject);
        agentSpriteTrList.Add(eyesWB.transform);
        agentSpriteTrListH.Add(eyesWBH.transform);
        agentSpriteRendererList.Add(eyesWB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(eyesWBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(headWB);
        agentSpriteListH.Add(headWBH);
        agentSpriteGoList.Add(headWB.gameObject);
        agentSpriteGoListH.Add(headWBH.gameObject);
        agentSpriteTrList.Add(headWB.transform);
        agentSpriteTrListH.Add(headWBH.transform);
        agentSpriteRendererList.Add(headWB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(headWBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(bodyWB);
        agentSpriteListH.Add(bodyWBH);
        agentSpriteGoList.Add(bodyWB.gameObject);
        agentSpriteGoListH.Add(bodyWBH.gameObject);
        agentSpriteTrList.Add(bodyWB.transform);
        agentSpriteTrListH.Add(bodyWBH.transform);
        agentSpriteRendererList.Add(bodyWB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(bodyWBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.bodiesMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(arm1WB);
        agentSpriteListH.Add(arm1WBH);
        agentSpriteGoList.Add(arm1WB.gameObject);
        agentSpriteGoListH.Add(arm1WBH.gameObject);
        agentSpriteTrList.Add(arm1WB.transform);
        agentSpriteTrListH.Add(arm1WBH.transform);
        agentSpriteRendererList.Add(arm1WB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(arm1WBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(arm2WB);
        agentSpriteListH.Add(arm2WBH);
        agentSpriteGoList.Add(arm2WB.gameObject);
        agentSpriteGoListH.Add(arm2WBH.gameObject);
        agentSpriteTrList.Add(arm2WB.transform);
        agentSpriteTrListH.Add(arm2WBH.transform);
        agentSpriteRendererList.Add(arm2WB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(arm2WBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(leg1WB);
        agentSpriteListH.Add(leg1WBH);
        agentSpriteGoList.Add(leg1WB.gameObject);
        agentSpriteGoListH.Add(leg1WBH.gameObject);
        agentSpriteTrList.Add(leg1WB.transform);
        agentSpriteTrListH.Add(leg1WBH.transform);
        agentSpriteRendererList.Add(leg1WB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(leg1WBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(leg2WB);
        agentSpriteListH.Add(leg2WBH);
        agentSpriteGoList.Add(leg2WB.gameObject);
        agentSpriteGoListH.Add(leg2WBH.gameObject);
        agentSpriteTrList.Add(leg2WB.transform);
        agentSpriteTrListH.Add(leg2WBH.transform);
        agentSpriteRendererList.Add(leg2WB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(leg2WBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(meleeArm1);
        agentSpriteListH.Add(meleeArm1H);
        agentSpriteGoList.Add(meleeArm1.gameObject);
        agentSpriteGoListH.Add(meleeArm1H.gameObject);
        agentSpriteTrList.Add(meleeArm1.transform);
        agentSpriteTrListH.Add(meleeArm1H.transform);
        agentSpriteRendererList.Add(meleeArm1.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(meleeArm1H.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(meleeArm2);
        agentSpriteListH.Add(meleeArm2H);
        agentSpriteGoList.Add(meleeArm2.gameObject);
        agentSpriteGoListH.Add(meleeArm2H.gameObject);
        agentSpriteTrList.Add(meleeArm2.transform);
        agentSpriteTrListH.Add(meleeArm2H.transform);
        agentSpriteRendererList.Add(meleeArm2.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(meleeArm2H.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(gunArm1);
        agentSpriteListH.Add(gunArm1H);
        agentSpriteGoList.Add(gunArm1.gameObject);
        agentSpriteGoListH.Add(gunArm1H.gameObject);
        agentSpriteTrList.Add(gunArm1.transform);
        agentSpriteTrListH.Add(gunArm1H.transform);
        agentSpriteRendererList.Add(gunArm1.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(gunArm1H.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(gunArm2);
        agentSpriteListH.Add(gunArm2H);
        agentSpriteGoList.Add(gunArm2.gameObject);
        agentSpriteGoListH.Add(gunArm2H.gameObject);
        agentSpriteTrList.Add(gunArm2.transform);
        agentSpriteTrListH.Add(gunArm2H.transform);
        agentSpriteRendererList.Add(gunArm2.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(gunArm2H.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.agentsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(meleeWeapon);
        agentSpriteListH.Add(meleeWeaponH);
        agentSpriteGoList.Add(meleeWeapon.gameObject);
        agentSpriteGoListH.Add(meleeWeaponH.gameObject);
        agentSpriteTrList.Add(meleeWeapon.transform);
        agentSpriteTrListH.Add(meleeWeaponH.transform);
        agentSpriteRendererList.Add(meleeWeapon.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(meleeWeaponH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.itemsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(gunWeapon);
        agentSpriteListH.Add(gunWeaponH);
        agentSpriteGoList.Add(gunWeapon.gameObject);
        agentSpriteGoListH.Add(gunWeaponH.gameObject);
        agentSpriteTrList.Add(gunWeapon.transform);
        agentSpriteTrListH.Add(gunWeaponH.transform);
        agentSpriteRendererList.Add(gunWeapon.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(gunWeaponH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.itemsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        agentSpriteList.Add(heldItemWB);
        agentSpriteListH.Add(heldItemWBH);
        agentSpriteGoList.Add(heldItemWB.gameObject);
        agentSpriteGoListH.Add(heldItemWBH.gameObject);
        agentSpriteTrList.Add(heldItemWB.transform);
        agentSpriteTrListH.Add(heldItemWBH.transform);
        agentSpriteRendererList.Add(heldItemWB.GetComponent<Renderer>());
        agentSpriteRendererListH.Add(heldItemWBH.GetComponent<Renderer>());
        if (gc.spawnerMain.setAgentMaterials == false)
        {
            newHairMaterial = gc.spawnerMain.itemsMaterial;
            newHairMaterial.shader = gc.normalShader;
            gc.spawnerMain.offMaterials.Add(newHairMaterial);
            newHairMaterialLightUp = (Material)Instantiate(newHairMaterial);
            newHairMaterialLightUp.shader = gc.lightUpShader;
            gc.spawnerMain.lightUpMaterials.Add(newHairMaterialLightUp);
        }

        // Set after the first pass, so no later agent changes shaders again or adds more entries
        // to the spawner's lists.
        gc.spawnerMain.setAgentMaterials = true;
        // Copies references, not materials, so every agent's two lists point at the same 29 pairs
        // that the first agent built.
        for (int i = 0; i < gc.spawnerMain.offMaterials.Count; i++)
        {
            offMaterials.Add(gc.spawnerMain.offMaterials[i]);
        }
        for (int i = 0; i < gc.spawnerMain.lightUpMaterials.Count; i++)
        {
            lightUpMaterials.Add(gc.spawnerMain.lightUpMaterials[i]);
        }

        yield return null;
        // One frame after registration, object agents hide their whole rig and mouse box.
        // Deactivating this GameObject also stops this component's Update and trigger callbacks.
        if (agent.objectAgent)
        {
            this.gameObject.SetActive(false);
            agent.agentMouseBox.gameObject.SetActive(false);
        }

        // Holograms lose the head area (eyes, head, head piece and facial hair) but keep hair,
        // body, arms and legs.
        if (agent.hologram)
        {
            eyes.gameObject.SetActive(false);
            head.gameObject.SetActive(false);
            headPiece.gameObject.SetActive(false);
            facialHair.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rolls features one frame late, then sets playerDir to "X", a value no facing uses. The next
    /// UpdateAnim sees a change from prevDir and reapplies every directional sprite; in that pass
    /// "X" maps to index 0, the north entries.
    /// </summary>
    public IEnumerator SetupFeaturesLate()
    {
        yield return null;
        SetupFeatures();
        agent.playerDir = "X";
    }

    /// <summary>
    /// Polls once per frame while the player agent still has the name "Playerr", then rebuilds the
    /// body names from this agent's own agentName. It keeps waiting for as long as that name stays
    /// unchanged.
    /// </summary>
    public IEnumerator SetupStringsLate()
    {
        while (gc.playerAgent.agentName == "Playerr")
        {
            yield return null;
        }
        SetupBodyStrings();
    }

    /// <summary>
    /// Rebuilds only the body names, the one list built from agentName. The head and eye names do
    /// not depend on the agent and stay as StartSetup built them.
    /// </summary>
    public void SetupBodyStrings()
    {
        string newDirString = string.Empty;
        agentBodyStrings.Clear();
        for (int i = 0; i < 8; i++)
        {
            switch (i)
            {
                case 0:
                    {
                        newDirString = "N";
                        break;
                    }
                case 1:
                    {
                        newDirString = "NE";
                        break;
                    }
                case 2:
                    {
                        newDirString = "E";
                        break;
                    }
                case 3:
                    {
                        newDirString = "SE";
                        break;
                    }
                case 4:
                    {
                        newDirString = "S";
                        break;
                    }
                case 5:
                    {
                        newDirString = "SW";
                        break;
                    }
                case 6:
                    {
                        newDirString = "W";
                        break;
                    }
                case 7:
                    {
                        newDirString = "NW";
                        break;
                    }
            }

            agentBodyStrings.Add(agent.agentName + newDirString);
        }
    }

    /// <summary>
    /// Shared by chooseSkinColor and chooseHairColor. The hair roll reads it for the dark-skin
    /// rule, so skin must be chosen before hair color.
    /// </summary>
    private string skinColorChoice = string.Empty;
    /// <summary>
    /// Maps a rolled skin name to a palette color and stores both. Gorilla, WerewolfB and Robot get
    /// fixed skins. Vampire and Zombie roll from their own entries, and every other agent from
    /// "SkinColor", all in the "SkinColors" table.
    /// </summary>
    public Color32 chooseSkinColor(string agentName)
    {
        if (agentName == "Gorilla")
        {
            skinColorChoice = "GorillaSkin";
        }
        else if (agentName == "WerewolfB")
        {
            skinColorChoice = "WerewolfSkin";
        }
        else if (agentName == "Robot")
        {
            skinColorChoice = "RobotSkin";
        }
        else if (agentName == "Vampire")
        {
            skinColorChoice = rnd.RandomSelect("VampireSkinColor", "SkinColors");
        }
        else if (agentName == "Zombie")
        {
            skinColorChoice = rnd.RandomSelect("ZombieSkinColor", "SkinColors");
        }
        else
        {
            skinColorChoice = rnd.RandomSelect("SkinColor", "SkinColors");
        }


        // A name not listed here leaves skinColor at its previous value (white from Awake on a
        // first roll), while skinColorName still records the rolled name.
        switch (skinColorChoice)
        {
            case "WhiteSkin":
                {
                    skinColor = skinWhite;
                    break;
                }
            case "PinkSkin":
                {
                    skinColor = skinPink;
                    break;
                }
            case "PaleSkin":
                {
                    skinColor = skinPale;
                    break;
                }
            case "SuperPaleSkin":
                {
                    skinColor = skinSuperPale;
                    break;
                }
            case "MixedSkin":
                {
                    skinColor = skinMixed;
                    break;
                }
            case "GoldSkin":
                {
                    skinColor = skinGold;
                    break;
                }
            case "LightBlackSkin":
                {
                    skinColor = skinLightBlack;
                    break;
                }
            case "BlackSkin":
                {
                    skinColor = skinBlack;
                    break;
                }
            case "GorillaSkin":
                {
                    skinColor = skinGorilla;
                    break;
                }
            case "RobotSkin":
                {
                    skinColor = skinRobot;
                    break;
                }
            case "WerewolfSkin":
                {
                    skinColor = skinWerewolf;
                    break;
                }
        }
        skinColorName = skinColorChoice;
        return skinColor;
    }

    /// <summary>
    /// Rolls from the entry "&lt;agentName&gt;_HairType", for example "Cop_HairType". If the roll
    /// throws for any reason, such as a missing entry, the type falls back to "NormalHigh".
    /// </summary>
    public string chooseHairType(string agentName)
    {
        try
        {
            hairType = rnd.RandomSelect(agentName + "_HairType", "HairTypes");
        }
        catch
        {
            hairType = "NormalHigh";
        }
        return hairType;
    }

    /// <summary>
    /// Sets facial hair visibility and, on a first setup, the style. hairType must already be set,
    /// because it is matched against the CanHaveFacialHairStyles list.
    /// </summary>
    public string chooseFacialHairType(string agentName)
    {
        // The player test sits inside the loop, so a non-transforming player qualifies only when
        // that list has at least one element; a match never sets the flag back to false.
        foreach (RandomElement re in rnd.randomListTable["CanHaveFacialHairStyles"].elementList)
        {
            if (re.rName == hairType || (agent.isPlayer > 0 && agent.transforming == false))
            {
                canHaveFacialHair = true;
                break;
            }
        }

        if (canHaveFacialHair)
        {
            // With hasSetup true, the existing facialHairType is kept and only visibility is
            // refreshed below.
            if (hasSetup == false)
            {
                if (agent.agentName == "Werewolf")
                {
                    facialHairType = "Beard";
                }
                else
                {
                    // If the roll throws, both facial hair sprites are hidden and facialHairType
                    // keeps its earlier value.
                    try
                    {
                        facialHairType = rnd.RandomSelect("FacialHairStyles", "HairTypes");
                    }
                    catch
                    {
                        facialHair.gameObject.SetActive(false);
                        facialHairWB.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            facialHair.gameObject.SetActive(false);
            facialHairWB.gameObject.SetActive(false);
            facialHairType = "None";
        }

        // Final visibility depends on facialHairType alone and overrides the SetActive calls
        // above. For example, a Werewolf given "Beard" shows both the main and whole-body facial
        // hair.
        if (facialHairType == "None")
        {
            facialHair.gameObject.SetActive(false);
            facialHairWB.gameObject.SetActive(false);
        }
        else
        {
            facialHair.gameObject.SetActive(true);
            facialHairWB.gameObject.SetActive(true);
        }

        return facialHairType;
    }

    /// <summary>
    /// Rolls "&lt;agentName&gt;_HairColor" from "HairColors", falling back to "Brown" if the roll
    /// throws, and sets both hair and facial hair colors. With returnChosenColor false, hair types
    /// listed in NotHairStyles end up with a white tint.
    /// </summary>
    public Color32 chooseHairColor(string agentName, bool returnChosenColor)
    {
        string choiceName;
        try
        {
            choiceName = rnd.RandomSelect(agentName + "_HairColor", "HairColors");
        }
        catch
        {
            choiceName = "Brown";
        }

        // A name not listed here leaves hairColor unchanged, while hairColorName still takes the
        // rolled name.
        switch (choiceName)
        {
            case "White":
                {
                    hairColor = white;
                    break;
                }
            case "Black":
                {
                    hairColor = black;
                    break;
                }
            case "Grey":
                {
                    hairColor = grey;
                    break;
                }
            case "Brown":
                {
                    hairColor = brown;
                    break;
                }
            case "Blonde":
                {
                    hairColor = blonde;
                    break;
                }
            case "Orange":
                {
                    hairColor = orange;
                    break;
                }
            case "Red":
                {
                    hairColor = red;
                    break;
                }
            case "Green":
                {
                    hairColor = green;
                    break;
                }
            case "Blue":
                {
                    hairColor = blue;
                    break;
                }
            case "Purple":
                {
                    hairColor = purple;
                    break;
                }
            case "Pink":
                {
                    hairColor = pink;
                    break;
                }
        }
        hairColorName = choiceName;

        // Black and light-black skins force black hair unless the roll was grey. For example,
        // BlackSkin with a "Blonde" roll ends as black and "Black", while a "Grey" roll stays
        // grey.
        if (skinColorChoice == "BlackSkin" || skinColorChoice == "LightBlackSkin")
        {
            if (choiceName != "Grey")
            {
                hairColor = black;
                hairColorName = "Black";
            }
        }

        // Copied before the NotHairStyles override, so facial hair keeps the rolled color even
        // when the hair sprite is tinted white.
        facialHairColor = hairColor;
        facialHairColorName = hairColorName;

        if (returnChosenColor == false)
        {
            // A hair type found in NotHairStyles gets white and the name "White". For example, a
            // "Red" roll with such a type returns white, while facialHairColor stays red.
            foreach (RandomElement re in rnd.randomListTable["NotHairStyles"].elementList)
            {
                if (re.rName == hairType)
                {
                    hairColor = white;
                    hairColorName = "White";
                    break;
                }
            }
        }

        return hairColor;
    }

    /// <summary>
    /// Runs the rolls in dependency order. Skin comes first because the hair color rule reads it.
    /// Hair type comes next because facial hair, the head-piece check and NotHairStyles read it;
    /// facial hair and hair color follow. With hasSetup true, only facial hair visibility and the
    /// head-piece flag run, and the flag is not reset first, so it can turn on but not off.
    /// </summary>
    public void SetupFeatures()
    {
        if (hasSetup == false)
        {
            canHaveFacialHair = false;
            cantShowHairUnderHeadPiece = false;
            chooseSkinColor(agent.agentName);
            chooseHairType(agent.agentName);
        }

        chooseFacialHairType(agent.agentName);

        // Marks hair types that switch to their "_U" sprite when a head item with cantShowHair is
        // worn; UpdateAnim and SetWBSprites read this flag.
        foreach (RandomElement re in rnd.randomListTable["CantShowUnderHeadPiece"].elementList)
        {
            if (re.rName == hairType)
            {
                cantShowHairUnderHeadPiece = true;
                break;
            }
        }

        if (hasSetup == false)
        {
            chooseHairColor(agent.agentName, false);
        }

        // On a first setup, a local player stores its rolls in sessionDataBig at index isPlayer,
        // both as names and as Color32 values.
        if (agent.isPlayer > 0 && hasSetup == false && agent.localPlayer)
        {
            gc.sessionDataBig.hairType[agent.isPlayer] = hairType;
            gc.sessionDataBig.hairColor[agent.isPlayer] = hairColorName;
            gc.sessionDataBig.facialHairColor[agent.isPlayer] = facialHairColorName;
            gc.sessionDataBig.facialHairType[agent.isPlayer] = facialHairType;
            gc.sessionDataBig.skinColor[agent.isPlayer] = skinColorName;
            gc.sessionDataBig.hairColor32[agent.isPlayer] = hairColor;
            gc.sessionDataBig.facialHairColor32[agent.isPlayer] = facialHairColor;
            gc.sessionDataBig.skinColor32[agent.isPlayer] = skinColor;
        }

        // Any exception from SetRenderer is swallowed, so a failure here does not stop the rest of
        // setup.
        try
        {
            objectSprite.SetRenderer("Off");
        }
        catch
        {
        }
    }

    /// <summary>
    /// Applies a collider preset only when it differs from the current one, so it is cheap to call
    /// every frame. "Normal" centers a 0.4 square hitbox under a taller mouse box. "Dead" keeps the
    /// size but moves the hitbox down 0.3 and makes the mouse box wide and low. The item collider
    /// always copies the hitbox. Any other string changes no collider but is still recorded as
    /// current.
    /// </summary>
    public void ChangeHitBox(string myHitboxType)
    {
        if (hitBoxType != myHitboxType)
        {
            switch (myHitboxType)
            {
                case "Normal":
                    {
                        agent.agentHitbox.size = new Vector2(0.4f, 0.4f);
                        agent.agentHitbox.offset = Vector2.zero;
                        agent.agentMouseBox.mouseBoxCollider.size = new Vector2(0.44f, 0.72f);
                        agent.agentMouseBox.mouseBoxCollider.offset = new Vector2(0f, 0.02f);
                        agent.agentItemCollider.size = agent.agentHitbox.size;
                        agent.agentItemCollider.offset = agent.agentHitbox.offset;
                        break;
                    }
                case "Dead":
                    {
                        agent.agentHitbox.size = new Vector2(0.4f, 0.4f);
                        agent.agentHitbox.offset = new Vector2(0, -0.3f);
                        agent.agentMouseBox.mouseBoxCollider.size = new Vector2(0.7f, 0.5f);
                        agent.agentMouseBox.mouseBoxCollider.offset = new Vector2(0f, -0.24f);
                        agent.agentItemCollider.size = agent.agentHitbox.size;
                        agent.agentItemCollider.offset = agent.agentHitbox.offset;
                        break;
                    }
            }
            hitBoxType = myHitboxType;
        }
    }

    /// <summary>
    /// Per-frame visual state machine. It first reapplies directional sprites when a living agent's
    /// facing changes. It then takes one branch in priority order (dead, sleeping, tripped,
    /// dancing, boxed, walking, idle) to switch between part animators and the whole-body animator
    /// and to set animator parameters. wholeBodyMode carries the state between frames.
    /// </summary>
    public void UpdateAnim()
    {
        // Dead agents keep their last directional sprites, since the whole-body copy is shown
        // instead.
        if (agent.dead == false && prevDir != agent.playerDir)
        {
            prevDir = agent.playerDir;
            // Sprite names are style plus facing. For example, hairType "NormalHigh" facing "SE"
            // looks up "NormalHighSE".
            hair.SetSprite(hair.GetSpriteIdByName(hairType + agent.playerDir));
            facialHair.SetSprite(facialHair.GetSpriteIdByName(facialHairType + agent.playerDir));
            // An equipped head item takes precedence over the default one. Any exception here,
            // such as a missing inventory, leaves the head piece as it was and skips straight to
            // the eyes.
            try
            {
                if (agent.inventory.equippedArmorHead == null)
                {
                    // With no equipped head item, the default one is used, and with neither the
                    // piece is cleared. A lookup result of 0 for the default item also shows
                    // "Clear", except for the agentName "Cop", which shows id 0.
                    if (agent.inventory.defaultArmorHead == null)
                    {
                        headPiece.SetSprite("Clear");
                    }
                    else if (headPiece.GetSpriteIdByName(agent.inventory.defaultArmorHead.invItemName + agent.playerDir) == 0 && agent.agentName != "Cop")
                    {
                        headPiece.SetSprite("Clear");
                    }
                    else
                    {
                        headPiece.SetSprite(headPiece.GetSpriteIdByName(agent.inventory.defaultArmorHead.invItemName + agent.playerDir));
                        // behindHair puts the head piece at the hair's z. Otherwise it sits
                        // 0.000001 lower in z, so the two layers keep a fixed order either way.
                        if (agent.inventory.defaultArmorHead.behindHair)
                        {
                            headPieceTr.position = new Vector3(headPieceTr.position.x, headPieceTr.position.y, hairTR.position.z);
                        }
                        else
                        {
                            headPieceTr.position = new Vector3(headPieceTr.position.x, headPieceTr.position.y, hairTR.position.z - 0.000001f);
                        }
                        if (cantShowHairUnderHeadPiece && agent.inventory.defaultArmorHead.cantShowHair)
                        {
                            // Hair types flagged by CantShowUnderHeadPiece switch to their "_U"
                            // sprite under head items marked cantShowHair.
                            hair.SetSprite(hair.GetSpriteIdByName(hairType + agent.playerDir + "_U"));
                        }
                    }
                }
                else
                {
                    if (headPiece.GetSpriteIdByName(agent.inventory.equippedArmorHead.invItemName + agent.playerDir) == 0)
                    {
                        headPiece.SetSprite("Clear");
                    }
                    else
                    {
                        headPiece.SetSprite(headPiece.GetSpriteIdByName(agent.inventory.equippedArmorHead.invItemName + agent.playerDir));
                        if (agent.inventory.equippedArmorHead.behindHair)
                        {
                            headPieceTr.position = new Vector3(headPieceTr.position.x, headPieceTr.position.y, hairTR.position.z);
                        }
                        else
                        {
                            headPieceTr.position = new Vector3(headPieceTr.position.x, headPieceTr.position.y, hairTR.position.z - 0.000001f);
                        }
                        if (cantShowHairUnderHeadPiece && agent.inventory.equippedArmorHead.cantShowHair)
                        {
                            hair.SetSprite(hair.GetSpriteIdByName(hairType + agent.playerDir + "_U"));
                        }
                    }
                }
            }
            catch
            {
            }

            // Maps the facing to the list index built in StartSetup (N=0 to NW=7). An unknown
            // facing such as "X" stays at 0.
            int dirInt = 0;
            switch (agent.playerDir)
            {
                case "N":
                    {
                        dirInt = 0;
                        break;
                    }
                case "NE":
                    {
                        dirInt = 1;
                        break;
                    }
                case "E":
                    {
                        dirInt = 2;
                        break;
                    }
                case "SE":
                    {
                        dirInt = 3;
                        break;
                    }
                case "S":
                    {
                        dirInt = 4;
                        break;
                    }
                case "SW":
                    {
                        dirInt = 5;
                        break;
                    }
                case "W":
                    {
                        dirInt = 6;
                        break;
                    }
                case "NW":
                    {
                        dirInt = 7;
                        break;
                    }
            }

            // Eye expression priority: being bitten shows wide eyes, biting or being arrested
            // shows narrow eyes, and any other state shows normal eyes.
            if (agent.gettingBitByAgent != null)
            {
                eyes.SetSprite(eyes.GetSpriteIdByName(eyesWideStrings[dirInt]));
            }
            else if (agent.bitingAgent != null || agent.gettingArrestedByAgent != null)
            {
                eyes.SetSprite(eyes.GetSpriteIdByName(eyesNarrowStrings[dirInt]));
            }
            else
            {
                eyes.SetSprite(eyes.GetSpriteIdByName(eyesStrings[dirInt]));
            }
            // Facing away (N, NE or NW) hides the eyes, whatever expression was picked above.
            if (agent.playerDir == "NE" || agent.playerDir == "NW" || agent.playerDir == "N")
            {
                eyes.SetSprite(eyes.GetSpriteIdByName("Clear"));
            }
            head.SetSprite(head.GetSpriteIdByName(headStrings[dirInt]));
            body.SetSprite(body.GetSpriteIdByName(agentBodyStrings[dirInt]));
            // Agents still named "Playerr" use the "Generic" body for the facing instead of the
            // entry from agentBodyStrings.
            if (agent.agentName.Contains("Playerr"))
            {
                body.SetSprite(body.GetSpriteIdByName("Generic" + agent.playerDir));
            }

            // A living agent returns to the normal collider preset whenever its facing changes.
            ChangeHitBox("Normal");
        }

        // Saved so the end of the method can spot the frame on which the agent entered a
        // whole-body state.
        int prevWholeBodyMode = wholeBodyMode;

        // Dead agents are re-posed on entry, or when a dancing agent dies, because dancing used
        // different whole-body sprites. wholeBodyMode is held at 1 on every dead frame.
        if (agent.dead)
        {
            if (wholeBodyMode != 1 || (wholeBodyMode == 1 && agent.dancing == true))
            {
                headAnim.gameObject.SetActive(false);
                bodyAnim.gameObject.SetActive(false);
                armsAnim.gameObject.SetActive(false);
                legsAnim.gameObject.SetActive(false);
                bodyH.gameObject.SetActive(false);
                // A disappeared corpse keeps the whole-body animator off, except that the
                // fell-in-hole case below turns it back on.
                if (agent.disappeared == false)
                {
                    wholeBodyAnim.gameObject.SetActive(true);
                }
                SetWBSprites();

                // Mirrors the whole-body pose by the agent's z rotation. Angles from 90 up to, but
                // not including, 270 flip x, so 180 gives scale -1 while 45 or 270 give 1.
                if (agent.tr.eulerAngles.z >= 90 && agent.tr.eulerAngles.z < 270)
                {
                    wholeBodyAnim.transform.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    wholeBodyAnim.transform.localScale = new Vector3(1, 1, 1);
                }

                // Falling into a hole takes priority over arrest and plays at half speed.
                if (agent.fellInHole)
                {
                    wholeBodyAnim.gameObject.SetActive(true);
                    wholeBodyAnim.speed = 0.5f;
                    wholeBodyAnim.Play("Falling");
                }
                else if (agent.arrested)
                {
                    wholeBodyAnim.speed = 1f;
                    // Arrest plays "ArrestedJump" for a knocked-out agent and "Arrested"
                    // otherwise; both use the dead hitbox preset.
                    if (agent.knockedOut)
                    {
                        wholeBodyAnim.Play("ArrestedJump");
                    }
                    else
                    {
                        wholeBodyAnim.Play("Arrested");
                    }
                    ChangeHitBox("Dead");
                }
                else
                {
                    wholeBodyAnim.speed = 1f;
                    wholeBodyAnim.Play("Dead");
                    ChangeHitBox("Dead");
                }
            }
            wholeBodyMode = 1;
        }
        else if (agent.sleeping)
        {
            // Sleeping enters once and then stays, since nothing here repeats while wholeBodyMode
            // is 1.
            if (wholeBodyMode != 1)
            {
                wholeBodyMode = 1;
                headAnim.gameObject.SetActive(false);
                bodyAnim.gameObject.SetActive(false);
                armsAnim.gameObject.SetActive(false);
                legsAnim.gameObject.SetActive(false);
                bodyH.gameObject.SetActive(false);
                wholeBodyAnim.gameObject.SetActive(true);
                SetWBSprites();
                if (agent.tr.eulerAngles.z >= 90 && agent.tr.eulerAngles.z < 270)
                {
                    wholeBodyAnim.transform.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    wholeBodyAnim.transform.localScale = new Vector3(1, 1, 1);
                }
                wholeBodyAnim.speed = 1f;
                wholeBodyAnim.Play("Sleep");
                ChangeHitBox("Dead");
            }
        }
        else if (agent.tripped)
        {
            // Tripping also re-enters when a dancing agent trips, so the body-fly pose replaces
            // the dance.
            if (wholeBodyMode != 1 || (wholeBodyMode == 1 && agent.dancing == true))
            {
                wholeBodyMode = 1;
                headAnim.gameObject.SetActive(false);
                bodyAnim.gameObject.SetActive(false);
                armsAnim.gameObject.SetActive(false);
                legsAnim.gameObject.SetActive(false);
                bodyH.gameObject.SetActive(false);
                wholeBodyAnim.gameObject.SetActive(true);
                SetWBSprites();
                if (agent.tr.eulerAngles.z >= 90 && agent.tr.eulerAngles.z < 270)
                {
                    wholeBodyAnim.transform.localScale = new Vector3(-1, 1, 1);
                }
                else
                {
                    wholeBodyAnim.transform.localScale = new Vector3(1, 1, 1);
                }
                wholeBodyAnim.speed = 1f;
                wholeBodyAnim.Play("BodyFly");
                ChangeHitBox("Dead");
            }
        }
        else if (agent.dancing)
        {
            // Dancing re-enters after a trip. It is the one whole-body branch that leaves the
            // collider preset as it is.
            if (wholeBodyMode != 1 || (wholeBodyMode == 1 && agent.tripped == true))
            {
                wholeBodyMode = 1;
                headAnim.gameObject.SetActive(false);
                bodyAnim.gameObject.SetActive(false);
                armsAnim.gameObject.SetActive(false);
                legsAnim.gameObject.SetActive(false);
                bodyH.gameObject.SetActive(false);
                wholeBodyAnim.gameObject.SetActive(true);
                SetWBSprites();
                wholeBodyAnim.speed = 0.5f;
                wholeBodyAnim.Play("Dance");
            }
        }
        else if (agent.underBox || agent.statusEffects.justTempExitedBox)
        {
            // Inside a box, or just out of one, the part animators are hidden without showing the
            // whole-body copy, so the agent's sprites vanish. Setting mode 1 means the next normal
            // frame restores the parts.
            wholeBodyMode = 1;
            headAnim.gameObject.SetActive(false);
            bodyAnim.gameObject.SetActive(false);
            armsAnim.gameObject.SetActive(false);
            legsAnim.gameObject.SetActive(false);
            bodyH.gameObject.SetActive(false);
        }
        else if ((agent.walking || agent.chargingForward) && (agent.melee.chargingSpecialCharge == false) && (agent.tempDontMove == false || agent.isPlayer != 0))
        {
            // Walking needs movement or a forward charge and no special charge wind-up, and
            // tempDontMove is ignored for players. Coming out of a whole-body state restores the
            // part animators and sets the one-frame value 2.
            if (wholeBodyMode == 1)
            {
                wholeBodyMode = 2;
                headAnim.gameObject.SetActive(true);
                bodyAnim.gameObject.SetActive(true);
                armsAnim.gameObject.SetActive(true);
                legsAnim.gameObject.SetActive(true);
                wholeBodyAnim.gameObject.SetActive(false);
            }
            legsAnim.SetBool("Walking", true);
            headAnim.SetBool("Walking", true);
            // Operating while walking plays the operate arm loop at a fixed speed of 3 instead of
            // the arm swing.
            if (agent.isOperating)
            {
                armsAnim.SetBool("Operating", true);
                armsAnim.SetBool("Walking", false);
                armsAnim.speed = 3f;
            }
            else
            {
                armsAnim.SetBool("Operating", false);
                armsAnim.SetBool("Walking", true);
                armsAnim.speed = GetWalkSpeedAnim();
            }
            // Legs and head play faster the faster the agent moves, through GetWalkSpeedAnim.
            legsAnim.speed = GetWalkSpeedAnim();
            headAnim.speed = GetWalkSpeedAnim();

            // The blend value runs clockwise from E=0 to NE=1 in sevenths, and Dir2 from E=1 to
            // NE=8; for example, "S" gives 0.28571 (2/7) and 3. This order differs from the N=0
            // index used for sprite names, and an unknown facing sends 0 and 0.
            float animDir = 0;
            int dirInt = 0;
            switch (agent.playerDir)
            {
                case "E":
                    {
                        animDir = 0f;
                        dirInt = 1;
                        break;
                    }
                case "SE":
                    {
                        animDir = 0.14285f;
                        dirInt = 2;
                        break;
                    }
                case "S":
                    {
                        animDir = 0.28571f;
                        dirInt = 3;
                        break;
                    }
                case "SW":
                    {
                        animDir = 0.42857f;
                        dirInt = 4;
                        break;
                    }
                case "W":
                    {
                        animDir = 0.57142f;
                        dirInt = 5;
                        break;
                    }
                case "NW":
                    {
                        animDir = 0.71428f;
                        dirInt = 6;
                        break;
                    }
                case "N":
                    {
                        animDir = 0.85714f;
                        dirInt = 7;
                        break;
                    }
                case "NE":
                    {
                        animDir = 1f;
                        dirInt = 8;
                        break;
                    }
            }

            // Dir drives the legs as a float and Dir2 drives the arms as an integer.
            legsAnim.SetFloat("Dir", animDir);
            armsAnim.SetInteger("Dir2", dirInt);
            ChangeHitBox("Normal");
        }
        else
        {
            // The idle branch handles coming out of a whole-body state the same way the walking
            // branch does.
            if (wholeBodyMode == 1)
            {
                wholeBodyMode = 2;
                headAnim.gameObject.SetActive(true);
                bodyAnim.gameObject.SetActive(true);
                armsAnim.gameObject.SetActive(true);
                legsAnim.gameObject.SetActive(true);
                wholeBodyAnim.gameObject.SetActive(false);
            }

            // The Walking flags are reset only on a settled idle frame, not on the transition
            // frame where the mode is 2.
            if (wholeBodyMode == 0)
            {
                legsAnim.SetBool("Walking", false);
                armsAnim.SetBool("Walking", false);
                headAnim.SetBool("Walking", false);
            }

            // Winding up a special charge plays all three walk loops at speed 5 while standing.
            if (agent.melee.chargingSpecialCharge == true)
            {
                armsAnim.SetBool("Walking", true);
                armsAnim.speed = 5f;
                legsAnim.SetBool("Walking", true);
                legsAnim.speed = 5f;
                headAnim.SetBool("Walking", true);
                headAnim.speed = 5f;
            }
            else if (agent.isOperating)
            {
                armsAnim.SetBool("Operating", true);
                armsAnim.speed = 3f;
            }
            else if (wholeBodyMode == 0)
            {
                armsAnim.SetBool("Operating", false);
            }

            // While a speech bubble shows, the head's walk loop plays as talking. Dividing by
            // Time.timeScale offsets the slowdown of a scaled clock; for example, a timeScale of
            // 0.5 gives speed 10. At timeScale 0 the division is skipped so the speed stays
            // finite.
            if (agent.talkText != null && agent.talkText.go.activeSelf == true)
            {
                headAnim.SetBool("Walking", true);
                if (Time.timeScale != 0f)
                {
                    headAnim.speed = 5f / Time.timeScale;
                }
                else
                {
                    headAnim.speed = 5f;
                }
            }

            // The same talking loop plays for the agent in the dialogue box and for an agent that
            // is biting.
            if (gc.dialogueBox.talkingAgent == agent || agent.bitingAgent != null)
            {
                headAnim.SetBool("Walking", true);
                if (Time.timeScale != 0f)
                {
                    headAnim.speed = 5f / Time.timeScale;
                }
                else
                {
                    headAnim.speed = 5f;
                }
            }

            float animDir = 0;
            int dirInt = 0;
            switch (agent.playerDir)
            {
                case "E":
                    {
                        animDir = 0f;
                        dirInt = 1;
                        break;
                    }
                case "SE":
                    {
                        animDir = 0.14285f;
                        dirInt = 2;
                        break;
                    }
                case "S":
                    {
                        animDir = 0.28571f;
                        dirInt = 3;
                        break;
                    }
                case "SW":
                    {
                        animDir = 0.42857f;
                        dirInt = 4;
                        break;
                    }
                case "W":
                    {
                        animDir = 0.57142f;
                        dirInt = 5;
                        break;
                    }
                case "NW":
                    {
                        animDir = 0.71428f;
                        dirInt = 6;
                        break;
                    }
                case "N":
                    {
                        animDir = 0.85714f;
                        dirInt = 7;
                        break;
                    }
                case "NE":
                    {
                        animDir = 1f;
                        dirInt = 8;
                        break;
                    }
            }

            // Direction parameters are only sent on settled idle frames.
            if (wholeBodyMode == 0)
            {
                legsAnim.SetFloat("Dir", animDir);
                armsAnim.SetInteger("Dir2", dirInt);
            }

            ChangeHitBox("Normal");
        }

        // Entering a whole-body state from the normal state on this frame ends any interaction in
        // progress.
        if (prevWholeBodyMode == 0 && wholeBodyMode == 1 && agent.interactingAgent != null)
        {
            agent.StopInteraction();
        }

        // The transition value 2 lasts for this one frame only.
        if (wholeBodyMode == 2)
        {
            wholeBodyMode = 0;
        }

        // Refreshes the renderer on every facing change, dead or alive.
        if (curPlayerDir != agent.playerDir)
        {
            objectSprite.RefreshRenderer();
        }
        curPlayerDir = agent.playerDir;
    }

    /// <summary>
    /// Poses the whole-body copy from the main rig. The facing suffix is "S" for a living dancer,
    /// "E" when arrested and "SE" otherwise. Facial hair, head piece, eyes, head and body ids are
    /// looked up on the main-rig sprite and set on the whole-body sprite, so both must share sprite
    /// ids. Arms and legs copy the main parts' current ids.
    /// </summary>
    public void SetWBSprites()
    {
        if (agent.dancing && agent.dead == false)
        {
            hairWB.SetSprite(hairWB.GetSpriteIdByName(hairType + "S"));
            facialHairWB.SetSprite(facialHair.GetSpriteIdByName(facialHairType + "S"));
            headPieceWB.SetSprite(headPiece.GetSpriteIdByName(headPieceType + "S"));
            eyesWB.SetSprite(eyes.GetSpriteIdByName("EyesS"));
            headWB.SetSprite(head.GetSpriteIdByName("HeadS"));
            bodyWB.SetSprite(body.GetSpriteIdByName(agent.agentName + "S"));
            arm1WB.SetSprite(arm1.spriteId);
            arm2WB.SetSprite(arm2.spriteId);
            leg1WB.SetSprite(leg1.spriteId);
            leg2WB.SetSprite(leg2.spriteId);
        }
        else if (agent.arrested)
        {
            hairWB.SetSprite(hairWB.GetSpriteIdByName(hairType + "E"));
            facialHairWB.SetSprite(facialHair.GetSpriteIdByName(facialHairType + "E"));
            headPieceWB.SetSprite(headPiece.GetSpriteIdByName(headPieceType + "E"));
            if (agent.knockedOut)
            {
                eyesWB.SetSprite(eyes.GetSpriteIdByName("EyesNarrowE"));
            }
            else
            {
                eyesWB.SetSprite(eyes.GetSpriteIdByName("EyesDeadE"));
            }
            headWB.SetSprite(head.GetSpriteIdByName("HeadE"));
            bodyWB.SetSprite(body.GetSpriteIdByName(agent.agentName + "E"));
            arm1WB.SetSprite(arm1.spriteId);
            arm2WB.SetSprite(arm2.spriteId);
            leg1WB.SetSprite(leg1.spriteId);
            leg2WB.SetSprite(leg2.spriteId);
            // Arrest lays the whole-body container at 270 degrees, reaching it by name through
            // agent.wholeBody.
            agent.wholeBody.transform.FindChild("WholeBodyContainer").transform.eulerAngles = new Vector3(0, 0, 270f);
        }
        else
        {
            hairWB.SetSprite(hairWB.GetSpriteIdByName(hairType + "SE"));
            facialHairWB.SetSprite(facialHair.GetSpriteIdByName(facialHairType + "SE"));
            headPieceWB.SetSprite(headPiece.GetSpriteIdByName(headPieceType + "SE"));
            eyesWB.SetSprite(eyes.GetSpriteIdByName("EyesDeadSE"));
            headWB.SetSprite(head.GetSpriteIdByName("HeadSE"));
            bodyWB.SetSprite(body.GetSpriteIdByName(agent.agentName + "SE"));
            arm1WB.SetSprite(arm1.spriteId);
            arm2WB.SetSprite(arm2.spriteId);
            leg1WB.SetSprite(leg1.spriteId);
            leg2WB.SetSprite(leg2.spriteId);
        }
        // Corpses hide the whole-body held item; otherwise its visibility follows the main held
        // item's renderer.
        if (agent.dead)
        {
            heldItemWBRenderer.enabled = false;
        }
        else
        {
            heldItemWBRenderer.enabled = heldItemRenderer.enabled;
        }

        heldItemWB.SetSprite(heldItem.spriteId);

        if (agent.dancing)
        {
            // A dancing agent holding a projectile weapon tilts it to 295 degrees, mirrored on x
            // when facing SW or W. Other items copy the main held item's position unrotated. z
            // sits 0.00001 past arm1WB, so the item layers against that arm.
            if (agent.inventory.equippedWeapon.itemType == "WeaponProjectile")
            {
                if (agent.playerDir == "SW" || agent.playerDir == "W")
                {
                    heldItemWB.transform.localPosition = new Vector3(-heldItem.transform.localPosition.x, heldItem.transform.localPosition.y, arm1WB.transform.localPosition.z + 0.00001f);
                }
                else
                {
                    heldItemWB.transform.localPosition = new Vector3(heldItem.transform.localPosition.x, heldItem.transform.localPosition.y, arm1WB.transform.localPosition.z + 0.00001f);
                }
                heldItemWB.transform.localEulerAngles = new Vector3(0, 0, 295f);
            }
            else
            {
                heldItemWB.transform.localPosition = new Vector3(heldItem.transform.localPosition.x, heldItem.transform.localPosition.y, arm1WB.transform.localPosition.z + 0.00001f);
                heldItemWB.transform.localEulerAngles = Vector3.zero;
            }
            heldItemWB.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            // Poses other than dancing use a fixed grip at (0.08, -0.16) rotated 225 degrees,
            // keeping the current z.
            heldItemWB.transform.localPosition = new Vector3(0.08f, -0.16f, heldItemWB.transform.localPosition.z);
            heldItemWB.transform.localRotation = Quaternion.Euler(0, 0, 225f);
        }

        // Whole-body eyes are shown for an arrested, knocked-out agent, hidden for a sleeping or
        // knocked-out agent not under arrest, and shown again once the agent is awake. The
        // activeSelf checks avoid repeated SetActive calls.
        if ((agent.arrested && agent.knockedOut && eyesWBGO.activeSelf == false))
        {
            eyesWBGO.SetActive(true);
        }
        else if (agent.sleeping || agent.knockedOut)
        {
            if (eyesWBGO.activeSelf == true && agent.arrested == false)
            {
                eyesWBGO.SetActive(false);
            }
        }
        else if (agent.sleeping == false && agent.knockedOut == false && eyesWBGO.activeSelf == false)
        {
            eyesWBGO.SetActive(true);
        }

        // Follows the same head item rules as UpdateAnim, but with the whole-body facing suffix
        // and a z gap of 0.000002. An exception leaves the head pieces as they were.
        try
        {
            if (agent.inventory.equippedArmorHead != null)
            {
                if (agent.dancing && agent.dead == false)
                {
                    headPieceWB.SetSprite(headPieceWB.GetSpriteIdByName(agent.inventory.equippedArmorHead.invItemName + "S"));
                    if (cantShowHairUnderHeadPiece && agent.inventory.equippedArmorHead.cantShowHair)
                    {
                        hairWB.SetSprite(hairWB.GetSpriteIdByName(hairType + "S_U"));
                    }
                }
                else if (agent.arrested)
                {
                    headPieceWB.SetSprite(headPieceWB.GetSpriteIdByName(agent.inventory.equippedArmorHead.invItemName + "E"));
                    if (cantShowHairUnderHeadPiece && agent.inventory.equippedArmorHead.cantShowHair)
                    {
                        hairWB.SetSprite(hairWB.GetSpriteIdByName(hairType + "E_U"));
                    }
                }
                else
                {
                    headPieceWB.SetSprite(headPieceWB.GetSpriteIdByName(agent.inventory.equippedArmorHead.invItemName + "SE"));
                    if (cantShowHairUnderHeadPiece && agent.inventory.equippedArmorHead.cantShowHair)
                    {
                        hairWB.SetSprite(hairWB.GetSpriteIdByName(hairType + "SE_U"));
                    }
                }
                if (agent.inventory.equippedArmorHead.behindHair)
                {
                    headPieceWB.transform.position = new Vector3(headPieceWBTr.position.x, headPieceWBTr.position.y, hairWBTR.position.z);
                }
                else
                {
                    headPieceWB.transform.position = new Vector3(headPieceWBTr.position.x, headPieceWBTr.position.y, hairWBTR.position.z - 0.000002f);
                }
            }
            else
            {
            	// With no head item at all, the whole-body head piece is cleared.
            	if (agent.inventory.defaultArmorHead == null)
            	{
	                headPieceWB.SetSprite("Clear");
	            }
	            else
	            {                
                    if (agent.dancing && agent.dead == false)
                    {
                        headPieceWB.SetSprite(headPieceWB.GetSpriteIdByName(agent.inventory.defaultArmorHead.invItemName + "S"));
                        if (cantShowHairUnderHeadPiece && agent.inventory.defaultArmorHead.cantShowHair)
                        {
                            hairWB.SetSprite(hairWB.GetSpriteIdByName(hairType + "S_U"));
                        }
                    }
                    else if (agent.arrested)
                    {
                        headPieceWB.SetSprite(headPieceWB.GetSpriteIdByName(agent.inventory.defaultArmorHead.invItemName + "E"));
                        if (cantShowHairUnderHeadPiece && agent.inventory.defaultArmorHead.cantShowHair)
                        {
                            hairWB.SetSprite(hairWB.GetSpriteIdByName(hairType + "E_U"));
                        }
                    }
                    else
                    {
                        headPieceWB.SetSprite(headPieceWB.GetSpriteIdByName(agent.inventory.defaultArmorHead.invItemName + "SE"));
                        if (cantShowHairUnderHeadPiece && agent.inventory.defaultArmorHead.cantShowHair)
                        {
                            hairWB.SetSprite(hairWB.GetSpriteIdByName(hairType + "SE_U"));
                        }
                    }
                    if (agent.inventory.defaultArmorHead.behindHair)
                    {
                        headPieceWB.transform.position = new Vector3(headPieceWBTr.position.x, headPieceWBTr.position.y, hairWBTR.position.z);
                    }
                    else
                    {
                        headPieceWB.transform.position = new Vector3(headPieceWBTr.position.x, headPieceWBTr.position.y, hairWBTR.position.z - 0.000002f);
                    }
                }
            }
        }
        catch
        {
        }
        // Resets objectSprite.flashTime to 0 after every re-pose.
        objectSprite.flashTime = 0f;
    }

    /// <summary>
    /// Animator speed grows with physical speed relative to sprite scale: 1 + speed / scale.x. For
    /// example, speed 2 at scale 1 gives 3 and at scale 2 gives 2, while a still agent plays at 1.
    /// </summary>
    public float GetWalkSpeedAnim()
    {
        return 1f + 1f * agent.rb.velocity.magnitude / agent.agentSpriteTransform.localScale.x;
    }

    /// <summary>
    /// Contacts found by this machine's physics reach HitAgent with fromClient set to false.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        HitAgent(other.gameObject, false);
    }

    /// <summary>
    /// Resolves a contact with another agent's sprite or an item's image. Agent contacts can squash
    /// a shrunk agent, deal electric or charge damage, force a boxed or invisible agent out, or
    /// knock two corpses apart. Item contacts let a flying corpse knock items back. On a client,
    /// its own local agent also reports each effect to the server through CallCmdAgentTouchAgent.
    /// </summary>
    public void HitAgent(GameObject hitObject, bool fromClient)
    {
        if (hitObject.CompareTag("AgentSprite"))
        {
            // objectList filters out objects already handled, and no contact counts before loading
            // has completed.
            if (objectList.Contains(hitObject) == false && gc.loadComplete == true)
            {
                // client must wait to receive confirmation from server that this hit did or did not happen;
                if (gc.serverPlayer && agent.localPlayer == false && agent.isPlayer != 0 && fromClient == false)
                {
                    return;
                }

                // The ObjectSprite on the touched sprite leads to the agent that owns it.
                Agent hitAgent = hitObject.GetComponent<ObjectSprite>().agent;
                if (gc.multiplayerMode)
                {
                    // Multiplayer filters: the server ignores an NPC touching a remote player. A
                    // client ignores an NPC touching a non-local agent, and a remote player
                    // touching a non-local agent.
                    if (gc.serverPlayer && agent.isPlayer == 0 && hitAgent.isPlayer > 0 && hitAgent.localPlayer == false)
                    {
                        return;
                    }

                    if (gc.serverPlayer == false && agent.isPlayer == 0 && hitAgent.localPlayer == false)
                    {
                        return;
                    }

                    if (gc.serverPlayer == false && agent.isPlayer > 0 && agent.localPlayer == false && hitAgent.localPlayer == false)
                    {
                        return;
                    }
                }

                // Squash: a full-size agent that walks or charges into a shrunk agent that is
                // alive or has just died damages it. The flag then blocks electric and charge
                // damage for the same contact, and two freeze frames play only when a local player
                // is involved.
                bool squashedShrunk = false;
                if (hitAgent.shrunk && !agent.shrunk)
                {
                    if (agent.walking || agent.chargingForward)
                    {
                        if (!hitAgent.dead || hitAgent.justDied)
                        {
                            hitAgent.Damage(agent, fromClient);
                            gc.ScreenShake(0.25f, 160f, Vector2.zero, agent);
                            if ((agent.isPlayer > 0 && agent.localPlayer == true) || (hitAgent.isPlayer > 0 && hitAgent.localPlayer == true))
                            {
                                gc.FreezeFrames(2);
                            }
                            gc.spawnerMain.SpawnNoise(transform.position, 1f, null, null, agent);
                            if (gc.serverPlayer == false && agent.localPlayer)
                            {
                                agent.objectMult.CallCmdAgentTouchAgent(hitAgent.objectNetID);
                            }
                            squashedShrunk = true;
                        }
                    }
                }

                // ElectroTouch hits living, non-disappeared agents with a knockback of
                // damagedAmount × 20, so 10 damage gives 200. The stronger shake plays for 20 or
                // more damage or a kill.
                if (!squashedShrunk && agent.statusEffects.hasStatusEffect("ElectroTouch"))
                {
                    if (!hitAgent.dead || hitAgent.justDied)
                    {
                        if (!hitAgent.disappeared)
                        {
                            hitAgent.Damage(agent, fromClient);
                            hitAgent.movement.KnockBackBullet(agent.go, hitAgent.damagedAmount * 20, true, agent);
                            if ((agent.isPlayer > 0 && agent.localPlayer == true) || (hitAgent.isPlayer > 0 && hitAgent.localPlayer == true))
                            {
                                if (hitAgent.damagedAmount >= 20)
                                {
                                    gc.ScreenShake(0.25f, 160, Vector2.zero, agent);
                                }
                                else if(hitAgent.justDied)
                                {
                                    gc.ScreenShake(0.25f, 160, Vector2.zero, agent);
                                }
                                else
	                            {
                                    gc.ScreenShake(0.2f, 80, Vector2.zero, agent);
	                            }
                                gc.FreezeFrames(1);
                            }
                            gc.audioHandler.Play(agent, "ElectroZap");
                            gc.spawnerMain.SpawnNoise(transform.position, 1f, null, null, agent);
                            if (gc.serverPlayer == false && agent.localPlayer)
                            {
                                agent.objectMult.TempDisableNetworkTransform(hitAgent);
                                agent.objectMult.CallCmdAgentTouchAgent(hitAgent.objectNetID);
                            }
                        }
                    }
                }
                else if (!squashedShrunk && agent.chargingForward)
                {
                    // Charge hits skip ghosts and disappeared agents and knock the target at
                    // either -45 or -135 degrees with force speed × 20, so a speed of 6 gives 120.
                    if (!hitAgent.dead || hitAgent.justDied)
                    {
                        if (!hitAgent.disappeared && !hitAgent.ghost)
                        {
                            hitAgent.Damage(agent, fromClient);
                            hitAgent.movement.KnockBackSpecificAngleFromPoint(agent.go, agent.rb.velocity.magnitude * 20f, gc.Choose(-45f, -135f), agent);
                            if ((agent.isPlayer > 0 && agent.localPlayer == true) || (hitAgent.isPlayer > 0 && hitAgent.localPlayer == true))
                            {
                                gc.ScreenShake(0.25f, 160, Vector2.zero, agent);
                                gc.FreezeFrames(1);
                            }
                            gc.audioHandler.Play(agent, "MeleeHitAgentSmall");
                            gc.spawnerMain.SpawnNoise(transform.position, 1f, null, null, agent);
                            if (gc.serverPlayer == false && agent.localPlayer)
                            {
                                agent.objectMult.TempDisableNetworkTransform(hitAgent);
                                agent.objectMult.CallCmdAgentTouchAgent(hitAgent.objectNetID);
                            }
                        }
                    }
                }

                // Runs whatever the damage result was. An awake agent that is Hateful or Annoyed
                // toward a boxed or invisible agent forces it out, as does a Neutral one with
                // modProtectsProperty above 0; the noise is spawned at the revealed agent.
                if (hitAgent.underBox || hitAgent.invisible)
                {
                    string hitRel = agent.relationships.GetRel(hitAgent);
                    if (agent.sleeping == false && (hitRel == "Hateful" || hitRel == "Annoyed" || ((hitRel == "Neutral") && agent.modProtectsProperty > 0)))
                    {
                        hitAgent.statusEffects.ExitBox(true);
                        gc.spawnerMain.SpawnNoise(hitAgent.tr.position, 1f, null, null, hitAgent);
                        if (gc.serverPlayer == false && agent.localPlayer)
                        {
                            agent.objectMult.CallCmdAgentTouchAgent(hitAgent.objectNetID);
                        }
                    }
                }

                // Corpse collisions: a dead agent moving faster than 4 knocks another visible
                // corpse with force speed / 4 × 50, so speed 8 gives 100. Both objectLists record
                // the pair, so the knock happens once until the lists are cleared.
                if (agent.dead)
                {
                    if (agent.rb.velocity.magnitude > 4f && hitAgent.dead && hitAgent.disappeared == false)
                    {
                        objectList.Add(hitObject);
                        hitAgent.agentHitboxScript.objectList.Add(this.gameObject);
                        hitAgent.movement.KnockBack(agent.go, (agent.rb.velocity.magnitude / 4f) * 50f, agent);
                    }
                }
            }
        }
        else if (hitObject.CompareTag("ItemImage"))
        {
            // A flying corpse knocks items only on the server, only after Update has cleared
            // dontHitItems, and once per item. The force is speed / 4 × 100, so speed 8 gives 200.
            if (objectList.Contains(hitObject) == false && agent.dead == true && agent.disappeared == false)
            {
                if (agent.rb.velocity.magnitude > 4f && dontHitItems == false && gc.serverPlayer == true)
                {
                    objectList.Add(hitObject);
                    Item hitItem = hitObject.GetComponent<ObjectSprite>().item;
                    if (hitItem.itemHitbox.objectList.Contains(hitObject) == false)
                    {
                        hitItem.itemHitbox.objectList.Add(hitItem.itemHitbox.gameObject);
                        hitItem.movement.KnockBack(agent.gameObject, (agent.rb.velocity.magnitude / 4f) * 100f, agent);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Server-side separation of two overlapping NPCs. Both must be alive and awake, not being
    /// bitten or arrested, not battling or fleeing, and have a first goal that is neither Guard nor
    /// Interact. The Goals.Count checks come before Goals[0], so an empty goal list ends the test
    /// without an index error.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("AgentSprite"))
        {
            if (agent.isPlayer == 0 && agent.ghost == false && gc.serverPlayer == true)
            {
                Agent hitAgent = other.GetComponent<ObjectSprite>().agent;
                if (hitAgent.isPlayer == 0 && hitAgent.dead == false && agent.dead == false && hitAgent.sleeping == false && agent.sleeping == false && hitAgent.gettingBitByAgent == false && agent.gettingBitByAgent == false && hitAgent.gettingArrestedByAgent == false && agent.gettingArrestedByAgent == false
                    && agent.mostRecentGoal != "Battle" && hitAgent.mostRecentGoal != "Battle" && (agent.mostRecentGoal != "Flee" && hitAgent.mostRecentGoal != "Flee") && (agent.mostRecentGoal != "FleeDanger" && hitAgent.mostRecentGoal != "FleeDanger")
                    && hitAgent.brain.Goals.Count > 0 && agent.brain.Goals.Count > 0 && hitAgent.brain.Goals[0].goalName != "Guard" && agent.brain.Goals[0].goalName != "Guard"
                    && hitAgent.brain.Goals[0].goalName != "Interact" && agent.brain.Goals[0].goalName != "Interact")
                {
                    // Normally both agents get a bump of 0.7. If this agent was just knocked or is
                    // stopped by a door, it still gets 0.7, but the other agent gets 10.
                    if (agent.justKnocked > 0 || agent.blockedByDoor != null)
                    {
                        agent.movement.KnockBackBump(hitAgent, 0.7f, hitAgent); // thowing people they've been lifting against door
                        hitAgent.movement.KnockBackBump(agent, 10f, agent);
                    }
                    else
                    {
                        agent.movement.KnockBackBump(hitAgent, 0.7f, hitAgent);
                        hitAgent.movement.KnockBackBump(agent, 0.7f, agent);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs UpdateAnim every frame, then manages a corpse's item-hit window. While dontHitItems is
    /// true, nothing changes until the body first slows to 4 or less; then objectList is cleared
    /// and item hits are enabled. For example, a corpse launched at 9 knocks no items on that
    /// flight and can only do so on a later move above 4.
    /// </summary>
    void Update()
    {
        UpdateAnim();
        if (agent.dead && dontHitItems)
        {
            if (agent.rb.velocity.magnitude <= 4f)
            {
                objectList.Clear();
                dontHitItems = false;
            }
        }
    }
}
