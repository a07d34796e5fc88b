/*
 * Caches the agent's Movement component on Awake and holds camera zoom, offset and maximum
 * distance values for it.
 */
using UnityEngine;

public class CameraHelper : MonoBehaviour
{
	private GameController gc;

	public Agent agent;

	public MainGUI mainGUI;

	public Movement movement;

	public GameObject otherObject;

	public tk2dCamera myCamera;

	public float cameraOffset;

	public float zoomLevel = 0.25f;

	public int cameraMaxDist = 200;

	private void Awake()
	{
		movement = base.GetComponent<Movement>();
	}

	private void Start()
	{
	}
}
