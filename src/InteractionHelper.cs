using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What is within a player's reach. Sits on the agent's child "InteractionHelper", whose trigger
/// collider (a circle of about 0.64 in front of the agent) collects the sprites of objects
/// ("ObjectRealSprite"), agents ("AgentSprite") and items ("ItemImage") it touches in TriggerList.
/// The nearest one that can be used is highlighted; the interact press (PressedInteract) uses it:
/// the server calls its Interact at once, a client asks the server (CmdInteract), which answers
/// through ClientInteract and the RpcInteract... calls. While an interaction is open
/// (interactionObject) it ends when the agent walks out of reach, unless it is from afar or over a
/// counter.
/// </summary>
public class InteractionHelper : MonoBehaviour
{
	public GameController gc;
	public Agent agent;
	public Transform tr;
	public List<GameObject> TriggerList = new List<GameObject>();
	public GameObject highlightedObject;
	public GameObject interactionObject;
	public ObjectReal interactionObjectReal;
	public bool interactingFar;
	public bool interactingCounter;
	public bool clientInteracting;
	public bool justThrewItem;
	public float reachDistance = 1.28f;
	float justThrewTime;

	void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
		agent = GetComponentInParent<Agent>();
		Collider2D reach = GetComponent<Collider2D>();
		if (reach != null)
		{
			reach.isTrigger = true;
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		GameObject otherGo = other.gameObject;
		if (!IsInteractableTag(otherGo) || TriggerList.Contains(otherGo))
		{
			return;
		}
		if (agent != null && FindPlayfieldObject(otherGo) == agent)
		{
			return;
		}
		TriggerList.Add(otherGo);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		GameObject otherGo = other.gameObject;
		if (TriggerList.Remove(otherGo))
		{
			if (otherGo == highlightedObject)
			{
				SetHighlight(highlightedObject, false);
				highlightedObject = null;
			}
		}
	}

	static bool IsInteractableTag(GameObject myObject)
	{
		return myObject.CompareTag("ObjectRealSprite") || myObject.CompareTag("AgentSprite") || myObject.CompareTag("ItemImage");
	}

	/// <summary>
	/// The PlayfieldObject a trigger entry (a sprite child) or an interaction object stands for.
	/// </summary>
	public static PlayfieldObject FindPlayfieldObject(GameObject myObject)
	{
		if (myObject == null)
		{
			return null;
		}
		ObjectSprite objectSprite = myObject.GetComponent<ObjectSprite>();
		if (objectSprite != null && objectSprite.playFieldObject != null)
		{
			return objectSprite.playFieldObject;
		}
		PlayfieldObject playfieldObject = myObject.GetComponent<PlayfieldObject>();
		if (playfieldObject == null && myObject.transform.parent != null)
		{
			playfieldObject = myObject.transform.parent.GetComponent<PlayfieldObject>();
		}
		return playfieldObject;
	}

	/// <summary>
	/// Whether the agent may talk to otherAgent at all: someone else, alive, awake, not hostile, not
	/// a player and not already dealing with someone.
	/// </summary>
	public bool CanInteractWithAgent(Agent otherAgent)
	{
		if (otherAgent == null || otherAgent == agent || otherAgent.dead || otherAgent.ghost || otherAgent.isPlayer > 0 || otherAgent.objectAgent)
		{
			return false;
		}
		if (otherAgent.sleeping || otherAgent.knockedOut || otherAgent.inCombat || otherAgent.inFleeCombat || otherAgent.invisible)
		{
			return false;
		}
		if (!otherAgent.interactable || otherAgent.tempNoInteractions)
		{
			return false;
		}
		if (otherAgent.interactingAgent != null && otherAgent.interactingAgent != agent)
		{
			return false;
		}
		return otherAgent.relationships.GetRel(agent) != "Hateful";
	}

	bool CanInteractWith(GameObject myObject)
	{
		PlayfieldObject playfieldObject = FindPlayfieldObject(myObject);
		if (playfieldObject == null || playfieldObject == agent)
		{
			return false;
		}
		if (playfieldObject is Agent)
		{
			return CanInteractWithAgent((Agent)playfieldObject);
		}
		if (playfieldObject is Item)
		{
			Item item = (Item)playfieldObject;
			return item.invItem != null && !item.beingThrown && item.mouseable;
		}
		return playfieldObject.interactable && !playfieldObject.notRealObject && !playfieldObject.tempNoInteractions;
	}

