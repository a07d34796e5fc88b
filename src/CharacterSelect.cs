using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The character select screen of a player's MainGUI, opened at the home base's elevator. Its
/// StartGame button (On Click: StartGame) starts the run.
/// </summary>
public class CharacterSelect : MonoBehaviour
{
	GameController gc;
	public Agent agent;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void RealStart()
	{
		agent = GetComponentInParent<MainGUI>().agent;
		transform.FindChild("StartGame").FindChild("Text").GetComponent<Text>().text = gc.nameDB.GetName("StartGame", "Interface");
	}

	/// <summary>
	/// The run starts at floor 1 with a fresh character, as LoadLevel.RestartGame2 starts it over;
	/// the floor is a normal one, not the home base.
	/// </summary>
	public void StartGame()
	{
		agent.mainGUI.HideCharacterSelect();
		gc.sessionDataBig.curLevel = 1;
		gc.sessionDataBig.nextLevelType = "Normal";
		gc.sessionData.gotData = false;
		gc.sessionData.nextLevelFeeling = string.Empty;
		SceneManager.LoadScene("MainGame");
	}
}
