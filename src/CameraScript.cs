using UnityEngine;

/// <summary>
/// The camera of one player (a child of CameraContainer): the container follows the player agent
/// (or the cinematic's focus), and shakes and bumps add a passing offset to the camera.
/// </summary>
public class CameraScript : MonoBehaviour
{
	GameController gc;
	public Agent playerAgent;
	public Rigidbody2D containerRigidbody;
	public Transform containerTr;
	public Transform tr;

	public float shakeTime;
	public float shakeOffset;
	public float bumpTime;
	public float bumpTimeTotal;
	public int bumpOffset;
	public Vector3 bumpDirection;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void RealAwake()
	{
		gc = GameController.gameController;
		tr = transform;
		containerTr = tr.parent;
		containerRigidbody = containerTr.GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// Player 1's camera follows player 1, and the second split-screen camera player 2.
	/// </summary>
	public void RealStart()
	{
		if (this == gc.cameraScriptS2)
			playerAgent = gc.playerAgent2;
		else
			playerAgent = gc.playerAgent;

		containerTr.position = new Vector3(playerAgent.tr.position.x, playerAgent.tr.position.y, containerTr.position.z);
	}

	void LateUpdate()
	{
		if (playerAgent == null || containerTr == null)
			return;

		Transform focus = gc.cinematic && gc.cinematics.cameraFocus != null ? gc.cinematics.cameraFocus : playerAgent.tr;
		containerTr.position = new Vector3(focus.position.x, focus.position.y, containerTr.position.z);

		Vector3 offset = Vector3.zero;

		if (shakeTime > 0f)
		{
			shakeTime -= Time.unscaledDeltaTime;
			offset += (Vector3)(Random.insideUnitCircle * shakeOffset / 100f);
		}

		if (bumpTime > 0f)
		{
			bumpTime -= Time.unscaledDeltaTime;
			offset += bumpDirection * (bumpOffset / 100f) * (bumpTime / bumpTimeTotal);
		}

		tr.localPosition = new Vector3(offset.x, offset.y, tr.localPosition.z);
	}

	public void StartScreenShake(float time, float offset)
	{
		if (gc.screenShakeDisabled)
			return;

		shakeTime = time;
		shakeOffset = offset;
	}

	/// <summary>
	/// A short push of the camera the way the agent faces.
	/// </summary>
	public void StartScreenBump(float myBumpTimeTotal, int myBumpOffset, Agent myAgent)
	{
		if (gc.screenShakeDisabled)
			return;

		bumpTimeTotal = myBumpTimeTotal;
		bumpTime = myBumpTimeTotal;
		bumpOffset = myBumpOffset;
		bumpDirection = myAgent != null ? myAgent.tr.up : Vector3.zero;
	}
}
