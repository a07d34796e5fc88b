using System.Collections.Generic;

/// <summary>
/// What Unlocks writes to GameUnlocks.dat and reads back.
/// </summary>
[System.Serializable]
public class UnlockSaveData
{
	public string currentVersion;
	public List<Unlock> unlocks;
	public List<HighScore> highScores;
	public List<string> proTips;
	public List<string> earlyProTips;
	public bool finishedEarlyProTips;
	public int totalDeaths;
	public int[] diamonds;
}
