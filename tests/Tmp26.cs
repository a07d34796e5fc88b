using System.Linq;
using Xunit;
public class Tmp26
{
	[Fact]
	public void Probe()
	{
		for (int seed = 1; seed <= 6; seed++)
		{
			GameRun run = new GameRun(seed);
			foreach (Agent a in run.gc.agentList.Where(a => a.prisoner != 0 || a.slaveOwners.Count > 0 || a.agentName == "Slave" || a.agentName == "Thief"))
				System.Console.WriteLine(seed + " " + a.agentName + " prisoner " + a.prisoner + " owner " + a.ownerID + " slaveOwners " + a.slaveOwners.Count + " chunk " + a.startingChunk + " job " + a.job + " " + a.tr.position);
		}
	}
}
