/*
 * Serializable record tied to one Agent, holding relation type strings, hate and strike values,
 * line-of-sight flags, hit and damage tallies, and a countdown starting at 10.
 */
using System;
using UnityEngine;

[Serializable]
public class Relationship
{
	public Agent agent;
	public string relType;
	public string initialRelType;
	public string relBeforeRage;
	public float relHate;
	public float relHateBeforeRage;
	public string relBeforeRageOtherAgent;
	public float relStrikes;
	public Vector3 lastSawPosition;
	public float lastSawAngle;
	public float distance;
	public bool hasLOS;
	public bool hasLOS360;
	public bool didLOS360Check;
	public bool LOS360CheckResult;
	public bool didDeadBodySearch;
	public bool sawProjectileWeapon;
	public bool saidStrike1;
	public bool saidStrike2;
	public bool didAnger;
	public bool sawUnderBox;
	public int hitNumberOfTimes;
	public int hitNumberOfTimesInCombat;
	public int damageDone;
	public int toldJoke;
	public float annoyedCountdown = 10f;
	public bool checkedLOS = true;
	public bool checkedLOS360 = true;
	public bool canBeSetBack = true;

	/// <summary>
	/// For "360" it returns hasLOS360 whatever checkedLOS360 is. For any other type it returns
	/// hasLOS when checkedLOS is set and falls back to hasLOS360 otherwise.
	/// </summary>
	public bool HasLOS(string LOStype)
	{
		if (LOStype == "360")
		{
			if (this.checkedLOS360)
			{
				return this.hasLOS360;
			}
			return this.hasLOS360;
		}
		else
		{
			if (this.checkedLOS)
			{
				return this.hasLOS;
			}
			return this.hasLOS360;
		}
	}
}