	void Update()
	{
		if (agent == null || gc == null)
		{
			return;
		}
		if (justThrewItem)
		{
			justThrewTime += Time.deltaTime;
			if (justThrewTime > 0.2f)
			{
				justThrewItem = false;
				justThrewTime = 0f;
			}
		}
		TriggerList.RemoveAll(entry => entry == null || !entry.activeInHierarchy);
		if (interactionObject != null && !clientInteracting)
		{
			// The interaction ended on the other side (Done, picked up, destroyed).
			PlayfieldObject current = FindPlayfieldObject(interactionObject);
			if (current == null || current.interactingAgent != agent)
			{
				interactionObject = null;
				interactionObjectReal = null;
				interactingFar = false;
				interactingCounter = false;
			}
		}
		if (interactionObject != null && !interactingFar)
		{
			// Over a counter the agent may stand a little farther off than its reach.
			float reach = interactingCounter ? reachDistance + 1.28f : reachDistance + 0.64f;
			if (Vector2.Distance(interactionObject.transform.position, agent.tr.position) > reach && !TriggerList.Contains(interactionObject))
			{
				ExitRange(interactionObject);
			}
		}
		if (agent.isPlayer == 0 || !agent.localPlayer)
		{
			return;
		}
		GameObject best = null;
		if (!agent.dead && interactionObject == null)
		{
			float bestDist = 9999f;
			Vector3 front = agent.tr.position + agent.tr.right * 0.32f;
			for (int i = 0; i < TriggerList.Count; i++)
			{
				if (!CanInteractWith(TriggerList[i]))
				{
					continue;
				}
				float dist = Vector2.Distance(TriggerList[i].transform.position, front);
				if (dist < bestDist)
				{
					bestDist = dist;
					best = TriggerList[i];
				}
			}
		}
		if (best != highlightedObject)
		{
			SetHighlight(highlightedObject, false);
			highlightedObject = best;
			SetHighlight(highlightedObject, true);
			if (highlightedObject != null)
			{
				gc.spawnerMain.SpawnObjectInfo(FindPlayfieldObject(highlightedObject), agent);
			}
		}
	}

	void SetHighlight(GameObject myObject, bool on)
	{
		if (myObject == null)
		{
			return;
		}
		ObjectSprite objectSprite = myObject.GetComponent<ObjectSprite>();
		if (objectSprite == null)
		{
			return;
		}
		objectSprite.SetHighlight(on ? "Normal" : "Off", agent);
	}

	/// <summary>
	/// The interact press: uses the highlighted object, or ends the interaction that is open.
	/// </summary>
	public void PressedInteract()
	{
		if (agent == null || agent.dead || justThrewItem)
		{
			return;
		}
		if (interactionObject != null)
		{
			PlayfieldObject current = FindPlayfieldObject(interactionObject);
			if (current != null && current.interactingAgent == agent)
			{
				return;
			}
			interactionObject = null;
			interactionObjectReal = null;
		}
		if (highlightedObject == null)
		{
			return;
		}
		PlayfieldObject playfieldObject = FindPlayfieldObject(highlightedObject);
		if (playfieldObject == null)
		{
			return;
		}
		interactionObject = highlightedObject;
		interactionObjectReal = playfieldObject as ObjectReal;
		interactingFar = false;
		interactingCounter = false;
		if (gc.serverPlayer)
		{
			playfieldObject.Interact(agent);
			AfterInteract(playfieldObject);
		}
		else
		{
			clientInteracting = true;
			agent.objectMult.CallCmdInteract(playfieldObject.objectNetID);
		}
	}

	/// <summary>
	/// On the server: a client's agent asks to use myObject. It may if it is free and usable; the
	/// answer goes back as RpcInteractSuccess (with a chest's or shop's items) or RpcInteractFail.
	/// </summary>
	public void ClientInteract(PlayfieldObject myObject)
	{
		if (myObject == null)
		{
			return;
		}
		bool busy = myObject.someoneInteracting && myObject.interactingAgent != null && myObject.interactingAgent != agent;
		bool usable = myObject.interactable && !(myObject is Agent && !CanInteractWithAgent((Agent)myObject));
		if (!busy && usable)
		{
			myObject.NetworksomeoneInteracting = true;
			if (myObject is Item)
			{
				myObject.Interact(agent);
			}
			else
			{
				agent.objectMult.InteractSuccess(myObject);
			}
		}
		else
		{
			agent.objectMult.InteractFail(myObject);
		}
	}

	/// <summary>
	/// After Interact: an object that opened nothing (an item picked up, a switch flicked) leaves
	/// the agent free again; one that opened buttons or a chest stays the interaction object.
	/// </summary>
	public void AfterInteract(PlayfieldObject myObject)
	{
		clientInteracting = false;
		if (myObject == null || myObject.interactingAgent != agent)
		{
			if (interactionObject != null && FindPlayfieldObject(interactionObject) == myObject)
			{
				interactionObject = null;
				interactionObjectReal = null;
				interactingFar = false;
				interactingCounter = false;
			}
			return;
		}
		if (interactionObject == null || FindPlayfieldObject(interactionObject) != myObject)
		{
			interactionObject = myObject.objectSprite != null ? myObject.objectSprite.gameObject : myObject.go;
			interactionObjectReal = myObject as ObjectReal;
		}
		SetHighlight(highlightedObject, false);
		highlightedObject = null;
	}

	void ExitRange(GameObject myObject)
	{
		PlayfieldObject playfieldObject = FindPlayfieldObject(myObject);
		if (playfieldObject != null && playfieldObject.interactingAgent == agent)
		{
			playfieldObject.StopInteraction();
			if (!gc.serverPlayer && agent.localPlayer)
			{
				agent.objectMult.CallCmdStopInteract(playfieldObject.objectNetID);
			}
		}
		interactionObject = null;
		interactionObjectReal = null;
		interactingFar = false;
		interactingCounter = false;
	}

	/// <summary>
	/// Leaves everything in reach: the open interaction ends and nothing is highlighted (death,
	/// knock-out, teleport).
	/// </summary>
	public void ExitRangeAll()
	{
		if (interactionObject != null)
		{
			ExitRange(interactionObject);
		}
		SetHighlight(highlightedObject, false);
		highlightedObject = null;
		TriggerList.Clear();
		interactionObject = null;
		interactionObjectReal = null;
		interactingFar = false;
		interactingCounter = false;
		clientInteracting = false;
	}
}
