using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player's interface in the world: the buttons of the object the player interacts with
/// (Scaler/ObjectButtons/ObjectButton1..8, each a ButtonHelper with a Text child) and the name of the object under the cursor (Scaler/ObjectNameDisplay).
/// </summary>
public class WorldSpaceGUI : MonoBehaviour
{
	GameController gc;
	public Agent agent;

	public Transform scalerTr;
	public GameObject objectButtons;
	public List<ButtonHelper> objectButtonList = new List<ButtonHelper>();
	public GameObject objectNameDisplay;
	public Text objectNameDisplayText;

	public PlayfieldObject buttonsObject;
	public List<string> shownButtons = new List<string>();
	public List<int> shownButtonPrices = new List<int>();

	public bool openedObjectButtons;
	public bool openedUseOn;
	public bool overInterface;
	public float timeOnObjectButtons;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void RealAwake()
	{
		gc = GameController.gameController;
		scalerTr = transform.FindChild("Scaler");
		objectButtons = scalerTr.FindChild("ObjectButtons").gameObject;

		for (int i = 1; i <= 8; i++)
			objectButtonList.Add(objectButtons.transform.FindChild("ObjectButton" + i).GetComponent<ButtonHelper>());

		objectNameDisplay = scalerTr.FindChild("ObjectNameDisplay").gameObject;
		objectNameDisplayText = objectNameDisplay.GetComponentInChildren<Text>();
	}

	public void RealStart()
	{
		HideEverything();
	}

	void Update()
	{
		if (timeOnObjectButtons > 0f)
			timeOnObjectButtons -= Time.unscaledDeltaTime;
	}

	/// <summary>
	/// Shows the object's buttons, each with its extra text and price, and a last "Done" button.
	/// </summary>
	public void ShowObjectButtons(PlayfieldObject myObject, List<string> buttons, List<string> buttonsExtra, List<int> buttonPrices)
	{
		List<string> texts = new List<string>();
		shownButtons.Clear();
		shownButtonPrices.Clear();

		for (int i = 0; i < buttons.Count && i < objectButtonList.Count - 1; i++)
		{
			// A button is an interface name, an item's id (a shop's stock) or a trait's (the augmentation booth's) shown by its name.
			string text = gc.nameDB.GetName(buttons[i], "Interface");
			if (text == "E_" + buttons[i])
				text = gc.nameDB.GetName(buttons[i], "Item");
			if (text == "E_" + buttons[i])
				text = gc.nameDB.GetName(buttons[i], "StatusEffect");
			text += buttonsExtra[i];

			if (buttonPrices[i] > 0)
				text += " - $" + buttonPrices[i];

			shownButtons.Add(buttons[i]);
			shownButtonPrices.Add(buttonPrices[i]);
			texts.Add(text);
		}

		texts.Add(gc.nameDB.GetName("Done", "Interface"));
		buttonsObject = myObject;
		ShowButtons(texts);
	}

	private void ShowButtons(List<string> texts)
	{
		objectButtons.SetActive(true);

		for (int i = 0; i < objectButtonList.Count; i++)
		{
			objectButtonList[i].gameObject.SetActive(i < texts.Count);

			if (i < texts.Count)
				objectButtonList[i].myText.text = texts[i];
		}

		agent.mainGUI.curSelected = objectButtonList[0].GetComponent<Selectable>();
		openedObjectButtons = true;
		timeOnObjectButtons = 0.1f;
	}

	/// <summary>
	/// The player chose button buttonNum (from 1): the object's button, the item to use, or Done.
	/// </summary>
	public void PressedButton(int buttonNum)
	{
		PlayfieldObject myObject = buttonsObject;

		if (myObject == null)
			return;

		if (buttonNum <= shownButtons.Count)
			myObject.PressedButton(shownButtons[buttonNum - 1], shownButtonPrices[buttonNum - 1]);
		else
			myObject.StopInteraction();
	}

	public void HideObjectButtons()
	{
		objectButtons.SetActive(false);
		openedObjectButtons = false;
		buttonsObject = null;
		overInterface = false;
	}

	/// <summary>
	/// Takes everything from the chest the player has open into the player's inventory.
	/// </summary>
	public void TakeAllFromChest()
	{
		if (agent.inventory.TakeAll())
			gc.audioHandler.Play(agent, "PickUpItem");
	}

	public void ShowObjectNameDisplay()
	{
		objectNameDisplay.SetActive(true);
	}

	public void HideEverything()
	{
		HideObjectButtons();
		objectNameDisplay.SetActive(false);
	}
}
