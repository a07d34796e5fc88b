// Stand-in for UNET's NetworkServer, in one process: the host sets `active` while a game runs; Spawn gives an
// object its net id; FindLocalObject finds the object by it.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public static class NetworkServer
	{
		static readonly Dictionary<uint, NetworkIdentity> objects = new Dictionary<uint, NetworkIdentity>();
		static uint lastId;

		public static bool active { get; set; }

		public static void Spawn(GameObject obj)
		{
			if (obj == null)
			{
				Debug.LogError("NetworkServer.Spawn: the object is null");
				return;
			}
			NetworkIdentity identity = obj.GetComponent<NetworkIdentity>();
			if (identity == null) identity = obj.AddComponent<NetworkIdentity>();
			NetworkInstanceId unused = identity.netId;
		}

		/// <summary>
		/// The object becomes conn's player: spawned, owned by conn, its local player with authority; on
		/// another connection than the host's own it is that client's object, whose commands travel.
		/// </summary>
		public static void AddPlayerForConnection(NetworkConnection conn, GameObject player, short playerControllerId)
		{
			Spawn(player);
			NetworkIdentity identity = player.GetComponent<NetworkIdentity>();
			identity.connectionToClient = conn;
			identity.isServer = conn == NetworkConnection.local;
			identity.isLocalPlayer = true;
			identity.hasAuthority = true;
			conn.Own(player);
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			NetworkIdentity identity;
			if (!objects.TryGetValue(netId.Value, out identity)) return null;
			if (identity == null)
			{
				objects.Remove(netId.Value);
				return null;
			}
			return identity.gameObject;
		}

		/// <summary>Stops the server and forgets every net id (between test runs).</summary>
		public static void Shutdown()
		{
			active = false;
			objects.Clear();
			NetworkConnection.Reset();
			lastId = 0;
		}

		/// <summary>
		/// The identity's id: the one it holds if it is registered to it, else a new one. A copy made by
		/// Instantiate carries its original's id, which belongs to the original, so it gets its own.
		/// </summary>
		internal static uint Register(NetworkIdentity identity, uint currentId)
		{
			NetworkIdentity holder;
			if (currentId != 0 && objects.TryGetValue(currentId, out holder) && ReferenceEquals(holder, identity)) return currentId;
			uint id = ++lastId;
			objects[id] = identity;
			return id;
		}
	}
}
