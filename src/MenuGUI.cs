using UnityEngine;
using UnityEngine.UI;
using Rewired.UI.ControlMapper;

/// <summary>
/// The main menu (or the demo's menu) of the MainGUI: opening it pauses the game. It also names the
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
