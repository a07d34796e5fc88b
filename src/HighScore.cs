/// <summary>
/// The tally of one player's run, shown and kept when the run ends.
/// </summary>
[System.Serializable]
public class HighScore
{
	public int moneyFound;
}
