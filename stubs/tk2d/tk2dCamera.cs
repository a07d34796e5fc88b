// Stand-in for 2D Toolkit's tk2dCamera (headless): ScreenCamera is the Camera on the same object (added on
// first use), which maps screen and world points.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	public Camera ScreenCamera
	{
		get
		{
			Camera cam = GetComponent<Camera>();
			if (cam == null)
			{
				cam = gameObject.AddComponent<Camera>();
			}
			return cam;
		}
	}
}
