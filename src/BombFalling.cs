/*
 * Animates a bomb falling onto its spot. OnEnable resets the animation state: the bomb image sits
 * 30 units above the object and the light is fully transparent. Update fades the light in and
 * makes it flicker. DropBomb slides the image down over three seconds, has the server spawn a
 * normal explosion, and then destroys the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class BombFalling : PlayfieldObject
{
	public int bombID;

	public Transform bombImageTr;

	public Transform shadowTr;

	public Light2D.LightSprite lightSprite;

	public float brightness;

	public float timePassed;

	private void OnEnable()
	{
		bombID = 0;
		bombImageTr = base.transform.FindChild("BombFallingImage").transform;
		bombImageTr.localPosition = new Vector3(0f, 30f, 0f);
		lightSprite = base.transform.GetComponentInChildren<Light2D.LightSprite>();
		lightSprite.Color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
		brightness = 0f;
		timePassed = 0f;
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
		NetworkobjectName = "BombFalling";
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
	}

	private void OnTriggerStay2D(Collider2D other)
	{
	}

	public void EnterRange(GameObject myObject)
	{
	}

	public IEnumerator DropBomb()
	{
		Vector3 originalPosition = bombImageTr.localPosition;
		Vector3 finalPosition = new Vector3(bombImageTr.localPosition.x, 0f, bombImageTr.localPosition.z);
		float totalTime = 3f;
		float elapsedTime = 0f;
		while (elapsedTime < totalTime)
		{
			// The lerp starts from the fixed starting point each step, so at 1.5 of 3 seconds an
			// image that began at y=30 sits at y=15.
			bombImageTr.localPosition = Vector3.Lerp(originalPosition, finalPosition, elapsedTime / totalTime);
			// Time only advances while the time scale is nonzero, so pausing the game freezes the
			// fall.
			if (Time.timeScale != 0f)
			{
				elapsedTime += Time.deltaTime;
			}
			yield return null;
		}
		bombImageTr.localPosition = finalPosition;
		// Only the server spawns the explosion, but the object is destroyed whether or not this is
		// the server.
		if (gc.serverPlayer)
		{
			gc.spawnerMain.SpawnExplosion(this, tr.position, "Normal");
		}
		DestroyMe();
	}

	private void Update()
	{
		if (brightness < 140f)
		{
			// Fades in at 400 per second up to a cap of 140, which takes about 0.35 seconds.
			brightness += Time.deltaTime * 400f;
			if (brightness > 140f)
			{
				brightness = 140f;
			}
		}
		// A sine with amplitude 30 adds flicker, so once the light is fully bright its alpha
		// swings between 110 and 170.
		lightSprite.Color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)(Mathf.Sin(12f * timePassed) * 30f + brightness));
		timePassed += Time.deltaTime;
	}

	private void FixedUpdate()
	{
	}

	private void UNetVersion()
	{
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		bool flag = false;
		bool result = base.OnSerialize(writer, forceAll);
		return flag || result;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}
}
