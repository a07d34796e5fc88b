using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a scenario chunk string set on the component.
/// </summary>
public class Scenario : MonoBehaviour {
  public string scenarioChunk;

  // Use this for initialization
  void Start () {
	
	}
}
