/*
 * Holds session-wide data that must outlive scene loads: settings, per-player appearance, Twitch
 * options, text lists, unlock lists, high scores, diamond counts and chunk objects. Awake does
 * nothing, so setup waits until RealAwake is called. The first instance to get that call becomes
 * the static sessionDataBig, is kept across scenes and allocates every array and list field. Any
 * later instance destroys its own GameObject instead. RetrieveInitialStats copies one player's
 * stored appearance onto that player's Agent, and SkillPoints adds diamonds here on each level-up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SessionDataBig : MonoBehaviour
{

    /// <summary>
    /// The one kept instance. It stays null until the first RealAwake call; after that, other
    /// copies compare themselves against it and remove themselves.
    /// </summary>
    public static SessionDataBig sessionDataBig;

    /// <summary>
    /// RealAwake sets this, including on copies that are about to be destroyed.
    /// </summary>
    public bool loaded;

    /// <summary>
    /// Store sets this to true.
    /// </summary>
    public bool gotData;
    public int checkedNewBuild;
    public string latestDevlog;

    public bool startedGame;
    public bool passedAttract;

    public bool coopMode;
    public bool musicOn;

    public int curLevel;

    public string newCharacter;
    public string newCharacter2;

    /// <summary>
    /// Per-player appearance, indexed by player number, so RetrieveInitialStats reads slot 1 or 2.
    /// RealAwake sizes each array to 10 entries.
    /// </summary>
    public string[] hairType;
    public string[] hairColor;
    public string[] facialHairColor;
    public string[] facialHairType;
    public string[] skinColor;

    /// <summary>
    /// Colour values that go with the name arrays above, using the same player indexing.
    /// </summary>
    public Color32[] hairColor32;
    public Color32[] facialHairColor32;
    public Color32[] skinColor32;

    /// <summary>
    /// RealAwake sizes each of these to 2 by 50.
    /// </summary>
    public string[,] CSskinColor;
    public string[,] CShairColor;
    public string[,] CSfacialHairColor;

    public Color32[,] CSskinColor32;
    public Color32[,] CShairColor32;
    public Color32[,] CSfacialHairColor32;

    public string[,] CShairType;
    public string[,] CSfacialHairType;

    /// <summary>
    /// RealAwake gives each of these 50 entries.
    /// </summary>
    public bool[] CSarmorBehindHair;
    public bool[] CScantShowHair;

    public string player1Controller;
    public string player2Controller;

    public string lightingType;

    public int musicVolume;
    public int SFXVolume;

    public bool screenShakeDisabled;
    public bool freezeFramesDisabled;
    public bool damageNumbersDisabled;
    public bool objectGlowDisabled;
    public bool autoSortInventory;
    public bool bloodEnabled;

    public string splitScreenMode;

    public bool vSyncEnabled;
    public int monitorNum;

    public float cameraSpeedKeyboard;
    public float cameraSpeedG1;
    public float cameraSpeedG2;

    public int vibrationG1;
    public int vibrationG2;

    public string buttonImagesG1;
    public string buttonImagesG2;

    public int resNum;

    public bool fullScreen;

    public string minimapSetting;

    public bool twitchOn;
    public string twitchName;
    public string twitchChannel;
    public string twitchOAuth;

    public int twitchVoteDuration;

    public bool twitchTraits;
    public bool twitchLevelFeelings;
    public bool twitchRewards;

    public bool fanTranslationsOn;

    public string proTipText;
    public string generatingFloorText;

    public ControllerScheme player1Keyboard;
    public ControllerScheme player1Gamepad;
    public ControllerScheme player2Gamepad;

    public List<string> proTips;
    public List<string> earlyProTips;

    public bool finishedEarlyProTips;

    public List<string> musicTracks;

    public bool loadedDialogue;
    public List<DialogueType> dialogueTypes;

    public List<string> challenges;

    public List<string> loadouts1;
    public List<string> loadouts2;
    public List<string> loadouts3;
    public List<string> loadouts4;

    public List<Unlock> unlocks;
    public List<Unlock> homeBaseUnlocks;
    public List<Unlock> agentUnlocks;
    public List<Unlock> bigQuestUnlocks;
    public List<Unlock> challengeUnlocks;
    public List<Unlock> floorUnlocks;
    public List<Unlock> itemUnlocks;
    public List<Unlock> loadoutUnlocks;
    public List<Unlock> achievementUnlocks;
    public List<Unlock> traitUnlocks;

    public List<HighScore> highScores;

    public int totalDeaths;

    /// <summary>
    /// Indexed by agent.isPlayer. SkillPoints adds 3 for each level gained, and RealAwake sizes the
    /// array to 10.
    /// </summary>
    public int[] diamonds;

    public string nextLevelType;

    public bool extraLifeMode;

    public List<GameObject> chunkList;

    /// <summary>
    /// Left empty, so setup happens only when RealAwake is called and not when the object is
    /// created.
    /// </summary>
    void Awake()
    {

    }

    public void RealAwake()
    {
        // This is set before the singleton check, so a duplicate also reports loaded just before
        // it is destroyed.
        loaded = true;

        if (sessionDataBig == null)
        {
            // Keeping the object through scene loads is what lets this data last for the whole
            // session.
            DontDestroyOnLoad(gameObject);
            sessionDataBig = this;

            // Allocation happens only for the instance that becomes the singleton. A second
            // RealAwake on that instance matches neither branch and leaves its data intact.
            hairType = new string[10];
            hairColor = new string[10];
            facialHairColor = new string[10];
            facialHairType = new string[10];
            skinColor = new string[10];

            hairColor32 = new Color32[10];
            facialHairColor32 = new Color32[10];
            skinColor32 = new Color32[10];

            CShairType = new string[2, 50];
            CShairColor = new string[2, 50];
            CSfacialHairColor = new string[2, 50];
            CSfacialHairType = new string[2, 50];
            CSskinColor = new string[2, 50];

            CShairColor32 = new Color32[2, 50];
            CSfacialHairColor32 = new Color32[2, 50];
            CSskinColor32 = new Color32[2, 50];

            CSarmorBehindHair = new bool[50];
            CScantShowHair = new bool[50];

            diamonds = new int[10];

            proTips = new List<string>();
            earlyProTips = new List<string>();
            musicTracks = new List<string>();
            dialogueTypes = new List<DialogueType>();
            challenges = new List<string>();
            loadouts1 = new List<string>();
            loadouts2 = new List<string>();
            loadouts3 = new List<string>();
            loadouts4 = new List<string>();

            unlocks = new List<Unlock>();
            homeBaseUnlocks = new List<Unlock>();
            agentUnlocks = new List<Unlock>();
            bigQuestUnlocks = new List<Unlock>();
            challengeUnlocks = new List<Unlock>();
            floorUnlocks = new List<Unlock>();
            itemUnlocks = new List<Unlock>();
            loadoutUnlocks = new List<Unlock>();
            achievementUnlocks = new List<Unlock>();
            traitUnlocks = new List<Unlock>();

            highScores = new List<HighScore>();

            chunkList = new List<GameObject>();

            // GameController.gameController must already exist when RealAwake is called.
            if (GameController.gameController.debugMode)
            {
                minimapSetting = "AlwaysOn";
            }
        }
        //if one already exists, make this one just disappear
        else if (sessionDataBig != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {

    }

    public void Store()
    {
        gotData = true;
    }


    public void RetrieveStuff()
    {


    }




    /// <summary>
    /// playerNum must be 1 or 2; any other value leaves ags null and the first member access
    /// throws. The method copies the colour names, colour values and hair types from slot playerNum
    /// onto the agent's hitbox script. It then marks the script as set up and has the inventory
    /// choose a weapon.
    /// </summary>
    public void RetrieveInitialStats(int playerNum)
    {
        Agent ags = null;
        if (playerNum == 1)
        {
            ags = GameController.gameController.playerAgent;
        }
        else if (playerNum == 2)
        {
            ags = GameController.gameController.playerAgent2;
        }

        ags.agentHitboxScript.skinColorName = skinColor[playerNum];
        ags.agentHitboxScript.hairColorName = hairColor[playerNum];
        ags.agentHitboxScript.facialHairColorName = facialHairColor[playerNum];

        ags.agentHitboxScript.skinColor = skinColor32[playerNum];
        ags.agentHitboxScript.hairColor = hairColor32[playerNum];
        ags.agentHitboxScript.facialHairColor = facialHairColor32[playerNum];

        ags.agentHitboxScript.hairType = hairType[playerNum];
        ags.agentHitboxScript.facialHairType = facialHairType[playerNum];

        ags.agentHitboxScript.hasSetup = true;

        ags.inventory.ChooseWeapon();
    }

}
