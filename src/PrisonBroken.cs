/// <summary>
/// Holds two ints that pair a chunk ID with a prison ID.
/// </summary>
public class PrisonBroken
{
	public int chunkID;
	public int prisonID;
}
