/*
 * Serializable pairing of a PlayfieldObject with current and maximum interest values.
 */
using System;
using UnityEngine;

[Serializable]
public class Interest
{
	public PlayfieldObject playfieldObject;
	public float interestValue;
	public float interestValueMax;
}
