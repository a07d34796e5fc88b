/*
 * Routes ObjectMult's client requests to the server and dispatches server-to-client calls back
 * onto the object. Each CallCmd method is the entry point for one server command. It logs an error
 * and stops when no client is active, and runs the command body in place when this instance is
 * also the server. Otherwise it packs a message header and the arguments into a NetworkWriter and
 * passes it to SendCommandInternal. The static InvokeRpc methods work the other way on a client:
 * they read arguments from a NetworkReader and call the matching Rpc method on the receiving
 * object. The write order in the CallCmd methods and the read order in the InvokeRpc methods are
 * the wire layout, so each sender and reader must change in step.
 */
using UnityEngine;
using UnityEngine.Networking;
using Unity;

public partial class ObjectMult : NetworkBehaviour
{
    /// <summary>
    /// Asks the server to apply an explosion to the object with objectID, tagged with the
    /// explosion's integer id. It follows the same three-way pattern as every CallCmd method here:
    /// refuse, run locally, or serialize and send.
    /// </summary>
    public void CallCmdExplosionHitObject(NetworkInstanceId objectID, int explosionNetID)
    {
        // With no active client there is no connection to send a command over, so the call is
        // logged and dropped without running the command.
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdExplosionHitObject called on server.");
            return;
        }
        // A host is client and server at once, so the command body runs directly with the original
        // arguments and nothing is serialized or sent.
        if (isServer)
        {
            CmdExplosionHitObject(objectID, explosionNetID);
            return;
        }
        // The message is built by hand, in a fixed order: header, command id, target object, then
        // arguments.
        NetworkWriter writer = new NetworkWriter();
        // This zero short only reserves the slot at the front of the message where the library
        // writes the finished message length before sending, so it must stay first.
        writer.Write((short)0);
        // Message type 5 marks the payload as a command, so the receiving side hands it to command
        // dispatch rather than another handler.
        writer.Write((short)5);
        // This constant picks which command the server runs. It is packed as an unsigned integer,
        // and sender and receiver must agree on its value.
        writer.WritePackedUInt32((uint)kCmdCmdExplosionHitObject);
        // This object's own network id tells the server which instance the command runs on. It is
        // separate from the objectID argument, which names the target.
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(objectID);
        // Signed ints go through a uint cast to use the packed form. Small non-negative ids such
        // as 12 fit in one byte, and -1 becomes 4294967295, which takes more bytes; casting back
        // to int on read restores -1.
        writer.WritePackedUInt32((uint)explosionNetID);
        // Channel 0 is passed for every command in this class. The string names the command for
        // the library's logging.
        SendCommandInternal(writer, 0, "CmdExplosionHitObject");
    }

    /// <summary>
    /// Sends only the fire's network id, so the server must resolve that id to an object itself.
    /// The command body runs for the host and the remote client alike.
    /// </summary>
    public void CallCmdFireAddTimesDamaged(NetworkInstanceId fireID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdFireAddTimesDamaged called on server.");
            return;
        }
        if (isServer)
        {
            CmdFireAddTimesDamaged(fireID);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdFireAddTimesDamaged);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(fireID);
        SendCommandInternal(writer, 0, "CmdFireAddTimesDamaged");
    }

    /// <summary>
    /// Asks the server to create a fire at a 2D position, linked to a burning object unless the
    /// noObject flag says there is none.
    /// </summary>
    public void CallCmdSpawnFire(Vector2 firePos, NetworkInstanceId burningObjectID, bool noObject, int fireNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSpawnFire called on server.");
            return;
        }
        if (isServer)
        {
            CmdSpawnFire(firePos, burningObjectID, noObject, fireNetID);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSpawnFire);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        // A Vector2 is written as two floats, so the position arrives exactly as sent, with no
        // rounding to a grid.
        writer.Write(firePos);
        writer.Write(burningObjectID);
        // The id of the burning object is written even when noObject is true, so the message
        // layout stays the same in both cases.
        writer.Write(noObject);
        // The fire's integer id uses the same uint cast as other ints, so a negative value
        // survives the round trip.
        writer.WritePackedUInt32((uint)fireNetID);
        SendCommandInternal(writer, 0, "CmdSpawnFire");
    }

    /// <summary>
    /// Requests gas at a position for a given object, with the gas contents passed as a string
    /// array.
    /// </summary>
    public void CallCmdSpawnGas(NetworkInstanceId gasObjectID, Vector2 gasPos, string[] gasContentsArray)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSpawnGas called on server.");
            return;
        }
        if (isServer)
        {
            CmdSpawnGas(gasObjectID, gasPos, gasContentsArray);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSpawnGas);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(gasObjectID);
        writer.Write(gasPos);
        // String arrays go through the GeneratedNetworkCode helper rather than a writer overload,
        // and the matching helper must read them back at this same point.
        GeneratedNetworkCode._WriteArrayString_None(writer, gasContentsArray);
        SendCommandInternal(writer, 0, "CmdSpawnGas");
    }

    /// <summary>
    /// Carries a full description of the item being dropped in eighteen arguments, so the server
    /// can rebuild it without reading client state. Every argument is serialized, even the flags
    /// that may not matter for a given drop.
    /// </summary>
    public void CallCmdDropItem(int amountToDrop, int amountAfterDrop, bool actionsAfterDrop, int itemNetID, string itemName, int itemCount, string[] contentsArray, int[] chunksArray, int[] sectorsArray, int slotNumber, bool notNew, bool puttingBack, string itemType, bool isWeapon, int tiedToItemCode, bool identifiedContents, int specificChunk, int specificSector)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDropItem called on server.");
            return;
        }
        if (isServer)
        {
            CmdDropItem(amountToDrop, amountAfterDrop, actionsAfterDrop, itemNetID, itemName, itemCount, contentsArray, chunksArray, sectorsArray, slotNumber, notNew, puttingBack, itemType, isWeapon, tiedToItemCode, identifiedContents, specificChunk, specificSector);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdDropItem);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        // Both amounts are packed ints, and they are sent in this order: the amount to drop, then
        // what remains after the drop.
        writer.WritePackedUInt32((uint)amountToDrop);
        writer.WritePackedUInt32((uint)amountAfterDrop);
        writer.Write(actionsAfterDrop);
        writer.WritePackedUInt32((uint)itemNetID);
        writer.Write(itemName);
        writer.WritePackedUInt32((uint)itemCount);
        // The three arrays are written back to back: string contents, then two int arrays.
        // Reordering them would make the reader fill the wrong parameters.
        GeneratedNetworkCode._WriteArrayString_None(writer, contentsArray);
        GeneratedNetworkCode._WriteArrayInt32_None(writer, chunksArray);
        GeneratedNetworkCode._WriteArrayInt32_None(writer, sectorsArray);
        writer.WritePackedUInt32((uint)slotNumber);
        writer.Write(notNew);
        writer.Write(puttingBack);
        // itemType is written as a plain string after the two booleans, and it must stay in this
        // slot for the reader to find it.
        writer.Write(itemType);
        writer.Write(isWeapon);
        writer.WritePackedUInt32((uint)tiedToItemCode);
        writer.Write(identifiedContents);
        // The chunk and sector values are the last two fields. As with the other ints, a negative
        // value such as -1 is sent as a large unsigned number and restored on read.
        writer.WritePackedUInt32((uint)specificChunk);
        writer.WritePackedUInt32((uint)specificSector);
        SendCommandInternal(writer, 0, "CmdDropItem");
    }

    /// <summary>
    /// Sends just the item name; the server decides what equipping that name means.
    /// </summary>
    public void CallCmdEquipItem(string itemName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdEquipItem called on server.");
            return;
        }
        if (isServer)
        {
            CmdEquipItem(itemName);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdEquipItem);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(itemName);
        SendCommandInternal(writer, 0, "CmdEquipItem");
    }

    /// <summary>
    /// Sends the item name and its contents array together, as a variant of CallCmdEquipItem for
    /// items that carry content.
    /// </summary>
    public void CallCmdEquipItemWithContent(string itemName, string[] itemContent)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdEquipItemWithContent called on server.");
            return;
        }
        if (isServer)
        {
            CmdEquipItemWithContent(itemName, itemContent);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdEquipItemWithContent);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(itemName);
        GeneratedNetworkCode._WriteArrayString_None(writer, itemContent);
        SendCommandInternal(writer, 0, "CmdEquipItemWithContent");
    }

    /// <summary>
    /// A command with no arguments: the message holds only the header, the command id and this
    /// object's network id.
    /// </summary>
    public void CallCmdUnequipArmor()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdUnequipArmor called on server.");
            return;
        }
        if (isServer)
        {
            CmdUnequipArmor();
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdUnequipArmor);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(writer, 0, "CmdUnequipArmor");
    }

    /// <summary>
    /// Same shape as CallCmdUnequipArmor, but with its own command id, so the server can tell the
    /// two requests apart by that id alone.
    /// </summary>
    public void CallCmdUnequipArmorHead()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdUnequipArmorHead called on server.");
            return;
        }
        if (isServer)
        {
            CmdUnequipArmorHead();
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdUnequipArmorHead);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(writer, 0, "CmdUnequipArmorHead");
    }

    /// <summary>
    /// The health values are floats written at full width, so fractional amounts such as 2.5 are
    /// not truncated the way an int field would be.
    /// </summary>
    public void CallCmdChangeHealth(float healthNum, string damagerObjectName, float finalHealthNum)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangeHealth called on server.");
            return;
        }
        if (isServer)
        {
            CmdChangeHealth(healthNum, damagerObjectName, finalHealthNum);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdChangeHealth);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(healthNum);
        // The damager's name travels as text between the two floats. Sender and reader must keep
        // the order float, string, float.
        writer.Write(damagerObjectName);
        writer.Write(finalHealthNum);
        SendCommandInternal(writer, 0, "CmdChangeHealth");
    }

    /// <summary>
    /// NPC variant of CallCmdChangeHealth. The target agent's id comes first, ahead of the same
    /// three health fields.
    /// </summary>
    public void CallCmdChangeHealthNPC(NetworkInstanceId agentID, float healthNum, string damagerObjectName, float finalHealthNum)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangeHealthNPC called on server.");
            return;
        }
        if (isServer)
        {
            CmdChangeHealthNPC(agentID, healthNum, damagerObjectName, finalHealthNum);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdChangeHealthNPC);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(agentID);
        writer.Write(healthNum);
        writer.Write(damagerObjectName);
        writer.Write(finalHealthNum);
        SendCommandInternal(writer, 0, "CmdChangeHealthNPC");
    }

    /// <summary>
    /// damageVal is packed through a uint cast, so a negative value is sent as a large number and
    /// comes back as the same negative int.
    /// </summary>
    public void CallCmdDamageObject(NetworkInstanceId objectID, int damageVal)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDamageObject called on server.");
            return;
        }
        if (isServer)
        {
            CmdDamageObject(objectID, damageVal);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdDamageObject);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(objectID);
        writer.WritePackedUInt32((uint)damageVal);
        SendCommandInternal(writer, 0, "CmdDamageObject");
    }

    /// <summary>
    /// Adds a named status effect. The causing agent's id and a flag for showing text go with the
    /// name, in that order.
    /// </summary>
    public void CallCmdAddStatusEffect(string statusEffectName, NetworkInstanceId causingAgentID, bool showText)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAddStatusEffect called on server.");
            return;
        }
        if (isServer)
        {
            CmdAddStatusEffect(statusEffectName, causingAgentID, showText);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdAddStatusEffect);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(statusEffectName);
        writer.Write(causingAgentID);
        writer.Write(showText);
        SendCommandInternal(writer, 0, "CmdAddStatusEffect");
    }

    /// <summary>
    /// Removes a status effect by name. Unlike the add command, it carries no causing agent, only
    /// the name and the show-text flag.
    /// </summary>
    public void CallCmdRemoveStatusEffect(string statusEffectName, bool showText)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdRemoveStatusEffect called on server.");
            return;
        }
        if (isServer)
        {
            CmdRemoveStatusEffect(statusEffectName, showText);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdRemoveStatusEffect);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(statusEffectName);
        writer.Write(showText);
        SendCommandInternal(writer, 0, "CmdRemoveStatusEffect");
    }

    /// <summary>
    /// No-argument command. The server identifies who is entering only from this object's network
    /// id in the header.
    /// </summary>
    public void CallCmdEnterBox()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdEnterBox called on server.");
            return;
        }
        if (isServer)
        {
            CmdEnterBox();
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdEnterBox);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(writer, 0, "CmdEnterBox");
    }

    /// <summary>
    /// Counterpart of CallCmdEnterBox, with the same empty payload but a different command id.
    /// </summary>
    public void CallCmdExitBox()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdExitBox called on server.");
            return;
        }
        if (isServer)
        {
            CmdExitBox();
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdExitBox);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(writer, 0, "CmdExitBox");
    }

    /// <summary>
    /// No-argument request. Whatever walls come back must arrive in some other message, because
    /// this method returns nothing.
    /// </summary>
    public void CallCmdRetrieveDestroyedWalls()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdRetrieveDestroyedWalls called on server.");
            return;
        }
        if (isServer)
        {
            CmdRetrieveDestroyedWalls();
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdRetrieveDestroyedWalls);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(writer, 0, "CmdRetrieveDestroyedWalls");
    }

    /// <summary>
    /// The wall position is a Vector2, but the object position is a Vector3 written as three
    /// floats, so the two are not interchangeable in the payload.
    /// </summary>
    public void CallCmdDestroyWall(Vector2 wallPos, Vector3 objectPos, bool burntDown)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDestroyWall called on server.");
            return;
        }
        if (isServer)
        {
            CmdDestroyWall(wallPos, objectPos, burntDown);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdDestroyWall);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(wallPos);
        writer.Write(objectPos);
        writer.Write(burntDown);
        SendCommandInternal(writer, 0, "CmdDestroyWall");
    }

    /// <summary>
    /// Sends the text type, the text itself and the id of the client it came from, written in that
    /// order.
    /// </summary>
    public void CallCmdSpawnStatusText(string textType, string myText, NetworkInstanceId cameFromClient)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSpawnStatusText called on server.");
            return;
        }
        if (isServer)
        {
            CmdSpawnStatusText(textType, myText, cameFromClient);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSpawnStatusText);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(textType);
        writer.Write(myText);
        writer.Write(cameFromClient);
        SendCommandInternal(writer, 0, "CmdSpawnStatusText");
    }

    /// <summary>
    /// The chat message is one string, so nothing here limits its length or content before it is
    /// sent.
    /// </summary>
    public void CallCmdSendChatMessage(string myMessage)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendChatMessage called on server.");
            return;
        }
        if (isServer)
        {
            CmdSendChatMessage(myMessage);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSendChatMessage);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(myMessage);
        SendCommandInternal(writer, 0, "CmdSendChatMessage");
    }

    /// <summary>
    /// Asks the server to play a named clip, tagged with the id of the client it came from.
    /// </summary>
    public void CallCmdPlayAudioPlayer(string clipName, NetworkInstanceId cameFromClient)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdPlayAudioPlayer called on server.");
            return;
        }
        if (isServer)
        {
            CmdPlayAudioPlayer(clipName, cameFromClient);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdPlayAudioPlayer);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(clipName);
        writer.Write(cameFromClient);
        SendCommandInternal(writer, 0, "CmdPlayAudioPlayer");
    }

    /// <summary>
    /// Note the argument order: the object id comes before the clip name, the reverse of
    /// CallCmdPlayAudioPlayer.
    /// </summary>
    public void CallCmdStopAudio(NetworkInstanceId playfieldObjectID, string clipName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStopAudio called on server.");
            return;
        }
        if (isServer)
        {
            CmdStopAudio(playfieldObjectID, clipName);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdStopAudio);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(playfieldObjectID);
        writer.Write(clipName);
        SendCommandInternal(writer, 0, "CmdStopAudio");
    }

    /// <summary>
    /// Carries a target object, a check type string and two packed ints. strikes and fireID both
    /// use the uint cast, so negative values round-trip.
    /// </summary>
    public void CallCmdOwnCheck(NetworkInstanceId affectedGameObjectID, string ownCheckType, int strikes, int fireID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdOwnCheck called on server.");
            return;
        }
        if (isServer)
        {
            CmdOwnCheck(affectedGameObjectID, ownCheckType, strikes, fireID);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdOwnCheck);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(affectedGameObjectID);
        writer.Write(ownCheckType);
        writer.WritePackedUInt32((uint)strikes);
        writer.WritePackedUInt32((uint)fireID);
        SendCommandInternal(writer, 0, "CmdOwnCheck");
    }

    /// <summary>
    /// Writes three separate network ids for the source object, the searching agent and the target
    /// agent. Their order is all that tells them apart on the wire.
    /// </summary>
    public void CallCmdSpawnNoise(Vector3 noisePos, float noiseVolume, NetworkInstanceId sourceObjectID, string noiseType, NetworkInstanceId searchAgentSourceID, bool dontAttract, NetworkInstanceId targetAgentID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSpawnNoise called on server.");
            return;
        }
        if (isServer)
        {
            CmdSpawnNoise(noisePos, noiseVolume, sourceObjectID, noiseType, searchAgentSourceID, dontAttract, targetAgentID);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSpawnNoise);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(noisePos);
        writer.Write(noiseVolume);
        writer.Write(sourceObjectID);
        writer.Write(noiseType);
        writer.Write(searchAgentSourceID);
        // The dontAttract flag sits between the second and third ids, and the reader must take it
        // from this slot.
        writer.Write(dontAttract);
        writer.Write(targetAgentID);
        SendCommandInternal(writer, 0, "CmdSpawnNoise");
    }

    /// <summary>
    /// Asks the server to spawn an agent at a 2D location. The agent type and spawn type are sent
    /// as two strings in that order.
    /// </summary>
    public void CallCmdSpawnAgent(Vector2 spawnLocation, NetworkInstanceId cameFromAgentID, string agentType, string spawnType)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSpawnAgent called on server.");
            return;
        }
        if (isServer)
        {
            CmdSpawnAgent(spawnLocation, cameFromAgentID, agentType, spawnType);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdSpawnAgent);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(spawnLocation);
        writer.Write(cameFromAgentID);
        writer.Write(agentType);
        writer.Write(spawnType);
        SendCommandInternal(writer, 0, "CmdSpawnAgent");
    }

    /// <summary>
    /// Sends an object id and an animation type string for the server to act on.
    /// </summary>
    public void CallCmdPlayObjectAnim(NetworkInstanceId objectID, string animType)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdPlayObjectAnim called on server.");
            return;
        }
        if (isServer)
        {
            CmdPlayObjectAnim(objectID, animType);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdPlayObjectAnim);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.Write(objectID);
        writer.Write(animType);
        SendCommandInternal(writer, 0, "CmdPlayObjectAnim");
    }

    /// <summary>
    /// Another no-argument command: the payload is only the header, the command id and this
    /// object's network id.
    /// </summary>
    public void CallCmdAgentFlash()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAgentFlash called on server.");
            return;
        }
        if (isServer)
        {
            CmdAgentFlash();
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdAgentFlash);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(writer, 0, "CmdAgentFlash");
    }

    /// <summary>
    /// The byte is widened to uint and packed, so a value such as 7 still takes one byte on the
    /// wire.
    /// </summary>
    public void CallCmdScreenEffect(byte effectNameByte)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdScreenEffect called on server.");
            return;
        }
        if (isServer)
        {
            CmdScreenEffect(effectNameByte);
            return;
        }
        NetworkWriter writer = new NetworkWriter();
        writer.Write((short)0);
        writer.Write((short)5);
        writer.WritePackedUInt32((uint)kCmdCmdScreenEffect);
        writer.Write(GetComponent<NetworkIdentity>().netId);
        writer.WritePackedUInt32((uint)effectNameByte);
        SendCommandInternal(writer, 0, "CmdScreenEffect");
    }

    /// <summary>
    /// Runs on a client when the server triggers RpcAttackMeleeObject. It reads a network id and
    /// then a boolean. C# evaluates arguments left to right, so the reads happen in parameter
    /// order, which must match the order the server wrote them.
    /// </summary>
    protected static void InvokeRpcRpcAttackMeleeObject(NetworkBehaviour obj, NetworkReader reader)
    {
        // Each InvokeRpc method starts with the same guard: with no active client it logs and
        // returns before reading anything from the reader.
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackMeleeObject called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAttackMeleeObject(reader.ReadNetworkId(), reader.ReadBoolean());
    }

    /// <summary>
    /// Same as the melee-object handler, but the target is a Vector2 position instead of a network
    /// id.
    /// </summary>
    protected static void InvokeRpcRpcAttackMeleePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackMeleePos called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAttackMeleePos(reader.ReadVector2(), reader.ReadBoolean());
    }

    /// <summary>
    /// Reads an id, a boolean, then a packed uint cast back to int, so a value sent as -1 comes
    /// back as -1.
    /// </summary>
    protected static void InvokeRpcRpcAttackProjectileObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackProjectileObject called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAttackProjectileObject(reader.ReadNetworkId(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Position-based version of the projectile handler, with the same boolean and packed int after
    /// the Vector2.
    /// </summary>
    protected static void InvokeRpcRpcAttackProjectilePos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackProjectilePos called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAttackProjectilePos(reader.ReadVector2(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads a Vector2 array, a boolean and an int array, in that order. The two arrays are paired
    /// only by position in the message; this handler does not check that their lengths match.
    /// </summary>
    protected static void InvokeRpcRpcAttackProjectilePosMore(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAttackProjectilePosMore called on server.");
            return;
        }
        ((ObjectMult)obj).RpcAttackProjectilePosMore(GeneratedNetworkCode._ReadArrayVector2_None(reader), reader.ReadBoolean(), GeneratedNetworkCode._ReadArrayInt32_None(reader));
    }

    /// <summary>
    /// Reads the target's network id. The cast to ObjectMult throws if the behaviour passed in is
    /// some other type.
    /// </summary>
    protected static void InvokeRpcRpcThrowItemAtObject(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcThrowItemAtObject called on server.");
            return;
        }
        ((ObjectMult)obj).RpcThrowItemAtObject(reader.ReadNetworkId());
    }

    /// <summary>
    /// Position variant of the throw handler. It reads a single Vector2.
    /// </summary>
    protected static void InvokeRpcRpcThrowItemAtPos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcThrowItemAtPos called on server.");
            return;
        }
        ((ObjectMult)obj).RpcThrowItemAtPos(reader.ReadVector2());
    }

    /// <summary>
    /// Reads one network id and forwards it to RpcMeleeHitObjectFake.
    /// </summary>
    protected static void InvokeRpcRpcMeleeHitObjectFake(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcMeleeHitObjectFake called on server.");
            return;
        }
        ((ObjectMult)obj).RpcMeleeHitObjectFake(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads the id of the object interacted with and forwards it to RpcInteractSuccess.
    /// </summary>
    protected static void InvokeRpcRpcInteractSuccess(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractSuccess called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractSuccess(reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads an id, a string array and then two boolean arrays back to back. Swapping the two
    /// boolean reads would silently pass each flag array to the other parameter.
    /// </summary>
    protected static void InvokeRpcRpcInteractSuccessLoadItemsFromChest(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractSuccessLoadItemsFromChest called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractSuccessLoadItemsFromChest(reader.ReadNetworkId(), GeneratedNetworkCode._ReadArrayString_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader), GeneratedNetworkCode._ReadArrayBoolean_None(reader));
    }

    /// <summary>
    /// Failure counterpart of RpcInteractSuccess, with the same single network id payload.
    /// </summary>
    protected static void InvokeRpcRpcInteractFail(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcInteractFail called on server.");
            return;
        }
        ((ObjectMult)obj).RpcInteractFail(reader.ReadNetworkId());
    }
}
