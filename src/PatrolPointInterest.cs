/*
 * Serializable pairing of a PatrolPoint with current and maximum interest values.
 */
using System;
using UnityEngine;

[Serializable]
public class PatrolPointInterest
{
	public PatrolPoint patrolPoint;
	public float interestValue;
	public float interestValueMax;
}
