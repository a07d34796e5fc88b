using System;

/// <summary>
/// What a player or the scene would set before the game starts: the seed, the data folder, the
/// level type, co-op, debug mode and playing online (as network host, with a client in this process).
/// </summary>
public class HostOptions
{
	public int seed = 1;
	public string dataPath;
	public string levelType = "Normal";
	public bool coop;
	public bool debug;
	public bool online;
	public string script;

	public static HostOptions Parse(string[] args)
	{
		HostOptions options = new HostOptions();

		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--seed": options.seed = int.Parse(args[++i]); break;
				case "--data": options.dataPath = args[++i]; break;
				case "--level-type": options.levelType = args[++i]; break;
				case "--coop": options.coop = true; break;
				case "--debug": options.debug = true; break;
				case "--online": options.online = true; break;
				case "--script": options.script = args[++i]; break;
				default: throw new ArgumentException("unknown option " + args[i]);
			}
		}

		return options;
	}
}
