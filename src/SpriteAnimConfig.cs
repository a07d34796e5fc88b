using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the GameController object. Lists the sprite modes an ordinary character's parts are drawn
/// in (the eight facings the agent sprites are named after); agents point at it unless a
/// transformation gives them another set.
/// </summary>
public class SpriteAnimConfig : MonoBehaviour
{
	public List<string> CharSpriteModes = new List<string>();

	void Awake()
	{
		if (CharSpriteModes.Count == 0)
		{
			CharSpriteModes.AddRange(new string[] { "N", "NE", "E", "SE", "S", "SW", "W", "NW" });
		}
	}
}
