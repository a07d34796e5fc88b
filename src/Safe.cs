/*
 * A locked treasure safe that opens through a matching combination, a cracking tool, a safe
 * buster, a remote hack, heavy damage or being made non-functional. Close interaction with a
 * locked safe shows the buttons DetermineButtons builds from the inventory. The tool buttons start
 * an "Unlocking" operation that FinishedOperating completes by unlocking, opening the chest and
 * granting the treasure bonus. Far interaction runs a "Hacking" operation whose button only
 * unlocks. UnlockSafe is the shared unlock step, and on a client it forwards the unlock to the
 * server, whose ObjectAction repeats it.
 */
using UnityEngine;
using UnityEngine.Networking;

[NetworkSettings (channel = 0, sendInterval = 0.09f)]
public class Safe : ObjectReal {
	/// <summary>
	/// Synced to clients; Interact opens the chest only when this is false, and playerHasUsableItem
	/// offers items only while it is true.
	/// </summary>
	[SyncVar]  public bool locked = true;
	public Agent distributedKey;

	protected override void Awake () {
		base.Awake ();
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountN = 0.36f;
		chestMoneyTier = 3;
		distributedKey = null;
		chestReal = true;
		fireProof = true;
		damageAccumulates = false;
		cantMakeFollowersAttack = true;
		// With damageAccumulates false, only a single hit of 100 or more destroys the safe in
		// DamagedObject.
		damageThreshold = 100;
		chestType = "Treasure";
		hackable = true;
		customShadow = true;
		electronic = true;
	}

	protected override void Start () {
		base.Start ();
		MinimapDisplay ();
	}

	public override void Interact (Agent agent) {
		base.Interact (agent);
		// A locked safe shows its unlock options, while an unlocked one opens straight away and
		// grants the treasure bonus to the agent.
		if (locked)
			ShowObjectButtons ();
		else {
			ShowChest ();
			TreasureBonus (interactingAgent);
		}
	}

	public override void InteractFar (Agent agent) {
		base.InteractFar (agent);
		if (!isBroken ())
			StartCoroutine (Operating (interactingAgent, interactingAgent.interactingUsingItem, 2, false, "Hacking"));
	}

	public override void MakeNonFunctional (PlayfieldObject damagerObject) {
		base.MakeNonFunctional (damagerObject);
		if (functional)
			functional = false;
		// Disabling the safe also unlocks it.
		UnlockSafe ();
	}

	public override void DetermineButtons () {
		base.DetermineButtons ();
		if (interactingAgent.interactionHelper.interactingFar) {
			buttons.Add ("HackSafe");
		} else {
			bool foundAnyway = false;
			// Adds one button for each combination whose chunks include this safe's starting
			// chunk. The tool or the buster is offered only when no combination matched, and only
			// one of them, with the tool first. buttonsExtra gets an entry for each button, and
			// for the buster that entry shows the count, e.g. " (2)".
			foreach (InvItem item in interactingAgent.inventory.InvItemList) {
				if (item.invItemName == "SafeCombination" && item.chunks.Contains (startingChunk)) {
					buttons.Add ("UseSafeCombination");
					buttonsExtra.Add ("");
					foundAnyway = true;
				}
			}
			if (!foundAnyway && interactingAgent.inventory.HasItem ("SafeCrackingTool")) {
				buttons.Add ("UseSafeCrackingTool");
				buttonsExtra.Add ("");
				foundAnyway = true;
			}
			if (!foundAnyway && interactingAgent.inventory.HasItem ("SafeBuster")) {
				buttons.Add ("UseSafeBuster");
				buttonsExtra.Add (" (" + interactingAgent.inventory.FindItem ("SafeBuster").invItemCount + ")");
				foundAnyway = true;
			}
			// The agent says it can't open the safe only when nothing usable was found and the
			// safe is still locked.
			if (!foundAnyway && locked)
				interactingAgent.SayDialogue ("CantOpenSafe");
		}
	}

