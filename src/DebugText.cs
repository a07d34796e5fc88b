using UnityEngine;
using UnityEngine.UI;

public class DebugText : MonoBehaviour
{
	/// <summary>
	/// Never assigned here.
	/// </summary>
	Text myText;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
