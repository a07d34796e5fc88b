// Stand-in for UNET's NetworkTransform: syncs nothing in one process; keeps `enabled`.
namespace UnityEngine.Networking
{
	public class NetworkTransform : NetworkBehaviour
	{
	}
}