	public override void PressedButton (string buttonText) {
		base.PressedButton (buttonText);
		switch (buttonText) {
			case "Unlock":
				ShowUseOn ("Unlock");
				break;
			case "UseSafeCombination":
				// A combination opens the safe at once, without an operation.
				UnlockSafe ();
				ShowChest ();
				TreasureBonus (interactingAgent);
				break;
			case "UseSafeCrackingTool":
				// The tools run an "Unlocking" operation, and FinishedOperating applies the
				// result.
				StartCoroutine (Operating (interactingAgent, interactingAgent.inventory.FindItem ("SafeCrackingTool"), 2, true, "Unlocking"));
				break;
			case "UseSafeBuster":
				StartCoroutine (Operating (interactingAgent, interactingAgent.inventory.FindItem ("SafeBuster"), 2, true, "Unlocking"));
				break;
			case "HackSafe":
				// Remote hacking unlocks without opening the chest.
				UnlockSafe ();
				StopInteraction ();
				break;
			default:
				StopInteraction ();
				break;
		}
	}
	
	public override void ObjectAction (string myAction, string extraString, float extraFloat, Agent causerAgent) {
		base.ObjectAction (myAction, extraString, extraFloat, causerAgent);
		if (!noMoreObjectActions) {
			switch (myAction) {
				case "Unlock":
					UnlockSafe ();
					break;
			}
		}
		noMoreObjectActions = false;
	}
	
	public void UnlockSafe () {
		// Calls DestroyKeyItem for the combination before the lock and hackable flags are cleared.
		// A client then asks the server to repeat the unlock through ObjectAction; on the server
		// the call does not forward again.
		DestroyKeyItem ("SafeCombination");
		locked = false;
		hackable = false;
		if (!gc.serverPlayer)
			gc.playerAgent.objectMult.ObjectAction (objectNetID, "Unlock");
	}

	public override bool UseItemOnObject (InvItem item, int slotNum, string combineType, string useOnType) {
		// Combining a combination whose specificChunk matches consumes one and opens the safe,
		// while the buster and tool start an operation. Each of the three returns true even when
		// combineType is not "Combine", and then nothing else happens; any other item returns
		// false.
		if (item.invItemName == "SafeCombination" && item.specificChunk == startingChunk) {
			if (combineType == "Combine") {
				playerInvDatabase.SubtractFromItemCount (item, 1);
				UnlockSafe ();
				ShowChest ();
				TreasureBonus (interactingAgent);
			}
			return true;
		} else if (item.invItemName == "SafeBuster") {
			if (combineType == "Combine") {
				StartCoroutine (Operating (interactingAgent, item, 2, true, "Unlocking"));
			}
			return true;
		} else if (item.invItemName == "SafeCrackingTool") {
			if (combineType == "Combine") {
				StartCoroutine (Operating (interactingAgent, item, 2, true, "Unlocking"));
			}
			return true;
		}
		return false;
	}

	public override bool playerHasUsableItem (InvItem myItem) {
		if (locked) {
			if (myItem.invItemName == "SafeBuster" || myItem.invItemName == "SafeCrackingTool" || (myItem.invItemName == "SafeCombination" && myItem.chunks.Contains(startingChunk)))
				return true;
		}
		return false;
	}

	public override void FinishedOperating () {
		// A finished hack goes back to the button list. A finished close operation unlocks, opens
		// and rewards according to the item used, and only the buster is subtracted, one per use.
		if (interactingAgent.interactionHelper.interactingFar)
			ShowObjectButtons ();
		else {
			switch (operatingItem.invItemName) {
				case "SafeBuster":
					operatingAgent.inventory.SubtractFromItemCount (operatingItem, 1);
					UnlockSafe ();
					ShowChest ();
					TreasureBonus (interactingAgent);
					operatingAgent.skillPoints.AddPoints ("UnlockSafePoints");
					break;
				case "SafeCrackingTool":
					UnlockSafe ();
					ShowChest ();
					TreasureBonus (interactingAgent);
					operatingAgent.skillPoints.AddPoints ("UnlockSafePoints");
					break;
			}
		}
	}

	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount) {
		base.DamagedObject (damagerObject, damageAmount);
		// A hit of 100 or more destroys the safe, calls DestroyKeyItem for its combination and
		// gives the treasure bonus to the agent that last hit it. Smaller hits do nothing here.
		if (damageAmount >= damageThreshold) {
			DestroyKeyItem ("SafeCombination");
			DestroyMe (damagerObject);
			TreasureBonus (lastHitByAgent);
		}
	}
}
