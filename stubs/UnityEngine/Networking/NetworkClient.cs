// Stand-in for UNET's NetworkClient: the host sets `active` while its own client runs (always, as host).
namespace UnityEngine.Networking
{
	public class NetworkClient
	{
		public static bool active { get; set; }
	}
}
