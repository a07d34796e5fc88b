/*
 * Plays the MenuMove sound for the player agent whenever the pointer enters this UI element.
 * Pointer exit does nothing, and the controller is cached in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FollowButtonHelper : MonoBehaviour, IPointerExitHandler, IEventSystemHandler, IPointerEnterHandler
{
	private void Awake()
	{
		this.gc = GameController.gameController;
	}

	public void OnPointerEnter(PointerEventData data)
	{
		this.gc.audioHandler.Play(this.gc.playerAgent, "MenuMove");
	}

	public void OnPointerExit(PointerEventData data)
	{
	}

	public GameController gc;
}
