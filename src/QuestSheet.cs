/*
 * Drives the quest sheet panel and its input while it is open. Start caches children found by
 * name: four QuestSlot children, the big slot, the blocker, the instruction text group and the
 * level label. It also takes the Quests component and first player agent from the GameController
 * and the InvInterface from the object tagged "Inventory". SetupInstructionText fills the
 * instruction line from openedByPlayer's teleport check and controller type. questSheetCoroutine
 * runs once per frame while either player's mainGUI reports the sheet open, reading
 * lastOpenedByPlayer's input to close the sheet, switch screens, or accept or complete the quest
 * in the fourth slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class QuestSheet : MonoBehaviour {

    public List<ChooseQuestButton> chooseQuestButtonList = new List<ChooseQuestButton>();
    GameController gc;
    public GameObject go;
    /// <summary>
    /// Filled in Start from the children QuestSlot1 to QuestSlot4; index 3 is the slot whose quest
    /// the interact button accepts or completes.
    /// </summary>
    public QuestSlot[] questSlot;
    public QuestSlotBig questSlotBig;

    /// <summary>
    /// Set to 4 in Start and used as the loop bound over questSlot, so it must match that array's
    /// length.
    /// </summary>
    public int numQuestSlots;

    public InvInterface invInterface;
    public Agent agent;

    public Quest quest;
    public Agent otherAgent;
    public Quests quests;

    public GameObject blocker;

    public Text questTitle;
    public Text questDescription;
    public Text questInstruction1;
    public Text questInstruction2;
    public Text questInstruction3;
    public Image questImage1;
    public Image questImage2;
    public Image questImage3;
    public InvSlot questInstructionItem1;
    public GameObject questInstructionItem1Go;
    public InvSlot questInstructionItem2;
    public GameObject questInstructionItem2Go;
    public Text questStartingItems;
    public InvSlot questStartingItem1;
    public GameObject questStartingItem1Go;
    public InvSlot questStartingItem2;
    public GameObject questStartingItem2Go;
    public Text questRewards;
    public InvSlot questReward1;
    public GameObject questReward1Go;
    public InvSlot questReward2;
    public GameObject questReward2Go;
    public GameObject[] slotAgent;
    public bool[] setSlotAgent;
    public Text questStatus;
    public Text buttonText;
    public Button questActionButton;
    public GameObject questActionButtonGo;

    public Quest myQuest;
    public Agent openedByPlayer;
    public Agent lastOpenedByPlayer;
    public CanvasGroup canvasGroup;
    public Canvas canvas;
    public bool showIconText;
    public Transform instructionText;
    public Text instructionText1;
    public Text instructionText2;
    public Text instructionText3;
    public Image instructionTextImage1;
    public Image instructionTextImage2;
    public Image instructionTextImage3;
    public Transform levelNumtr;
    public Text levelNumText;
    /// <summary>
    /// Result of CanTeleport(false): "Yes" allows teleporting; any other value is used as a name
    /// key for the red error text.
    /// </summary>
    public string teleportMessage;

    /// <summary>
    /// transform.FindChild returns null when a child name is missing, so each chained GetComponent
    /// then throws a NullReferenceException; the prefab must contain every named child.
    /// </summary>
    void Start() {
        gc = GameController.gameController;
        go = gameObject;

        numQuestSlots = 4;
        questSlot = new QuestSlot[numQuestSlots];
        for (int i = 0; i < numQuestSlots; i++) {
            // The name uses i + 1, so slots 0..3 map to children QuestSlot1..QuestSlot4.
            questSlot[i] = transform.FindChild("QuestSlot" + (i + 1)).GetComponent<QuestSlot>();
        }

        questSlotBig = transform.FindChild("QuestSlotBig").GetComponent<QuestSlotBig>();

        quests = gc.GetComponent<Quests>();
        invInterface = GameObject.FindGameObjectWithTag("Inventory").GetComponent<InvInterface>();
        // Captured once here; a later change of gc.playerAgent is not reflected in this field.
        agent = gc.playerAgent;

        canvasGroup = GetComponent<CanvasGroup>();
        canvas = GetComponent<Canvas>();

        blocker = transform.FindChild("Blocker").gameObject;

        instructionText = transform.FindChild("InstructionText"); 
        instructionText1 = instructionText.FindChild("InstructionText1").GetComponent<Text>();
        instructionText2 = instructionText.FindChild("InstructionText2").GetComponent<Text>();
        instructionText3 = instructionText.FindChild("InstructionText3").GetComponent<Text>();
        instructionTextImage1 = instructionText.FindChild("InstructionTextImage1").GetComponent<Image>();
        instructionTextImage2 = instructionText.FindChild("InstructionTextImage2").GetComponent<Image>();
        instructionTextImage3 = instructionText.FindChild("InstructionTextImage3").GetComponent<Image>();

        levelNumtr = transform.FindChild("LevelNumText");
        levelNumText = levelNumtr.transform.FindChild("Text").GetComponent<Text>();
    }

    /// <summary>
    /// Each of the three branches rewrites all three text lines, their x positions and all three
    /// button images, so a later call fully replaces the state left by an earlier one.
    /// </summary>
    public void SetupInstructionText() {

        teleportMessage = openedByPlayer.CanTeleport(false);

        // This hide persists only in the refused-teleport branch; the gamepad and keyboard
        // branches below switch the group back on.
        if (otherAgent != null) {
            instructionText.gameObject.SetActive(false);
        } else {
            instructionText.gameObject.SetActive(true);
        }

        // A refusal reason is looked up in the "Interface" names and shown in red, with no button
        // icon and lines at x 0.
        if (teleportMessage != "Yes") {

            instructionText1.text = gc.nameDB.GetName(teleportMessage, "Interface");
            instructionText1.color = Color.red;

            instructionText2.text = string.Empty;
            instructionText3.text = string.Empty;

            Vector3 v1 = instructionText1.rectTransform.localPosition;
            Vector3 v2 = instructionText2.rectTransform.localPosition;
            Vector3 v3 = instructionText3.rectTransform.localPosition;

            instructionText1.rectTransform.localPosition = new Vector3(0, v1.y, v1.z);
            instructionText2.rectTransform.localPosition = new Vector3(0, v2.y, v2.z);
            instructionText3.rectTransform.localPosition = new Vector3(0, v3.y, v3.z);

            instructionTextImage1.enabled = false;
            instructionTextImage2.enabled = false;
            instructionTextImage3.enabled = false;

        } else {
            if (openedByPlayer.controllerType != "Keyboard") {


                instructionText.gameObject.SetActive(true);

                instructionText1.text = gc.nameDB.GetName("TeleportInstrGamepad", "Interface");
                instructionText1.color = Color.white;

                instructionText2.text = string.Empty;
                instructionText3.text = string.Empty;

                Vector3 v1 = instructionText1.rectTransform.localPosition;
                Vector3 v2 = instructionText2.rectTransform.localPosition;
                Vector3 v3 = instructionText3.rectTransform.localPosition;

                // Lines move to x 15 to leave room for the button icon enabled in
                // instructionTextImage1 below.
                instructionText1.rectTransform.localPosition = new Vector3(15f, v1.y, v1.z);
                instructionText2.rectTransform.localPosition = new Vector3(15f, v2.y, v2.z);
                instructionText3.rectTransform.localPosition = new Vector3(15f, v3.y, v3.z);

                instructionTextImage1.enabled = true;
                instructionTextImage2.enabled = false;
                instructionTextImage3.enabled = false;

                Rewired.ControllerMap firstAbilityControllerMap;

                // Player 1 always reads the "Gamepad" map of joystick id 0 from rewiredPlayer[0].
                if (openedByPlayer.isPlayer == 1) {
                    firstAbilityControllerMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 0, "Gamepad");

                } else {
                    // && binds tighter than ||, so this is (debugMode and player 1 on keyboard) or
                    // player1Controller is "Keyboard"; then player 2 uses joystick id 0, otherwise
                    // joystick id 1.
                    if (gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard") {
                        firstAbilityControllerMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 0, "Gamepad");
                    } else {
                        firstAbilityControllerMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 1, "Gamepad");
                    }
                }

                List<string> elementAssignmentList = new List<string>();

                // elementAssignmentList[6] needs at least seven mapped elements; with fewer, the
                // index throws, the catch logs, and the icon keeps its previous sprite.
                try {
                    if (firstAbilityControllerMap != null) {
                        foreach (ActionElementMap elementMap in firstAbilityControllerMap.AllMaps) {
                            elementAssignmentList.Add(elementMap.elementIdentifierName);
                        }

                        // The seventh element name in map order picks the sprite shown beside the
                        // gamepad instruction.
                        instructionTextImage1.sprite = gc.menuGUI.GetButtonSprite(elementAssignmentList[6]);
                    }
                } catch {
                    Debug.LogError("Failed to load buttons");

                }

            } else {
                instructionText.gameObject.SetActive(true);

                instructionText1.text = gc.nameDB.GetName("TeleportInstrKeyboard", "Interface");
                instructionText1.color = Color.white;

                instructionText2.text = string.Empty;
                instructionText3.text = string.Empty;

                Vector3 v1 = instructionText1.rectTransform.localPosition;
                Vector3 v2 = instructionText2.rectTransform.localPosition;
                Vector3 v3 = instructionText3.rectTransform.localPosition;

                instructionText1.rectTransform.localPosition = new Vector3(0f, v1.y, v1.z);
                instructionText2.rectTransform.localPosition = new Vector3(0f, v2.y, v2.z);
                instructionText3.rectTransform.localPosition = new Vector3(0f, v3.y, v3.z);

                instructionTextImage1.enabled = false;
                instructionTextImage2.enabled = false;
                instructionTextImage3.enabled = false;

            }
        }
    }

    /// <summary>
    /// Turns the text white now and back to red three frames later via FlashTeleportMessage2,
    /// giving a short blink.
    /// </summary>
    public void FlashTeleportMessage() {
        instructionText1.color = Color.white;
        StartCoroutine(FlashTeleportMessage2());
    }

    IEnumerator FlashTeleportMessage2() {
        // Each yield null waits one frame, so the red colour returns on the third frame after the
        // start.
        yield return null;
        yield return null;
        yield return null;
        instructionText1.color = Color.red;
    }

    public void UpdateQuest() {
        for (int i = 0; i < numQuestSlots; i++) {
            questSlot[i].UpdateQuest();
        }
    }

    public void HideSlotAgent() {
        for (int i = 0; i < numQuestSlots; i++) {
            questSlot[i].HideSlotAgent();
        }
    }

    /// <summary>
    /// The first slot's fake slot is the default focus target; the cancel handling below returns
    /// focus to it too.
    /// </summary>
    public Selectable SelectActionButton() {

        return questSlot[0].fakeSlot.GetComponent<Selectable>();
    }


    /// <summary>
    /// If neither player's sheet is open at the start, the loop never runs and the coroutine ends
    /// without waiting a frame.
    /// </summary>
    public IEnumerator questSheetCoroutine() {

        bool canContinue = false;

        if (gc.playerAgent.mainGUI.openedQuestSheet) {
            canContinue = true;
        } else if (gc.playerAgent2 != null && gc.playerAgent2.mainGUI.openedQuestSheet) {
            canContinue = true;
        }

        while (canContinue) {
            // isPlayer - 1 maps player 1 or 2 to index 0 or 1. The trailing && binds only to the
            // stats press, so Menu, menu, quests and inventory presses count for any controller,
            // stats only for keyboard.
            if (Input.GetButtonDown("Menu") || gc.playerControl.pressButtonDown(gc.playerControl.menuJStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer)
                    || gc.playerControl.pressButtonDown(gc.playerControl.questsStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer)
                    || gc.playerControl.pressButtonDown(gc.playerControl.inventoryStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer)
                    || (gc.playerControl.pressButtonDown(gc.playerControl.statsStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer))
                    && lastOpenedByPlayer.controllerType == "Keyboard") {

                // Closing needs time paused or, in multiplayer, a non-keyboard controller;
                // otherwise the press does nothing.
                if (Time.timeScale == 0f
                        || (gc.multiplayerMode && lastOpenedByPlayer.controllerType != "Keyboard")) {

                    // Keeps the agent captured before HideQuestSheet so the follow-up inventory or
                    // character sheet opens for that same agent.
                    Agent tempAgent = lastOpenedByPlayer;

                    lastOpenedByPlayer.mainGUI.HideQuestSheet();

                    if (gc.playerControl.pressButtonDown(gc.playerControl.inventoryStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer)) {
                        tempAgent.mainGUI.ShowInventory();
                    }

                    if (gc.playerControl.pressButtonDown(gc.playerControl.statsStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer)) {
                        tempAgent.mainGUI.ShowCharacterSheet();
                    }
                }
            } else if (gc.playerControl.pressButtonDown(gc.playerControl.cancelStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer)) {
                // A first cancel only moves focus back to the first slot's fake slot and hides
                // player 1's inventory tooltip; a cancel while focus is already there closes the
                // sheet.
                if (lastOpenedByPlayer.mainGUI.curSelected != questSlot[0].transform.FindChild("FakeSlot").GetComponent<Selectable>()) {
                    gc.playerAgent.mainGUI.invInterface.HideTooltip();
                    lastOpenedByPlayer.mainGUI.curSelected = questSlot[0].fakeSlot.GetComponent<Selectable>();
                } else if (Time.timeScale == 0f
                        || (gc.multiplayerMode && lastOpenedByPlayer.controllerType != "Keyboard")) {
                    // Closes through openedByPlayer's GUI when set, otherwise through
                    // lastOpenedByPlayer's.
                    if (openedByPlayer != null) {
                        openedByPlayer.mainGUI.HideQuestSheet();
                    } else {
                        lastOpenedByPlayer.mainGUI.HideQuestSheet();
                    }
                }
            } else if (gc.playerControl.pressButtonDown(gc.playerControl.interactStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer)
                    && ((questSlot[3].quest != null))) {
                // The GUI is taken before AddQuest or CompleteQuest run, and the sheet is closed
                // through it afterwards.
                MainGUI myMainGUI = lastOpenedByPlayer.mainGUI;
                // An unaccepted quest is added for lastOpenedByPlayer under the same pause or
                // multiplayer-gamepad rule as closing.
                if ((questSlot[3].quest.questStatus == "NotAccepted")
                        && (Time.timeScale == 0f
                        || (gc.multiplayerMode && lastOpenedByPlayer.controllerType != "Keyboard"))) {
                    quests.AddQuest(lastOpenedByPlayer, questSlot[3].quest);
                    myMainGUI.HideQuestSheet();
                } else if (questSlot[3].quest.questStatus == "Completed" && questSlot[3].questActionButtonGo.activeSelf) {
                    if (Time.timeScale == 0f
                        || (gc.multiplayerMode && lastOpenedByPlayer.controllerType != "Keyboard")) {

                        quests.CompleteQuest(quest.player, questSlot[3].quest);
                        myMainGUI.HideQuestSheet();
                    }
                }
            } else if (gc.playerControl.pressButtonDown(gc.playerControl.statsStr[lastOpenedByPlayer.isPlayer - 1], lastOpenedByPlayer)
                    && lastOpenedByPlayer.controllerType != "Keyboard") {
            }

            // The level label is refreshed from gc.floorName every frame the loop runs.
            levelNumText.text = gc.floorName;

            yield return null;

            // Openness is checked again after each frame, so the loop ends on the first frame
            // after both players' sheets are closed.
            canContinue = false;

            if (gc.playerAgent.mainGUI.openedQuestSheet) {
                canContinue = true;
            } else if (gc.playerAgent2 != null && gc.playerAgent2.mainGUI.openedQuestSheet) {
                canContinue = true;
            }

        }
    }
}
