// Stand-in for UNET's NetworkBehaviour, in one process. The game runs as host: isServer/isClient follow
// NetworkServer.active/NetworkClient.active; isLocalPlayer and hasAuthority live on the object's NetworkIdentity
// (added when first needed, as UNET's RequireComponent would); NetworkIdentity.isServer = false makes an object
// act as a remote client's copy. Send...Internal read the finished message back (length slot, message type,
// id hash, target net id) and call the handler registered for that id on the target object's NetworkBehaviour
// of the registered class, with a reader over the arguments.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class NetworkBehaviour : MonoBehaviour
	{
		public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

		struct Handler
		{
			public Type invokeClass;
			public CmdDelegate invoke;
		}

		const short CommandMessage = 5;
		const short RpcMessage = 2;

		static readonly Dictionary<int, Handler> commandHandlers = new Dictionary<int, Handler>();
		static readonly Dictionary<int, Handler> rpcHandlers = new Dictionary<int, Handler>();

		uint m_SyncVarDirtyBits;

		public bool isServer
		{
			get
			{
				NetworkIdentity identity = GetComponent<NetworkIdentity>();
				return NetworkServer.active && (identity == null || identity.isServer);
			}
		}
		public bool isClient { get { return NetworkClient.active; } }

		public bool isLocalPlayer
		{
			get { return Identity.isLocalPlayer; }
			set { Identity.isLocalPlayer = value; }
		}

		public bool hasAuthority
		{
			get { return Identity.hasAuthority; }
			set { Identity.hasAuthority = value; }
		}

		public NetworkConnection connectionToClient
		{
			get { return NetworkServer.active ? Identity.connectionToClient ?? NetworkConnection.local : null; }
		}

		NetworkIdentity Identity
		{
			get
			{
				NetworkIdentity identity = GetComponent<NetworkIdentity>();
				if (identity == null) identity = gameObject.AddComponent<NetworkIdentity>();
				return identity;
			}
		}

		public uint syncVarDirtyBits { get { return m_SyncVarDirtyBits; } }

		public void SetDirtyBit(uint dirtyBit) { m_SyncVarDirtyBits |= dirtyBit; }
		public void ClearAllDirtyBits() { m_SyncVarDirtyBits = 0; }

		/// <summary>Stores a changed SyncVar value and marks its bit dirty; an equal value changes nothing.</summary>
		protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
		{
			if (EqualityComparer<T>.Default.Equals(value, fieldValue)) return;
			SetDirtyBit(dirtyBit);
			fieldValue = value;
		}

		/// <summary>Subclasses with SyncVars write them; this base has none.</summary>
		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) { return false; }
		public virtual void OnDeserialize(NetworkReader reader, bool initialState) { }

		protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
		{
			commandHandlers[cmdHash] = new Handler { invokeClass = invokeClass, invoke = func };
		}

		protected static void RegisterRpcDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
		{
			rpcHandlers[cmdHash] = new Handler { invokeClass = invokeClass, invoke = func };
		}

		/// <summary>A command goes to the server's copy of the object, which in one process is this one.</summary>
		protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
		{
			if (!NetworkClient.active)
			{
				Debug.LogError("Send command attempted with no client running: " + cmdName);
				return;
			}
			NetworkConnection side = NetworkConnection.Enter(NetworkConnection.local);
			Deliver(writer, CommandMessage, commandHandlers, cmdName);
			NetworkConnection.Enter(side);
		}

		/// <summary>An RPC reaches every client: the host's own, if it runs, and each client played in this
		/// process, on its side.</summary>
		protected void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName)
		{
			if (!NetworkServer.active)
			{
				Debug.LogWarning("ClientRpc call with no server running: " + rpcName);
				return;
			}
			if (NetworkClient.active) DeliverOn(NetworkConnection.local, writer, rpcName);
			foreach (NetworkConnection client in NetworkConnection.clients.ToArray())
				DeliverOn(client, writer, rpcName);
		}

		static void DeliverOn(NetworkConnection conn, NetworkWriter writer, string rpcName)
		{
			NetworkConnection side = NetworkConnection.Enter(conn);
			Deliver(writer, RpcMessage, rpcHandlers, rpcName);
			NetworkConnection.Enter(side);
		}

		protected void SendTargetRPCInternal(NetworkConnection conn, NetworkWriter writer, int channelId, string rpcName)
		{
			if (!NetworkServer.active)
			{
				Debug.LogWarning("TargetRpc call with no server running: " + rpcName);
				return;
			}
			if (conn == null)
			{
				Debug.LogError("TargetRpc " + rpcName + " has no connection to send to");
				return;
			}
			if (conn != NetworkConnection.local || NetworkClient.active) DeliverOn(conn, writer, rpcName);
		}

		static void Deliver(NetworkWriter writer, short expectedType, Dictionary<int, Handler> handlers, string name)
		{
			NetworkReader reader = new NetworkReader(writer);
			reader.ReadInt16();
			short messageType = reader.ReadInt16();
			int hash = (int)reader.ReadPackedUInt32();
			NetworkInstanceId netId = reader.ReadNetworkId();
			Handler handler;
			if (messageType != expectedType || !handlers.TryGetValue(hash, out handler))
			{
				Debug.LogError("Found no receiver for incoming message " + messageType + " [" + hash + "] " + name);
				return;
			}
			GameObject target = NetworkServer.FindLocalObject(netId);
			if (target == null)
			{
				Debug.LogWarning("Did not find target for " + name + " message for " + netId);
				return;
			}
			foreach (NetworkBehaviour behaviour in target.GetComponents<NetworkBehaviour>())
			{
				if (handler.invokeClass.IsInstanceOfType(behaviour))
				{
					handler.invoke(behaviour, reader);
					return;
				}
			}
			Debug.LogError("Found no " + handler.invokeClass.Name + " on " + target.name + " for " + name);
		}
	}
}
