// Stand-in for the CoroutineUtil helper script: waits that ignore Time.timeScale.
using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
	/// <summary>Yields until the given unscaled (real) time has passed.</summary>
	public static IEnumerator WaitForRealSeconds(float time)
	{
		float end = Time.realtimeSinceStartup + time;
		while (Time.realtimeSinceStartup < end) yield return null;
	}
}
