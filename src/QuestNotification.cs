using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The banner across the screen: what was just unlocked, and the end of the game when the players
/// die. Its Text child holds the message.
/// </summary>
public class QuestNotification : MonoBehaviour
{
	GameController gc;
	public Text notificationText;
	public bool gameIsOver;
	public bool deathSequenceBegan;

	void Awake()
	{
		gc = GameController.gameController;
		notificationText = GetComponentInChildren<Text>();
	}

	/// <summary>
	/// The players are dead: the game is over, counted as a death, and the banner says so.
	/// </summary>
	public IEnumerator Dead()
	{
		if (deathSequenceBegan)
			yield break;

		deathSequenceBegan = true;
		gameIsOver = true;
		gc.sessionDataBig.totalDeaths++;
		gc.unlocks.SaveUnlockData();
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
		notificationText.text = "Game Over";
		Debug.Log("Game over: " + gc.playerAgent.deathMethod + " (" + gc.playerAgent.deathKiller + ")");
	}

	public IEnumerator Unlock(string unlockType, string unlockName)
	{
		notificationText.text = "Unlocked: " + gc.nameDB.GetName(unlockName, "Unlock");
		Debug.Log(notificationText.text);
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
		notificationText.text = string.Empty;
	}
}
