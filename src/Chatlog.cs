/*
 * Drives a chat panel: it sends typed lines through the player agent's objectMult, appends
 * received lines to a text log, and blocks gameplay buttons for player 0 while the input field has
 * focus.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Chatlog : NetworkBehaviour
{
	public GameController gc;

	public Text chatlogText;

	public Scrollbar scrollBar;

	public InputField inputField;

	private bool inputFieldWasFocused;

	private void Awake()
	{
		gc = GameController.gameController;
		chatlogText = base.transform.FindChild("ChatlogScrollView").transform.FindChild("ChatlogContent").transform.FindChild("ChatlogText").GetComponent<Text>();
		scrollBar = base.transform.FindChild("ChatlogScrollbar").GetComponent<Scrollbar>();
		inputField = base.transform.FindChild("ChatlogInput").GetComponent<InputField>();
	}

	public void PlayerEntersInput()
	{
		// Empty input is ignored; after sending, the field is cleared for the next message.
		if (inputField.text != string.Empty)
		{
			gc.playerAgent.objectMult.SendChatMessage(inputField.text);
			inputField.text = string.Empty;
		}
	}

	public void AddChatlogText(string newText, bool scrollToBottom)
	{
		chatlogText.text = chatlogText.text + "\n" + newText;
		if (scrollToBottom)
		{
			// When asked, the scrollbar is set to 0, the end the caller treats as the newest line.
			scrollBar.value = 0f;
		}
	}

	private void Update()
	{
		if (inputField.isFocused)
		{
			inputFieldWasFocused = true;
			gc.playerControl.cantPressGameplayButtonsP[0] = 1;
		}
		else if (inputFieldWasFocused)
		{
			inputFieldWasFocused = false;
			gc.playerControl.cantPressGameplayButtonsP[0] = 0;
		}
	}
}
