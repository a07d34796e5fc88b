using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A list of unlocks to choose from, opened by an object: "Challenges" switches challenges on and
/// off, "Items" buys item unlocks with the player's diamonds. Its buttons are the ButtonHelper
/// children named ScrollingButton1..n; the DetailsText child describes the highlighted one.
/// </summary>
public class ScrollingMenu : MonoBehaviour
{
	GameController gc;
	public Agent agent;
	public PlayfieldObject menuObject;
	public string menuType;
	public List<ButtonHelper> buttonsList = new List<ButtonHelper>();
	public Text detailsText;
	public bool canPressButtons;
	public float timeOnMenu;

	void Awake()
	{
		gc = GameController.gameController;

		foreach (ButtonHelper button in GetComponentsInChildren<ButtonHelper>(true))
		{
			button.scrollingMenu = this;
			buttonsList.Add(button);
		}

		detailsText = transform.FindChild("DetailsText").GetComponent<Text>();
	}

	void Update()
	{
		timeOnMenu += Time.unscaledDeltaTime;
	}

	public void OpenScrollingMenu(string myMenuType, PlayfieldObject myObject, Agent myAgent)
	{
		gameObject.SetActive(true);
		agent = myAgent;
		menuObject = myObject;
		menuType = myMenuType;
		timeOnMenu = 0f;
		canPressButtons = true;
		detailsText.text = string.Empty;

		List<Unlock> unlocks = menuType == "Challenges" ? gc.sessionDataBig.challengeUnlocks : gc.sessionDataBig.itemUnlocks;
		List<Unlock> shown = new List<Unlock>();

		foreach (Unlock unlock in unlocks)
		{
			if (menuType == "Items" || unlock.unlocked)
				shown.Add(unlock);
		}

		for (int i = 0; i < buttonsList.Count; i++)
		{
			ButtonHelper button = buttonsList[i];
			button.gameObject.SetActive(i < shown.Count);

			if (i < shown.Count)
			{
				button.scrollingButtonNum = i;
				button.scrollingButtonType = menuType;
				button.scrollingButtonUnlock = shown[i];
				SetButtonText(button);
			}
		}
	}

	private void SetButtonText(ButtonHelper button)
	{
		Unlock unlock = button.scrollingButtonUnlock;

		if (menuType == "Challenges")
			button.scrollingHighlighted = gc.challenges.Contains(unlock.unlockName);
		else
			button.scrollingHighlighted = unlock.unlocked;

		button.myText.text = unlock.unlockRealName + (menuType == "Items" && !unlock.unlocked ? " - " + unlock.cost : string.Empty) + (button.scrollingHighlighted ? " *" : string.Empty);
	}

	/// <summary>
	/// Switches the challenge, or buys the item unlock when the player has the diamonds for it.
	/// </summary>
	public void PushedButton(ButtonHelper button)
	{
		Unlock unlock = button.scrollingButtonUnlock;

		if (menuType == "Challenges")
		{
			if (gc.challenges.Contains(unlock.unlockName))
				gc.challenges.Remove(unlock.unlockName);
			else
				gc.challenges.Add(unlock.unlockName);

			gc.audioHandler.Play(agent, "ClickButton");
		}
		else if (!unlock.unlocked)
		{
			if (gc.sessionDataBig.diamonds[agent.isPlayer] >= unlock.cost)
			{
				gc.sessionDataBig.diamonds[agent.isPlayer] -= unlock.cost;
				gc.unlocks.DoUnlock(unlock.unlockName, unlock.unlockType);
				gc.audioHandler.Play(agent, "BuyUnlock");
			}
			else
			{
				gc.audioHandler.Play(agent, "CantDo");
			}
		}

		SetButtonText(button);
	}

	public void ShowDetails(ButtonHelper button)
	{
		detailsText.text = button.scrollingButtonUnlock.unlockDescription;
	}
}
