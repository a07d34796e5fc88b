// Stand-in for Rewired's ReInput (headless): the players, made on first use. Each Player reads the engine's
// Input device state by action name (see Player).
using System.Collections.Generic;

namespace Rewired
{
	public static class ReInput
	{
		public static bool isReady
		{
			get { return true; }
		}

		public static readonly PlayerHelper players = new PlayerHelper();

		public class PlayerHelper
		{
			readonly List<Player> list = new List<Player>();

			public int playerCount
			{
				get { return list.Count; }
			}

			public IList<Player> Players
			{
				get { return list.AsReadOnly(); }
			}

			public Player GetPlayer(int playerId)
			{
				if (playerId < 0)
				{
					return null;
				}
				while (list.Count <= playerId)
				{
					list.Add(new Player(list.Count));
				}
				return list[playerId];
			}

			public Player GetPlayer(string name)
			{
				foreach (Player player in list)
				{
					if (player.name == name)
					{
						return player;
					}
				}
				return null;
			}
		}
	}
}
