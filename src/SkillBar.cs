/*
 * Drives one player's skill-point bar in the HUD: a static background, a dynamic fill whose x
 * scale shows progress within the current level, a level number, a points text and a queue of
 * floating point-change messages. RealAwake finds every part by child name and registers the bar
 * on its Agent, and it must run before RealStart, which sets the first fill and text. After each
 * award, SkillPoints calls StartChange, StartAnim and UpdateSkillText. Every tick, UpdateStuff
 * eases the fill toward the ratio computed from sessionData unless a level-up flash has set
 * noChanges. SkillBarDynamicText reports the end of each message animation so the next queued
 * message can play.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class SkillBar : MonoBehaviour
{
    GameController gc;
    /// <summary>
    /// Pending messages and their colours, kept in step with each other. Entry 0 is the message on
    /// screen, and it is removed only when its animation ends.
    /// </summary>
    public List<string> DynamicTextQueue = new List<string>();
    public List<Color32> ColorQueue= new List<Color32>();
    Agent agent;
    public GameObject face;
    Text skillText;
    public Text skillBarDynamicText;
    Text skillBarLevelNum;
    /// <summary>
    /// SkillBarChange clears this once the fill is within 0.001 of its target; the easing itself
    /// does not check it.
    /// </summary>
    public bool skillBarChanging;
    public bool skillBar2Changing;

    public Image skillBarStaticImage;
    public Color skillBarStaticColor;

    public GameObject skillBarDynamic;
    public Image skillBarDynamicImage;
    public Color skillBarDynamicColor;

    public GameObject skillBarDynamic2;
    public Image skillBarDynamic2Image;
    public Color skillBarDynamic2Color;

    public Transform dTr;
    public Transform dTr2;
    public float skillBar2ChangeTime;

    public Sprite skillBarYellowSprite;
    public Sprite skillBarOrangeSprite;
    public Sprite skillBarRedSprite;
    public Animator animator;
    /// <summary>
    /// While this is true, UpdateStuff skips the fill easing. It stays set for the whole of a
    /// level-up flash.
    /// </summary>
    public bool noChanges;
    // Use this for initialization
    void Awake()
    {
        gc = GameController.gameController;
    }

    public void RealAwake()
    {
        gc = GameController.gameController;

        skillBarStaticImage = transform.FindChild("SkillBarStatic").GetComponent<Image>();
        // Base colours are cached here so SetBarNormal can restore them after SetBarWhite.
        skillBarStaticColor = skillBarStaticImage.color;

        skillBarDynamic = transform.FindChild("SkillBarDynamic").gameObject;
        skillBarDynamicImage = transform.FindChild("SkillBarDynamic").GetComponent<Image>();
        skillBarDynamicColor = skillBarDynamicImage.color;

        dTr = skillBarDynamic.transform;

        skillText = transform.FindChild("SkillBarText").GetComponent<Text>();
        skillBarLevelNum = transform.parent.transform.FindChild("SkillBarLevelNum").GetComponent<Text>();
        skillBarDynamicText = transform.FindChild("SkillBarDynamicTextHolder").transform.FindChild("SkillBarDynamicText").transform.FindChild("Text").GetComponent<Text>();
        // The Agent comes from the NonClickableGUI parent. The bar registers itself as
        // agent.skillBar, which SkillPoints uses to reach it.
        agent = transform.GetComponentInParent<NonClickableGUI>().agent;
        face = transform.GetChild(0).gameObject;
        agent.skillBar = this;

        skillBarYellowSprite = Resources.Load<Sprite>("SkillBarYellow");
        skillBarOrangeSprite = Resources.Load<Sprite>("HealthBarOrange");
        skillBarRedSprite = Resources.Load<Sprite>("SkillBarRed");

        animator = transform.FindChild("SkillBarDynamicTextHolder").transform.FindChild("SkillBarDynamicText").GetComponent<Animator>();
        // For player 2, the message text is right-aligned and its two parent holders are moved to
        // fixed x offsets.
        if (agent.isPlayer == 2)
        {
            skillBarDynamicText.alignment = TextAnchor.UpperRight;
            Transform thing = skillBarDynamicText.transform.parent.transform.parent.transform;
            thing.localPosition = new Vector3(-202.1f, thing.localPosition.y, thing.localPosition.z);

            Transform thing2 = skillBarDynamicText.transform.parent.transform;
            thing2.localPosition = new Vector3(245f, thing2.localPosition.y, thing2.localPosition.z);
        }
    }

    void Start()
    {

    }

    public void RealStart()
    {
        SetSkillBar();
        UpdateSkillText();
    }

    public void StartChange(bool newLevel)
    {
        // A level-up sets noChanges first, so the fill stays where SkillPoints left it while it
        // flashes; the coroutine clears the flag afterwards.
        if (newLevel)
        {
            noChanges = true;
        }
        skillBarChanging = true;
        StartCoroutine(SkillBarFlash(newLevel));
    }

    /// <summary>
    /// One white frame, then back to normal. On a level-up, 15 more white/normal pairs follow,
    /// about 31 frames in all, before noChanges is cleared and easing resumes.
    /// </summary>
    public IEnumerator SkillBarFlash(bool newLevel)
    {
        SetBarWhite();
        yield return null;
        SetBarNormal();
        if (newLevel)
        {
            for (int i = 0; i < 15; i++)
            {
                yield return null;
                SetBarWhite();
                yield return null;
                SetBarNormal();
            }
            noChanges = false;
        }
    }

    public void SetBarWhite()
    {
        // Clearing the sprites makes both images draw as plain white rectangles.
        skillBarStaticImage.sprite = null;
        skillBarDynamicImage.sprite = null;

        skillBarStaticImage.color = Color.white;
        skillBarDynamicImage.color = Color.white;
    }

    public void SetBarNormal()
    {
        skillBarStaticImage.color = skillBarStaticColor;
        skillBarDynamicImage.color = skillBarDynamicColor;

        // Puts the red sprite on the background and the yellow one on the fill, whatever sprites
        // they had before the flash.
        skillBarStaticImage.sprite = skillBarRedSprite;
        skillBarDynamicImage.sprite = skillBarYellowSprite;
    }

    public void UpdateSkillText()
    {
        // Shows cumulative points against the cumulative threshold for the current level. For
        // example, level 2 with 2000 points reads 2000/3000.
        int skillLevelNum = gc.sessionData.skillLevel[agent.isPlayer];
        int SkillPoints = gc.sessionData.skillPoints[agent.isPlayer];
        int pointsForLevel = agent.skillPoints.findLevelThreshold(skillLevelNum);
        skillText.text = gc.nameDB.GetName("SkillPoints", "Interface") + ": " + SkillPoints + "/" + pointsForLevel;
        skillBarLevelNum.text = "" + skillLevelNum;
    }

    public void StartAnim(int myPoints, string pointsType, Color32 myColor)
    {
        // Labels the change with the localized name of pointsType. Zero and positive values get an
        // explicit '+', and negative ones keep their own '-': 50 gives " +50" and -40 gives "
        // -40".
        string myText = gc.nameDB.GetName(pointsType, "Interface");
        if (myPoints >= 0)
        {
            myText += " +" + myPoints;
        }
        else
        {
            myText += " " + myPoints;
        }

        // Only an empty queue starts playing at once. Otherwise the message waits until
        // TextAnimationEnded reaches it.
        if (DynamicTextQueue.Count == 0)
        {
            DynamicTextQueue.Add(myText);
            ColorQueue.Add(myColor);
            skillBarDynamicText.text = myText;
            skillBarDynamicText.color = myColor;
            if (agent.isPlayer == 1)
            {
                // Restarting the state at normalized time 0 replays the animation even when the
                // animator is already in that state.
                agent.skillBar.animator.Play("SkillPoints", -1, 0);
            }
            else
            {
                agent.skillBar.animator.Play("SkillPoints2", -1, 0);
            }
        }
        else
        {
            DynamicTextQueue.Add(myText);
            ColorQueue.Add(myColor);
        }
    }

    public void TextAnimationEnded()
    {
        // Drops the finished head entry, so the queue must not be empty when this is called.
        DynamicTextQueue.RemoveAt(0);
        ColorQueue.RemoveAt(0);
        if (DynamicTextQueue.Count > 0)
        {
            skillBarDynamicText.text = DynamicTextQueue[0];
            skillBarDynamicText.color = ColorQueue[0];
            if (agent.isPlayer == 1)
            {
                agent.skillBar.animator.Play("SkillPoints", -1, 0);
            }
            else
            {
                agent.skillBar.animator.Play("SkillPoints2", -1, 0);
            }
        }
    }

    public void SetSkillBar()
    {
        int skillLevelNum = gc.sessionData.skillLevel[agent.isPlayer];
        int SkillPoints = gc.sessionData.skillPoints[agent.isPlayer];
        int pointsForLevel = agent.skillPoints.findLevelThreshold(skillLevelNum);
        int pointsForLevelBefore = agent.skillPoints.findLevelThreshold(skillLevelNum - 1);

        // Progress inside the current level. At level 2 the thresholds are 1000 and 3000, so 2000
        // points gives (2000-1000)/(3000-1000) = 0.5.
        float ratio = ((float)(SkillPoints - pointsForLevelBefore) / ((float)(pointsForLevel - pointsForLevelBefore)));

        dTr.localScale = new Vector3(ratio, dTr.localScale.y, dTr.localScale.z);
    }

    public void SkillBarChange()
    {
        int skillLevelNum = gc.sessionData.skillLevel[agent.isPlayer];
        int SkillPoints = gc.sessionData.skillPoints[agent.isPlayer];
        int pointsForLevel = agent.skillPoints.findLevelThreshold(skillLevelNum);
        int pointsForLevelBefore = agent.skillPoints.findLevelThreshold(skillLevelNum - 1);

        float ratio = ((float)(SkillPoints - pointsForLevelBefore) / ((float)(pointsForLevel - pointsForLevelBefore)));

        // Each tick covers 20% of the remaining gap. Going from 0 toward 0.5 gives 0.1, then 0.18,
        // then 0.244, approaching the target without overshooting.
        dTr.localScale = new Vector3(Mathf.Lerp(dTr.localScale.x, ratio * 1f, .2f), dTr.localScale.y, dTr.localScale.z);

        if (dTr.localScale.x <= (ratio * 1f) + .001f)
        {
            if (dTr.localScale.x >= (ratio * 1f) - .001f)
            {
                skillBarChanging = false;
            }
        }

        // A scale below zero is clamped to 0.
        if (dTr.localScale.x < 0)
        {
            dTr.localScale = new Vector3(0, dTr.localScale.y, dTr.localScale.z);
        }
    }

    public void UpdateStuff()
    {
        if (!noChanges && gc.gameEventsStarted)
        {
            SkillBarChange();
        }
    }

    void Update()
    {
        // At low time scales FixedUpdate runs rarely, so the bar updates every frame instead. For
        // any time scale, exactly one of Update and FixedUpdate drives it.
        if (Time.timeScale <= .2f)
        {
            UpdateStuff();
        }
    }

    void FixedUpdate()
    {
        if (Time.timeScale > .2f)
        {
            UpdateStuff();
        }
    }
}
