// Stand-in for UNET's NetworkIdentity: gives its object a net id (on NetworkServer.Spawn or when first asked)
// and says whether the object is the local player's and whether this process has authority over it.
namespace UnityEngine.Networking
{
	public sealed class NetworkIdentity : MonoBehaviour
	{
		uint m_NetId;

		/// <summary>Set by the host on the local player's objects.</summary>
		public bool isLocalPlayer;
		/// <summary>The host owns every object, so it has authority unless told otherwise.</summary>
		public bool hasAuthority = true;
		/// <summary>While a server runs, the object is the server's copy; false makes it act as a remote client's
		/// copy, whose commands travel as messages.</summary>
		public bool isServer = true;
		/// <summary>The connection that owns the object as its player (null: the server's own object).</summary>
		public NetworkConnection connectionToClient;

		public NetworkInstanceId netId
		{
			get
			{
				m_NetId = NetworkServer.Register(this, m_NetId);
				return new NetworkInstanceId(m_NetId);
			}
		}
	}
}
