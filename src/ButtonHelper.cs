/*
 * Drives one UI button's look, size and input for a player's inventory, object, quest or
 * scrolling-menu buttons. Awake caches child parts and sprites, and RealStart resolves the owning
 * GUI and agent once the game controller reports game events started. Each Update feeds this
 * button's text width into a per-player static maximum and picks its sprite from the current
 * selection. LateUpdate then sizes every non-item button to that shared maximum, so the buttons in
 * a row match in width. Presses reach the right handler through the GameObject's name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonHelper : MonoBehaviour, IPointerExitHandler, IEventSystemHandler, IPointerEnterHandler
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

	public RectTransform buttonEdges2Rect;

	public RectTransform myRect;

	public RectTransform myTextRect;

	public Image buttonEdgesImage;

	public Image buttonEdges2Image;

	/// <summary>
	/// Widest text width seen this frame among player one's non-item buttons, shared by every
	/// ButtonHelper; biggestSize2 does the same for player two.
	/// </summary>
	public static float biggestSize;

	/// <summary>
	/// Set by UpdateButtonSize after it applies the width, so the first Update of the next frame
	/// resets the maximum to 0 and it is rebuilt from the current labels.
	/// </summary>
	public static bool revertBiggestSize;

	public static float biggestSize2;

	public static bool revertBiggestSize2;

	public bool isItemButton;

	public bool justOpened;

	public ScrollingMenu scrollingMenu;

	public int scrollingButtonNum;

	public string scrollingButtonType;

	public Unlock scrollingButtonUnlock;

	public InvItem scrollingButtonItem;

	public string scrollingButtonLevelFeeling;

	public bool scrollingHighlighted;

	public bool scrollingHighlighted2;

	public Sprite solidObjectButton;

	public Sprite solidObjectButton2;

	public Sprite solidObjectButtonSelected;

	public Sprite solidObjectButtonSelected2;

	public Sprite edgesNoTop;

	public Sprite edgesNoTopOrBottom;

	public Sprite edgesNoBottom;

	private bool realStarted;

	public ButtonHelper()
	{
	}

	private void Awake()
	{
		gc = GameController.gameController;
		selectable = base.GetComponent<Selectable>();
		button = base.GetComponent<Button>();
		image = base.GetComponent<Image>();
		myText = base.transform.FindChild("Text").GetComponent<Text>();
		myRect = base.GetComponent<RectTransform>();
		myTextRect = myText.GetComponent<RectTransform>();
		buttonEdgesRect = base.transform.FindChild("ButtonEdges").GetComponent<RectTransform>();
		// ButtonEdges2 is optional, so its rect and image stay null when that child is missing and
		// later code checks for null before using them.
		if ((bool)base.transform.FindChild("ButtonEdges2"))
		{
			buttonEdges2Rect = base.transform.FindChild("ButtonEdges2").GetComponent<RectTransform>();
			buttonEdges2Image = base.transform.FindChild("ButtonEdges2").GetComponent<Image>();
		}
		else
		{
			buttonEdges2Rect = null;
			buttonEdges2Image = null;
		}
		buttonEdgesImage = base.transform.FindChild("ButtonEdges").GetComponent<Image>();
		solidObjectButton = Resources.Load<Sprite>("SolidObjectButton");
		solidObjectButton2 = Resources.Load<Sprite>("SolidObjectButton2");
		solidObjectButtonSelected = Resources.Load<Sprite>("SolidObjectButtonSelected");
		solidObjectButtonSelected2 = Resources.Load<Sprite>("SolidObjectButtonSelected2");
		edgesNoTop = Resources.Load<Sprite>("PanelEdgesNoTop");
		edgesNoTopOrBottom = Resources.Load<Sprite>("PanelEdgesNoTopOrBottom");
		edgesNoBottom = Resources.Load<Sprite>("PanelEdgesNoBottom");
	}

	private void Start()
	{
		// RealStart needs the controller's game events to have started, so Start waits for that in
		// a coroutine instead of calling it directly.
		StartCoroutine(YieldUntilMultStart());
	}

	private IEnumerator YieldUntilMultStart()
	{
		while (!gc.gameEventsStarted)
		{
			yield return null;
		}
		RealStart();
	}

	public void RealStart()
	{
		// Set first because LateUpdate may also call RealStart; the lookups below only fill fields
		// that are still null.
		realStarted = true;
		if (base.name.Contains("ItemButton"))
		{
			return;
		}
		if (mainGUI == null)
		{
			mainGUI = base.transform.parent.GetComponentInParent<MainGUI>();
		}
		if (worldSpaceGUI == null)
		{
			worldSpaceGUI = base.transform.parent.GetComponentInParent<WorldSpaceGUI>();
		}
		if (worldSpaceGUI == null && gc.coopMode)
		{
			// In co-op with no WorldSpaceGUI found above the button, the name of the fourth
			// ancestor decides which player's world-space GUI it belongs to.
			if (base.transform.parent.transform.parent.transform.parent.transform.parent.name == "WorldSpaceGUIP1")
			{
				worldSpaceGUI = gc.playerAgent.worldSpaceGUI;
			}
			else
			{
				worldSpaceGUI = gc.playerAgent2.worldSpaceGUI;
			}
		}
		if (base.name.Contains("ItemButton"))
		{
			isItemButton = true;
		}
		// Reading mainGUI.agent throws when no MainGUI was found, and then the agent comes from
		// the world-space GUI instead.
		try
		{
			agent = mainGUI.agent;
		}
		catch
		{
			agent = worldSpaceGUI.agent;
		}
		// Player two's buttons, except scrolling ones, get P2 sprites and green edge tints.
		if (agent.isPlayer == 2 && !base.name.Contains("Scrolling"))
		{
			solidObjectButton = Resources.Load<Sprite>("SolidObjectButtonP2");
			solidObjectButton2 = Resources.Load<Sprite>("SolidObjectButton2P2");
			buttonEdgesImage.color = new Color32(0, 195, 33, byte.MaxValue);
			if ((UnityEngine.Object)buttonEdges2Image != (UnityEngine.Object)null)
			{
				buttonEdges2Image.color = new Color32(0, 203, 26, byte.MaxValue);
			}
		}
	}

	public void PressedScrollingMenuButtonMouse()
	{
		if (gc.coopMode)
		{
			// In co-op this press is skipped only when the left mouse button was not released this
			// frame and rewired player index 1 pressed UISubmit down this frame.
			if (Input.GetMouseButtonUp(0) || !gc.playerControl.rewiredPlayer[1].GetButtonDown("UISubmit"))
			{
				PressedScrollingMenuButton();
			}
			return;
		}
		PressedScrollingMenuButton();
	}

	public void PressedScrollingMenuButton()
	{
		// Presses are ignored for the first 0.75 seconds on a menu and while the menu blocks
		// buttons.
		if (scrollingMenu.timeOnMenu > 0.75f && scrollingMenu.canPressButtons)
		{
			scrollingMenu.PushedButton(this);
		}
	}

	public void PushButton()
	{
		// The GameObject name picks the action, so ItemButton3 calls PressedItemButton(3) and
		// ObjectButton5 calls PressedButton(5); any other name does nothing.
		switch (base.name)
		{
		case "ItemButton1":
			mainGUI.invInterface.PressedItemButton(1);
			break;
		case "ItemButton2":
			mainGUI.invInterface.PressedItemButton(2);
			break;
		case "ItemButton3":
			mainGUI.invInterface.PressedItemButton(3);
			break;
		case "ItemButton4":
			mainGUI.invInterface.PressedItemButton(4);
			break;
		case "ObjectButton1":
			agent.worldSpaceGUI.PressedButton(1);
			break;
		case "ObjectButton2":
			agent.worldSpaceGUI.PressedButton(2);
			break;
		case "ObjectButton3":
			agent.worldSpaceGUI.PressedButton(3);
			break;
		case "ObjectButton4":
			agent.worldSpaceGUI.PressedButton(4);
			break;
		case "ObjectButton5":
			agent.worldSpaceGUI.PressedButton(5);
			break;
		case "ObjectButton6":
			agent.worldSpaceGUI.PressedButton(6);
			break;
		case "ObjectButton7":
			agent.worldSpaceGUI.PressedButton(7);
			break;
		case "ObjectButton8":
			agent.worldSpaceGUI.PressedButton(8);
			break;
		case "TakeAllButton":
			agent.worldSpaceGUI.TakeAllFromChest();
			break;
		case "QuestActionButton":
			base.transform.parent.GetComponent<QuestSlot>().PushedButton();
			break;
		}
	}

	public void OnPointerEnter(PointerEventData data)
	{
		// Only keyboard players get hover tooltips from the pointer, while controller players get
		// them from Update when the button is selected.
		if (agent.controllerType == "Keyboard")
		{
			EnteredSlot();
		}
	}

	public void OnPointerExit(PointerEventData data)
	{
		if (agent.controllerType == "Keyboard")
		{
			ExitSlot();
		}
	}

	public void EnteredSlot()
	{
		if ((UnityEngine.Object)scrollingMenu != (UnityEngine.Object)null)
		{
			scrollingMenu.ShowDetails(this);
		}
		else if ((UnityEngine.Object)agent.interactionHelper.interactionObjectReal != (UnityEngine.Object)null && agent.interactionHelper.interactionObjectReal.buttonsHaveTooltips)
		{
			// The tooltip is keyed by this button's name, and it is shown only when the current
			// interaction object allows button tooltips.
			agent.mainGUI.invInterface.ShowTooltip(Vector3.zero, null, base.name);
		}
	}

	public void ExitSlot()
	{
		agent.mainGUI.invInterface.HideTooltip();
	}

	private void Update()
	{
		if (!gc.gameEventsStarted || !realStarted || !gc.loadComplete)
		{
			return;
		}
		float width = myTextRect.rect.width;
		// Item buttons keep their own width and do not feed the shared maximum.
		if (!isItemButton)
		{
			if (agent.isPlayer == 1)
			{
				// The first button to update after a resize clears the old maximum, so the widest
				// label this frame wins even if labels got shorter.
				if (revertBiggestSize)
				{
					revertBiggestSize = false;
					biggestSize = 0f;
				}
				if (width > biggestSize)
				{
					biggestSize = width;
				}
			}
			else if (agent.isPlayer == 2)
			{
				if (revertBiggestSize2)
				{
					revertBiggestSize2 = false;
					biggestSize2 = 0f;
				}
				if (width > biggestSize2)
				{
					biggestSize2 = width;
				}
			}
		}
		if ((UnityEngine.Object)agent.mainGUI.curSelected != (UnityEngine.Object)null)
		{
			// The selected button uses solidObjectButton when it is interactable and not
			// scroll-highlighted, and the selected sprite when it is scroll-highlighted; the
			// others get solidObjectButton2 or solidObjectButtonSelected2.
			if ((UnityEngine.Object)agent.mainGUI.curSelected == (UnityEngine.Object)selectable)
			{
				if (!scrollingHighlighted && !scrollingHighlighted2 && button.interactable)
				{
					image.sprite = solidObjectButton;
				}
				else if (scrollingHighlighted)
				{
					image.sprite = solidObjectButtonSelected;
				}
				else if (scrollingHighlighted2)
				{
					image.sprite = solidObjectButtonSelected;
				}
				else
				{
					image.color = new Color32(90, 0, 0, 192);
				}
				if (agent.controllerType != "Keyboard")
				{
					EnteredSlot();
				}
				// The interact binding is chosen by player number, and presses are ignored while
				// player one's quest sheet or a menu is open.
				if (gc.playerControl.pressButtonDown(gc.playerControl.interactStr[agent.isPlayer - 1], agent) && !GameController.gameController.playerAgent.mainGUI.questSheet.activeSelf && !gc.menuGUI.onMenu)
				{
					if ((UnityEngine.Object)worldSpaceGUI != (UnityEngine.Object)null)
					{
						// World-space object buttons wait until timeOnObjectButtons has counted
						// down to zero or below.
						if (worldSpaceGUI.timeOnObjectButtons <= 0f)
						{
							PushButton();
						}
					}
					else
					{
						PushButton();
					}
				}
				// A controller's submit press only works on interactable buttons that belong to a
				// scrolling menu.
				if (gc.playerControl.pressButtonDown("UISubmit", agent) && !GameController.gameController.playerAgent.mainGUI.questSheet.activeSelf && !gc.menuGUI.onMenu && agent.controllerType != "Keyboard" && (bool)scrollingMenu && button.interactable)
				{
					PressedScrollingMenuButton();
				}
			}
			else if (scrollingHighlighted)
			{
				image.sprite = solidObjectButtonSelected2;
			}
			else if (scrollingHighlighted2)
			{
				image.sprite = solidObjectButtonSelected2;
			}
			else if (!button.interactable)
			{
				image.color = new Color32(30, 0, 0, 192);
			}
			else
			{
				image.sprite = solidObjectButton2;
			}
		}
		else if (scrollingHighlighted)
		{
			image.sprite = solidObjectButtonSelected2;
		}
		else if (scrollingHighlighted2)
		{
			image.sprite = solidObjectButtonSelected2;
		}
		else if (!button.interactable)
		{
			image.color = new Color32(30, 0, 0, 192);
		}
		else
		{
			image.color = new Color32(1, 0, 30, 192);
			image.sprite = solidObjectButton2;
		}
		// Whatever branch ran above, the image leaves Update tinted white at alpha 192.
		image.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 192);
	}

	/// <summary>
	/// This runs in LateUpdate after every button's Update has raised the shared maximum, so each
	/// button in the row gets the same width. The width is half the text width plus 50, so a
	/// maximum of 140 gives 120.
	/// </summary>
	public void UpdateButtonSize()
	{
		if ((UnityEngine.Object)scrollingMenu == (UnityEngine.Object)null && !isItemButton && !(base.name == "QuestActionButton"))
		{
			if (agent.isPlayer == 1)
			{
				// TakeAllButton sets the shared maximum to its own text width, not the largest.
				if (base.name == "TakeAllButton")
				{
					biggestSize = myTextRect.rect.width;
				}
				// A maximum above 2000, or a panel that was just opened, falls back to 62, which
				// gives a width of 81.
				if (biggestSize > 2000f || justOpened)
				{
					biggestSize = 62f;
					justOpened = false;
				}
				myRect.sizeDelta = new Vector2(biggestSize * 0.5f + 50f, myRect.sizeDelta.y);
				buttonEdgesRect.sizeDelta = myRect.sizeDelta;
				if ((UnityEngine.Object)buttonEdges2Rect != (UnityEngine.Object)null)
				{
					buttonEdges2Rect.sizeDelta = myRect.sizeDelta;
				}
				revertBiggestSize = true;
			}
			else if (agent.isPlayer == 2)
			{
				if (base.name == "TakeAllButton")
				{
					biggestSize2 = myTextRect.rect.width;
				}
				if (biggestSize2 > 2000f || justOpened)
				{
					biggestSize2 = 62f;
					justOpened = false;
				}
				myRect.sizeDelta = new Vector2(biggestSize2 * 0.5f + 50f, myRect.sizeDelta.y);
				buttonEdgesRect.sizeDelta = myRect.sizeDelta;
				if ((UnityEngine.Object)buttonEdges2Rect != (UnityEngine.Object)null)
				{
					buttonEdges2Rect.sizeDelta = myRect.sizeDelta;
				}
				revertBiggestSize2 = true;
			}
		}
	}

	private void LateUpdate()
	{
		if (gc.gameEventsStarted)
		{
			if (!realStarted)
			{
				RealStart();
			}
			// Every frame after events start, the button is resized from the maximum that this
			// frame's Updates built.
			UpdateButtonSize();
		}
	}
}
