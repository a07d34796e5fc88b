// Stand-in for the cInput add-on: named actions bound to keys. A key is read from the engine's device state as a
// named button (Input.GetButton... with the key's name), which the host sets.
using System.Collections.Generic;
using UnityEngine;

public static class cInput
{
	static readonly Dictionary<string, string> bindings = new Dictionary<string, string>();

	public static void Clear() { bindings.Clear(); }

	public static void SetKey(string action, string key) { bindings[action] = key; }

	public static bool GetButtonDown(string action)
	{
		string key;
		return bindings.TryGetValue(action, out key) && Input.GetButtonDown(key);
	}
}

/// <summary>cInput's key names.</summary>
public static class Keys
{
	public const string Xbox1TriggerRight = "Xbox1TriggerRight";
}
