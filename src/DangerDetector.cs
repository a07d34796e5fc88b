using UnityEngine;

public class DangerDetector : MonoBehaviour
{
	public Agent agent;

	// Use this for initialization
	void Start ()
	{
		// This expects the detector to be a child of an Agent's object.
		agent = transform.parent.GetComponent<Agent>();
	}
}
