/*
 * Tells an agent's main GUI whether the pointer is over this element, so clicks there can be
 * ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NonClickableGUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	private GameController gc;
	public Agent agent;
	public int nonClickableGUIID;

	private void Awake ()
	{
		gc = GameController.gameController;

		// In co-op the first instance serves the second player agent and the second the first; any
		// other falls back to the player agent in Start.
		nonClickableGUIID = gc.nonClickableGUICount++;
		if(gc.coopMode)
		{
			if(nonClickableGUIID == 0)
			{
				agent = gc.playerAgent2;
			}
			else if(nonClickableGUIID == 1)
			{
				agent = gc.playerAgent;
			}
		}
	}
	
	private void Start ()
	{
		if(agent == null)
		{
			agent = gc.playerAgent;
		}
	}

	public void OnPointerEnter (PointerEventData data)
	{
		agent.mainGUI.overNonClickableGUI = true;
	}

	public void OnPointerExit (PointerEventData data)
	{
		agent.mainGUI.overNonClickableGUI = false;
	}
}
