/*
 * Serializable pair of a button name and its integer price.
 */
using UnityEngine;

[System.Serializable] //prerequisite
public class ObjectButton {
	public string buttonName;
	public int buttonPrice;
}
