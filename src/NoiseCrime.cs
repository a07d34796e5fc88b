/// <summary>
/// A deed a noise carries to those who hear it (Relationships.OwnCheck records it): who did it
/// (criminal, and criminal2 when another agent took part), to whom, on what, and how many strikes
/// it is worth.
/// </summary>
public class NoiseCrime
{
	public Agent criminal;
	public Agent criminal2;
	public Agent victim;
	public PlayfieldObject playfieldObject;
	public int strikes;
}
