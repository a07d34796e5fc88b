/*
 * Frees memory between levels by forcing a garbage collection and unloading unused assets, then
 * loads the MainGame scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BetweenLevels : MonoBehaviour
{
	private void Awake()
	{
		GC.Collect();
		Resources.UnloadUnusedAssets();
		SceneManager.LoadScene("MainGame");
	}

	private void Update()
	{
	}
}
