/*
 * Replicates one agent's or object's gameplay events across a networked session: equipment,
 * health, status effects, box state, walls, chat, audio, relationships, animations, effects and
 * indicators. Most features follow one pattern: a plain entry method checks multiplayer mode and
 * gc.serverPlayer, the server side takes the CallRpc route and a client takes the CallCmd route. A
 * [Command] body runs on the server and applies the change there, often relaying it on. A
 * [ClientRpc] body then replays it on clients, skipping the host (gc.serverPlayer) and whichever
 * client already applied it locally. Objects cross the wire as NetworkInstanceId values and are
 * looked up again on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Pathfinding;
using UnityEngine.UI;

public partial class ObjectMult : NetworkBehaviour {

    /// <summary>
    /// Builds an item from its name and optional contents and equips it in the matching slot on
    /// this agent. It is the shared body behind both the Cmd and Rpc equip paths, so it performs no
    /// network routing itself.
    /// </summary>
    public void EquipItem2 (string itemName, string[] itemContent){
        //Create a new item based on the item returned to this method
        InvItem newItem = new InvItem ();
        newItem.invItemName = itemName;
        //Set the item count really high, effectively making these items infinite
        newItem.invItemCount = 1000;
        //If there are contents (empty entries do not count), add the contents
        if (itemContent != null) {
            // A fresh list is built so that only non-null, non-empty entries survive; for example
            // {"A", "", null, "B"} becomes ["A", "B"]. When itemContent is null, contents is not
            // assigned at all.
            List<string> updatedContents = new List<string> ();
            for (int i = 0; i < itemContent.Length; i++) {
                if (itemContent [i] != string.Empty && itemContent[i] != null) {
                    updatedContents.Add (itemContent [i]);
                }
            }
            newItem.contents = updatedContents;
        }
        //Set up the item
        newItem.SetupDetails (false);
        // The type flags are read only after SetupDetails runs. An item that is none of weapon,
        // armor or head armor is created but equipped nowhere.
        if (newItem.isWeapon) {
            agent.inventory.EquipWeapon (newItem);
        } else if (newItem.isArmor) {
            agent.inventory.EquipArmor (newItem);
        } else if (newItem.isArmorHead) {
            agent.inventory.EquipArmorHead (newItem);
        }
        Debug.Log ("EQUIPITEM2");
    }

    #region Equip Item
    /// <summary>
    /// Runs on the server and equips there only. This method does not reach the other clients
    /// itself.
    /// </summary>
    [Command]
    public void CmdEquipItem (string itemName){
        Debug.Log ("CMD EQUIPITEM " + itemName);
        EquipItem2 (itemName, null);
    }

    [ClientRpc]
    public void RpcEquipItem (string itemName){
        Debug.Log ("RPC EQUIPITEM");
        // Skips the host, whose copy was already equipped by the Cmd path, and the owning client,
        // which equipped before sending.
        if (gc.serverPlayer == false && isLocalPlayer == false) {
            EquipItem2 (itemName, null);
        }
    }

    [Command]
    public void CmdEquipItemWithContent (string itemName, string[] itemContent){
        Debug.Log ("CMD EQUIPITEMWITHCONTENT" + itemName);
        EquipItem2 (itemName, itemContent);
    }

    [ClientRpc]
    public void RpcEquipItemWithContent (string itemName, string[] itemContent){
        Debug.Log ("RPC EQUIPITEMWITHCONTENT" + itemName);
        if (gc.serverPlayer == false && isLocalPlayer == false) {
            EquipItem2 (itemName, itemContent);
        }
    }
    #endregion

    #region Unequip Item
    /// <summary>
    /// Routes an unequip by role: the server goes to the Rpc route, and the local player's client
    /// goes to the Cmd route. Other clients send nothing. Only body armor and head armor are
    /// handled, so any other item, including a weapon, triggers no network call.
    /// </summary>
    public void UnequipItem (InvItem invItem){
        if (gc.serverPlayer == true) {
            if (invItem.isArmor == true) {
                CallRpcUnequipArmor ();
            } else if (invItem.isArmorHead == true) {
                CallRpcUnequipArmorHead ();
            }
        } else if (agent.localPlayer == true) {
            if (invItem.isArmor == true) {
                CallCmdUnequipArmor ();
            } else if (invItem.isArmorHead == true) {
                CallCmdUnequipArmorHead ();
            }
        }
    }

    /// <summary>
    /// Applies the unequip on the server only and does not itself call the Rpc.
    /// </summary>
    [Command]
    public void CmdUnequipArmor (){
        agent.inventory.UnequipArmor ();
    }

    [ClientRpc]
    public void RpcUnequipArmor (){
        // Same skip rule as the equip Rpcs: the host and the owning client have already removed
        // the armor.
        if (gc.serverPlayer == false && isLocalPlayer == false) {            
            agent.inventory.UnequipArmor ();
        }
    }

    [Command]
    public void CmdUnequipArmorHead (){
        agent.inventory.UnequipArmorHead ();
    }

    [ClientRpc]
    public void RpcUnequipArmorHead (){
        if (gc.serverPlayer == false && isLocalPlayer == false) {            
            agent.inventory.UnequipArmorHead ();
        }
    }
    #endregion

    #region Change Agent Health
    //healthNum: the raw amount of health calculated on the original client
    //damagerObject: the object who is causing the damage
    //cameFromClient: the client who the command came from
    //finalHealthNum: health number calculated on the original client that accounts for existing status effects, used to add health back to ensure status effects are accurate between clients
    public void ChangeHealth (float healthNum, PlayfieldObject damagerObject, NetworkInstanceId cameFromClient, float finalHealthNum){
        // Picks one of three routes. The owning player's client sends its own health change
        // through the Cmd path. A client that changed an NPC's health (isPlayer == 0) sends it
        // through its own player's ObjectMult, because a UNET client can only issue commands from
        // objects it has authority over. The server only signals clients to refresh. Nothing
        // happens outside multiplayer mode.
        if (gc.multiplayerMode == true) {
            //Find the damagerObjectNetID if it exists
            NetworkInstanceId damagerObjectNetID = NetworkInstanceId.Invalid;
            // Only the damager's name is sent on to the Cmd calls; damagerObjectNetID is filled
            // but not passed along in this method.
            string damagerObjectName = string.Empty;
            if (damagerObject != null) {
                damagerObjectNetID = damagerObject.objectNetID;
                damagerObjectName = damagerObject.objectName;
            }
            // cameFromClient must be valid for the owning client to forward. A call made with
            // NetworkInstanceId.Invalid, as the Rpc replays here do, never takes this branch.
            if (gc.serverPlayer == false && agent.isLocalPlayer == true && cameFromClient != NetworkInstanceId.Invalid) {
                CallCmdChangeHealth (healthNum, damagerObjectName, finalHealthNum);
            } else if (gc.serverPlayer == false && agent.isPlayer == 0) {
                gc.playerAgent.objectMult.CallCmdChangeHealthNPC (agent.objectNetID, healthNum, damagerObjectName, finalHealthNum);
            } else if (gc.serverPlayer == true) {
                agent.objectMult.CallRpcChangeHealth ();
            }
        }
    }

    //A player is changing their health
    [Command]
    public void CmdChangeHealth (float healthNum, string damagerObjectName, float finalHealthNum){
        // The damager object itself is passed as null because only its name crossed the network.
        // The player's own net ID is given as the source.
        agent.statusEffects.ChangeHealth (healthNum, null, agent.objectNetID, finalHealthNum, damagerObjectName);
    }

    //Change health for an NPC who is being controlled by another client
    [Command]
    public void CmdChangeHealthNPC (NetworkInstanceId agentID, float healthNum, string damagerObjectName, float finalHealthNum){
        // agentID must resolve to a spawned object on the server. The source ID passed on is the
        // sending player's agent, not the NPC.
        Agent theAgent = NetworkServer.FindLocalObject (agentID).GetComponent<Agent> ();
        theAgent.statusEffects.ChangeHealth (healthNum, null, agent.objectNetID, finalHealthNum, damagerObjectName);
    }

    //An NPC is changing its health
    [ClientRpc]
    public void RpcChangeHealth (){
        // Carries no health value; every client whose agent is not the local player only calls
        // agentHealthBar.ChangeHealth.
        if (agent.localPlayer == false) {
            agent.agentHealthBar.ChangeHealth ();
        }
    }
    #endregion

    #region Status Effects
    //ShowText - should the status effect node be broadcast to the hud text log and display a status effect spawner
    //causingAgent - the agent who caused the status effect
    public void AddStatusEffect (string statusEffectName, bool showText, Agent causingAgent, NetworkInstanceId cameFromClient){
        // Same routing as ChangeHealth without the NPC branch: the owning client with a valid
        // source sends a command, the server broadcasts, and any other client does nothing. A null
        // causingAgent is sent as NetworkInstanceId.Invalid.
        if (gc.multiplayerMode == true) {
            NetworkInstanceId causingAgentID = NetworkInstanceId.Invalid;
            if (causingAgent != null) {
                causingAgentID = causingAgent.objectNetID;
            }
            if (gc.serverPlayer == false && agent.isLocalPlayer == true && cameFromClient != NetworkInstanceId.Invalid) {
                agent.objectMult.CallCmdAddStatusEffect (statusEffectName, causingAgentID, showText);
            } else if (gc.serverPlayer == true) {
                CallRpcAddStatusEffect (statusEffectName, causingAgentID, showText, cameFromClient);
            }
        }
    }

    [Command]
    public void CmdDamageObject (NetworkInstanceId objectID, int damageVal){
        // objectID must resolve on the server. For accumulating objects, the running total is
        // raised before DamagedObject runs; for example, a damageTotal of 30 and a damageVal of 10
        // set NetworkdamageTotal to 40. Either way the damage is applied with a null damager.
        ObjectReal objReal = NetworkServer.FindLocalObject (objectID).GetComponent<ObjectReal> ();
        Debug.Log ("CmdDamageObject - " + objReal + " - " + damageVal);
        if (objReal.damageAccumulates == false) {
            objReal.DamagedObject (null, damageVal);
        } else {
            objReal.NetworkdamageTotal = objReal.damageTotal + damageVal;
            objReal.DamagedObject  (null, damageVal);
        }
    }

    [Command]
    public void CmdAddStatusEffect (string statusEffectName, NetworkInstanceId causingAgentID, bool showText){
        Agent causingAgent = null;
        // Invalid means no causing agent, so the server receives null rather than a lookup result.
        if (causingAgentID != NetworkInstanceId.Invalid) {
            causingAgent = NetworkServer.FindLocalObject (causingAgentID).GetComponent<Agent> ();
        }
        // Passing this player's own net ID as the source lets the server's Rpc replay recognise
        // and skip the client that started the effect.
        agent.statusEffects.AddStatusEffect (statusEffectName, showText, causingAgent, agent.objectNetID);
    }

    [ClientRpc]
    public void RpcAddStatusEffect (string statusEffectName, NetworkInstanceId causingAgentID, bool showText, NetworkInstanceId cameFromClient){
        // cameFromLocal is true only on the client whose local player originated the effect. That
        // client already applied it, so it skips the replay, and so does the host.
        Agent cameFromAgent = null;
        if (cameFromClient != NetworkInstanceId.Invalid) {
            cameFromAgent = ClientScene.FindLocalObject (cameFromClient).GetComponent<Agent> ();
        }
        bool cameFromLocal = false;
        if (cameFromAgent != null && cameFromAgent.localPlayer == true) {
            cameFromLocal = true;
        }
        if (gc.serverPlayer == false && cameFromLocal == false) {
            Agent causingAgent = null;
            if (causingAgentID != NetworkInstanceId.Invalid) {
                causingAgent = ClientScene.FindLocalObject (causingAgentID).GetComponent<Agent> ();
            }
            // The replay shows no text and passes Invalid as the source. That keeps this client's
            // AddStatusEffect from qualifying for the Cmd branch, so the replay is not echoed back
            // to the server.
            agent.statusEffects.AddStatusEffect (statusEffectName, false, causingAgent, NetworkInstanceId.Invalid);
        }
    }

    /// <summary>
    /// Mirrors AddStatusEffect for removal: the owning client with a valid source sends a command,
    /// the server broadcasts the source along with the name, and other clients do nothing.
    /// </summary>
    public void RemoveStatusEffect (string statusEffectName, bool showText, NetworkInstanceId cameFromClient){
        if (gc.multiplayerMode == true) {
            if (gc.serverPlayer == false && agent.isLocalPlayer == true && cameFromClient != NetworkInstanceId.Invalid) {
                agent.objectMult.CallCmdRemoveStatusEffect (statusEffectName, showText);
            } else if (gc.serverPlayer == true) {
                agent.objectMult.CallRpcRemoveStatusEffect (statusEffectName, showText, cameFromClient);
            }
        }
    }

    [Command]
    public void CmdRemoveStatusEffect (string statusEffectName, bool showText){
        agent.statusEffects.RemoveStatusEffect (statusEffectName, showText, agent.objectNetID);
    }

    [ClientRpc]
    public void RpcRemoveStatusEffect (string statusEffectName, bool showText, NetworkInstanceId cameFromClient){
        Agent cameFromAgent = null;
        if (cameFromClient != NetworkInstanceId.Invalid) {
            cameFromAgent = ClientScene.FindLocalObject (cameFromClient).GetComponent<Agent> ();
        }
        bool cameFromLocal = false;
        if (cameFromAgent != null && cameFromAgent.localPlayer == true) {
            cameFromLocal = true;
        }
        // Same originator and host skip as RpcAddStatusEffect, with text off and an Invalid source
        // for the replay.
        if (gc.serverPlayer == false && cameFromLocal == false) {
            agent.statusEffects.RemoveStatusEffect (statusEffectName, false, NetworkInstanceId.Invalid);
        }
    }
    #endregion

    #region Enter/Exit Box
    /// <summary>
    /// The server broadcasts directly, and a client asks the server, which then broadcasts for it.
    /// </summary>
    public void EnterBox (){
        if (gc.multiplayerMode == true) {
            if (gc.serverPlayer == true) {
                CallRpcEnterBox ();
            } else {
                CallCmdEnterBox ();
            }
        }
    }

    [Command]
    public void CmdEnterBox (){
        // The server only relays. It does not call statusEffects.EnterBox itself, which leaves the
        // Rpc to apply it.
        CallRpcEnterBox ();
    }

    [ClientRpc]
    public void RpcEnterBox (){
        // Unlike most Rpcs here, there is no gc.serverPlayer check. The host also applies EnterBox
        // for any agent that is not its local player.
        if (agent.localPlayer == false) {
            agent.statusEffects.EnterBox ();
        }
    }

    public void ExitBox (){
        if (gc.multiplayerMode == true) {
            if (gc.serverPlayer == true) {
                CallRpcExitBox ();
            } else {
                CallCmdExitBox ();
            }
        }
    }

    [Command]
    public void CmdExitBox (){
        // Relay only, matching CmdEnterBox.
        CallRpcExitBox ();
    }

    [ClientRpc]
    public void RpcExitBox (){
        if (agent.localPlayer == false) {
            // As in RpcEnterBox, only the local player's own copy is skipped; ExitBox is called
            // with false on every other copy.
            agent.statusEffects.ExitBox (false);
        }
    }
    #endregion

    [ClientRpc]
    public void RpcDestroy (){
        // Only non-server clients destroy their copy here.
        if (gc.serverPlayer == false) {
            playfieldObject.DestroyMe ();
        }
    }

    [Command]
    public void CmdRetrieveDestroyedWalls (){
        // The list is copied into an array because UNET remote calls accept arrays but not List
        // parameters.
        Vector2[] destroyedWallArray = new Vector2[gc.tileInfo.destroyedWalls.Count];
        for (int i = 0; i < gc.tileInfo.destroyedWalls.Count; i++) {
            destroyedWallArray [i] = gc.tileInfo.destroyedWalls [i];
        }
        // Answers only the requesting connection, so just that client replays the walls the server
        // has recorded as destroyed.
        CallTargetRetrieveDestroyedWalls (this.connectionToClient, destroyedWallArray);
    }

    [TargetRpc]
    public void TargetRetrieveDestroyedWalls (NetworkConnection targetConnection, Vector2[] destroyedWallArray){
        for (int i = 0; i < destroyedWallArray.Length; i++) {
            // Each stored position is destroyed again with a zero object position, a null agent
            // and both flags false.
            gc.tileInfo.DestroyWallTileAtPosition (destroyedWallArray [i].x, destroyedWallArray [i].y, Vector3.zero, false, null, false);
        }
        Debug.Log ("RETRIEVED");
    }

    [Command]
    public void CmdDestroyWall (Vector2 wallPos, Vector3 objectPos, bool burntDown){
        // The server destroys the wall with this agent as the cause; the client values for
        // position and burntDown are used as sent.
        gc.tileInfo.DestroyWallTileAtPosition (wallPos.x, wallPos.y, objectPos, false, agent, burntDown);
    }

    [ClientRpc]
    public void RpcDestroyWall (Vector2 wallPos, Vector3 objectPos, bool burntDown){
        // Clients other than the host and the originator repeat the destruction, passing a null
        // agent.
        if (gc.serverPlayer == false && agent.localPlayer == false) {
            gc.tileInfo.DestroyWallTileAtPosition (wallPos.x, wallPos.y, objectPos, false, null, burntDown);
        }
    }

    [ClientRpc]
    public void RpcDestroyLightReal (){
        // Guarded on objectReal because this component can sit on an object without one.
        if (gc.serverPlayer == false && objectReal != null) {
            objectReal.DestroyLightReal ();
        }
    }

    #region Status Text
    [Command]
    public void CmdSpawnStatusText (string textType, string myText, NetworkInstanceId cameFromClient){
        // cameFromClient is passed through so the server's broadcast can identify the originator.
        gc.spawnerMain.SpawnStatusText (agent, textType, myText, cameFromClient);
    }

    [ClientRpc]
    public void RpcSpawnStatusText (string textType, string myText, NetworkInstanceId cameFromClient){
        Agent cameFromAgent = null;
        if (cameFromClient != NetworkInstanceId.Invalid) {
            cameFromAgent = ClientScene.FindLocalObject (cameFromClient).GetComponent<Agent> ();
        }
        Debug.Log ("RpcSpawnStatusText" + agent + " - " + cameFromAgent + " - " + textType + " - " + myText + " - " + cameFromClient);
        bool cameFromLocal = false;
        if (cameFromAgent != null && cameFromAgent.localPlayer == true) {
            cameFromLocal = true;
        }
        // Only non-host clients whose local player did not originate the text spawn it, and they
        // do so without a source ID.
        if (gc.serverPlayer == false && cameFromLocal == false) {
            gc.spawnerMain.SpawnStatusText (agent, textType, myText);
        }
    }
    #endregion

    #region Agent Dialogue
    [ClientRpc]
    public void RpcSay (string myDialogue, bool importantText){
        // Dialogue reaches only non-host clients; there is no local-player skip, so every client
        // copy speaks.
        if (gc.serverPlayer == false) {
            agent.Say (myDialogue, importantText);
        }
    }

    [ClientRpc]
    public void RpcSayDialogue (string type, bool importantText){
        if (gc.serverPlayer == false) {
            agent.SayDialogue (type, importantText);
        }
    }
    #endregion

    #region Chat Messages
    /// <summary>
    /// Writes a chat line for this ObjectMult's agent into the chat log and shows it as speech
    /// above that agent. It runs on every machine that receives the message.
    /// </summary>
    public void ShowChatMessage (string myMessage){

        //Check to see if the scrollbar of the chatlog is down
        bool moveDown = true;
        if (gc.chatLog.scrollBar.value != 0f) {
            moveDown = false;
        }

        //Figure out the color of the player's chat messages
        string rgbColor = string.Empty;
        // Player colours 0 to 3 map to rich-text colour names. Any other value leaves rgbColor
        // empty and yields a bare <color=> tag.
        switch (agent.playerColor){
        case 0:
            rgbColor = "cyan";
            break;
        case 1:
            rgbColor = "lime";
            break;
        case 2:
            rgbColor = "magenta";
            break;
        case 3:
            rgbColor = "yellow";
            break;
        }

        // For example, playerColor 1 produces "<color=lime>ID</color> hello", where ID is
        // agent.playerUniqueID.
        string fullMessage = "<color=" + rgbColor + ">" + agent.playerUniqueID + "</color> " + myMessage;
        gc.chatLog.AddChatlogText (fullMessage, true);

        agent.Say (myMessage);
    }

    /// <summary>
    /// The sender shows its own message first, then forwards it through gc.playerAgent's ObjectMult
    /// whatever agent this instance belongs to. The server broadcasts it, and a client asks the
    /// server to.
    /// </summary>
    public void SendChatMessage (string myMessage){
        ShowChatMessage (myMessage);
        if (gc.multiplayerMode == true) {
            if (gc.serverPlayer == true) {
                gc.playerAgent.objectMult.CallRpcSendChatMessage (myMessage);
            } else {
                gc.playerAgent.objectMult.CallCmdSendChatMessage (myMessage);
            }
        }
    }

    [Command]
    public void CmdSendChatMessage (string myMessage){
        // The server shows the message for the host as well, then relays it to everyone.
        ShowChatMessage (myMessage);
        CallRpcSendChatMessage (myMessage);
    }

    [ClientRpc]
    public void RpcSendChatMessage (string myMessage){
        // The host already showed the message in the Cmd, and the sender showed it before sending;
        // only the remaining clients show it here.
        if (gc.serverPlayer == false && agent.localPlayer == false) {
            ShowChatMessage (myMessage);
        }
    }
    #endregion

    #region Play/Stop Audio
    //Player audio gets called over the network
    [Command]
    public void CmdPlayAudioPlayer (string clipName, NetworkInstanceId cameFromClient){
        // cameFromClient travels through to the audio handler so the originating client can be
        // identified in the replay.
        gc.audioHandler.Play (agent, clipName, cameFromClient);
    }

    [ClientRpc]
    public void RpcPlayAudioPlayer(string clipName, NetworkInstanceId cameFromClient){
        Agent cameFromAgent = null;
        if (cameFromClient != NetworkInstanceId.Invalid) {
            cameFromAgent = ClientScene.FindLocalObject (cameFromClient).GetComponent<Agent> ();
        }
        bool cameFromLocal = false;
        if (cameFromAgent != null && cameFromAgent.localPlayer == true) {
            cameFromLocal = true;
        }
        // The originator and the host skip playback. Other clients play with an Invalid source and
        // a final true argument, as with the other client-side audio calls here.
        if (gc.serverPlayer == false && cameFromLocal == false) {
            gc.audioHandler.Play (agent, clipName, NetworkInstanceId.Invalid, true);
        }
    }

    [ClientRpc]
    public void RpcPlayAudioObject (NetworkInstanceId playfieldObjectID, string clipName){
        if (gc.serverPlayer == false) {
            // playfieldObjectID must resolve on this client. Unlike the stop path, there is no
            // null check here.
            PlayfieldObject pfo = ClientScene.FindLocalObject (playfieldObjectID).GetComponent<PlayfieldObject> ();
            gc.audioHandler.Play (pfo, clipName, NetworkInstanceId.Invalid, true);
        }
    }

    [Command]
    public void CmdStopAudio (NetworkInstanceId playfieldObjectID, string clipName){
        // A missing object is skipped quietly, so stopping audio on something already gone does
        // nothing.
        GameObject go = NetworkServer.FindLocalObject (playfieldObjectID);
        if (go != null) {
            PlayfieldObject pfo = go.GetComponent<PlayfieldObject> ();
            gc.audioHandler.StopOnClients (pfo, clipName);
        }
    }

    [ClientRpc]
    public void RpcStopAudio (NetworkInstanceId playfieldObjectID, string clipName){
        if (gc.serverPlayer == false) {
            GameObject go = ClientScene.FindLocalObject (playfieldObjectID);
            if (go != null) {
                PlayfieldObject pfo = go.GetComponent<PlayfieldObject> ();
                // Each non-host client stops the clip locally through Stop, while the server used
                // StopOnClients.
                gc.audioHandler.Stop (pfo, clipName);
            }
        }
    }
    #endregion

    #region Relationships
    /// <summary>
    /// Only the server sends relationship changes, and only when newRel differs from the current
    /// one. This keeps repeated identical calls off the network.
    /// </summary>
    public void SetRel (Agent otherAgent, string newRel){
        if (gc.multiplayerMode == true && gc.serverPlayer == true) {
            if (newRel != agent.relationships.GetRel (otherAgent)) {
                Debug.Log ("Sending Rel - " + agent + " - " + otherAgent + " - " + newRel);
                CallRpcSetRel (otherAgent.objectNetID, newRel);
            }
        }
    }

    [ClientRpc]
    public void RpcSetRel (NetworkInstanceId otherAgentID, string newRel){
        if (gc.serverPlayer == false) {
            // The update is deferred to a coroutine because the other agent may not yet exist on
            // this client.
            StartCoroutine (SetRelWhenAgentSpawned (otherAgentID, newRel));
        }
    }

    /// <summary>
    /// Polls once per frame for the other agent, for up to about 5 seconds of accumulated frame
    /// time, which is roughly 300 frames at 60 fps. The time is added before each yield. If the
    /// agent never appears, the change is dropped; if it does, it is applied with true.
    /// </summary>
    IEnumerator SetRelWhenAgentSpawned (NetworkInstanceId otherAgentID, string newRel){

        float timeWaited = 0;
        GameObject otherAgentGo = null;
        do {
            otherAgentGo = ClientScene.FindLocalObject (otherAgentID);
            timeWaited += Time.deltaTime;
            yield return null;
        } while (otherAgentGo == null && timeWaited < 5f);

        if (otherAgentGo != null) {
            Agent otherAgent = otherAgentGo.GetComponent<Agent> ();
            Debug.Log ("Receiving Rel - " + agent + " - " + otherAgent + " - " + newRel);
            agent.relationships.SetRel (otherAgent, newRel, true);
        }
    }
    #endregion

    #region Own Checks
    //When a client "Owns" an object, the assumption is that the client has the source itself to do probablity checks, however,
    //the client does not have the object, so it will replicate OwnCheck for other clients. So basically, the client "checks", and
    //all other clients enact the results. OwnCheck orders remain exactly the same in during CmdOwnCheck as they do in GameController.OwnCheck
    public void OwnCheck (GameObject affectedGameObject, string ownCheckType, int strikes, Fire fire){

        NetworkInstanceId affectedGameObjectID = NetworkInstanceId.Invalid;
        if (affectedGameObject.CompareTag ("ObjectRealSprite") == true) {
            affectedGameObjectID = affectedGameObject.GetComponent <ObjectSprite>().playFieldObject.objectNetID;
        } else if (affectedGameObject.CompareTag ("ObjectReal") == true) {
            affectedGameObjectID = affectedGameObject.GetComponent <ObjectReal>().objectNetID;
        } else if (affectedGameObject.CompareTag ("Item") == true) {
            affectedGameObjectID = affectedGameObject.GetComponent <Item>().objectNetID;
        } else if (affectedGameObject.CompareTag ("Wall") == true) {
            affectedGameObjectID = affectedGameObject.GetComponent <NetworkIdentity>().netId;
        } else if (affectedGameObject.CompareTag ("AgentSprite") == true) {
            affectedGameObjectID = affectedGameObject.GetComponent <ObjectSprite>().playFieldObject.objectNetID;
        } else if (affectedGameObject.CompareTag ("Agent") == true) {
            affectedGameObjectID = affectedGameObject.GetComponent <Agent>().objectNetID;
        }

        // -1 marks "no fire"; fires are identified by fireNetID, not by a NetworkInstanceId.
        int fireID = -1;
        if (fire != null) {
            fireID = fire.fireNetID;
        }
        Debug.Log ("CmdOwnCheck: " + affectedGameObject + " - " + affectedGameObjectID + " - " + ownCheckType + " - " + strikes + " - " + fireID);
        // This method always sends the command, with no multiplayer or role check, so callers
        // decide when it applies.
        CallCmdOwnCheck (affectedGameObjectID, ownCheckType, strikes, fireID);
    }

    [Command]
    public void CmdOwnCheck (NetworkInstanceId affectedGameObjectID, string ownCheckType, int strikes, int fireID){
        GameObject affectedGameObject = NetworkServer.FindLocalObject (affectedGameObjectID);
        Fire fire = null;
        if (fireID != -1) {
            // Linear search of firesList for the matching fireNetID. If no fire matches, fire
            // stays null and the check proceeds without one.
            for (int i = 0; i < gc.firesList.Count; i++) {
                if (gc.firesList [i].fireNetID == fireID) {
                    fire = gc.firesList [i];
                    break;
                }
            }
        }
        Debug.Log ("CmdOwnCheck " + agent + " - " + affectedGameObject + " - " + ownCheckType + " - " + strikes + " - " + fireID);

        // The check runs only when the object resolves on the server, and it runs with this
        // player's agent as the actor.
        if (affectedGameObject != null) {
            gc.OwnCheck (agent, affectedGameObject, ownCheckType, strikes, fire);
        }
    }
    #endregion

    [Command]
    public void CmdSpawnNoise (Vector3 noisePos, float noiseVolume, NetworkInstanceId sourceObjectID, string noiseType, NetworkInstanceId searchAgentSourceID, bool dontAttract, NetworkInstanceId targetAgentID){
        PlayfieldObject noiseSourceObject = null;
        Agent searchAgentSource = null;
        Agent targetAgent = null;
        // Each optional reference arrives as Invalid when absent and becomes null. A valid ID must
        // resolve on the server.
        if (sourceObjectID != NetworkInstanceId.Invalid) {
            noiseSourceObject = NetworkServer.FindLocalObject (sourceObjectID).GetComponent<PlayfieldObject> ();
        }
        if (searchAgentSourceID != NetworkInstanceId.Invalid) {
            searchAgentSource = NetworkServer.FindLocalObject (searchAgentSourceID).GetComponent<Agent> ();
        }
        if (targetAgentID != NetworkInstanceId.Invalid) {
            targetAgent = NetworkServer.FindLocalObject (targetAgentID).GetComponent<Agent> ();
        }
        gc.spawnerMain.SpawnNoise (noisePos, noiseVolume, noiseSourceObject, noiseType, searchAgentSource, dontAttract, targetAgent);
    }

    [Command]
    public void CmdSpawnAgent (Vector2 spawnLocation, NetworkInstanceId cameFromAgentID, string agentType, string spawnType){
        // cameFromAgentID must be valid and resolve on the server, since its lookup has no Invalid
        // guard.
        Agent cameFromAgent = NetworkServer.FindLocalObject (cameFromAgentID).GetComponent<Agent> ();
        gc.spawnerMain.SpawnAgent (spawnLocation, null, agentType, spawnType, cameFromAgent);
    }

    /// <summary>
    /// The server broadcasts the animation, and a client asks the server to play it. Nothing
    /// happens in single-player.
    /// </summary>
    public void PlayObjectAnim (ObjectReal myObject, string animType){
        if (gc.multiplayerMode == true) {
            if (gc.serverPlayer == true) {
                CallRpcPlayObjectAnim (myObject.objectNetID, animType);
            } else {
                CallCmdPlayObjectAnim (myObject.objectNetID, animType);
            }
        }
    }

    [Command]
    public void CmdPlayObjectAnim (NetworkInstanceId objectID, string animType){
        ObjectReal objReal = NetworkServer.FindLocalObject (objectID).GetComponent<ObjectReal> ();
        // Plays on the server with this agent as the actor; the Cmd does not relay to other
        // clients.
        objReal.PlayAnim (animType, agent);
    }

    [ClientRpc]
    public void RpcPlayObjectAnim (NetworkInstanceId objectID, string animType){
        // The host and the originating client skip the replay, and objectID must resolve on the
        // client.
        if (gc.serverPlayer == false && agent.localPlayer == false) {
            ObjectReal objReal = ClientScene.FindLocalObject (objectID).GetComponent<ObjectReal> ();
            objReal.PlayAnim (animType, agent);
        }
    }

    public void PlayObjectSpriteEffect (string effectType){
        // Only the server broadcasts sprite effects, sprite changes and particles; a client
        // calling these entry methods sends nothing.
        if (gc.multiplayerMode == true && gc.serverPlayer == true) {
            CallRpcPlayObjectSpriteEffect (effectType);
        }
    }

    [ClientRpc]
    public void RpcPlayObjectSpriteEffect (string effectType){
        if (gc.serverPlayer == false && agent.localPlayer == false && objectReal != null) {
            objectReal.PlayObjectSpriteEffect (effectType);
        }
    }

    public void SetObjectSprite (string newSprite){
        if (gc.multiplayerMode == true && gc.serverPlayer == true) {
            CallRpcSetObjectSprite (newSprite);
        }
    }

    [ClientRpc]
    public void RpcSetObjectSprite (string newSprite){
        if (gc.serverPlayer == false && objectReal != null) {
            objectReal.SetObjectSprite (newSprite);
        }
    }

    public void SpawnParticleEffect (string effectType, Vector2 particlePosition){
        if (gc.multiplayerMode == true && gc.serverPlayer == true) {
            // The effect name is sent as a byte, and this table must stay in step with the one in
            // the Rpc. For example, "Smoke" becomes 2 and decodes back to "Smoke". Unknown names
            // become 0.
            byte effectTypeByte = 0;
            switch (effectType) {
            case "NoAnim":
                effectTypeByte = (byte)1;
                break;
            case "Smoke":
                effectTypeByte = (byte)2;
                break;
            case "Hack":
                effectTypeByte = (byte)3;
                break;
            case "Spawn":
                effectTypeByte = (byte)4;
                break;
            }
            CallRpcSpawnParticleEffect (effectTypeByte, particlePosition);
        }
    }

    [ClientRpc]
    public void RpcSpawnParticleEffect (byte effectTypeByte, Vector2 particlePosition){
        bool agentLocal = false;
        // agent can be null when this component belongs to a non-agent object, so the local check
        // is guarded.
        if (agent != null && agent.localPlayer == true) {
            agentLocal = true;
        }
        if (gc.serverPlayer == false && agentLocal == false) {
            string effectType = string.Empty;
            switch (effectTypeByte) {
            case 1:
                effectType = "NoAnim";
                break;
            case 2:
                effectType = "Smoke";
                break;
            case 3:
                effectType = "Hack";
                break;
            case 4:
                effectType = "Spawn";
                break;
            }

            if (objectReal != null) {
                // Byte 0, or any unmapped value, decodes to an empty name, and no particle is
                // spawned.
                if (effectType != string.Empty) {
                    objectReal.SpawnParticleEffect (effectType, particlePosition);
                }
            }
        }
    }

    public void SpawnStateIndicator (string indicatorType){
        if (gc.multiplayerMode == true && gc.serverPlayer == true) {
            // Encodes the indicator name as 1 to 13, mirrored by RpcSpawnStateIndicator. Any other
            // name becomes 0.
            byte typeByte = (byte)0;
            switch (indicatorType) {
            case "NoAnim":
                typeByte = (byte)1;
                break;
            case "StartBattle":
                typeByte = (byte)2;
                break;
            case "Flee":
                typeByte = (byte)3;
                break;
            case "MusicNotes":
                typeByte = (byte)4;
                break;
            case "HighVolume":
                typeByte = (byte)5;
                break;
            case "HighVolumeRepeating":
                typeByte = (byte)6;
                break;
            case "Search":
                typeByte = (byte)7;
                break;
            case "SearchStatic":
                typeByte = (byte)8;
                break;
            case "Sleep":
                typeByte = (byte)9;
                break;
            case "DizzyStars":
                typeByte = (byte)10;
                break;
            case "DizzyStarsHigh":
                typeByte = (byte)11;
                break;
            case "DizzyBStars":
                typeByte = (byte)12;
                break;
            case "DizzyBStarsHigh":
                typeByte = (byte)13;
                break;
            }
            CallRpcSpawnStateIndicator (typeByte);
        }
    }

    [ClientRpc]
    public void RpcSpawnStateIndicator (byte indicatorTypeByte){
        bool agentLocal = false;
        if (agent != null && agent.localPlayer == true) {
            agentLocal = true;
        }
        if (gc.serverPlayer == false && agentLocal == false) {
            string indicatorType = string.Empty;
            switch (indicatorTypeByte) {
            case 1:
                indicatorType = "NoAnim";
                break;
            case 2:
                indicatorType = "StartBattle";
                break;
            case 3:
                indicatorType = "Flee";
                break;
            case 4:
                indicatorType = "MusicNotes";
                break;
            case 5:
                indicatorType = "HighVolume";
                break;
            case 6:
                indicatorType = "HighVolumeRepeating";
                break;
            case 7:
                indicatorType = "Search";
                break;
            case 8:
                indicatorType = "SearchStatic";
                break;
            case 9:
                indicatorType = "Sleep";
                break;
            case 10:
                indicatorType = "DizzyStars";
                break;
            case 11:
                indicatorType = "DizzyStarsHigh";
                break;
            case 12:
                indicatorType = "DizzyBStars";
                break;
            case 13:
                indicatorType = "DizzyBStarsHigh";
                break;
            }
            // Unlike the particle Rpc, an unmapped byte still reaches SpawnStateIndicator, with an
            // empty type.
            gc.spawnerMain.SpawnStateIndicator (playfieldObject, indicatorType);
        }
    }

    public void StateIndicatorOff (){
        if (gc.multiplayerMode == true && gc.serverPlayer == true) {
            CallRpcStateIndicatorOff ();
        }
    }

    [ClientRpc]
    public void RpcStateIndicatorOff (){
        bool agentLocal = false;
        if (agent != null && agent.localPlayer == true) {
            agentLocal = true;
        }
        // Indicator removal is skipped when this object has no stateIndicator.
        if (gc.serverPlayer == false && agentLocal == false && playfieldObject.stateIndicator != null) {
            playfieldObject.stateIndicator.StateIndicatorOff ();
        }
    }

    public void AgentFlash (){
        if (gc.multiplayerMode == true) {
            if (gc.serverPlayer == true) {
                CallRpcAgentFlash ();
            } else {
                CallCmdAgentFlash ();
            }
        }
    }

    [Command]
    public void CmdAgentFlash (){
        // The server flashes its own copy and then relays, so the host sees the flash.
        agent.objectSprite.Flash ();
        CallRpcAgentFlash ();
    }

    [ClientRpc]
    public void RpcAgentFlash (){
        // The host flashed in the Cmd and the originator flashed locally, so only the other
        // clients flash here.
        if (gc.serverPlayer == false && agent.localPlayer == false) {
            agent.objectSprite.Flash ();
        }
    }

    public void SpawnScreenEffect (string effectName){
        if (gc.multiplayerMode == true) {
            // Screen effect names become keys 1 to 3, and an unknown name becomes 0. The server
            // broadcasts the key, and a client sends it to the server.
            byte effectKey = 0;
            switch (effectName) {
            case "RadiationBlast":
                effectKey = (byte)1;
                break;
            case "Blindenizer":
                effectKey = (byte)2;
                break;
            case "GiantExplosion":
                effectKey = (byte)3;
                break;
            }
            if (gc.serverPlayer == true) {
                CallRpcScreenEffect (effectKey);
            } else {
                CallCmdScreenEffect (effectKey);
            }
        }
    }
}
