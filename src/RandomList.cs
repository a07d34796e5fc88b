/*
 * A serializable record that names a list and gives its category and object type, and holds two
 * lists of RandomElement entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class RandomList{
	public string rName;
	public string rCategory;
	public string rObjectType;
	public List<RandomElement> elementList = new List<RandomElement>();
	public List<RandomElement> elementListDefinition = new List<RandomElement>();
}
