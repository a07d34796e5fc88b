/*
 * Drives a menu button's label, highlight colour and press handling for both mouse and gamepad.
 * Awake caches components and Start sets the label, so SetupText depends on both having run.
 * Pointer events set and clear the mouse-hover flag. LateUpdate compares the menu's current
 * selection with this button each frame, highlighting it, pressing it on Interact, or clearing it.
 * Labels come from the name database keyed by the GameObject name, except for fixed strings in
 * demo mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;

public class MenuButtonHelper : MonoBehaviour,IPointerExitHandler, IPointerEnterHandler
{

    public GameController gc;
    public Selectable selectable;
    public Button button;
    public MainGUI mainGUI;
    public WorldSpaceGUI worldSpaceGUI;
    public Agent agent;
    public Image image;
    public Text myText;
    public RectTransform buttonEdgesRect;
    public RectTransform myRect;
    public RectTransform myTextRect;
    public static float biggestSize;
    public static bool revertBiggestSize;

    public static float biggestSize2;
    public static bool revertBiggestSize2;

    public bool isItemButton;
    public bool justOpened;
    public bool mouseEnteredSlot;
    /// <summary>
    /// True only while the highlight came from gamepad selection rather than a mouse hover, so
    /// LateUpdate knows it may clear it.
    /// </summary>
    private bool selectedByGamepad;

    // Scrolling Menu Stuff
    public ScrollingMenu scrollingMenu;
    public int scrollingButtonNum;
    public string scrollingButtonType;
    public Unlock scrollingButtonUnlock;
    public bool scrollingHighlighted;
    public InvItem scrollingButtonItem;

    // Level Feeling stuff
    public string scrollingButtonLevelFeeling;

    // Use this for initialization

    void Awake()
    {

        gc = GameController.gameController;
        selectable = GetComponent<Selectable>();
        button = GetComponent<Button>();
        image = GetComponent<Image>();
        // Requires a child named "Text" carrying a Text component; without it, this line throws
        // and SetupText has no label to write.
        myText = transform.FindChild("Text").GetComponent<Text>();
        myRect = GetComponent<RectTransform>();
        myTextRect = myText.GetComponent<RectTransform>();
    }

    void Start()
    {

        // A mainGUI assigned before Start is kept; otherwise the game controller's is used.
        if (mainGUI == null)
        {
            mainGUI = gc.mainGUI;
        }
        agent = gc.playerAgent;
        SetupText();
    }

    public void PushButton()
    {
        // Only a button named "ItemButton1" does anything here; every other name falls through.
        switch (name)
        {
            case "ItemButton1":
                mainGUI.invInterface.PressedItemButton(1);
                break;
        }

    }

    public void ChangeLanguage()
    {
        SetupText();
    }

    public void SetupText()
    {
        if (gc.demoMode)
        {

            // Demo mode swaps several menu labels for fixed English strings instead of
            // name-database lookups.
            if (name.Contains("Done"))
            {
                this.myText.text = gc.nameDB.GetName("Done", "Interface");

            }
            else if (name == "StartNewGame")
            {
                this.myText.text = "Resume Game";
            }
            else if (name == "SettingsButton")
            {
                this.myText.text = "1 Player (Gamepad)";
            }
            else if (name == "ReadThisButton")
            {
                this.myText.text = "2 Player (Gamepad)";
            }
            else if (name == "GiveFeedback")
            {
                this.myText.text = "1 Player (Keyboard/Mouse)";
            }
            else if (name == "Quit")
            {
                this.myText.text = "2 Player (KB/M + Gamepad)";
            }
        }
        else
        {
            // Order matters: any name containing "Done" wins before the StartNewGame cases, and a
            // Tutorial level takes precedence over the cinematic and title-screen checks.
            if (name.Contains("Done"))
            {
                this.myText.text = gc.nameDB.GetName("Done", "Interface");

            }
            else if (name.Contains("ResetDefaults"))
            {
                this.myText.text = gc.nameDB.GetName("ResetDefaults", "Interface");
            }
            else if (name == "StartNewGame" && gc.levelType == "Tutorial")
            {
                this.myText.text = gc.nameDB.GetName("SkipTutorial", "Interface");
            }
            else if (name == "StartNewGame" && gc.levelType == "HomeBase")
            {
                this.myText.text = "TBD";
            }
            else if (name == "StartNewGame" && gc.cinematic)
            {
                this.myText.text = gc.nameDB.GetName("SkipCutscene", "Interface");
            }
            else if (name == "StartNewGame" && !gc.menuGUI.titleScreen)
            {
                this.myText.text = gc.nameDB.GetName("EndGameButton", "Interface");
            }
            else
            {
                // Default: the GameObject name itself is the "Interface" lookup key.
                this.myText.text = gc.nameDB.GetName(name, "Interface");
            }
        }
    }

    public void OnPointerEnter(PointerEventData data)
    {
        // The move sound is skipped while an open or close menu sound has just started, so the two
        // don't play together.
        if (!gc.audioHandler.JustStartedPlaying(gc.playerAgent, "OpenMenu") &&
            !gc.audioHandler.JustStartedPlaying(gc.playerAgent, "CloseMenu"))
        {
            gc.audioHandler.Play(gc.playerAgent, "MenuMove");
        }
        EnteredSlot();
    }

    public void OnPointerExit(PointerEventData data)
    {
        ExitSlot();
    }

    public void EnteredSlot()
    {
        image.color = new Color32(60, 56, 204, 255);
        mouseEnteredSlot = true;
    }

    public void ExitSlot()
    {
        mouseEnteredSlot = false;
    }

    public void TriggerInstructions()
    {
        agent.mainGUI.menuGUI.MousedOverInstructionText(name);
    }

    void LateUpdate()
    {
        // Gamepad selection drives the highlight only when the menu has a current selection and
        // the player uses a gamepad.
        if (gc.menuGUI.curSelected != null && agent.controllerType == "Gamepad")
        {
            if (gc.menuGUI.curSelected == selectable)
            {
                image.color = new Color32(60, 56, 204, 255);
                if (agent.controllerType != "Keyboard")
                {
                    // Marks gamepad ownership only if the mouse was not already hovering, so a
                    // later move away clears it.
                    if (!mouseEnteredSlot)
                    {
                        selectedByGamepad = true;
                    }
                    EnteredSlot();
                }
                // Interact pushes the button unless the quest sheet is open.
                if (gc.playerControl.pressButtonDown("Interact", agent) && !GameController.gameController.playerAgent.mainGUI.questSheet.activeSelf)
                {
                    PushButton();
                }

            }
            else if (!mouseEnteredSlot || selectedByGamepad)
            {
                selectedByGamepad = false;
                ExitSlot();
                // Alpha 0 makes the button background fully transparent.
                image.color = new Color32(1, 0, 30, 0);
            }
        }
        else if (!mouseEnteredSlot || selectedByGamepad)
        {
            selectedByGamepad = false;
            ExitSlot();
            image.color = new Color32(1, 0, 30, 0);
        }
    }
    }
