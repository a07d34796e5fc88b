using UnityEngine;

/// <summary>
/// An agent's link to the camera that shows it: originalCamera (the Camera) and actualCamera (the
/// tk2dCamera that maps the mouse to the world). Players use their own camera (the second
/// split-screen camera for player 2); everyone else the main one. RevertTarget makes that camera
/// follow the agent again (after being a ghost). fastLerpTime, when set, counts down and tells the
/// camera to catch up quickly (after a teleport).
/// </summary>
public class AgentCamera : MonoBehaviour
{
	public GameController gc;
	public Agent agent;
	public CameraScript cameraScript;
	public Camera originalCamera;
	public tk2dCamera actualCamera;
	public float fastLerpTime;

	void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponentInParent<Agent>();
		FindCamera();
	}

	void Start()
	{
		FindCamera();
	}

	public void FindCamera()
	{
		if (gc == null)
		{
			gc = GameController.gameController;
			if (gc == null)
			{
				return;
			}
		}
		CameraScript myCamera = gc.cameraScript;
		if (agent != null && gc.splitScreen)
		{
			if (agent.isPlayer == 2 && gc.cameraScriptS2 != null)
			{
				myCamera = gc.cameraScriptS2;
			}
			else if (agent.isPlayer == 1 && gc.cameraScriptS1 != null)
			{
				myCamera = gc.cameraScriptS1;
			}
		}
		if (myCamera == null)
		{
			return;
		}
		cameraScript = myCamera;
		originalCamera = myCamera.GetComponent<Camera>();
		actualCamera = myCamera.GetComponent<tk2dCamera>();
		if (actualCamera == null)
		{
			actualCamera = myCamera.gameObject.AddComponent<tk2dCamera>();
		}
		if (originalCamera == null)
		{
			originalCamera = actualCamera.ScreenCamera;
		}
	}

	void Update()
	{
		if (fastLerpTime > 0f)
		{
			fastLerpTime -= Time.unscaledDeltaTime;
			if (fastLerpTime < 0f)
			{
				fastLerpTime = 0f;
			}
		}
	}

	/// <summary>
	/// The camera follows myAgent again and jumps to it.
	/// </summary>
	public void RevertTarget(Agent myAgent)
	{
		if (cameraScript == null)
		{
			FindCamera();
		}
		if (cameraScript == null || myAgent == null)
		{
			return;
		}
		cameraScript.playerAgent = myAgent;
		fastLerpTime = 0.3f;
		if (cameraScript.containerTr != null)
		{
			Vector3 pos = cameraScript.containerTr.position;
			cameraScript.containerTr.position = new Vector3(myAgent.tr.position.x, myAgent.tr.position.y, pos.z);
		}
	}
}
