/*
 * Sends gameplay commands from an ObjectMult to the server using Unity's UNET networking, and
 * receives three of them on the server. Each CallCmd method follows one path: with no active
 * client it logs an error and returns; on a host, where isServer is true, it calls the matching
 * Cmd method directly in the same process; otherwise it writes a header, the command's hash
 * constant, this object's netId and the arguments into a new NetworkWriter and passes it to
 * SendCommandInternal on channel 0. The static InvokeCmd methods are the receiving side: they run
 * only while a server is active, and they read the arguments back in the order the sender wrote
 * them.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : NetworkBehaviour
{
    /// <summary>
    /// Reports a walking flag to the server. The checks run in a fixed order. The client check
    /// comes first, so a process with no client never reaches the host shortcut or the writer. The
    /// host shortcut comes before serialization, so a host never sends a message to itself.
    /// </summary>
    public void CallCmdProvideWalkingToServer(bool isWalking)
    {
        // NetworkClient.active is false when no client is running in this process. The call is
        // then dropped after the log line, and nothing retries it.
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdProvideWalkingToServer called on server.");
            return;
        }
        // On a host, the client and the server share this object. The Cmd body therefore runs
        // synchronously here, and its effects exist before this method returns. On a remote
        // client, the same effects happen only after the message reaches the server.
        if (base.isServer)
        {
            this.CmdProvideWalkingToServer(isWalking);
            return;
        }
        // A new writer is created for each call, so no buffer is shared between commands or
        // between two calls of the same command.
        NetworkWriter networkWriter = new NetworkWriter();
        // These two shorts form the message header that comes before the payload. Every CallCmd in
        // this class writes the same pair in this order before anything else.
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        // The hash constant selects which Cmd method the server runs. It must be the constant that
        // belongs to this command; otherwise the server would route the payload to another handler
        // and read its fields with the wrong layout.
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdProvideWalkingToServer);
        // The netId lets the server find the same ObjectMult instance on its side before it
        // invokes the command on it.
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // Arguments follow in parameter order, and the reading side takes them back in exactly
        // this order. Adding, removing or reordering a field therefore means changing the sender
        // and the reader together.
        networkWriter.Write(isWalking);
        // The 0 is the channel, which every command in this class uses. The string is the command
        // name.
        this.SendCommandInternal(networkWriter, 0, "CmdProvideWalkingToServer");
    }

    /// <summary>
    /// Sends an int rotation. The value is cast to uint for the packed writer, and the cast keeps
    /// every bit. For example, -90 becomes 4294967206 on the wire, and casting that uint back to
    /// int gives -90 again.
    /// </summary>
    public void CallCmdProvideRotationToServer(int myRotation)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdProvideRotationToServer called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdProvideRotationToServer(myRotation);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdProvideRotationToServer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // Packed encoding uses fewer bytes for small values. Small non-negative rotations
        // therefore stay short, while negative ones take the longest form because the cast sets
        // their high bits.
        networkWriter.WritePackedUInt32((uint)myRotation);
        this.SendCommandInternal(networkWriter, 0, "CmdProvideRotationToServer");
    }

    /// <summary>
    /// Sends a single byte, widened to uint for the packed writer. Any value from 0 to 255 makes
    /// the round trip, provided the reader narrows it back with a byte cast, as
    /// InvokeCmdCmdScreenEffect does for its own byte argument.
    /// </summary>
    public void CallCmdProvideInfluenceAngleToServer(byte myInfluence)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdProvideInfluenceAngleToServer called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdProvideInfluenceAngleToServer(myInfluence);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdProvideInfluenceAngleToServer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)myInfluence);
        this.SendCommandInternal(networkWriter, 0, "CmdProvideInfluenceAngleToServer");
    }

    /// <summary>
    /// Sends the target of a melee attack as a NetworkInstanceId rather than as an object
    /// reference. A reference has no meaning in another process, but the id names the same
    /// networked object on both sides.
    /// </summary>
    public void CallCmdAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackMeleeObject called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdAttackMeleeObject(attackObjectID, specialAbility);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackMeleeObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // The target id is written after this object's own netId, so the payload carries two ids.
        // The first locates the sending ObjectMult, and the second names the target.
        networkWriter.Write(attackObjectID);
        networkWriter.Write(specialAbility);
        this.SendCommandInternal(networkWriter, 0, "CmdAttackMeleeObject");
    }

    /// <summary>
    /// Works like CallCmdAttackMeleeObject, but the target is a world point instead of an object.
    /// The Vector2 is written as its two float components, so the point arrives at full float
    /// precision.
    /// </summary>
    public void CallCmdAttackMeleePos(Vector2 aimPosition, bool specialAbility)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackMeleePos called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdAttackMeleePos(aimPosition, specialAbility);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackMeleePos);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(aimPosition);
        networkWriter.Write(specialAbility);
        this.SendCommandInternal(networkWriter, 0, "CmdAttackMeleePos");
    }

    /// <summary>
    /// Adds a caller-chosen int bullet id to the object-targeted attack. The id is sent packed
    /// after the bool, so it is the last field of the payload.
    /// </summary>
    public void CallCmdAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackProjectileObject called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdAttackProjectileObject(attackObjectID, specialAbility, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackProjectileObject);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(attackObjectID);
        networkWriter.Write(specialAbility);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdAttackProjectileObject");
    }

    /// <summary>
    /// The position-aimed version of CallCmdAttackProjectileObject. The payload order is aim
    /// position, bool, then bullet id.
    /// </summary>
    public void CallCmdAttackProjectilePos(Vector2 aimPosition, bool specialAbility, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackProjectilePos called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdAttackProjectilePos(aimPosition, specialAbility, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackProjectilePos);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(aimPosition);
        networkWriter.Write(specialAbility);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdAttackProjectilePos");
    }

    /// <summary>
    /// Sends several aim points and several bullet ids in one message. On a host, the Cmd method
    /// receives the caller's own array objects, so anything it keeps refers to those arrays. On a
    /// remote client, the contents are serialized at the moment of the call, so later changes to
    /// the arrays do not reach the server.
    /// </summary>
    public void CallCmdAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, int[] bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackProjectilePosMore called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdAttackProjectilePosMore(aimPosition, specialAbility, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAttackProjectilePosMore);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        // The arrays go through generated writers specific to Vector2[] and int[]. The bool sits
        // between them, so the reader must take an array, then the bool, then the second array.
        Unity.GeneratedNetworkCode._WriteArrayVector2_None(networkWriter, aimPosition);
        networkWriter.Write(specialAbility);
        Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, bulletNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdAttackProjectilePosMore");
    }

    /// <summary>
    /// Carries the widest payload in this class: item name, aim point, packed item id, the bool,
    /// and then the throw distance. The distance is written as a raw float, not packed, so it keeps
    /// its exact value.
    /// </summary>
    public void CallCmdThrowItem(string itemName, Vector2 aimPosition, int itemNetID, bool noMoreLeft, float throwDist)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdThrowItem called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdThrowItem(itemName, aimPosition, itemNetID, noMoreLeft, throwDist);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdThrowItem);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemName);
        networkWriter.Write(aimPosition);
        networkWriter.WritePackedUInt32((uint)itemNetID);
        networkWriter.Write(noMoreLeft);
        networkWriter.Write(throwDist);
        this.SendCommandInternal(networkWriter, 0, "CmdThrowItem");
    }

    /// <summary>
    /// This is the first of five melee hit reports: agent, melee, object, item and wall. All five
    /// send only this object's netId and one target id. They differ only in their hash constant and
    /// in the Cmd method a host calls.
    /// </summary>
    public void CallCmdMeleeHitAgent(NetworkInstanceId otherAgentNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitAgent called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdMeleeHitAgent(otherAgentNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitAgent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdMeleeHitAgent");
    }

    /// <summary>
    /// Its bytes match CallCmdMeleeHitAgent's except for the hash constant, and that constant alone
    /// makes the server run CmdMeleeHitMelee instead.
    /// </summary>
    public void CallCmdMeleeHitMelee(NetworkInstanceId otherAgentNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitMelee called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdMeleeHitMelee(otherAgentNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitMelee);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdMeleeHitMelee");
    }

    /// <summary>
    /// Sends the hit object's NetworkInstanceId; a host passes the same id straight to
    /// CmdMeleeHitObjectReal.
    /// </summary>
    public void CallCmdMeleeHitObjectReal(NetworkInstanceId otherObjectNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitObjectReal called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdMeleeHitObjectReal(otherObjectNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitObjectReal);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherObjectNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdMeleeHitObjectReal");
    }

    /// <summary>
    /// The item is addressed by its NetworkInstanceId, the same way as agents and objects in the
    /// other hit reports.
    /// </summary>
    public void CallCmdMeleeHitItem(NetworkInstanceId itemNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitItem called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdMeleeHitItem(itemNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitItem);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdMeleeHitItem");
    }

    /// <summary>
    /// A wall is addressed by a NetworkInstanceId like any other networked object, so the same
    /// Write overload is used here.
    /// </summary>
    public void CallCmdMeleeHitWall(NetworkInstanceId wallNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdMeleeHitWall called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdMeleeHitWall(wallNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdMeleeHitWall);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(wallNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdMeleeHitWall");
    }

    /// <summary>
    /// Bullet hit reports pair the target id with the int bullet id, which is written packed after
    /// the target. The four variants (agent, object, item, wall) share this layout and differ only
    /// in the hash constant.
    /// </summary>
    public void CallCmdBulletHitAgent(NetworkInstanceId otherAgentNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitAgent called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdBulletHitAgent(otherAgentNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitAgent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdBulletHitAgent");
    }

    /// <summary>
    /// Same layout as CallCmdBulletHitAgent: the object id first, then the packed bullet id.
    /// </summary>
    public void CallCmdBulletHitObjectReal(NetworkInstanceId otherObjectNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitObjectReal called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdBulletHitObjectReal(otherObjectNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitObjectReal);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherObjectNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdBulletHitObjectReal");
    }

    /// <summary>
    /// Same layout as the other bullet hit reports, with an item id as the target.
    /// </summary>
    public void CallCmdBulletHitItem(NetworkInstanceId itemNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitItem called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdBulletHitItem(itemNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitItem);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(itemNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdBulletHitItem");
    }

    /// <summary>
    /// Same layout as the other bullet hit reports, with a wall id as the target. A negative bullet
    /// id crosses as a large uint, as in the rotation example above.
    /// </summary>
    public void CallCmdBulletHitWall(NetworkInstanceId wallNetID, int bulletNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdBulletHitWall called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdBulletHitWall(wallNetID, bulletNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdBulletHitWall);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(wallNetID);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdBulletHitWall");
    }

    /// <summary>
    /// Sends only the other agent's id. The agent doing the touching is given by this object's
    /// netId, which is written just before it.
    /// </summary>
    public void CallCmdAgentTouchAgent(NetworkInstanceId otherAgentID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAgentTouchAgent called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdAgentTouchAgent(otherAgentID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentTouchAgent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentID);
        this.SendCommandInternal(networkWriter, 0, "CmdAgentTouchAgent");
    }

    /// <summary>
    /// Sends the target id, a full Quaternion and a damage amount. The Quaternion is written as its
    /// four float components. The damage goes through the uint cast, so an amount of -5 would cross
    /// as 4294967291.
    /// </summary>
    public void CallCmdKnockBack(NetworkInstanceId otherAgentNetID, Quaternion myAngle, int damageAmount)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdKnockBack called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdKnockBack(otherAgentNetID, myAngle, damageAmount);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdKnockBack);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(otherAgentNetID);
        networkWriter.Write(myAngle);
        networkWriter.WritePackedUInt32((uint)damageAmount);
        this.SendCommandInternal(networkWriter, 0, "CmdKnockBack");
    }

    /// <summary>
    /// The payload holds this object's netId and then the id passed in. These are separate fields
    /// and both are sent, even when they refer to the same object.
    /// </summary>
    public void CallCmdInteract(NetworkInstanceId myNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdInteract called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdInteract(myNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdInteract);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdInteract");
    }

    /// <summary>
    /// Same layout as CallCmdInteract. Only the hash constant differs, and on a host the call goes
    /// to CmdInteractFar.
    /// </summary>
    public void CallCmdInteractFar(NetworkInstanceId myNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdInteractFar called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdInteractFar(myNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdInteractFar);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdInteractFar");
    }

    /// <summary>
    /// Same layout as CallCmdInteract, routed by its own hash constant to CmdStopInteract.
    /// </summary>
    public void CallCmdStopInteract(NetworkInstanceId myNetID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStopInteract called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdStopInteract(myNetID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStopInteract);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(myNetID);
        this.SendCommandInternal(networkWriter, 0, "CmdStopInteract");
    }

    /// <summary>
    /// Takes no arguments, so the payload ends right after the netId. The command's only data is
    /// which object sent it.
    /// </summary>
    public void CallCmdStartOperating()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStartOperating called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdStartOperating();
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStartOperating);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendCommandInternal(networkWriter, 0, "CmdStartOperating");
    }

    /// <summary>
    /// Counterpart of CallCmdStartOperating with its own hash constant. On a host it calls
    /// CmdStopOperating directly.
    /// </summary>
    public void CallCmdStopOperating()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStopOperating called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdStopOperating();
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdStopOperating);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        this.SendCommandInternal(networkWriter, 0, "CmdStopOperating");
    }

    /// <summary>
    /// The action travels as a string after the target object's id. The text is passed through
    /// unchanged in both the host path and the network path.
    /// </summary>
    public void CallCmdObjectAction(NetworkInstanceId objectID, string myAction)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdObjectAction called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdObjectAction(objectID, myAction);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdObjectAction);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        this.SendCommandInternal(networkWriter, 0, "CmdObjectAction");
    }

    /// <summary>
    /// Same as CallCmdObjectAction with a second string appended. The two strings are written back
    /// to back, so only their order tells the reader which one is the action.
    /// </summary>
    public void CallCmdObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdObjectActionExtraString called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdObjectActionExtraString(objectID, myAction, extraString);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdObjectActionExtraString);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        networkWriter.Write(extraString);
        this.SendCommandInternal(networkWriter, 0, "CmdObjectActionExtraString");
    }

    /// <summary>
    /// Same as CallCmdObjectAction with a float appended. The float is written raw, not packed, so
    /// it keeps its exact value.
    /// </summary>
    public void CallCmdObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdObjectActionExtraFloat called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdObjectActionExtraFloat(objectID, myAction, extraFloat);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdObjectActionExtraFloat);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(objectID);
        networkWriter.Write(myAction);
        networkWriter.Write(extraFloat);
        this.SendCommandInternal(networkWriter, 0, "CmdObjectActionExtraFloat");
    }

    /// <summary>
    /// Carries an agent id, a target position and a job type string, in that order after the
    /// sender's netId.
    /// </summary>
    public void CallCmdAgentGoHere(NetworkInstanceId agentID, Vector2 goPos, string jobType)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAgentGoHere called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdAgentGoHere(agentID, goPos, jobType);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentGoHere);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(agentID);
        networkWriter.Write(goPos);
        networkWriter.Write(jobType);
        this.SendCommandInternal(networkWriter, 0, "CmdAgentGoHere");
    }

    /// <summary>
    /// Writes two ids after the header, agentID and then enemyAgentID. Nothing on the wire tells
    /// them apart except their order, so swapping the arguments at a call site swaps their roles on
    /// the server.
    /// </summary>
    public void CallCmdAgentAttack(NetworkInstanceId agentID, NetworkInstanceId enemyAgentID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAgentAttack called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdAgentAttack(agentID, enemyAgentID);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdAgentAttack);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(agentID);
        networkWriter.Write(enemyAgentID);
        this.SendCommandInternal(networkWriter, 0, "CmdAgentAttack");
    }

    /// <summary>
    /// This is the first of three take-item commands that share one layout: an id, then the item
    /// name. Here the id is a chest's.
    /// </summary>
    public void CallCmdTakeItemFromChest(NetworkInstanceId chestID, string itemName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdTakeItemFromChest called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdTakeItemFromChest(chestID, itemName);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdTakeItemFromChest);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(chestID);
        networkWriter.Write(itemName);
        this.SendCommandInternal(networkWriter, 0, "CmdTakeItemFromChest");
    }

    /// <summary>
    /// Same layout as CallCmdTakeItemFromChest, but the id names an agent. The two commands are
    /// told apart only by their hash constants.
    /// </summary>
    public void CallCmdTakeItemFromShop(NetworkInstanceId agentID, string itemName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdTakeItemFromShop called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdTakeItemFromShop(agentID, itemName);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdTakeItemFromShop);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(agentID);
        networkWriter.Write(itemName);
        this.SendCommandInternal(networkWriter, 0, "CmdTakeItemFromShop");
    }

    /// <summary>
    /// Same id-then-name layout as the other take-item commands, routed by its own hash constant to
    /// CmdTakeItemFromAgent.
    /// </summary>
    public void CallCmdTakeItemFromAgent(NetworkInstanceId agentID, string itemName)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdTakeItemFromAgent called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdTakeItemFromAgent(agentID, itemName);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdTakeItemFromAgent);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(agentID);
        networkWriter.Write(itemName);
        this.SendCommandInternal(networkWriter, 0, "CmdTakeItemFromAgent");
    }

    /// <summary>
    /// Sends an explosion request: a position, a type byte widened for packed writing, a bool, an
    /// int id, and a second bool. The two bools sit on either side of the packed id, so the reader
    /// must follow exactly this sequence to tell them apart.
    /// </summary>
    public void CallCmdSpawnExplosion(Vector2 explosionPos, byte explosionTypeByte, bool immediateHit, int explosionNetID, bool mustHitOnServer)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSpawnExplosion called on server.");
            return;
        }
        if (base.isServer)
        {
            this.CmdSpawnExplosion(explosionPos, explosionTypeByte, immediateHit, explosionNetID, mustHitOnServer);
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)ObjectMult.kCmdCmdSpawnExplosion);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(explosionPos);
        networkWriter.WritePackedUInt32((uint)explosionTypeByte);
        networkWriter.Write(immediateHit);
        networkWriter.WritePackedUInt32((uint)explosionNetID);
        networkWriter.Write(mustHitOnServer);
        this.SendCommandInternal(networkWriter, 0, "CmdSpawnExplosion");
    }

    /// <summary>
    /// Server-side entry point for CmdPlayObjectAnim. C# evaluates arguments left to right, so
    /// ReadNetworkId runs before ReadString, which matches the order the sender wrote them. The
    /// cast to ObjectMult throws InvalidCastException if the behaviour passed in is of another
    /// type.
    /// </summary>
    protected static void InvokeCmdCmdPlayObjectAnim(NetworkBehaviour obj, NetworkReader reader)
    {
        // NetworkServer.active is false in a process where only a client runs. There the command
        // is logged and dropped instead of being run locally.
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPlayObjectAnim called on client.");
            return;
        }
        ((ObjectMult)obj).CmdPlayObjectAnim(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Server-side entry point for CmdAgentFlash. It takes no arguments, so the reader is never
    /// read from.
    /// </summary>
    protected static void InvokeCmdCmdAgentFlash(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAgentFlash called on client.");
            return;
        }
        ((ObjectMult)obj).CmdAgentFlash();
    }

    /// <summary>
    /// Server-side entry point for CmdScreenEffect. It reads one packed uint and narrows it to
    /// byte. A sender that wrote a byte gets it back unchanged, but a larger value loses its high
    /// bits; for example, 300 would read back as 44.
    /// </summary>
    protected static void InvokeCmdCmdScreenEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdScreenEffect called on client.");
            return;
        }
        ((ObjectMult)obj).CmdScreenEffect((byte)reader.ReadPackedUInt32());
    }
}
