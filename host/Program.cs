using System;
using System.IO;

/// <summary>
/// The start: `dotnet run --project host -- [options]`, then typed commands on standard input, one a
/// line (see README.md). Options: --seed N, --data DIR, --level-type NAME, --coop, --debug, --online,
/// --script FILE (commands read from a file before standard input).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		HostOptions options = HostOptions.Parse(args);
		GameHost host = new GameHost(options, Console.Out);
		host.Start();

		if (options.script != null)
		{
			foreach (string line in File.ReadAllLines(options.script))
			{
				if (!host.Command(line))
					return 0;
			}
		}

		string input;
		while ((input = Console.ReadLine()) != null)
		{
			if (!host.Command(input))
				break;
		}

		return 0;
	}
}
