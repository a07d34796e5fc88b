/*
 * Decides what a player can do with an agent they talk to, and carries out the chosen action.
 * Interact checks whether the agent will talk, DetermineButtons then fills the agent's three
 * parallel button lists, and PressedButton acts on the press. Shop mode lists the stock until the
 * shop runs out. Orders that need a target set targeting, and Update then waits for the leader's
 * attack press or click before UseTarget acts. Only the server changes the game for Attack, GoHere
 * and CauseRuckus; a client sends a network command instead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What dealing with an agent offers. Agent.Interact, DetermineButtons and PressedButton hand over
/// to Interact, DetermineButtons and PressedButton here; the buttons go through the agent's
/// PlayfieldObject button flow (buttons, buttonPrices, buttonsExtra shown by the interacting
/// player's WorldSpaceGUI, "Done" ends it).
/// - A stranger: "Buy" (a shopkeeper's stock: each item a button with its price), "Hire" (for money;
///   "JoinMe" for free when it already likes the player), "Bribe" (law and guards, for money: no
///   more strikes, friendly), "FreeSlave" (someone else's slave follows its liberator).
/// - A follower of the player: "GoHere", "CauseRuckus", "Attack", "AllAttack" (these wait for the
///   player to point at a place or an agent: the attack press, or a click on an agent), "FollowMe"
///   (ends an order), "LetGo".
/// Orders are carried out through GoalDetails.
/// </summary>
public class AgentInteractions : MonoBehaviour
{
	public GameController gc;
	public Agent agent;
	/// <summary>
	/// The agent doing the talking or ordering. Update and UseTarget read it after the conversation
	/// window has closed.
	/// </summary>
	public Agent interactor;
	public bool allAttack;
	public bool shopMode;
	/// <summary>
	/// The order still waiting for the player to pick a target; empty when no order is waiting.
	/// Update keeps polling for input until it is cleared.
	/// </summary>
	public string targeting = string.Empty;
	/// <summary>
	/// The frame in which targeting began. Update ignores input until a later frame.
	/// </summary>
	int targetingFrame;

	void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponentInParent<Agent>();
	}

	/// <summary>
	/// interactingAgent speaks to myAgent: it turns to listen if it will, and shows its buttons.
	/// Hostile, annoyed (unless it can be bribed) or uncomprehending agents send the player off.
	/// </summary>
	public void Interact(Agent myAgent, Agent interactingAgent)
	{
		// allAttack and shopMode are reset here, so each conversation opens on the main menu and
		// not on the shop list.
		interactor = interactingAgent;
		allAttack = false;
		shopMode = false;
		if (interactingAgent == null || myAgent.dead || myAgent.knockedOut || myAgent.sleeping)
		{
			myAgent.StopInteraction();
			return;
		}
		string rel = myAgent.relationships.GetRel(interactingAgent);
		if (rel == "Hateful")
		{
			myAgent.StopInteraction();
			return;
		}
		if (myAgent.employer != interactingAgent && myAgent.CanUnderstandEachOther(interactingAgent, false))
		{
			myAgent.SayDialogue("QuestionMarks");
			myAgent.StopInteraction();
			return;
		}
		if (rel == "Annoyed" && !CanBribe(myAgent, interactingAgent))
		{
			myAgent.SayDialogue("AnnoyedGetOut");
			myAgent.StopInteraction();
			return;
		}
		// Only a computer-controlled agent that is not following a path turns to face the speaker.
		if (myAgent.isPlayer == 0 && myAgent.pathing == 0)
		{
			myAgent.movement.RotateToObject(interactingAgent.go);
		}
		// A quest offer replaces the button menu completely.
		if (gc.quests.ShowQuestOffer(myAgent, interactingAgent))
		{
			myAgent.StopInteraction();
			return;
		}
		myAgent.ShowObjectButtons();
	}

	/// <summary>
	/// Fills myAgent's buttons (after PlayfieldObject.DetermineButtons cleared them).
	/// </summary>
	public void DetermineButtons(Agent myAgent, Agent interactingAgent)
	{
		if (interactingAgent == null)
		{
			return;
		}
		// In shop mode the menu shows only the stock, one button per item, and returns early.
		// Without that return, Buy and the other buttons would appear beside the items.
		if (shopMode && myAgent.specialInvDatabase != null)
		{
			foreach (InvItem item in myAgent.specialInvDatabase.InvItemList)
			{
				if (item != null && !string.IsNullOrEmpty(item.invItemName))
				{
					AddButton(myAgent, item.invItemName, ItemPrice(item), string.Empty);
				}
			}
			return;
		}
		if (myAgent.employer == interactingAgent)
		{
			if (myAgent.job == "Follow")
			{
				AddButton(myAgent, "GoHere", 0, string.Empty);
				AddButton(myAgent, "CauseRuckus", 0, string.Empty);
				if (myAgent.CanCommandAttack(myAgent, interactingAgent))
				{
					AddButton(myAgent, "Attack", 0, string.Empty);
					// The count includes myAgent itself, so AllAttack appears only when the player
					// has at least two living followers.
					if (FollowerCount(interactingAgent) > 1)
					{
						AddButton(myAgent, "AllAttack", 0, string.Empty);
					}
				}
			}
			else
			{
				AddButton(myAgent, "FollowMe", 0, string.Empty);
			}
			AddButton(myAgent, "LetGo", 0, string.Empty);
			return;
		}
		string rel = myAgent.relationships.GetRel(interactingAgent);
		// The slave-freeing button is offered only to someone who is not one of the slave's
		// owners.
		if (myAgent.slaveOwners.Count > 0 && !myAgent.slaveOwners.Contains(interactingAgent))
		{
			AddButton(myAgent, "FreeSlave", 0, string.Empty);
		}
		// An annoyed agent offers nothing but a bribe, and only when it can be bribed.
		if (rel == "Annoyed")
		{
			if (CanBribe(myAgent, interactingAgent))
			{
				AddButton(myAgent, "Bribe", BribeCost(myAgent), string.Empty);
			}
			return;
		}
		if (myAgent.specialInvDatabase != null && !myAgent.specialInvDatabase.isEmpty())
		{
			AddButton(myAgent, "Buy", 0, string.Empty);
		}
		if (CanHire(myAgent, interactingAgent))
		{
			if (rel == "Aligned" || rel == "LightAligned" || rel == "Submissive")
			{
				AddButton(myAgent, "JoinMe", 0, string.Empty);
			}
			else
			{
				AddButton(myAgent, "Hire", HireCost(myAgent), string.Empty);
			}
		}
		// An agent that is not annoyed can still be bribed, but only when it holds strikes against
		// the speaker.
		if (CanBribe(myAgent, interactingAgent) && myAgent.relationships.GetStrikes(interactingAgent) > 0f)
		{
			AddButton(myAgent, "Bribe", BribeCost(myAgent), string.Empty);
		}
		if (gc.levelType == "HomeBase" && myAgent.agentName == "Soldier")
		{
			AddButton(myAgent, "AboutMe", 0, string.Empty);
		}
	}

	static void AddButton(Agent myAgent, string buttonName, int price, string extra)
	{
		// buttons, buttonPrices and buttonsExtra are read by index, so each button must add
		// exactly one entry to each list.
		myAgent.buttons.Add(buttonName);
		myAgent.buttonPrices.Add(price);
		myAgent.buttonsExtra.Add(extra);
	}

	/// <summary>
	/// What a pressed button does. Money is taken through PlayfieldObject.moneySuccess, which says
	/// no (and takes nothing) when the player can't pay.
	/// </summary>
	public void PressedButton(Agent myAgent, Agent interactingAgent, string buttonText, int buttonPrice)
	{
		if (interactingAgent == null)
		{
			return;
		}
		interactor = interactingAgent;
		switch (buttonText)
		{
		case "Buy":
			// Pressing Buy only switches the mode. RefreshButtons then rebuilds the menu through
			// DetermineButtons, which now takes the shop branch.
			shopMode = true;
			myAgent.RefreshButtons();
			return;
		case "Hire":
			// The follower limit is checked before any money is taken, so a player who is already
			// full pays nothing.
			if (!interactingAgent.CanHaveMoreFollowers(true))
			{
				myAgent.StopInteraction();
				return;
			}
			if (myAgent.moneySuccess(myAgent.determineMoneyCost(buttonPrice)))
			{
				JoinUp(myAgent, interactingAgent);
			}
			myAgent.StopInteraction();
			return;
		case "JoinMe":
			if (interactingAgent.CanHaveMoreFollowers(true))
			{
				JoinUp(myAgent, interactingAgent);
			}
			myAgent.StopInteraction();
			return;
		case "Bribe":
			if (myAgent.moneySuccess(myAgent.determineMoneyCost(buttonPrice)))
			{
				// A paid bribe clears strikes and hate before the relationship is set to Friendly.
				myAgent.relationships.SetStrikes(interactingAgent, 0);
				myAgent.relationships.SetRelHate(interactingAgent, 0);
				myAgent.relationships.SetRel(interactingAgent, "Friendly");
			}
			myAgent.StopInteraction();
			return;
		case "FreeSlave":
			FreeSlave(myAgent);
			// The loop walks a copy of the inventory, so DestroyItem can change the real list
			// while the loop runs.
			foreach (InvItem item in new List<InvItem>(myAgent.inventory.InvItemList))
			{
				if (item != null && item.invItemName == "SlaveHelmet")
				{
					myAgent.inventory.DestroyItem(item);
				}
			}
			myAgent.relationships.SetRel(interactingAgent, "Aligned");
			if (interactingAgent.CanHaveMoreFollowers(false))
			{
				myAgent.relationships.StartCoroutine(myAgent.relationships.joinPartyDelay(interactingAgent));
			}
			interactingAgent.skillPoints.AddPoints("FreedSlave");
			myAgent.StopInteraction();
			return;
		case "GoHere":
		case "CauseRuckus":
		case "Attack":
		case "AllAttack":
			// The four target-picking orders share one path. The button name becomes both the
			// leader's target type and the pending targeting kind, which UseTarget reads later.
			allAttack = buttonText == "AllAttack";
			myAgent.commander = interactingAgent;
			interactingAgent.target.targetType = buttonText;
			StartTargeting(myAgent, interactingAgent, buttonText);
			return;
		case "FollowMe":
			myAgent.goalDetails.CancelOrder();
			myAgent.StopInteraction();
			return;
		case "LetGo":
			LetGo(myAgent, interactingAgent);
			myAgent.StopInteraction();
			return;
		case "AboutMe":
			gc.cinematics.AboutMeSoldier();
			return;
		}
		// In shop mode, any button name that matched no case above is taken as an item name.
		if (shopMode)
		{
			BuyItem(myAgent, interactingAgent, buttonText, buttonPrice);
		}
	}

	void BuyItem(Agent myAgent, Agent interactingAgent, string itemName, int price)
	{
		InvDatabase shop = myAgent.specialInvDatabase;
		InvItem item = shop != null ? shop.FindItem(itemName) : null;
		if (item == null)
		{
			return;
		}
		// Room in the buyer's inventory is checked before payment, so a full inventory costs
		// nothing.
		if (!interactingAgent.inventory.hasEmptySlotForItem(item))
		{
			interactingAgent.inventory.PlayerFullResponse(interactingAgent);
			return;
		}
		if (!myAgent.moneySuccess(myAgent.determineMoneyCost(price)))
		{
			return;
		}
		InvItem bought = interactingAgent.inventory.AddItem(item);
		shop.DestroyItem(item);
		if (bought != null)
		{
			bought.ShowPickingUpText(interactingAgent);
		}
		interactingAgent.objectMult.TakeItemFromShop(myAgent, itemName);
		// Once the last item is sold, the menu falls back to the normal buttons.
		if (shop.isEmpty())
		{
			shopMode = false;
		}
		myAgent.RefreshButtons();
	}

	public static int ItemPrice(InvItem item)
	{
		// The count applies only to stackable items and is at least 1, and the price is never
		// below 1. Example: a stack of 3 at value 5 costs 15. The same item unstackable costs 5.
		// Value 0 costs 1.
		int count = item.stackable ? Mathf.Max(1, item.invItemCount) : 1;
		return Mathf.Max(1, item.itemValue * count);
	}

	public static int HireCost(Agent myAgent)
	{
		// Fighters cost 120 to hire, Slum, Hobo and Slave cost 30, and everyone else costs 60.
		switch (myAgent.agentName)
		{
		case "Soldier":
		case "Bouncer":
		case "Mobster":
		case "Assassin":
		case "Wrestler":
		case "Gorilla":
			return 120;
		case "Slum":
		case "Hobo":
		case "Slave":
			return 30;
		default:
			return 60;
		}
	}

	public static int BribeCost(Agent myAgent)
	{
		return myAgent.enforcer ? 80 : 50;
	}

	bool CanBribe(Agent myAgent, Agent interactingAgent)
	{
		// Only a computer-controlled agent with no employer can be bribed. It must be an enforcer
		// or an owned guard, and the speaker plays no part in the check.
		return myAgent.isPlayer == 0 && (myAgent.enforcer || (myAgent.ownerID != 0 && myAgent.defaultGoal == "Guard")) && myAgent.employer == null;
	}

	bool CanHire(Agent myAgent, Agent interactingAgent)
	{
		// The checks are grouped in three stages: who the agent is; what it already has or belongs
		// to (stock, owners, not sharing the player's prisoner state); and any quest role. The
		// last check is the player's NoFollowers trait.
		if (myAgent.isPlayer != 0 || myAgent.objectAgent || myAgent.enforcer || myAgent.inhuman || myAgent.employer != null || myAgent.job != string.Empty)
		{
			return false;
		}
		if ((myAgent.specialInvDatabase != null && !myAgent.specialInvDatabase.isEmpty()) || myAgent.slaveOwners.Count > 0 || myAgent.prisoner != interactingAgent.prisoner)
		{
			return false;
		}
		if (myAgent.questGiverQuest != null || myAgent.questEnderQuest != null || myAgent.killForQuest != null)
		{
			return false;
		}
		return !interactingAgent.statusEffects.hasTrait("NoFollowers");
	}

	int FollowerCount(Agent leader)
	{
		int count = 0;
		foreach (Agent other in gc.agentList)
		{
			if (other != null && !other.dead && other.employer == leader)
			{
				count++;
			}
		}
		return count;
	}

	public void JoinUp(Agent myAgent, Agent interactingAgent)
	{
		string rel = myAgent.relationships.GetRel(interactingAgent);
		// A Submissive relationship is kept as it is. Any other relationship becomes Aligned on
		// both sides before the party join starts as a delayed coroutine.
		if (rel != "Aligned" && rel != "Submissive")
		{
			myAgent.relationships.SetRel(interactingAgent, "Aligned");
		}
		if (interactingAgent.relationships.GetRel(myAgent) != "Aligned")
		{
			interactingAgent.relationships.SetRel(myAgent, "Aligned");
		}
		myAgent.relationships.StartCoroutine(myAgent.relationships.joinPartyDelay(interactingAgent));
		gc.audioHandler.Play(myAgent, "AgentJoin");
	}

	void StartTargeting(Agent myAgent, Agent interactingAgent, string type)
	{
		targeting = type;
		// The frame is stored so that Update can skip input from the frame in which the order was
		// pressed.
		targetingFrame = Time.frameCount;
		myAgent.StopInteraction();
		// interactor is set again after the interaction ends, because Update reads it.
		interactor = interactingAgent;
		if (interactingAgent.isPlayer > 0 && interactingAgent.mainGUI != null)
		{
			interactingAgent.mainGUI.targetObject = myAgent;
			interactingAgent.mainGUI.targetItem = null;
			interactingAgent.mainGUI.showingTarget = true;
			// Place orders let the cursor highlight any spot. Attack orders do not, because they
			// need something to hit.
			interactingAgent.mainGUI.invInterface.cursorHighlightTargetAnywhere = type == "GoHere" || type == "CauseRuckus";
		}
	}

	void Update()
	{
		if (targeting == string.Empty || agent == null)
		{
			return;
		}
		// The pending order is dropped if either agent dies, the follower leaves its leader, or
		// the leader's GUI stops showing this agent as its target.
		if (interactor == null || interactor.dead || agent.dead || agent.employer != interactor || interactor.mainGUI == null
			|| !interactor.mainGUI.showingTarget || interactor.mainGUI.targetObject != agent)
		{
			targeting = string.Empty;
			return;
		}
		if (!interactor.localPlayer || Time.frameCount <= targetingFrame)
		{
			return;
		}
		// isPlayer 1 or 2 becomes an index of 0 or 1 into the control name arrays. Any other value
		// is ignored.
		int i = interactor.isPlayer - 1;
		if (i < 0 || i > 1)
		{
			return;
		}
		PlayerControl playerControl = gc.playerControl;
		if (playerControl.pressButtonDown(playerControl.cancelStr[i], interactor))
		{
			interactor.mainGUI.invInterface.HideTarget();
			targeting = string.Empty;
			return;
		}
		// A keyboard player can also pick a target with a left click, but not when the pointer is
		// over the interface.
		bool pressed = playerControl.pressButtonDown(playerControl.attackStr[i], interactor) || (interactor.controllerType == "Keyboard" && Input.GetMouseButtonDown(0) && !interactor.mainGUI.overInterface);
		if (pressed)
		{
			UseTarget(interactor.gun.FindAimPosition());
		}
	}

	/// <summary>
	/// The player chose pos: a place for GoHere and CauseRuckus, or the agent (or object) there for
	/// Attack and AllAttack.
	/// </summary>
	public void UseTarget(Vector3 pos)
	{
		string type = targeting;
		// targeting is cleared before the order is carried out, so each pick is used only once.
		targeting = string.Empty;
		Agent leader = interactor;
		if (leader == null)
		{
			return;
		}
		if (type == "GoHere")
		{
			GoHere(agent, leader, pos);
		}
		else if (type == "CauseRuckus")
		{
			CauseRuckus(agent, leader, pos);
		}
		else if (type == "Attack" || type == "AllAttack")
		{
			PlayfieldObject chosen = FindTargetAt(pos);
			// AllAttack takes the same path as Attack: it aims this one follower at the chosen
			// target. If nothing is found, or the target is refused, the leader hears CantDo.
			if (chosen == null || !agent.TargetObject(chosen, "Combine"))
			{
				gc.audioHandler.Play(leader, "CantDo");
			}
		}
		if (leader.mainGUI != null && leader.mainGUI.showingTarget)
		{
			leader.mainGUI.invInterface.HideTarget();
		}
	}

	PlayfieldObject FindTargetAt(Vector3 pos)
	{
		PlayfieldObject best = null;
		// The search reaches 0.64 units. An agent inside that distance always wins over an object.
		// Objects are searched only when no agent is in reach, and then still within 0.64.
		// Example: an agent at 0.5 and a crate at 0.1 gives the agent.
		float bestDist = 0.64f;
		foreach (Agent other in gc.agentList)
		{
			if (other == null || other == agent || other == interactor || other.dead)
			{
				continue;
			}
			float dist = Vector2.Distance(other.tr.position, pos);
			if (dist < bestDist)
			{
				bestDist = dist;
				best = other;
			}
		}
		if (best != null)
		{
			return best;
		}
		foreach (ObjectReal objectReal in gc.objectRealList)
		{
			if (objectReal == null)
			{
				continue;
			}
			float dist = Vector2.Distance(objectReal.tr.position, pos);
			if (dist < bestDist)
			{
				bestDist = dist;
				best = objectReal;
			}
		}
		return best;
	}

	/// <summary>
	/// myAgent goes for enemyAgent on interactingAgent's word.
	/// </summary>
	public void Attack(Agent myAgent, Agent interactingAgent, Agent enemyAgent)
	{
		if (myAgent == null || enemyAgent == null || enemyAgent.dead)
		{
			return;
		}
		// On a client nothing changes here. The leader's network object sends the order as a
		// command, and the effect happens when the server handles it.
		if (!gc.serverPlayer)
		{
			interactingAgent.objectMult.CallCmdAgentAttack(myAgent.objectNetID, enemyAgent.objectNetID);
			return;
		}
		myAgent.relationships.SetRel(enemyAgent, "Hateful");
		myAgent.relationships.SetRelHate(enemyAgent, 5);
		// Object agents and players get no hate back from this order; any other target becomes
		// hateful towards the attacker.
		if (!enemyAgent.objectAgent && enemyAgent.isPlayer == 0)
		{
			enemyAgent.relationships.SetRel(myAgent, "Hateful");
			enemyAgent.relationships.AddRelHate(myAgent, 5);
		}
		myAgent.opponent = enemyAgent;
		myAgent.goalDetails.GiveOrder("Attack", interactingAgent, enemyAgent.tr.position, enemyAgent);
		gc.audioHandler.Play(myAgent, "AgentAnnoyed");
	}

	/// <summary>
	/// myAgent goes to goPos and waits there until told to follow again.
	/// </summary>
	public void GoHere(Agent myAgent, Agent interactingAgent, Vector2 goPos)
	{
		if (!gc.serverPlayer)
		{
			interactingAgent.objectMult.CallCmdAgentGoHere(myAgent.objectNetID, goPos, "GoHere");
			return;
		}
		myAgent.goalDetails.GiveOrder("GoHere", interactingAgent, goPos, null);
		gc.audioHandler.Play(myAgent, "AgentOK");
	}

	/// <summary>
	/// myAgent goes to goPos and makes a ruckus there for a while, drawing others to it, then comes
	/// back.
	/// </summary>
	public void CauseRuckus(Agent myAgent, Agent interactingAgent, Vector2 goPos)
	{
		if (!gc.serverPlayer)
		{
			// The Ruckus order goes through the same network command as GoHere, with the order
			// name as the last argument.
			interactingAgent.objectMult.CallCmdAgentGoHere(myAgent.objectNetID, goPos, "Ruckus");
			return;
		}
		myAgent.goalDetails.GiveOrder("Ruckus", interactingAgent, goPos, null);
		gc.audioHandler.Play(myAgent, "AgentOK");
	}

	/// <summary>
	/// myAgent stops working for employer: no job, no leader, back to its own business.
	/// </summary>
	public void LetGo(Agent myAgent, Agent employer)
	{
		if (myAgent == null)
		{
			return;
		}
		myAgent.employer = null;
		myAgent.following = null;
		if (myAgent.commander == employer)
		{
			myAgent.commander = null;
		}
		myAgent.goalDetails.CancelOrder();
		myAgent.Networkjob = string.Empty;
		myAgent.jobBig = string.Empty;
		myAgent.killsForEmployer = 0;
		myAgent.relationships.LeaveParty(employer);
		myAgent.SetTraversable(string.Empty);
		// A pending target pick is dropped only when it was this employer's.
		if (myAgent.agentInteractions.interactor == employer)
		{
			myAgent.agentInteractions.targeting = string.Empty;
		}
	}

	/// <summary>
	/// slaveAgent has no owners any more: its ties to them are cut and it stops serving them.
	/// </summary>
	public void FreeSlave(Agent slaveAgent)
	{
		// The owners are copied before the list is cleared, so the loop can still visit each
		// former owner.
		List<Agent> owners = new List<Agent>(slaveAgent.slaveOwners);
		slaveAgent.slaveOwners.Clear();
		slaveAgent.gotSlaveLegit = false;
		foreach (Agent owner in owners)
		{
			if (owner == null)
			{
				continue;
			}
			// LetGo runs only for an owner the slave was actually serving. Only owners who are
			// still alive become hated.
			if (slaveAgent.employer == owner)
			{
				LetGo(slaveAgent, owner);
			}
			if (!owner.dead)
			{
				slaveAgent.relationships.SetRel(owner, "Hateful");
				slaveAgent.relationships.SetRelHate(owner, 5);
			}
		}
	}
}
