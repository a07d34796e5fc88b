/*
 * Types a dialogue line into a UI text box during cinematics and shows a portrait of the speaking
 * agent beside it. The portrait is assembled from sprites and tints taken from the agent's skin,
 * hair, clothing and head armour. ShowText is a coroutine that builds the portrait, then reveals
 * the line one character at a time. Update reads the cinematic player's interact input: a press
 * during the crawl sets moveTextToEnd to skip it, and a press after the crawl sets finished.
 * FixedUpdate grows the portrait back from zero scale when the speaker changes. Start caches the
 * child references and gc, which the other methods rely on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Rewired;

public class DialogueBox : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so every method that reads it depends on Start having run first.
    /// </summary>
    GameController gc;

    public Text myText;
    /// <summary>
    /// True only while ShowText's reveal loop runs. Update uses it to decide whether a press skips
    /// the crawl or marks the line finished.
    /// </summary>
    public bool writingText;
    /// <summary>
    /// Set by Update during the crawl. ShowText then breaks out of its loop, writes the whole line
    /// and clears the flag.
    /// </summary>
    public bool moveTextToEnd;

    public GameObject slotAgent;
    public Text slotAgentText;
    public Agent talkingAgent;
    /// <summary>
    /// Speaker of the last completed line. ShowText compares it with the new speaker to decide
    /// whether to play the zoom.
    /// </summary>
    public Agent previousTalkingAgent;

    /// <summary>
    /// Set true by Update once the player presses after the text is complete. Only ShowText sets it
    /// back to false.
    /// </summary>
    public bool finished;
    /// <summary>
    /// Every ShowText call sets this true for one crawl step before clearing it. An older crawl
    /// that resumes inside that window breaks out and does not write its full line, leaving the
    /// text to the newer call.
    /// </summary>
    public bool interrupted;

    /// <summary>
    /// While true, FixedUpdate scales the portrait up from zero.
    /// </summary>
    public bool agentZoom;

    public Transform instructionText;
    public Text instructionText1;

    public Image instructionTextImage1;

    // Use this for initialization
    void Start()
    {
        gc = GameController.gameController;
        // The children are looked up by exact name. A missing child makes FindChild return null,
        // and the following GetComponent then throws.
        myText = transform.FindChild("Text").GetComponent<Text>();
        slotAgent = transform.FindChild("BigSlot").transform.FindChild("SlotAgent").gameObject;
        slotAgentText = transform.FindChild("BigSlot").transform.FindChild("Text").GetComponent<Text>();

        instructionText = transform.FindChild("InstructionText").transform;
        instructionText1 = instructionText.FindChild("InstructionText1").GetComponent<Text>();
        instructionTextImage1 = instructionText.FindChild("InstructionTextImage1").GetComponent<Image>();

        // Tutorial levels with a non-keyboard player move the box to local x = -197.5, keeping y
        // and z.
        if (gc.levelType == "Tutorial" && gc.playerAgent.controllerTypeSpecific != "Keyboard")
        {
            transform.localPosition = new Vector3(-197.5f, transform.localPosition.y, transform.localPosition.z);
        }

    }

    public IEnumerator ShowText(Agent myAgent, string myDialog)
    {
        // Seconds per character. Multiplying by Time.timeScale offsets the scaled-time
        // WaitForSeconds. At timeScale 0.5 the wait is 0.01 scaled seconds, which is still 0.02
        // real seconds.
        float textSpeed = 0.02f;
        // This is the handshake described at interrupted: any crawl still running sees it during
        // this first wait and stops.
        interrupted = true;
        finished = false;
        yield return new WaitForSeconds(textSpeed * Time.timeScale);
        interrupted = false;

        this.talkingAgent = myAgent;

        // The portrait is rebuilt for every line, even when the speaker is unchanged.
        ShowSlotAgent(myAgent);
        slotAgentText.text = talkingAgent.agentRealName;

        // The zoom runs only when a previous speaker exists and differs from the new one. Setting
        // the scale to zero here gives FixedUpdate its starting point.
        if (previousTalkingAgent != talkingAgent && previousTalkingAgent != null)
        {
            slotAgent.transform.localScale = Vector3.zero;
            agentZoom = true;
        }

        writingText = true;

        bool doSound = true;
        int strLenght = myDialog.Length;
        // The loop runs to Length inclusive so the last step shows the whole string. For "Hi" it
        // shows "", "H" and "Hi", which is three steps; an empty line gives a single step showing
        // "".
        for (int i = 0; i <= strLenght; i++)
        {
            myText.text = myDialog.Substring(0, i);
            

            // The flag toggles, so the crawl sound plays on every other step. For "Hi" it plays at
            // i = 0 and i = 2.
            if (doSound)
            {
                gc.audioHandler.Play(myAgent, "DialogueTextCrawl");
                doSound = false;
            }
            else
            {
                doSound = true;
            }
            // The exit check comes after the text and sound update but before the wait, so a skip
            // takes effect without another delay.
            if (moveTextToEnd || interrupted) { break; }
            yield return new WaitForSeconds(textSpeed * Time.timeScale);
        }
        // After a skip the full line is written. After an interruption the text is left for the
        // newer ShowText call.
        if (!interrupted)
        {
            myText.text = myDialog;
        }
        moveTextToEnd = false;
        writingText = false;
        // Remembering the speaker here feeds the zoom check of the next call. Clearing
        // talkingAgent marks that no line is in progress.
        previousTalkingAgent = this.talkingAgent;
        this.talkingAgent = null;
    }


    /// <summary>
    /// Resets the same state as the end of ShowText. When no line is in progress, talkingAgent is
    /// null, so previousTalkingAgent becomes null and the next line opens without the zoom.
    /// </summary>
    public void CloseDialogueBox()
    {
        moveTextToEnd = false;
        writingText = false;
        previousTalkingAgent = this.talkingAgent;
        this.talkingAgent = null;
    }

    public void ShowSlotAgent(Agent myAgent)
    {
        slotAgent.gameObject.SetActive(true);
        // Sprites come from Resources by name, using an "SE" suffix for portrait parts.
        slotAgent.transform.FindChild("Body").GetComponent<Image>().sprite = Resources.Load<Sprite>(myAgent.agentName + "SE");
        Color32 myColor = myAgent.agentHitboxScript.skinColor;
        // An Image colour multiplies its sprite. Shirtless agents get the body tinted with skin
        // colour, and white leaves the shirt sprite's own colours.
        if (myAgent.shirtless)
        {
            slotAgent.transform.FindChild("Body").GetComponent<Image>().color = myColor;
        }
        else
        {
            slotAgent.transform.FindChild("Body").GetComponent<Image>().color = Color.white;
        }
        slotAgent.transform.FindChild("Head").transform.FindChild("Head").GetComponent<Image>().color = myColor;


        string myHairType = myAgent.agentHitboxScript.hairType;
        Color32 myHairColor = myAgent.agentHitboxScript.hairColor;
        slotAgent.transform.FindChild("Head").transform.FindChild("Hair").GetComponent<Image>().sprite = Resources.Load<Sprite>(myHairType + "SE");
        slotAgent.transform.FindChild("Head").transform.FindChild("Hair").GetComponent<Image>().color = myHairColor;
        // The hair rect is sized to the texture's pixel width and height so hair sprites of
        // different sizes are not stretched.
        Vector2 size = new Vector2(Resources.Load<Texture>(myHairType + "SE").width, Resources.Load<Texture>(myHairType + "SE").height);
        slotAgent.transform.FindChild("Head").transform.FindChild("Hair").GetComponent<RectTransform>().sizeDelta = size;

        string myFacialHair = myAgent.agentHitboxScript.facialHairType;
        // Facial hair is hidden when the type is empty or "None". Its colour is still assigned
        // below in either case.
        if (myFacialHair == string.Empty || myFacialHair == "None")
        {
            slotAgent.transform.FindChild("Head").transform.FindChild("FacialHair").gameObject.SetActive(false);
        }
        else
        {
            slotAgent.transform.FindChild("Head").transform.FindChild("FacialHair").gameObject.SetActive(true);
            slotAgent.transform.FindChild("Head").transform.FindChild("FacialHair").GetComponent<Image>().sprite = Resources.Load<Sprite>(myFacialHair + "SE");
        }
        slotAgent.transform.FindChild("Head").transform.FindChild("FacialHair").GetComponent<Image>().color = myAgent.agentHitboxScript.facialHairColor;


        slotAgent.transform.FindChild("Arms").transform.FindChild("Arm1").GetComponent<Image>().color = myColor;
        slotAgent.transform.FindChild("Arm2").GetComponent<Image>().color = myColor;
        // Pantsless agents get skin-coloured legs; otherwise the legs take legsColor.
        if (myAgent.pantsless)
        {
            slotAgent.transform.FindChild("Legs").transform.FindChild("Leg1").GetComponent<Image>().color = myColor;
            slotAgent.transform.FindChild("Legs").transform.FindChild("Leg2").GetComponent<Image>().color = myColor;
        }
        else
        {
            slotAgent.transform.FindChild("Legs").transform.FindChild("Leg1").GetComponent<Image>().color = myAgent.agentHitboxScript.legsColor;
            slotAgent.transform.FindChild("Legs").transform.FindChild("Leg2").GetComponent<Image>().color = myAgent.agentHitboxScript.legsColor;
        }

        bool cantShowUnderHead = false;
        // Checks whether the agent's hair type appears in the "CantShowUnderHeadPiece" random
        // list. Only then can the hair be swapped for its alternate sprite below.
        List<RandomElement> couhList = myAgent.agentHitboxScript.agent.gc.GetComponent<RandomSelection>().randomListTable["CantShowUnderHeadPiece"].elementList;
        foreach (RandomElement re in couhList)
        {
            if (re.rName == myAgent.agentHitboxScript.hairType)
            {
                cantShowUnderHead = true;
                break;
            };
        }

        // Hair is re-enabled on every call before head armour is considered.
        slotAgent.transform.FindChild("Head").transform.FindChild("Hair").gameObject.SetActive(true);
        // With no head armour at all, the headpiece is hidden. Equipped armour takes precedence
        // over default armour, which is used only when nothing is equipped.
        if (myAgent.inventory.equippedArmorHead == null && myAgent.inventory.defaultArmorHead == null)
        {
            slotAgent.transform.FindChild("Head").transform.FindChild("HeadPiece").gameObject.SetActive(false);
        }
        else if (myAgent.inventory.equippedArmorHead == null && myAgent.inventory.defaultArmorHead != null)
        {
            slotAgent.transform.FindChild("Head").transform.FindChild("HeadPiece").gameObject.SetActive(true);
            slotAgent.transform.FindChild("Head").transform.FindChild("HeadPiece").GetComponent<Image>().sprite = Resources.Load<Sprite>(myAgent.inventory.defaultArmorHead.invItemName + "S");
            if (myAgent.inventory.defaultArmorHead.behindHair)
            {
                // Each part is moved to Body and straight back into Head, and SetParent puts it
                // last among Head's children. UI draws later siblings on top, so the order ends as
                // Head, Eyes, HeadPiece, Hair, FacialHair, which places the headpiece under the
                // hair. Body only holds each part briefly.
                slotAgent.transform.FindChild("Head").transform.FindChild("Head").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Head").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("Eyes").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Eyes").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("HeadPiece").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("HeadPiece").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("Hair").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Hair").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("FacialHair").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("FacialHair").transform.SetParent(slotAgent.transform.FindChild("Head").transform);
            }
            else
            {
                // Same reordering, with HeadPiece moved last so it draws over hair and facial
                // hair.
                slotAgent.transform.FindChild("Head").transform.FindChild("Head").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Head").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("Eyes").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Eyes").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("Hair").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Hair").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("FacialHair").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("FacialHair").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("HeadPiece").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("HeadPiece").transform.SetParent(slotAgent.transform.FindChild("Head").transform);
            }

            // The "S_U" hair sprite replaces the normal one only when the hair type is listed and
            // the armour has cantShowHair set.
            if (cantShowUnderHead && (myAgent.inventory.defaultArmorHead.cantShowHair))
            {
                slotAgent.transform.FindChild("Head").transform.FindChild("Hair").GetComponent<Image>().sprite = Resources.Load<Sprite>(myAgent.agentHitboxScript.hairType + "S_U");
            }
        }
        else
        {
            // Mirrors the default-armour branch, using the equipped piece.
            slotAgent.transform.FindChild("Head").transform.FindChild("HeadPiece").gameObject.SetActive(true);
            slotAgent.transform.FindChild("Head").transform.FindChild("HeadPiece").GetComponent<Image>().sprite = Resources.Load<Sprite>(myAgent.inventory.equippedArmorHead.invItemName + "S");
            if (myAgent.inventory.equippedArmorHead.behindHair)
            {
                slotAgent.transform.FindChild("Head").transform.FindChild("Head").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Head").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("Eyes").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Eyes").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("HeadPiece").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("HeadPiece").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("Hair").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Hair").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("FacialHair").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("FacialHair").transform.SetParent(slotAgent.transform.FindChild("Head").transform);
            }
            else
            {
                slotAgent.transform.FindChild("Head").transform.FindChild("Head").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Head").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("Eyes").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Eyes").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("Hair").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("Hair").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("FacialHair").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("FacialHair").transform.SetParent(slotAgent.transform.FindChild("Head").transform);

                slotAgent.transform.FindChild("Head").transform.FindChild("HeadPiece").transform.SetParent(slotAgent.transform.FindChild("Body").transform);
                slotAgent.transform.FindChild("Body").transform.FindChild("HeadPiece").transform.SetParent(slotAgent.transform.FindChild("Head").transform);
            }
            if (cantShowUnderHead && (myAgent.inventory.equippedArmorHead.cantShowHair))
            {
                slotAgent.transform.FindChild("Head").transform.FindChild("Hair").GetComponent<Image>().sprite = Resources.Load<Sprite>(myAgent.agentHitboxScript.hairType + "S_U");
            }
        }
    }

    public void SetupInstructionText()
    {
        if (gc.cinematics.cinematicPlayer.controllerType == "Keyboard")
        {
            // Collects the element names of rewired player 0's keyboard map in map order. The
            // entry at index 10 is shown as the continue key, so the map needs at least eleven
            // entries or the indexer throws.
            ControllerMap kMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");
            List<string> abilityNames = new List<string>();
            foreach (ActionElementMap aem in kMap.AllMaps)
            {
                abilityNames.Add(aem.elementIdentifierName);
            }

            instructionText.gameObject.SetActive(true);
            instructionText1.text = "" + gc.menuGUI.FixText(abilityNames[10]) + " - " + gc.nameDB.GetName("Continue", "Interface");
            // The text shifts to x = -40 because the button image is hidden in keyboard mode.
            instructionText1.rectTransform.localPosition = new Vector3(-40f, instructionText1.rectTransform.localPosition.y, instructionText1.rectTransform.localPosition.z);
            instructionTextImage1.gameObject.SetActive(false);
        }
        else
        {
            ControllerMap gMap;
            // Picks the gamepad map. When the cinematic player's isPlayer is 1, it reads rewired
            // player 0, controller 0. Otherwise it reads rewired player 1: controller 0 if player
            // 1 uses the keyboard (or debug mode with a keyboard player agent), and controller 1
            // otherwise.
            if (gc.cinematics.cinematicPlayer.isPlayer == 1)
            {
                gMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 0, "Gamepad");
            }
            else if ((gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard") || gc.sessionDataBig.player1Controller == "Keyboard")
            {
                gMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 0, "Gamepad");
            }
            else
            {
                gMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 1, "Gamepad");
            }

            List<string> abilityNames = new List<string>();
            // Any exception while reading the map or fetching the sprite, such as fewer than seven
            // entries, is logged and the hint is still shown. A null map leaves the previous
            // sprite in place.
            try
            {
                if (gMap != null)
                {
                    foreach (ActionElementMap aem in gMap.AllMaps)
                    {
                        abilityNames.Add(aem.elementIdentifierName);
                    }
                    instructionTextImage1.sprite = gc.menuGUI.GetButtonSprite(abilityNames[6]);
                }
            }
            catch
            {
                Debug.LogError("Failed to load buttons");
            }

            instructionText.gameObject.SetActive(true);
            // In gamepad mode the button image carries the key, so the text holds only the
            // localized "Continue" and returns to x = 0.
            instructionText1.text = "" + gc.nameDB.GetName("Continue", "Interface");
            instructionText1.rectTransform.localPosition = new Vector3(0f, instructionText1.rectTransform.localPosition.y, instructionText1.rectTransform.localPosition.z);
            instructionTextImage1.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Input is read only during a cinematic and while no menu is open.
        if (gc.cinematic)
        {
            if (!gc.menuGUI.onMenu)
            {
                if (gc.cinematics.cinematicPlayer == gc.playerAgent)
                {
                    // Player 1 accepts keyboard or joystick interact, a left click, or a right
                    // click unless cantRightClick is set.
                    if (gc.playerControl.rewiredPlayer[0].GetButtonDown("InteractK")
                        || gc.playerControl.rewiredPlayer[0].GetButtonDown("InteractJ")
                        || Input.GetMouseButtonDown(0)
                        || (Input.GetMouseButtonDown(1) && !gc.playerControl.cantRightClick))
                    {
                        // A single press either skips the crawl or finishes the line, never both,
                        // so the first press after a skip still shows the complete text.
                        if (writingText)
                        {
                            moveTextToEnd = true;
                        }
                        else
                        {
                            finished = true;
                        }
                    }
                }
                else if (gc.cinematics.cinematicPlayer == gc.playerAgent2)
                {
                    // Player 2 can only continue with joystick interact.
                    if (gc.playerControl.rewiredPlayer[1].GetButtonDown("InteractJ"))
                    {
                        if (writingText)
                        {
                            moveTextToEnd = true;
                        }
                        else
                        {
                            finished = true;
                        }
                    }
                }
            }
        }
    }
    private void FixedUpdate()
    {
        if (agentZoom)
        {
            // The scale grows by 0.15 per physics step from zero: 0.15, 0.30 and so on up to 0.90,
            // then 1.05. The seventh step crosses 1 and is clamped to exactly one. Z is held at 1
            // throughout.
            slotAgent.transform.localScale = new Vector3(slotAgent.transform.localScale.x + .15f, slotAgent.transform.localScale.y + .15f, 1f);
            if (slotAgent.transform.localScale.x >= 1f)
            {
                slotAgent.transform.localScale = Vector3.one;
                agentZoom = false;
            }
        }
    }
}
