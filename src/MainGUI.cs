using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player's screen interface: the inventory, character sheet, character select, quest sheet,
/// scrolling menu and big image screens (opening one pauses the game and closes the others), the
/// dialogue box, the toolbar, the faders, the pro tip and the quest notification. Children are found
/// by name in RealAwake; the agent is set by GameController.
/// </summary>
public class MainGUI : MonoBehaviour
{
	GameController gc;
	public Agent agent;

	public InvInterface invInterface;
	public GameObject inventory;
	public MenuGUI menuGUI;
	public GameObject characterSheet;
	public CharacterSheet characterSheetScript;
	public GameObject characterSelect;
	public CharacterSelect characterSelectScript;
	public GameObject questSheet;
	public QuestSheet questSheetScript;
	public GameObject scrollingMenu;
	public ScrollingMenu scrollingMenuScript;
	public GameObject bigImage;
	public BigImage bigImageScript;
	public GameObject toolbar;
	public Fader fader;
	public Fader fader2;
	public ProTip proTip;
	public QuestNotification questNotification;
	public GameObject skipCutscene;

	public Selectable curSelected;
	public InvItem targetItem;
	public PlayfieldObject targetObject;

	public bool openedInventory;
	public bool openedCharacterSheet;
	public bool openedCharacterSelect;
	public bool openedQuestSheet;
	public bool openedScrollingMenu;
	public bool openedBigImage;
	public bool openedMinimap;
	public bool showingInterface;
	public bool showingTarget;
	public bool overInterface;
	public bool overNonClickableGUI;
	public bool preventClicks;
	public bool interfaceAnimPlaying;
	public int interfaceAnimsPlaying;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void RealAwake()
	{
		gc = GameController.gameController;
		inventory = transform.FindChild("Inventory").gameObject;
		invInterface = inventory.GetComponent<InvInterface>();
		menuGUI = gc.menuGUI;
		characterSheet = transform.FindChild("CharacterSheet").gameObject;
		characterSheetScript = characterSheet.GetComponent<CharacterSheet>();
		characterSelect = transform.FindChild("CharacterSelect").gameObject;
		characterSelectScript = characterSelect.GetComponent<CharacterSelect>();
		questSheet = transform.FindChild("QuestSheet").gameObject;
		questSheetScript = questSheet.GetComponent<QuestSheet>();
		scrollingMenu = transform.FindChild("ScrollingMenu").gameObject;
		scrollingMenuScript = scrollingMenu.GetComponent<ScrollingMenu>();
		bigImage = transform.FindChild("BigImage").gameObject;
		bigImageScript = bigImage.GetComponent<BigImage>();
		toolbar = transform.FindChild("Toolbar").gameObject;
		fader = transform.FindChild("Fader").GetComponent<Fader>();
		fader2 = transform.FindChild("Fader2").GetComponent<Fader>();
		proTip = transform.FindChild("ProTip").GetComponent<ProTip>();
		questNotification = transform.FindChild("QuestNotification").GetComponent<QuestNotification>();
		skipCutscene = transform.FindChild("SkipCutscene").gameObject;
	}

	public void RealStart()
	{
		HideEverything();
		HideDialogueBox();
		skipCutscene.SetActive(false);
	}

	void LateUpdate()
	{
		preventClicks = false;

		// The toolbar shows the player's toolbar items with the inventory closed too (open, the
		// inventory refreshes them itself).
		if (invInterface != null && invInterface.agent != null && !openedInventory)
			invInterface.RefreshSlots();
	}

	// Opening a screen closes the others and pauses the game; closing the last one resumes it.
	private void ShowInterface(GameObject screen)
	{
		HideEverything();
		screen.SetActive(true);
		showingInterface = true;
		gc.mainTimeScale = 0f;
		gc.audioHandler.Play(agent, "OpenMenu");
	}

	private void HideInterface(GameObject screen)
	{
		screen.SetActive(false);
		showingInterface = false;
		curSelected = null;
		invInterface.justClosedInterface = true;
		gc.mainTimeScale = gc.selectedTimeScale;
	}

