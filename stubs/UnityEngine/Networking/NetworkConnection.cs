// Stand-in for UNET's NetworkConnection, in one process: the host's own connection (local) and the
// connections of clients that the host plays in this process. Each client owns its objects (its player
// and what its screen alone shows); their messages run on the client's side, and commands and RPCs cross
// sides. `current` is the side whose code is running; entering another side calls `onEnter`, with which
// the host swaps what each side's process would hold on its own.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public class NetworkConnection
	{
		public static readonly NetworkConnection local = new NetworkConnection(0);
		internal static readonly List<NetworkConnection> clients = new List<NetworkConnection>();

		public static NetworkConnection current = local;
		public static Action<NetworkConnection> onEnter;

		public readonly int connectionId;
		readonly HashSet<GameObject> objects = new HashSet<GameObject>();

		public NetworkConnection(int connectionId)
		{
			this.connectionId = connectionId;
		}

		/// <summary>The object (with its children) is this client's own.</summary>
		public void Own(GameObject go)
		{
			objects.Add(go);
			if (this != local && !clients.Contains(this)) clients.Add(this);
		}

		internal static NetworkConnection OwnerOf(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				foreach (NetworkConnection client in clients)
					if (client.objects.Contains(t.gameObject)) return client;
			return local;
		}

		/// <summary>Runs on conn's side from now; gives the side that ran before.</summary>
		public static NetworkConnection Enter(NetworkConnection conn)
		{
			NetworkConnection previous = current;
			if (conn != current)
			{
				current = conn;
				if (onEnter != null) onEnter(conn);
			}
			return previous;
		}

		/// <summary>The side of the component's object, entered while the player loop runs its messages
		/// (null, and nothing entered, while no client plays in this process).</summary>
		internal static NetworkConnection EnterFor(Component component)
		{
			return clients.Count == 0 ? null : Enter(OwnerOf(component.gameObject));
		}

		internal static void Leave(NetworkConnection previous)
		{
			if (previous != null) Enter(previous);
		}

		/// <summary>Back to the host alone (between runs).</summary>
		public static void Reset()
		{
			clients.Clear();
			current = local;
			onEnter = null;
		}
	}
}
