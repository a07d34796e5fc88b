// Stand-in for UNET's NetworkConnection. In one process there is one connection: the host's own.
namespace UnityEngine.Networking
{
	public class NetworkConnection
	{
		internal static readonly NetworkConnection local = new NetworkConnection();
	}
}