	public void ShowInventory()
	{
		ShowInterface(inventory);
		openedInventory = true;
		invInterface.RefreshSlots();
	}

	public void HideInventory()
	{
		HideInterface(inventory);
		openedInventory = false;
		invInterface.chestDatabase = null;
		invInterface.selectedSlot = null;
		invInterface.HideTooltip();
	}

	public void ShowCharacterSheet()
	{
		ShowInterface(characterSheet);
		openedCharacterSheet = true;
		characterSheetScript.UpdateStats();

		if (gc.levelType == "Tutorial")
			gc.tutorial.OpenedInterface("CharacterSheet");
	}

	public void HideCharacterSheet()
	{
		HideInterface(characterSheet);
		openedCharacterSheet = false;
	}

	public void ShowCharacterSelect()
	{
		ShowInterface(characterSelect);
		openedCharacterSelect = true;
	}

	public void HideCharacterSelect()
	{
		HideInterface(characterSelect);
		openedCharacterSelect = false;
	}

	public void ShowQuestSheet()
	{
		ShowInterface(questSheet);
		openedQuestSheet = true;
		questSheetScript.openedByPlayer = agent;
		questSheetScript.lastOpenedByPlayer = agent;
		questSheetScript.UpdateQuest();
		StartCoroutine(questSheetScript.questSheetCoroutine());

		if (gc.levelType == "Tutorial")
			gc.tutorial.OpenedInterface("QuestSheet");
	}

	public void HideQuestSheet()
	{
		HideInterface(questSheet);
		openedQuestSheet = false;
		questSheetScript.openedByPlayer = null;
		questSheetScript.otherAgent = null;
		questSheetScript.HideSlotAgent();
	}

	public void ShowScrollingMenu()
	{
		ShowInterface(scrollingMenu);
		openedScrollingMenu = true;
	}

	public void HideScrollingMenu()
	{
		HideInterface(scrollingMenu);
		openedScrollingMenu = false;
	}

	public void HideBigImage()
	{
		HideInterface(bigImage);
		openedBigImage = false;
	}

	/// <summary>
	/// Closes every screen the player has open.
	/// </summary>
	public void HideEverything()
	{
		if (openedInventory)
			HideInventory();

		if (openedCharacterSheet)
			HideCharacterSheet();

		if (openedCharacterSelect)
			HideCharacterSelect();

		if (openedQuestSheet)
			HideQuestSheet();

		if (openedScrollingMenu)
			HideScrollingMenu();

		if (openedBigImage)
			HideBigImage();

		inventory.SetActive(false);
		characterSheet.SetActive(false);
		characterSelect.SetActive(false);
		questSheet.SetActive(false);
		scrollingMenu.SetActive(false);
		bigImage.SetActive(false);
	}

	public void ShowDialogueBox()
	{
		gc.dialogueBox.gameObject.SetActive(true);
	}

	public void HideDialogueBox()
	{
		gc.dialogueBox.CloseDialogueBox();
		gc.dialogueBox.gameObject.SetActive(false);
	}

	/// <summary>
	/// Time goes back to normal speed only while no screen holds it.
	/// </summary>
	public bool CanSpeedUpSpecialCase()
	{
		return !showingInterface && !gc.menuGUI.onMenu;
	}

	/// <summary>
	/// The floor is over for this player: after a moment the stats of the floor are shown (and its
	/// bonuses awarded), the player and the followers that go along are stored, then the screen
	/// fades out and the next floor is generated.
	/// </summary>
	public IEnumerator ShowStatsScreenDelayed()
	{
		yield return new WaitForSeconds(1f);
		HideEverything();
		characterSheetScript.statsScreen.agent = agent;
		characterSheetScript.statsScreen.ShowFloorTally();
		ShowCharacterSheet();
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(2f));
		HideCharacterSheet();
		gc.sessionData.Store(agent.isPlayer, agent);
		gc.sessionData.StoreFollowers(agent);

		if (agent == gc.playerAgent)
		{
			gc.sessionDataBig.curLevel++;
			gc.sessionDataBig.nextLevelType = "Normal";
			gc.saveGame.Save();
			fader.FadedOut();
		}
	}
}
