using UnityEngine;

/// <summary>
/// The stats page beside the character sheet, for the sheet's agent.
/// </summary>
public class StatsScreen : MonoBehaviour
{
	public Agent agent;
}
