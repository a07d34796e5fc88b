/*
 * Callbacks for the screen fader that act through the shared GameController. A finished fade-out
 * stops all sounds, starts the level-end pro tip, holds the FadedOut animation state and resets
 * the main time scale to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour 
{

	private GameController gc;
	public Image myImage;

	// Use this for initialization
	void Start () 
	{
		gc = GameController.gameController;
		myImage = GetComponent<Image>();
	}

	public void FadedOut()
	{
		gc.audioHandler.StopAllSounds();

		StartCoroutine(gc.mainGUI.proTip.SetProTipLevelEnd());

		gc.mainGUI.fader.gameObject.GetComponent<Animator>().Play("FadedOut");
		gc.mainTimeScale = 1f;
	}

	public void SkipCinematic()
	{
		gc.cinematics.SkipCinematic();
	}

	public void Exploded()
	{
		gc.playerAgent.Suicide();

		// A death cause is recorded only before the death sequence has begun, and only for a
		// player who is not already a ghost. The second player is checked only in coop mode.
		if(!gc.mainGUI.questNotification.deathSequenceBegan)
		{
			if(!gc.playerAgent.ghost)
			{
				gc.playerAgent.deathMethod = "GiantBomb";
				gc.playerAgent.deathKiller = "Self";
			}

			if(gc.coopMode)
			{
				if(!gc.playerAgent2.ghost)
				{
					gc.playerAgent2.deathMethod = "GiantBomb";
					gc.playerAgent2.deathKiller = "Self";
				}
			}
		}
	}

}
