/*
 * Carries ObjectMult's remote calls over UnityEngine.Networking in both directions. The static
 * InvokeRpc methods run on the receiving client. Each is given the addressed behaviour and a
 * reader at the start of its arguments, refuses unless a client is active, reads the arguments in
 * a fixed order and forwards them to the matching Rpc method. The public CallRpc methods run on
 * the server. Each refuses unless a server is active, then writes two header shorts, the packed
 * kRpc identifier, this object's network id and the arguments, and hands the buffer to
 * SendRPCInternal on channel 0. The payload carries no field names, so a sender and the reader for
 * the same call must agree on the exact order and type of every field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class ObjectMult : NetworkBehaviour {

	/// <summary>
	/// Reads a network id, then a string, which is the order CallRpcObjectAction writes them.
	/// Swapping the two reads would treat id bytes as string data and misparse the call.
	/// </summary>
	protected static void InvokeRpcRpcObjectAction(NetworkBehaviour obj, NetworkReader reader) {
		// With no active client, the call is logged as an error and dropped without touching the
		// reader. On a host, server and client are both active, so the check passes there.
		if (!NetworkClient.active) {
			Debug.LogError ("RPC RpcObjectAction called on server.");
			return;
		}
		((ObjectMult)obj).RpcObjectAction (reader.ReadNetworkId (), reader.ReadString ());
	}

	/// <summary>
	/// Reads the layout CallRpcObjectActionExtraString writes: id, action, extra string. Both
	/// strings use the same encoding, so only their position tells the action from the extra value.
	/// </summary>
	protected static void InvokeRpcRpcObjectActionExtraString(NetworkBehaviour obj, NetworkReader reader) {
		if (!NetworkClient.active) {
			Debug.LogError ("RPC RpcObjectActionExtraString called on server.");
			return;
		}
        ((ObjectMult)obj).RpcObjectActionExtraString (reader.ReadNetworkId (), reader.ReadString (), reader.ReadString());
	}

    /// <summary>
    /// ReadSingle matches the plain float that CallRpcObjectActionExtraFloat writes. Reading it as
    /// a packed integer would misread the value.
    /// </summary>
    protected static void InvokeRpcRpcObjectActionExtraFloat(NetworkBehaviour obj, NetworkReader reader) {
		if (!NetworkClient.active) {
			Debug.LogError ("RPC RpcObjectActionExtraFloat called on server.");
			return;
		}
        ((ObjectMult)obj).RpcObjectActionExtraFloat (reader.ReadNetworkId (), reader.ReadString (), reader.ReadSingle ());
	}

	/// <summary>
	/// Reads the chest id, then the item name, field for field as CallRpcTakeItemFromChest writes
	/// them.
	/// </summary>
	protected static void InvokeRpcRpcTakeItemFromChest(NetworkBehaviour obj, NetworkReader reader) {
		if (!NetworkClient.active) {
			Debug.LogError ("RPC RpcTakeItemFromChest called on server.");
			return;
		}
		((ObjectMult)obj).RpcTakeItemFromChest (reader.ReadNetworkId (), reader.ReadString ());
	}

	/// <summary>
	/// Uses the same id-then-string layout as the chest variant, and its sender writes it in that
	/// order too. Only the Rpc method it forwards to differs.
	/// </summary>
	protected static void InvokeRpcRpcTakeItemFromShop(NetworkBehaviour obj, NetworkReader reader) {
		if (!NetworkClient.active) {
			Debug.LogError ("RPC RpcTakeItemFromShop called on server.");
			return;
		}
		((ObjectMult)obj).RpcTakeItemFromShop (reader.ReadNetworkId (), reader.ReadString ());
	}

	/// <summary>
	/// The agent variant shares the id-then-string layout; CallRpcTakeItemFromAgent writes the
	/// agent id first and the item name second.
	/// </summary>
	protected static void InvokeRpcRpcTakeItemFromAgent(NetworkBehaviour obj, NetworkReader reader) {
		if (!NetworkClient.active) {
			Debug.LogError ("RPC RpcTakeItemFromAgent called on server.");
			return;
		}
		((ObjectMult)obj).RpcTakeItemFromAgent (reader.ReadNetworkId (), reader.ReadString ());
	}

    /// <summary>
    /// Reads six arguments in order: network id, position, a packed value narrowed to byte, a flag,
    /// a packed value cast to int, and a second flag. The byte cast keeps only the low eight bits,
    /// so a sent 300 arrives as 44. The int cast reverses a uint cast, so a sent -1 travels as
    /// 4294967295 and arrives as -1.
    /// </summary>
    protected static void InvokeRpcRpcSpawnExplosion(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcSpawnExplosion called on server.");
            return;
        }
        ((ObjectMult)obj).RpcSpawnExplosion(reader.ReadNetworkId(), reader.ReadVector2(), (byte)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
	}

    /// <summary>
    /// Reads fifteen arguments. C# evaluates call arguments left to right, which keeps these reads
    /// in the same order as the sender's writes, so reordering parameters means reordering the
    /// writes as well. The three arrays, one of strings and two of ints, are read by the shared
    /// array readers between the third and seventh scalar values.
    /// </summary>
    protected static void InvokeRpcRpcAddItem(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcAddItem called on server.");
			return;
        }
		((ObjectMult)obj).RpcAddItem((int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), global::Unity.GeneratedNetworkCode._ReadArrayString_None(reader), global::Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), global::Unity.GeneratedNetworkCode._ReadArrayInt32_None(reader), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), reader.ReadBoolean(), reader.ReadString(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcEquipItem(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcEquipItem called on server.");
			return;
        }
		((ObjectMult)obj).RpcEquipItem(reader.ReadString());
    }

    /// <summary>
    /// Reads the item name before the string array, so the sender must write them in that order.
    /// Otherwise the array reader would start on the name's bytes.
    /// </summary>
    protected static void InvokeRpcRpcEquipItemWithContent(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcEquipItemWithContent called on server.");
			return;
        }
		((ObjectMult)obj).RpcEquipItemWithContent(reader.ReadString(), global::Unity.GeneratedNetworkCode._ReadArrayString_None(reader));
    }

    /// <summary>
    /// Takes no arguments and reads nothing from the payload. The addressed ObjectMult instance is
    /// the only input the Rpc method receives.
    /// </summary>
    protected static void InvokeRpcRpcUnequipArmor(NetworkBehaviour obj, NetworkReader reader) {
		if (!NetworkClient.active) {
			Debug.LogError ("RPC RpcUnequipArmor called on server.");
			return;
		}
		((ObjectMult)obj).RpcUnequipArmor ();
	}

	protected static void InvokeRpcRpcUnequipArmorHead(NetworkBehaviour obj, NetworkReader reader) {
		if (!NetworkClient.active) {
			Debug.LogError ("RPC RpcUnequipArmorHead called on server.");
			return;
		}
		((ObjectMult)obj).RpcUnequipArmorHead ();
	}

    /// <summary>
    /// Reads nothing from the payload, so this message carries no amount; RpcChangeHealth is called
    /// with no arguments.
    /// </summary>
    protected static void InvokeRpcRpcChangeHealth(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcChangeHealth called on server.");
			return;
        }
		((ObjectMult)obj).RpcChangeHealth();
    }

    /// <summary>
    /// Reads a string, a network id, a flag and a second network id. Both ids share one encoding,
    /// so only their order keeps them apart.
    /// </summary>
    protected static void InvokeRpcRpcAddStatusEffect(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcAddStatusEffect called on server.");
			return;
        }
		((ObjectMult)obj).RpcAddStatusEffect(reader.ReadString(), reader.ReadNetworkId(), reader.ReadBoolean(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Starts with the same string as RpcAddStatusEffect and ends with the same flag-then-id pair,
    /// but has no first network id between them.
    /// </summary>
    protected static void InvokeRpcRpcRemoveStatusEffect(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcRemoveStatusEffect called on server.");
			return;
        }
		((ObjectMult)obj).RpcRemoveStatusEffect(reader.ReadString(), reader.ReadBoolean(), reader.ReadNetworkId());
    }

    protected static void InvokeRpcRpcEnterBox(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcEnterBox called on server.");
			return;
        }
		((ObjectMult)obj).RpcEnterBox();
    }

    protected static void InvokeRpcRpcExitBox(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcExitBox called on server.");
			return;
        }
		((ObjectMult)obj).RpcExitBox();
    }

    protected static void InvokeRpcRpcDestroy(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcDestroy called on server.");
			return;
        }
		((ObjectMult)obj).RpcDestroy();
    }

    /// <summary>
    /// Reads a Vector2, then a Vector3, then a flag. The two vectors differ in width, so reading
    /// them in the other order would also misplace the flag.
    /// </summary>
    protected static void InvokeRpcRpcDestroyWall(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcDestroyWall called on server.");
			return;
        }
		((ObjectMult)obj).RpcDestroyWall(reader.ReadVector2(), reader.ReadVector3(), reader.ReadBoolean());
    }

    protected static void InvokeRpcRpcDestroyLightReal(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcDestroyLightReal called on server.");
			return;
        }
		((ObjectMult)obj).RpcDestroyLightReal();
    }

    /// <summary>
    /// Reads two strings, then a network id. The strings cannot be told apart by encoding, only by
    /// position.
    /// </summary>
    protected static void InvokeRpcRpcSpawnStatusText(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcSpawnStatusText called on server.");
			return;
        }
		((ObjectMult)obj).RpcSpawnStatusText(reader.ReadString(), reader.ReadString(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads a string and then a flag; RpcSayDialogue below uses the same layout.
    /// </summary>
    protected static void InvokeRpcRpcSay(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcSay called on server.");
			return;
        }
		((ObjectMult)obj).RpcSay(reader.ReadString(), reader.ReadBoolean());
    }

    protected static void InvokeRpcRpcSayDialogue(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcSayDialogue called on server.");
			return;
        }
		((ObjectMult)obj).RpcSayDialogue(reader.ReadString(), reader.ReadBoolean());
    }

    protected static void InvokeRpcRpcSendChatMessage(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcSendChatMessage called on server.");
			return;
        }
		((ObjectMult)obj).RpcSendChatMessage(reader.ReadString());
    }

    /// <summary>
    /// Reads the string before the id here. RpcPlayAudioObject and RpcStopAudio read the id first,
    /// so the two layouts are not interchangeable.
    /// </summary>
    protected static void InvokeRpcRpcPlayAudioPlayer(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcPlayAudioPlayer called on server.");
			return;
        }
		((ObjectMult)obj).RpcPlayAudioPlayer(reader.ReadString(), reader.ReadNetworkId());
    }

    /// <summary>
    /// Reads the id before the string, the reverse of RpcPlayAudioPlayer's order.
    /// </summary>
    protected static void InvokeRpcRpcPlayAudioObject(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcPlayAudioObject called on server.");
			return;
        }
		((ObjectMult)obj).RpcPlayAudioObject(reader.ReadNetworkId(), reader.ReadString());
    }

    protected static void InvokeRpcRpcStopAudio(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcStopAudio called on server.");
			return;
        }
		((ObjectMult)obj).RpcStopAudio(reader.ReadNetworkId(), reader.ReadString());
    }

    /// <summary>
    /// Reads the id-then-string layout, the same as RpcPlayObjectAnim below.
    /// </summary>
    protected static void InvokeRpcRpcSetRel(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcSetRel called on server.");
			return;
        }
		((ObjectMult)obj).RpcSetRel(reader.ReadNetworkId(), reader.ReadString());
    }

    protected static void InvokeRpcRpcPlayObjectAnim(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcPlayObjectAnim called on server.");
			return;
        }
		((ObjectMult)obj).RpcPlayObjectAnim(reader.ReadNetworkId(), reader.ReadString());
    }

    protected static void InvokeRpcRpcPlayObjectSpriteEffect(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcPlayObjectSpriteEffect called on server.");
			return;
        }
		((ObjectMult)obj).RpcPlayObjectSpriteEffect(reader.ReadString());
    }

    protected static void InvokeRpcRpcSetObjectSprite(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcSetObjectSprite called on server.");
			return;
        }
		((ObjectMult)obj).RpcSetObjectSprite(reader.ReadString());
    }

    /// <summary>
    /// Reads the byte first and the position second, the reverse of RpcSpawnExplosion, where the
    /// position comes before its byte.
    /// </summary>
    protected static void InvokeRpcRpcSpawnParticleEffect(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcSpawnParticleEffect called on server.");
			return;
        }
		((ObjectMult)obj).RpcSpawnParticleEffect((byte)reader.ReadPackedUInt32(), reader.ReadVector2());
    }

    /// <summary>
    /// The packed value is narrowed to byte, so only values 0 to 255 arrive unchanged.
    /// </summary>
    protected static void InvokeRpcRpcSpawnStateIndicator(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcSpawnStateIndicator called on server.");
			return;
        }
		((ObjectMult)obj).RpcSpawnStateIndicator((byte)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcStateIndicatorOff(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcStateIndicatorOff called on server.");
			return;
        }
		((ObjectMult)obj).RpcStateIndicatorOff();
    }

    protected static void InvokeRpcRpcAgentFlash(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcAgentFlash called on server.");
			return;
        }
		((ObjectMult)obj).RpcAgentFlash();
    }

    /// <summary>
    /// Narrows the packed value to byte like RpcSpawnStateIndicator, with the same 0 to 255 range.
    /// </summary>
    protected static void InvokeRpcRpcScreenEffect(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("RPC RpcScreenEffect called on server.");
			return;
        }
		((ObjectMult)obj).RpcScreenEffect((byte)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Handles a targeted call. Only the Vector2 array is in the payload; the connection argument
    /// is ClientScene.readyConnection, the local client's connection, not a value read from the
    /// message.
    /// </summary>
    protected static void InvokeRpcTargetRetrieveDestroyedWalls(NetworkBehaviour obj, NetworkReader reader) {
        if (!NetworkClient.active) {
            Debug.LogError("TargetRPC TargetRetrieveDestroyedWalls called on server.");
			return;
        }
		((ObjectMult)obj).TargetRetrieveDestroyedWalls(ClientScene.readyConnection, global::Unity.GeneratedNetworkCode._ReadArrayVector2_None(reader));
    }

    /// <summary>
    /// Sends a melee attack on another object to clients. After the header, it writes this object's
    /// netId, the target id and the flag. A reader for this call must take them in that order.
    /// </summary>
    public void CallRpcAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility) {
		// A pure client may not send this. The call is logged and returns before anything is
		// written.
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcAttackMeleeObject called on client.");
			return;
		}

		// A fresh writer for each call, so the message holds only this call's bytes.
		NetworkWriter networkWriter = new NetworkWriter();
		// Writes the same two header shorts, in the same order, as every sender in this class,
		// ahead of the kRpc identifier.
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        // The packed kRpc identifier selects which call the receiver runs. Small values take fewer
        // bytes than large ones.
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackMeleeObject);
		// This object's network id follows the identifier and comes before any argument, so the
		// receiving side can find the instance to run the call on.
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (attackObjectID);
        networkWriter.Write (specialAbility);
		// Every sender here passes channel 0 with the call's name to SendRPCInternal once all
		// fields are written.
		SendRPCInternal (networkWriter, 0, "RpcAttackMeleeObject");
	}

	/// <summary>
	/// Same shape as CallRpcAttackMeleeObject, except a Vector2 aim point replaces the target id.
	/// </summary>
	public void CallRpcAttackMeleePos(Vector2 aimPosition, bool specialAbility) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcAttackMeleePos called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackMeleePos);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(aimPosition);
		networkWriter.Write(specialAbility);
		SendRPCInternal (networkWriter, 0, "RpcAttackMeleePos");
	}

	/// <summary>
	/// The bullet id is cast to uint and packed. A reader that casts it back to int recovers
	/// negative ids: for example, -1 travels as 4294967295 and returns as -1, though it takes more
	/// bytes than a small id.
	/// </summary>
	public void CallRpcAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, int bulletNetID) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcAttackProjectileObject called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackProjectileObject);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (attackObjectID);
		networkWriter.Write (specialAbility);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
		SendRPCInternal (networkWriter, 0, "RpcAttackProjectileObject");
	}

	/// <summary>
	/// Writes the aim point, the flag, then the packed bullet id. This matches
	/// CallRpcAttackProjectileObject except the target id becomes a position.
	/// </summary>
	public void CallRpcAttackProjectilePos(Vector2 aimPosition, bool specialAbility, int bulletNetID) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcAttackProjectilePos called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackProjectilePos);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(aimPosition);
		networkWriter.Write (specialAbility);
        networkWriter.WritePackedUInt32((uint)bulletNetID);
		SendRPCInternal (networkWriter, 0, "RpcAttackProjectilePos");
	}

    /// <summary>
    /// Writes the aim points and bullet ids as two separate arrays, with the flag between them.
    /// Nothing here ties their lengths together, so a receiver pairing them by index relies on the
    /// caller passing arrays of equal length.
    /// </summary>
    public void CallRpcAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, int[] bulletNetID) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcAttackProjectilePosMore called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAttackProjectilePosMore);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
        global::Unity.GeneratedNetworkCode._WriteArrayVector2_None(networkWriter, aimPosition);
		networkWriter.Write (specialAbility);
        global::Unity.GeneratedNetworkCode._WriteArrayInt32_None(networkWriter, bulletNetID);
		SendRPCInternal (networkWriter, 0, "RpcAttackProjectilePosMore");
	}

	/// <summary>
	/// Writes only the header and the target object's id; nothing about the thrown item is in this
	/// message.
	/// </summary>
	public void CallRpcThrowItemAtObject(NetworkInstanceId attackObjectID) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcThrowItemAtObject called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcThrowItemAtObject);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (attackObjectID);
		SendRPCInternal (networkWriter, 0, "RpcThrowItemAtObject");
	}

	/// <summary>
	/// The position variant of the throw: a Vector2 aim point replaces the target id.
	/// </summary>
	public void CallRpcThrowItemAtPos(Vector2 aimPosition) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcThrowItemAtPos called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcThrowItemAtPos);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(aimPosition);
		SendRPCInternal (networkWriter, 0, "RpcThrowItemAtPos");
	}

	/// <summary>
	/// Writes the hit object's id after this object's own netId. The two ids share one encoding, so
	/// their order is what tells them apart.
	/// </summary>
	public void CallRpcMeleeHitObjectFake(NetworkInstanceId objectID) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcMeleeHitObjectFake called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcMeleeHitObjectFake);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (objectID);
		SendRPCInternal (networkWriter, 0, "RpcMeleeHitObjectFake");
	}

	/// <summary>
	/// Writes myNetID after this object's netId. The first routes the message to this object; the
	/// second is an argument to the call.
	/// </summary>
	public void CallRpcInteractSuccess(NetworkInstanceId myNetID) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcInteractSuccess called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractSuccess);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (myNetID);
		SendRPCInternal (networkWriter, 0, "RpcInteractSuccess");
	}

	/// <summary>
	/// Writes three arrays after the id: item names, stealable flags and quest flags. They are
	/// written independently, so pairing entries by index relies on the caller giving all three the
	/// same length.
	/// </summary>
	public void CallRpcInteractSuccessLoadItemsFromChest(NetworkInstanceId myNetID, string[] itemArray, bool[] stealableArray, bool[] questItemArray) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcInteractSuccessLoadItemsFromChest called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractSuccessLoadItemsFromChest);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (myNetID);
        global::Unity.GeneratedNetworkCode._WriteArrayString_None(networkWriter, itemArray);
        global::Unity.GeneratedNetworkCode._WriteArrayBoolean_None(networkWriter, stealableArray);
        global::Unity.GeneratedNetworkCode._WriteArrayBoolean_None(networkWriter, questItemArray);
		SendRPCInternal (networkWriter, 0, "RpcInteractSuccessLoadItemsFromChest");
	}

	/// <summary>
	/// Same layout as CallRpcInteractSuccess: only the kRpc identifier differs, so the receiver's
	/// choice of call is the sole difference.
	/// </summary>
	public void CallRpcInteractFail(NetworkInstanceId myNetID) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcInteractFail called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcInteractFail);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (myNetID);
		SendRPCInternal (networkWriter, 0, "RpcInteractFail");
	}

	/// <summary>
	/// The server side of InvokeRpcRpcObjectAction. The object id is written before the action
	/// string, the order that invoker reads them.
	/// </summary>
	public void CallRpcObjectAction(NetworkInstanceId objectID, string myAction) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcObjectAction called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectAction);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (objectID);
		networkWriter.Write (myAction);
		SendRPCInternal (networkWriter, 0, "RpcObjectAction");
	}

    /// <summary>
    /// Writes the action before the extra string, matching the read order in
    /// InvokeRpcRpcObjectActionExtraString.
    /// </summary>
    public void CallRpcObjectActionExtraString(NetworkInstanceId objectID, string myAction, string extraString) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcObjectActionExtraString called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectActionExtraString);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (objectID);
        networkWriter.Write(myAction);
		networkWriter.Write (extraString);
		SendRPCInternal (networkWriter, 0, "RpcObjectActionExtraString");
	}

    /// <summary>
    /// Writes extraFloat as a plain float, not packed, because the invoker reads it with
    /// ReadSingle.
    /// </summary>
    public void CallRpcObjectActionExtraFloat(NetworkInstanceId objectID, string myAction, float extraFloat) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcObjectActionExtraFloat called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcObjectActionExtraFloat);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (objectID);
        networkWriter.Write(myAction);
		networkWriter.Write (extraFloat);
		SendRPCInternal (networkWriter, 0, "RpcObjectActionExtraFloat");
	}

	/// <summary>
	/// Writes the chest id, then the item name, the order InvokeRpcRpcTakeItemFromChest reads them.
	/// </summary>
	public void CallRpcTakeItemFromChest(NetworkInstanceId chestID, string itemName) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcTakeItemFromChest called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTakeItemFromChest);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (chestID);
		networkWriter.Write (itemName);
		SendRPCInternal (networkWriter, 0, "RpcTakeItemFromChest");
	}

	/// <summary>
	/// Pairs with InvokeRpcRpcTakeItemFromShop; the agent id must precede the item name.
	/// </summary>
	public void CallRpcTakeItemFromShop(NetworkInstanceId agentID, string itemName) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcTakeItemFromShop called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTakeItemFromShop);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (agentID);
		networkWriter.Write (itemName);
		SendRPCInternal (networkWriter, 0, "RpcTakeItemFromShop");
	}

	/// <summary>
	/// Pairs with InvokeRpcRpcTakeItemFromAgent, using the same id-then-name order as the shop and
	/// chest senders.
	/// </summary>
	public void CallRpcTakeItemFromAgent(NetworkInstanceId agentID, string itemName) {
		if (!NetworkServer.active) {
			Debug.LogError ("RPC Function RpcTakeItemFromAgent called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcTakeItemFromAgent);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.Write (agentID);
		networkWriter.Write (itemName);
		SendRPCInternal (networkWriter, 0, "RpcTakeItemFromAgent");
	}
}
