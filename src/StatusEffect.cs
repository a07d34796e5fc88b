using System;

/// <summary>
/// One entry of StatusEffects.StatusEffectList: the effect's name and its time in ticks. A time of
/// 9999 (infiniteTime) never runs out. Kept in SessionData between floors, so it is serializable;
/// the causing agent is not carried along.
/// </summary>
[Serializable]
public class StatusEffect
{
	public string statusEffectName;
	public int curTime;
	public int prevTime;
	public int startTime;
	public bool infiniteTime;
	public bool onDisplay;
	public bool keepBetweenLevels = true;
	public bool dontRemoveOnDeath;
	[NonSerialized] public Agent causingAgent;
}
