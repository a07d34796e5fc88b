/*
 * Carries interactions, object actions, item transfers and spawned effects (explosions, fire, gas)
 * between the host and clients of a networked session. Public entry methods run locally and only
 * act in multiplayer mode; they branch on gc.serverPlayer, so the host broadcasts a ClientRpc
 * while a client sends a Command that the server applies and often re-broadcasts. Objects are
 * always addressed by NetworkInstanceId and found again on the receiving side with
 * FindLocalObject, never passed directly. Variable-length lists are packed into fixed ten-slot
 * arrays for the wire, and the receiver drops the empty slots (null or empty strings, zero ints).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : NetworkBehaviour {

	/// <summary>
	/// Runs on the host. A chest, or an agent with a special inventory, also ships its current item
	/// names plus stealable and questItem flags as three parallel arrays, so the client can rebuild
	/// the container before opening it. Arrays are sized to the slot count, and slots past
	/// InvItemList.Count stay null or false. Anything else sends the bare success RPC.
	/// </summary>
	public void InteractSuccess (PlayfieldObject myObject) {
		if (gc.multiplayerMode) {
			bool chestOrShop = false;
			string[] itemArray = null;
			bool[] stealableArray = null;
			bool[] questItemArray = null;
			
			if (myObject.playfieldObjectType == "ObjectReal") {
				ObjectReal myChest = (ObjectReal)myObject;
				if (myChest.chestReal) {
					chestOrShop = true;
					itemArray = new string[myChest.objectInvDatabase.chestInvSlots];
					stealableArray = new bool[myChest.objectInvDatabase.chestInvSlots];
					questItemArray = new bool[myChest.objectInvDatabase.chestInvSlots];
					for (int i = 0; i < myChest.objectInvDatabase.InvItemList.Count; i++) {
						itemArray[i] = myChest.objectInvDatabase.InvItemList[i].invItemName;
						stealableArray[i] = myChest.objectInvDatabase.InvItemList[i].stealable;
						questItemArray[i] = myChest.objectInvDatabase.InvItemList[i].questItem;
					}
				}
			} else if (myObject.playfieldObjectType == "Agent") {
				Agent myShopOwner = (Agent)myObject;
				if (myShopOwner.specialInvDatabase != null) {
					chestOrShop = true;
					itemArray = new string[myShopOwner.specialInvDatabase.npcInvSlots];
					stealableArray = new bool[myShopOwner.specialInvDatabase.npcInvSlots];
					questItemArray = new bool[myShopOwner.specialInvDatabase.npcInvSlots];
					for (int i = 0; i < myShopOwner.specialInvDatabase.InvItemList.Count; i++) {
						itemArray[i] = myShopOwner.specialInvDatabase.InvItemList[i].invItemName;
						stealableArray[i] = myShopOwner.specialInvDatabase.InvItemList[i].stealable;
						questItemArray[i] = myShopOwner.specialInvDatabase.InvItemList[i].questItem;
					}
				}
			}
			
			if (chestOrShop) {
				// Sent through agent.objectMult rather than called directly on this component.
				agent.objectMult.CallRpcInteractSuccessLoadItemsFromChest (myObject.objectNetID, itemArray, stealableArray, questItemArray);
			} else {
				agent.objectMult.CallRpcInteractSuccess (myObject.objectNetID);
			}
		}
	}
	
	public void InteractFail (PlayfieldObject myObject) {
		if (gc.multiplayerMode) {
			agent.objectMult.CallRpcInteractFail (myObject.objectNetID);
		}
	}
	
	/// <summary>
	/// Runs on the server for a client: looks up the object by net id and ends its interaction
	/// there.
	/// </summary>
	[Command] public void CmdStopInteract (NetworkInstanceId myNetID) {
		GameObject myPfo = NetworkServer.FindLocalObject (myNetID);
		PlayfieldObject playfieldObject = myPfo.GetComponent <PlayfieldObject>();
		Debug.Log ("CmdStopInteract " + playfieldObject);
		playfieldObject.StopInteraction();
	}
	
	/// <summary>
	/// Only the instance belonging to the local player acts. It sets clientInteracting before
	/// Interact, so the interaction code sees the client side of the exchange, then calls
	/// AfterInteract.
	/// </summary>
	[ClientRpc] public void RpcInteractSuccess (NetworkInstanceId myNetID) {
		if (agent.localPlayer) {
			GameObject myPfo = ClientScene.FindLocalObject (myNetID);
			PlayfieldObject playfieldObject = myPfo.GetComponent <PlayfieldObject>();
			Debug.Log ("RPCSUCCESS + " + playfieldObject + " - " + agent);
			agent.interactionHelper.clientInteracting = true;
			playfieldObject.Interact (agent);
			agent.interactionHelper.AfterInteract (playfieldObject);
		}
	}
	
	/// <summary>
	/// Rebuilds the container's inventory from the host's arrays before opening it, so the client
	/// shows the host's items. Each existing entry is first replaced by a blank InvItem, then every
	/// non-empty name becomes a fresh item. Its stealable and questItem flags are copied in, and
	/// after SetupDetails its count is set to initCount. Example: the array ["Key", null, "Bomb"]
	/// fills slots 0 and 2 and leaves slot 1 blank.
	/// </summary>
	[ClientRpc] public void RpcInteractSuccessLoadItemsFromChest (NetworkInstanceId myNetID
		, string[] itemArray, bool[] stealableArray, bool[] questItemArray) {
		if (agent.localPlayer) {
			GameObject myPfo = ClientScene.FindLocalObject (myNetID);
			PlayfieldObject playfieldObject = myPfo.GetComponent <PlayfieldObject>();
			InvDatabase invDB = null;

			// Chests use objectInvDatabase and agents use specialInvDatabase, mirroring the
			// sender's choice in InteractSuccess.
			if (playfieldObject.playfieldObjectType == "ObjectReal") {
				invDB = playfieldObject.objectInvDatabase;
			} else if (playfieldObject.playfieldObjectType == "Agent") {
				invDB = playfieldObject.specialInvDatabase;
			}

			for (int i = 0; i < invDB.InvItemList.Count; i++) {
				invDB.InvItemList[i] = new InvItem();
			}
			for (int i = 0; i < itemArray.Length; i++) {
				if (itemArray[i] != string.Empty && itemArray[i] != null) {
					InvItem theItem = new InvItem();
					theItem.invItemName = itemArray[i];
					theItem.stealable = stealableArray[i];
					theItem.questItem = questItemArray[i];
					theItem.SetupDetails (false);
					theItem.invItemCount = theItem.initCount;

					invDB.InvItemList[i] = theItem;
				}
			}
			agent.interactionHelper.clientInteracting = true;
			playfieldObject.Interact (agent);
			agent.interactionHelper.AfterInteract (playfieldObject);
		}
	}
	
	/// <summary>
	/// Clearing interactionObject is the whole client response to a refused interaction.
	/// </summary>
	[ClientRpc] public void RpcInteractFail (NetworkInstanceId myNetID) {
		if (agent.localPlayer) {
			GameObject myPfo = ClientScene.FindLocalObject (myNetID);
			PlayfieldObject playfieldObject = myPfo.GetComponent <PlayfieldObject>();
			Debug.Log ("RPCFAIL " + playfieldObject + " - " + agent);
			agent.interactionHelper.interactionObject = null;

		}
	}
	
	/// <summary>
	/// Runs on the server, so the NetworkisOperating value is set there.
	/// </summary>
	[Command] public void CmdStartOperating () {
		agent.NetworkisOperating = true;
	}
	
	[Command] public void CmdStopOperating () {
		agent.NetworkisOperating = false;
	}
	
	/// <summary>
	/// The overloads funnel into the four-argument form, using -999 to mean "no float" and an empty
	/// string to mean "no string".
	/// </summary>
	public void ObjectAction (NetworkInstanceId objectID, string myAction) {
		ObjectAction (objectID, myAction, string.Empty, -999);
	}
	public void ObjectAction (NetworkInstanceId objectID, string myAction, string extraString) {
		ObjectAction (objectID, myAction, extraString, -999);
	}
	public void ObjectAction (NetworkInstanceId objectID, string myAction, float extraFloat) {
		ObjectAction (objectID, myAction, string.Empty, extraFloat);
	}
	/// <summary>
	/// Picks exactly one message variant, and a float takes precedence over a string. Example:
	/// ("Open", "abc", 2f) sends only the float variant, and ("Open", "abc", -999) sends the string
	/// variant. The host sends an RPC to clients and a client sends a Command to the server.
	/// Outside multiplayer mode nothing is sent.
	/// </summary>
	public void ObjectAction (NetworkInstanceId objectID, string myAction, string extraString, float extraFloat) {
		if (gc.multiplayerMode) {
			if (gc.serverPlayer) {
				if (extraFloat != -999) {
					CallRpcObjectActionExtraFloat (objectID, myAction, extraFloat);
				} else if (extraString != string.Empty && extraString != null) {
					CallRpcObjectActionExtraString (objectID, myAction, extraString);
				} else {
					CallRpcObjectAction (objectID, myAction);
				}
			} else {
				if (extraFloat != -999) {
					CallCmdObjectActionExtraFloat (objectID, myAction, extraFloat);
				} else if (extraString != string.Empty && extraString != null) {
					CallCmdObjectActionExtraString (objectID, myAction, extraString);
				} else {
					CallCmdObjectAction (objectID, myAction);
				}
			}
		}
	}
	
	/// <summary>
	/// The plain variants resolve any PlayfieldObject, while the string and float variants below
	/// require an ObjectReal component. The agent passed on is this component's agent, the one that
	/// asked for the action.
	/// </summary>
	[Command] public void CmdObjectAction (NetworkInstanceId objectID, string myAction) {
		GameObject myObjectGob = NetworkServer.FindLocalObject (objectID);
		PlayfieldObject myObject = myObjectGob.GetComponent <PlayfieldObject>();
		myObject.ObjectAction (myAction, string.Empty, -999, agent);
	}
	
	[ClientRpc] public void RpcObjectAction (NetworkInstanceId objectID, string myAction) {
		// The host skips the RPC body, so the action is applied only on remote clients.
		if (!gc.serverPlayer) {
			GameObject myObjectGob = ClientScene.FindLocalObject(objectID);
			PlayfieldObject myObject = myObjectGob.GetComponent <PlayfieldObject>();
			myObject.ObjectAction (myAction, string.Empty, -999, agent);
		}
	}

	[Command] public void CmdObjectActionExtraString (NetworkInstanceId objectID, string myAction, string extraString) {
		GameObject myObjectGob = NetworkServer.FindLocalObject(objectID);
		ObjectReal myObject = myObjectGob.GetComponent <ObjectReal>();
		myObject.ObjectAction (myAction, extraString, -999, agent);
	}
	
	[ClientRpc] public void RpcObjectActionExtraString (NetworkInstanceId objectID, string myAction, string extraString) {
		if (!gc.serverPlayer) {
			GameObject myObjectGob = ClientScene.FindLocalObject (objectID);
			ObjectReal myObject = myObjectGob.GetComponent <ObjectReal>();
			myObject.ObjectAction (myAction, extraString, -999, agent);
		}
	}

	[Command] public void CmdObjectActionExtraFloat (NetworkInstanceId objectID, string myAction, float extraFloat) {
		GameObject myObjectGob = NetworkServer.FindLocalObject (objectID);
		ObjectReal myObject = myObjectGob.GetComponent <ObjectReal>();
		myObject.ObjectAction (myAction, string.Empty, extraFloat, agent);
	}
	
	[ClientRpc] public void RpcObjectActionExtraFloat (NetworkInstanceId objectID, string myAction, float extraFloat) {
		if (!gc.serverPlayer) {
			GameObject myObjectGob = ClientScene.FindLocalObject (objectID);
			ObjectReal myObject = myObjectGob.GetComponent <ObjectReal>();
			myObject.ObjectAction (myAction, string.Empty, extraFloat, agent);
		}
	}
	
	/// <summary>
	/// "GoHere" and "StandGuard" both route to GoHere and "Ruckus" to CauseRuckus. Any other
	/// jobType does nothing. This component's agent is passed as the one giving the order.
	/// </summary>
	[Command] public void CmdAgentGoHere (NetworkInstanceId agentID, Vector2 goPos, string jobType) {
		GameObject myAgentGob = NetworkServer.FindLocalObject (agentID);
		Agent myAgent = myAgentGob.GetComponent <Agent>();
		if (jobType == "GoHere" || jobType == "StandGuard") {
			myAgent.agentInteractions.GoHere (myAgent, agent, goPos);
		} else if (jobType == "Ruckus") {
			myAgent.agentInteractions.CauseRuckus (myAgent, agent, goPos);
		}
	}
	
	/// <summary>
	/// Both agents are resolved on the server, and this component's agent is passed as the one
	/// ordering the attack.
	/// </summary>
	[Command] public void CmdAgentAttack (NetworkInstanceId agentID, NetworkInstanceId enemyAgentID) {
		GameObject myAgentGob = NetworkServer.FindLocalObject (agentID);
		Agent myAgent = myAgentGob.GetComponent <Agent>();
		GameObject enemyAgentGob = NetworkServer.FindLocalObject (enemyAgentID);
		Agent enemyAgent = enemyAgentGob.GetComponent <Agent>();
		myAgent.agentInteractions.Attack (myAgent, agent, enemyAgent);
	}
	
	/// <summary>
	/// On the host an RPC goes out only once the chest's inventory reports empty. A client always
	/// sends the Command, and the server then removes the item itself.
	/// </summary>
	public void TakeItemFromChest (ObjectReal myChest, string itemName) {
		if (gc.multiplayerMode) {
			if (gc.serverPlayer) {
				if (myChest.objectInvDatabase.isEmpty ()) {
					CallRpcTakeItemFromChest (myChest.objectNetID, itemName);
				}
			} else {
				CallCmdTakeItemFromChest (myChest.objectNetID, itemName);
			}
		}
	}
	
	/// <summary>
	/// The item is removed on the server first. Only when the chest is then empty is it made
	/// non-interactable and the removal broadcast, so clients are told only about the final,
	/// emptying take.
	/// </summary>
	[Command] public void CmdTakeItemFromChest (NetworkInstanceId chestID, string itemName) {
		GameObject myChestGob = NetworkServer.FindLocalObject (chestID);
		ObjectReal myChest = myChestGob.GetComponent <ObjectReal>();
		myChest.objectInvDatabase.DestroyItem (myChest.objectInvDatabase.FindItem (itemName));
		if (myChest.objectInvDatabase.isEmpty ()) {
			myChest.MakeChestNonInteractable ();
			CallRpcTakeItemFromChest (chestID, itemName);
		}
	}
	
	[ClientRpc] public void RpcTakeItemFromChest (NetworkInstanceId chestID, string itemName) {
		// Skips the host and the local player's own instance. FindItem's result is checked for
		// null before DestroyItem.
		if (!gc.serverPlayer && !agent.localPlayer) {
			GameObject myChestGob = ClientScene.FindLocalObject (chestID);
			ObjectReal myChest = myChestGob.GetComponent <ObjectReal>();
			InvItem thisItem = myChest.objectInvDatabase.FindItem (itemName);
			if (thisItem != null) {
				myChest.objectInvDatabase.DestroyItem (thisItem);
			}
			if (myChest.objectInvDatabase.isEmpty ()) {
				myChest.MakeChestNonInteractable ();
			}
		}
	}

	/// <summary>
	/// Unlike the chest version, the host broadcasts every take, with no emptiness check.
	/// </summary>
	public void TakeItemFromShop (Agent myAgent, string itemName) {
		if (gc.multiplayerMode) {
			if (gc.serverPlayer) {
				CallRpcTakeItemFromShop (myAgent.objectNetID, itemName);
			} else {
				CallCmdTakeItemFromShop (myAgent.objectNetID, itemName);
			}
		}
	}
	
	/// <summary>
	/// Removes the item from the agent's specialInvDatabase on the server, then broadcasts the same
	/// removal.
	/// </summary>
	[Command] public void CmdTakeItemFromShop (NetworkInstanceId agentID, string itemName) {
		GameObject myAgentGob = NetworkServer.FindLocalObject (agentID);
		Agent myAgent = myAgentGob.GetComponent <Agent>();
		myAgent.specialInvDatabase.DestroyItem (myAgent.specialInvDatabase.FindItem (itemName));
		CallRpcTakeItemFromShop (agentID, itemName);
	}
	
	[ClientRpc] public void RpcTakeItemFromShop (NetworkInstanceId agentID, string itemName) {
		if (!gc.serverPlayer && !agent.localPlayer) {
			GameObject myAgentGob = ClientScene.FindLocalObject (agentID);
			Agent myAgent = myAgentGob.GetComponent <Agent>();
			myAgent.specialInvDatabase.DestroyItem (myAgent.specialInvDatabase.FindItem (itemName));
		}
	}

	public void TakeItemFromAgent (Agent myAgent, string itemName) {
		if (gc.multiplayerMode) {
			if (gc.serverPlayer) {
				CallRpcTakeItemFromAgent (myAgent.objectNetID, itemName);
			} else {
				CallCmdTakeItemFromAgent (myAgent.objectNetID, itemName);
			}
		}
	}
	
	/// <summary>
	/// Same flow as the shop version, but removes from the agent's ordinary inventory.
	/// </summary>
	[Command] public void CmdTakeItemFromAgent (NetworkInstanceId agentID, string itemName) {
		GameObject myAgentGob = NetworkServer.FindLocalObject (agentID);
		Agent myAgent = myAgentGob.GetComponent <Agent>();
		myAgent.inventory.DestroyItem (myAgent.inventory.FindItem (itemName));
		CallRpcTakeItemFromAgent (agentID, itemName);
	}
	
	[ClientRpc] public void RpcTakeItemFromAgent (NetworkInstanceId agentID, string itemName) {
		if (!gc.serverPlayer && !agent.localPlayer) {
			GameObject myAgentGob = ClientScene.FindLocalObject (agentID);
			Agent myAgent = myAgentGob.GetComponent <Agent>();
			myAgent.inventory.DestroyItem (myAgent.inventory.FindItem (itemName));
		}
	}
	/// <summary>
	/// Gives the explosion a random net id in 0..9999 when it has none (-1), then encodes its type
	/// as a byte. A type outside the seven listed stays 0, which GetExplosionType turns back into
	/// an empty string. The host broadcasts with the owner's net id, or NetworkInstanceId.Invalid
	/// when there is no agent. A client forwards only explosions whose agent is set: it sends its
	/// own local player's explosions with their mustHitOnServer flag, and another agent's only when
	/// mustHitOnServer is set, and then with that flag cleared.
	/// </summary>
	public void SpawnExplosion (Explosion myExplosion) {
		Debug.Log ("SpawnExplosion");
		if (gc.multiplayerMode) {
			byte explosionTypeByte = 0;
			if (myExplosion.explosionNetID == -1) {
				myExplosion.explosionNetID = Random.Range(0, 10000);
			}
			switch (myExplosion.explosionType) {
			case "Normal":
				explosionTypeByte = 1;
				break;
			case "Big":
				explosionTypeByte = 2;
				break;
			case "Huge":
				explosionTypeByte = 3;
				break;
			case "Ridiculous":
				explosionTypeByte = 4;
				break;
			case "EMP":
				explosionTypeByte = 5;
				break;
			case "Knocker":
				explosionTypeByte = 6;
				break;
			case "Dizzy":
				explosionTypeByte = 7;
				break;
			}
			if (gc.serverPlayer) {
				Debug.Log ("RpcSpawnExplosion normal " + myExplosion.explosionNetID + " - " + myExplosion.mustHitOnServer);
				if (myExplosion.agent != null) {
					CallRpcSpawnExplosion (myExplosion.agent.objectNetID, myExplosion.tr.position, explosionTypeByte, myExplosion.immediateHit
					                       , myExplosion.explosionNetID, myExplosion.mustHitOnServer);
				} else {
					CallRpcSpawnExplosion (NetworkInstanceId.Invalid, myExplosion.tr.position, explosionTypeByte, myExplosion.immediateHit
					                       , myExplosion.explosionNetID, myExplosion.mustHitOnServer);
				}
			} else if (myExplosion.agent != null) {
				if (myExplosion.agent.localPlayer) {
					Debug.Log ("CmdSpawnExplosion normal " + myExplosion.explosionNetID);
					CallCmdSpawnExplosion (myExplosion.tr.position, explosionTypeByte, myExplosion.immediateHit, myExplosion.explosionNetID
					                       , myExplosion.mustHitOnServer);
				} else {
					if (myExplosion.mustHitOnServer) {
						Debug.Log ("CmdSpawnExplosion mustHitOnServer " + myExplosion.explosionNetID);
						CallCmdSpawnExplosion (myExplosion.tr.position, explosionTypeByte, myExplosion.immediateHit, myExplosion.explosionNetID
						                       , false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Inverse of the switch in SpawnExplosion. Keep the two tables in step, or types will arrive
	/// renamed or as an empty string.
	/// </summary>
	private string GetExplosionType (byte explosionTypeByte) {
		string explosionType = string.Empty;
		switch (explosionTypeByte) {
		case 1:
			explosionType = "Normal";
			break;
		case 2:
			explosionType = "Big";
			break;
		case 3:
			explosionType = "Huge";
			break;
		case 4:
			explosionType = "Ridiculous";
			break;
		case 5:
			explosionType = "EMP";
			break;
		case 6:
			explosionType = "Knocker";
			break;
		case 7:
			explosionType = "Dizzy";
			break;
		}
		return explosionType;
	}
	
	
	/// <summary>
	/// Spawns the explosion on the server under this component's agent, reusing the client's net id
	/// so later hit reports and the RPC duplicate check can match it.
	/// </summary>
	[Command] public void CmdSpawnExplosion (Vector2 explosionPos, byte explosionTypeByte, bool immediateHit, int explosionNetID
	                                         , bool mustHitOnServer) {
		string explosionType = GetExplosionType (explosionTypeByte);
		Debug.Log ("CmdSpawnExplosion " + explosionNetID + " - " + agent);
		Explosion myExplosion = gc.spawnerMain.SpawnExplosion (agent, explosionPos, explosionType, immediateHit, explosionNetID, mustHitOnServer);
	}
	
	/// <summary>
	/// An explosion whose net id is already in gc.explosionList is ignored, so a machine that
	/// already spawned it does not spawn it twice. Remote clients spawn a normal copy. The owning
	/// local player spawns a copy only when mustHitOnServer is set, with immediateHit false and its
	/// collider object deactivated, so the copy is shown but its collider object is off. The host
	/// spawns nothing here.
	/// </summary>
	[ClientRpc] public void RpcSpawnExplosion (NetworkInstanceId agentID, Vector2 explosionPos, byte explosionTypeByte, bool immediateHit
	                                           , int explosionNetID, bool mustHitOnServer) {
		Agent explosionAgent = null;
		bool localPlayer = false;
		Debug.Log ("RpcSpawnExplosion " + explosionNetID);
		
		// Invalid means the explosion had no agent; explosionAgent then stays null and localPlayer
		// false.
		if (agentID != NetworkInstanceId.Invalid) {
			GameObject myPfo = ClientScene.FindLocalObject (agentID);
			explosionAgent = myPfo.GetComponent <Agent>();
			if (explosionAgent.localPlayer) {
				localPlayer = true;
			}
		}
		Debug.Log ("Existing explosions: " + gc.explosionList.Count);
		for (int i = 0; i < gc.explosionList.Count; i++) {
			Debug.Log (gc.explosionList[i].explosionNetID);
			if (gc.explosionList[i].explosionNetID == explosionNetID) {
				return;
			}
		}
		if (!gc.serverPlayer && !localPlayer) {
			string explosionType = GetExplosionType (explosionTypeByte);
			gc.spawnerMain.SpawnExplosion (explosionAgent, explosionPos, explosionType, immediateHit, explosionNetID, mustHitOnServer);
		} else if (!gc.serverPlayer && localPlayer && mustHitOnServer) {
			string explosionType = GetExplosionType (explosionTypeByte);
			Explosion myExplosion = gc.spawnerMain.SpawnExplosion (explosionAgent, explosionPos, explosionType, false, explosionNetID, mustHitOnServer);
			myExplosion.circleCollider2D.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Finds the server's explosion with the matching net id and applies the hit there. A
	/// PlayfieldObject is hit through its sprite's GameObject, anything else through the found
	/// GameObject itself.
	/// </summary>
	[Command] public void CmdExplosionHitObject (NetworkInstanceId objectID, int explosionNetID) {
		GameObject objectHit = NetworkServer.FindLocalObject (objectID);
		PlayfieldObject playfieldObject = objectHit.GetComponent <PlayfieldObject>();
		Explosion thisExplosion = null;
		for (int i = 0; i < gc.explosionList.Count; i++) {
			Debug.Log ("Explosion[" + i + "] " + gc.explosionList[i].explosionNetID);
			if (gc.explosionList[i].explosionNetID == explosionNetID) {
				thisExplosion = gc.explosionList[i];
				break;
			}
		}
		Debug.Log ("CmdExplosionHitObject " + explosionNetID + " - " + thisExplosion + " - " + playfieldObject + " - " + gc.explosionList.Count);
		if (playfieldObject != null) {
			thisExplosion.ExplosionHit (playfieldObject.objectSprite.go, true);
		} else {
			thisExplosion.ExplosionHit (objectHit, true);
		}
	}
	/// <summary>
	/// Credits the fire damage to this component's agent on the server.
	/// </summary>
	[Command] public void CmdFireAddTimesDamaged (NetworkInstanceId fireID) {
		GameObject fireObject = NetworkServer.FindLocalObject (fireID);
		Fire fireScript = fireObject.GetComponent <Fire>();
		fireScript.AddTimesDamaged (agent);
	}
	
	/// <summary>
	/// Gives the fire a random net id in 0..9999 and resolves the burning object's net id, falling
	/// back to the parent's NetworkIdentity when the object has none. Only a client acting for its
	/// own local player sends the Command. On the host nothing is sent.
	/// </summary>
	public void SpawnFire (Fire myFire, Agent fireAgent, Vector2 firePos, GameObject burningObject, bool noObject) {
		if (gc.multiplayerMode) {
			int fireNetID = Random.Range (0, 10000);
			if (myFire != null) {
				myFire.fireNetID = fireNetID;
			}
			NetworkInstanceId agentNetID = NetworkInstanceId.Invalid;
			NetworkInstanceId burningObjectNetID = NetworkInstanceId.Invalid;
			if (burningObject != null) {
				NetworkIdentity burningObjectIdentity = burningObject.GetComponent <NetworkIdentity>();
				if (burningObjectIdentity != null) {
					burningObjectNetID = burningObjectIdentity.netId;
				} else {
					burningObjectNetID = burningObject.transform.parent.GetComponent <NetworkIdentity>().netId;	
				}
			}
				
			if (!gc.serverPlayer && fireAgent != null && fireAgent.localPlayer) {
				CallCmdSpawnFire (firePos, burningObjectNetID, noObject, fireNetID);
			}
		}
	}
	
	/// <summary>
	/// Recreates the fire on the server with the client's net id. A missing burning object is
	/// passed as null.
	/// </summary>
	[Command] public void CmdSpawnFire (Vector2 firePos, NetworkInstanceId burningObjectID, bool noObject, int fireNetID) {
		GameObject burningObject = null;
		if (burningObjectID != NetworkInstanceId.Invalid) {
			burningObject = ClientScene.FindLocalObject (burningObjectID);
		}
		Fire clientFire = gc.spawnerMain.SpawnFire (agent, burningObject, firePos, noObject, true, fireNetID);
	}

	/// <summary>
	/// Packs up to ten gas content names into a fixed array. Only a client whose local player
	/// caused the gas sends it to the server.
	/// </summary>
	public void SpawnGas (Gas myGas, PlayfieldObject gasObject, Vector2 gasPos, List<string> gasContents, Agent gasAgent) {
		if (gc.multiplayerMode) {
			string[] gasContentsArray = new string [10];
			int temp = 0;
			foreach (string contentString in gasContents) {
				gasContentsArray[temp] = contentString;
				temp ++;
			}
			NetworkInstanceId gasAgentNetID = NetworkInstanceId.Invalid;
			NetworkInstanceId gasObjectNetID = NetworkInstanceId.Invalid;
			if (gasObject != null) {
				NetworkIdentity gasObjectIdentity = gasObject.GetComponent <NetworkIdentity>();
				gasObjectNetID = gasObjectIdentity.netId;
			}
			if (!gc.serverPlayer && gasAgent != null && gasAgent.localPlayer) {
				CallCmdSpawnGas (gasObjectNetID, gasPos, gasContentsArray);
			}
		}
	}
	
	/// <summary>
	/// Drops the null or empty slots left by the ten-slot packing before spawning the gas under
	/// this component's agent.
	/// </summary>
	[Command] public void CmdSpawnGas (NetworkInstanceId gasObjectID, Vector2 gasPos, string[] gasContentsArray) {
		List<string> gasContents = new List<string>();
		for (int i = 0; i < gasContentsArray.Length; i++) {
			if (gasContentsArray[i] != string.Empty && gasContentsArray[i] != null) {
				gasContents.Add (gasContentsArray[i]);
			}
		}
		PlayfieldObject gasObject = null;
		if (gasObjectID != NetworkInstanceId.Invalid) {
			GameObject gasGob = ClientScene.FindLocalObject (gasObjectID);
			gasObject = gasGob.GetComponent <PlayfieldObject>();
		}
		Gas serverGas = gc.spawnerMain.SpawnGas (gasObject, gasPos, gasContents, agent);
	}

	public void LoadItemsFromChest (PlayfieldObject myObject) {

	}

	/// <summary>
	/// Builds an InvItem from the flattened wire form. Contents are filtered and assigned before
	/// SetupDetails(notNew) runs. Chunks, sectors, slot, type and the other fields are assigned
	/// after it, so any value SetupDetails leaves in them is replaced by the sent values. A 0 in
	/// the chunk or sector arrays counts as an empty slot and is dropped. Example: chunks [4, 0, 7,
	/// 0, …] become the list [4, 7]. puttingBack is accepted but not used here.
	/// </summary>
	public InvItem ReCreateItem (int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray
	                                 , int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode
	                                 , bool identifiedContents, int specificChunk, int specificSector) {
		
		List<string> contents = new List<string>();
		List<int> chunks = new List<int>();
		List<int> sectors = new List<int>();
		
		for (int i = 0; i < contentsArray.Length; i++) {
			if (contentsArray [i] != string.Empty && contentsArray [i] != null) {
				contents.Add (contentsArray[i]);
			}
		}
		for (int i = 0; i < chunksArray.Length; i++) {
			if (chunksArray [i] != 0) {
				chunks.Add (chunksArray[i]);
			}
		}
		for (int i = 0; i < sectorsArray.Length; i++) {
			if (sectorsArray [i] != 0) {
				sectors.Add (sectorsArray[i]);
			}
		}

		InvItem newItem = new InvItem ();
		newItem.itemNetID = itemNetID;
		newItem.invItemName = itemName;
		newItem.invItemCount = itemCount;
		newItem.contents = contents;
		newItem.SetupDetails (notNew);
		newItem.chunks = chunks;
		newItem.sectors = sectors;
		newItem.slotNum = slotNumber;
		newItem.itemType = itemType;
		newItem.isWeapon = isWeapon;
		newItem.tiedToItemCode = tiedToItemCode;
		newItem.identifiedContents = identifiedContents;
		newItem.specificChunk = specificChunk;
		newItem.specificSector = specificSector;
		
		return newItem;
	}
	
	/// <summary>
	/// Removes the first item in this agent's inventory whose itemNetID matches. No match leaves
	/// the inventory unchanged.
	/// </summary>
	public void DestroyItem (int itemNetID) {
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++) {
			if (agent.inventory.InvItemList[i].itemNetID == itemNetID) {
				agent.inventory.DestroyItem (agent.inventory.InvItemList[i]);
				break;
			}
		}
	}
	
	/// <summary>
	/// Like DestroyItem, it acts on the first item matched by net id and does nothing when none is
	/// found.
	/// </summary>
	public void SubtractFromItemCount (int itemNetID, int amount) {
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++) {
			if (agent.inventory.InvItemList[i].itemNetID == itemNetID) {
				agent.inventory.SubtractFromItemCount (agent.inventory.InvItemList[i], amount);
				break;
			}
		}
	}
	
	/// <summary>
	/// Runs only on the host, and only for agents other than gc.playerAgent. It packs contents,
	/// sectors and chunks into ten-slot arrays and tells clients to add the item with notNew true
	/// and puttingBack false.
	/// </summary>
	public void AddItem (InvItem invItem) {
		if (gc.multiplayerMode && gc.serverPlayer) {
			if (agent != gc.playerAgent) {
				string[] contentsArray = new string [10];
				int[] chunkArray = new int [10];
				int[] sectorArray = new int [10];
				int temp = 0;
				foreach (string contentString in invItem.contents) {
					contentsArray[temp] = contentString;
					temp ++;
				}
				temp = 0;
				foreach (int sectorNumber in invItem.sectors) {
					sectorArray[temp] = sectorNumber;
					temp ++;
				}
				temp = 0;
				foreach (int chunkNumber in invItem.chunks) {
					chunkArray[temp] = chunkNumber;
					temp ++;
				}
				
				CallRpcAddItem (invItem.itemNetID, invItem.invItemName, invItem.invItemCount, contentsArray, chunkArray, sectorArray, invItem.slotNum, true, false
				                , invItem.itemType, invItem.isWeapon, invItem.tiedToItemCode, invItem.identifiedContents, invItem.specificChunk, invItem.specificSector);
			}
		}
	}

	/// <summary>
	/// Rebuilds the item and adds it to this agent's inventory. The agent and database
	/// back-references are set after AddItem returns.
	/// </summary>
	[ClientRpc] public void RpcAddItem (int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray
	                                    , int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode
	                                    , bool identifiedContents, int specificChunk, int specificSector) {
		InvItem newItem = ReCreateItem (itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack
		                                , itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector);
		Debug.Log ("ADD ITEM " + newItem.invItemName + " (" + newItem.itemNetID + ")");
		agent.inventory.AddItem (newItem);
		newItem.agent = agent;
		newItem.database = agent.inventory;
	}

	/// <summary>
	/// Always goes to the server as a Command. The item's full state is packed, but the server
	/// trusts only itemNetID and amountToDrop.
	/// </summary>
	public void DropItem (InvItem invItem, int amountToDrop, bool actionsAfterDrop) {
		string[] contentsArray = new string [10];
		int[] chunkArray = new int [10];
		int[] sectorArray = new int [10];
		int temp = 0;
		foreach (string contentString in invItem.contents) {
			contentsArray[temp] = contentString;
			temp ++;
		}
		temp = 0;
		foreach (int sectorNumber in invItem.sectors) {
			sectorArray[temp] = sectorNumber;
			temp ++;
		}
		temp = 0;
		foreach (int chunkNumber in invItem.chunks) {
			chunkArray[temp] = chunkNumber;
			temp ++;
		}

		int amountAfterDrop = invItem.invItemCount - amountToDrop;
		CallCmdDropItem (amountToDrop, amountAfterDrop, actionsAfterDrop, invItem.itemNetID, invItem.invItemName, invItem.invItemCount, contentsArray, chunkArray, sectorArray, invItem.slotNum, true, false
		                 , invItem.itemType, invItem.isWeapon, invItem.tiedToItemCode, invItem.identifiedContents, invItem.specificChunk, invItem.specificSector);
	}
	
	/// <summary>
	/// The item is looked up in this agent's server-side inventory by net id. The client's name,
	/// count and other fields are ignored in favour of the owned copy. A drop is refused when the
	/// item is missing or amountToDrop is outside 0..count.
	/// </summary>
	[Command] public void CmdDropItem (int amountToDrop, int amountAfterDrop, bool actionsAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray
	                                   , int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode
	                                   , bool identifiedContents, int specificChunk, int specificSector) {
		InvItem ownedItem = null;
		for (int i = 0; i < agent.inventory.InvItemList.Count; i++) {
			if (agent.inventory.InvItemList[i].itemNetID == itemNetID) {
				ownedItem = agent.inventory.InvItemList[i];
				break;
			}
		}
		if (ownedItem == null || amountToDrop < 0 || amountToDrop > ownedItem.invItemCount) {
			return;
		}
		// Recomputed from the server's count. Example: a count of 5 with a drop of 2 gives 3, so
		// the stack stays; a drop of 5 gives 0, so the stack is destroyed.
		amountAfterDrop = ownedItem.invItemCount - amountToDrop;
		// The copy is built before any DestroyItem call, so the dropped item still has its data
		// after the owned entry is removed.
		InvItem serverItem = ReCreateItem (itemNetID, ownedItem.invItemName, ownedItem.invItemCount, ownedItem.contents.ToArray (), ownedItem.chunks.ToArray ()
		                                   , ownedItem.sectors.ToArray (), ownedItem.slotNum, notNew, puttingBack, ownedItem.itemType, ownedItem.isWeapon
		                                   , ownedItem.tiedToItemCode, ownedItem.identifiedContents, ownedItem.specificChunk, ownedItem.specificSector);

		Item returnItem = null;
		// An amount of 0 means dropping the whole item: the entry is removed and the copy is
		// dropped as a unit.
		if (amountToDrop == 0) {
			DestroyItem (itemNetID);
			returnItem = agent.inventory.DropItem (serverItem, actionsAfterDrop);
		} else {
			if (amountAfterDrop <= 0) {
				DestroyItem (itemNetID);
			}
			returnItem = agent.inventory.DropItemAmount (serverItem, amountToDrop, actionsAfterDrop);
		}
	}
	
	/// <summary>
	/// Items without contents send only their name. Items with contents also send up to ten content
	/// names in a fixed array. The host broadcasts an RPC and a local player's client sends a
	/// Command. Any other instance sends nothing.
	/// </summary>
	public void EquipItem (InvItem invItem) {
		if (invItem.contents.Count == 0) {
			if (gc.serverPlayer) {
				Debug.Log ("EQUIPITEM RPC");
				CallRpcEquipItem (invItem.invItemName);
			} else if (agent.localPlayer) {
				Debug.Log ("EQUIPITEM CMD");
				CallCmdEquipItem (invItem.invItemName);
			}
		} else {
			string[] contentsArray = new string [10];
			int temp = 0;
			foreach (string contentString in invItem.contents) {
				contentsArray[temp] = contentString;
				temp ++;
			}
			if (gc.serverPlayer) {
				Debug.Log ("EQUIPITEM RPC " + agent + " - " + invItem.invItemName + " - " + invItem.contents[0]);
				CallRpcEquipItemWithContent (invItem.invItemName, contentsArray);
			} else if (agent.localPlayer) {
				Debug.Log ("EQUIPITEM CMD");
				CallCmdEquipItemWithContent (invItem.invItemName, contentsArray);
			}
		}
	}

}
