/// <summary>
/// Which split-screen player something belongs to, as the owner numbers that items carry: None (0)
/// is no player.
/// </summary>
public class PlayerPersist
{
	public static class SplitscreenPlayer
	{
		public const int None = 0;
	}
}
