using System;

/// <summary>
/// One entry of StatusEffects.TraitList. addedInGame marks traits gained during the run rather than
/// chosen with the character. Saved with the run (SessionData.traitList), so it is serializable.
/// </summary>
[Serializable]
public class Trait
{
	public string traitName;
	public bool addedInGame;
}
