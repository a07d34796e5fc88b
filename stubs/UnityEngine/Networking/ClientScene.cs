// Stand-in for UNET's ClientScene, in one process: the client sees the server's own objects.
namespace UnityEngine.Networking
{
	public static class ClientScene
	{
		public static NetworkConnection readyConnection
		{
			get { return NetworkClient.active ? NetworkConnection.local : null; }
		}

		public static GameObject FindLocalObject(NetworkInstanceId netId)
		{
			return NetworkServer.FindLocalObject(netId);
		}
	}
}
