using UnityEngine;

/// <summary>
/// The character select screen of a player's MainGUI, opened at the home base's elevator.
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
	}
}
