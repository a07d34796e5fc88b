using UnityEngine;

/// <summary>
/// Adds only WifeVar to Agent. Its Start and Update are empty.
/// </summary>
public class Wife : Agent {

    public int WifeVar;

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
    }
