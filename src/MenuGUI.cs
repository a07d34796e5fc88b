using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired.UI.ControlMapper;

/// <summary>
/// The main menu (or the demo's menu) of the MainGUI: opening it pauses the game; the select actions
/// move the selection over its buttons, whose On Click calls StartNewGame or Quit. It also names the
/// buttons of the player's controller for instruction texts, and describes the menu button under
/// the cursor (InstructionText child).
/// </summary>
public class MenuGUI : MonoBehaviour
{
	GameController gc;
	public ControlMapper controlMapper;
	public ControlMapper controlMapper2;
	public Selectable curSelected;
	public Text instructionText;
	public bool onMenu;
	public bool titleScreen;
	public bool firstStartup;
	public bool endedGame;
	public bool demoOver;

	void Awake()
	{
		gc = GameController.gameController;
		instructionText = transform.FindChild("InstructionText").GetComponent<Text>();
	}

	public void ShowMenu()
	{
		gameObject.SetActive(true);
		transform.FindChild("ContinueGame").gameObject.SetActive(gc.saveGame.IsValid());
		onMenu = true;
		gc.mainTimeScale = 0f;
		gc.audioHandler.Play(gc.playerAgent, "OpenMenu");
	}

	public void HideMenu()
	{
		gameObject.SetActive(false);
		onMenu = false;
		curSelected = null;
		gc.mainTimeScale = gc.selectedTimeScale;
		gc.audioHandler.Play(gc.playerAgent, "CloseMenu");
	}

	void Update()
	{
		Agent agent = gc.playerAgent;

		if (!onMenu || agent == null)
			return;

		if (gc.playerControl.pressButtonDown(gc.playerControl.selectDownStr[agent.isPlayer - 1], agent))
			MoveSelection(1);
		else if (gc.playerControl.pressButtonDown(gc.playerControl.selectUpStr[agent.isPlayer - 1], agent))
			MoveSelection(-1);
	}

	/// <summary>
	/// Moves the selection to the next (or previous) menu button, wrapping around.
	/// </summary>
	public void MoveSelection(int step)
	{
		MenuButtonHelper[] buttons = GetComponentsInChildren<MenuButtonHelper>();

		if (buttons.Length == 0)
			return;

		int current = System.Array.FindIndex(buttons, button => button.selectable == curSelected);
		curSelected = buttons[current < 0 ? 0 : (current + step + buttons.Length) % buttons.Length].selectable;
		curSelected.Select();
		gc.audioHandler.Play(gc.playerAgent, "MenuMove");
	}

	/// <summary>
	/// The first button, labelled by MenuButtonHelper: on the tutorial floor it skips the tutorial
	/// (the first floor is generated), in a cutscene it skips the cutscene, otherwise it ends the
	/// game (the players die for good, as at the end of the last floor).
	/// </summary>
	public void StartNewGame()
	{
		HideMenu();

		if (gc.levelType == "Tutorial")
		{
			gc.sessionDataBig.curLevel = 1;
			gc.sessionDataBig.nextLevelType = "Normal";
			gc.mainGUI.fader.FadedOut();
		}
		else if (gc.cinematic)
		{
			gc.cinematics.CinematicFade();
		}
		else
		{
			endedGame = true;
			gc.playerAgent.Suicide();

			if (gc.coopMode)
				gc.playerAgent2.Suicide();
		}
	}

	/// <summary>
	/// The ContinueGame button's On Click, shown when SavedGame.dat holds a valid run: that run's
	/// players, items and followers are read back and its floor is generated, with this session's
	/// random lists.
	/// </summary>
	public void ContinueGame()
	{
		HideMenu();
		gc.saveGame.Load();
		gc.sessionData.gotData = true;
		gc.sessionData.randomListTable = gc.rnd.randomListTable;
		gc.sessionDataBig.nextLevelType = "Normal";
		SceneManager.LoadScene("MainGame");
	}

	public void Quit()
	{
		Application.Quit();
	}

	/// <summary>
	/// A controller element's name as the instructions show it.
	/// </summary>
	public string FixText(string elementName)
	{
		if (elementName == null || elementName == string.Empty)
			return "?";

		return elementName.Replace("Left Mouse Button", "LMB").Replace("Right Mouse Button", "RMB");
	}

	/// <summary>
	/// The picture of a controller button, by its element name.
	/// </summary>
	public Sprite GetButtonSprite(string elementName)
	{
		return Resources.Load<Sprite>("Button" + FixText(elementName).Replace(" ", string.Empty));
	}

	public void MousedOverInstructionText(string buttonName)
	{
		instructionText.text = gc.nameDB.GetName(buttonName + "Instr", "Interface");
	}
}
