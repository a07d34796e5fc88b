using UnityEngine;

/// <summary>
/// The little sign over an object or agent (SpawnerMain.SpawnStateIndicator puts it on a child
/// "StateIndicator" 0.64 above it and sets curAnim): "Sleep", "Search", "SearchStatic",
/// "StartBattle", "Flee", "MusicNotes", "HighVolume", "HighVolumeRepeating", "DizzyStars"... One-shot
/// signs (StartBattle, Flee, HighVolume) go away after a second; "Search" turns into nothing once
/// setSearchToNoAnim is set; "NoAnim" hides the sign.
/// </summary>
public class StateIndicator : MonoBehaviour
{
	public GameController gc;
	public PlayfieldObject playfieldObject;
	public string curAnim = "NoAnim";
	public string shownAnim = string.Empty;
	public bool setSearchToNoAnim;
	public float animTime;
	public Animator animator;
	public Renderer myRenderer;

	void Awake()
	{
		gc = GameController.gameController;
		animator = GetComponent<Animator>();
		myRenderer = GetComponent<Renderer>();
	}

	void Start()
	{
		if (transform.parent != null)
		{
			playfieldObject = transform.parent.GetComponent<PlayfieldObject>();
		}
	}

	void Update()
	{
		if (curAnim != shownAnim)
		{
			ShowAnim();
		}
		animTime += Time.deltaTime;
		switch (curAnim)
		{
		case "StartBattle":
		case "Flee":
		case "HighVolume":
			if (animTime >= 1f)
			{
				curAnim = "NoAnim";
			}
			break;
		case "Search":
			if (setSearchToNoAnim && animTime >= 0.5f)
			{
				setSearchToNoAnim = false;
				curAnim = "NoAnim";
			}
			break;
		}
		if (curAnim == "NoAnim" && shownAnim == "NoAnim")
		{
			StateIndicatorOff();
		}
	}

	void ShowAnim()
	{
		shownAnim = curAnim;
		animTime = 0f;
		if (curAnim != "Search")
		{
			setSearchToNoAnim = false;
		}
		bool visible = curAnim != "NoAnim" && curAnim != string.Empty;
		if (myRenderer != null)
		{
			myRenderer.enabled = visible;
		}
		if (animator != null && visible)
		{
			animator.Play(curAnim);
		}
		if (visible && gc != null && gc.serverPlayer && playfieldObject != null && playfieldObject.objectMult != null)
		{
			playfieldObject.objectMult.SpawnStateIndicator(curAnim);
		}
	}

	/// <summary>
	/// Hides the sign until the next SpawnStateIndicator, and tells the clients so.
	/// </summary>
	public void StateIndicatorOff()
	{
		curAnim = "NoAnim";
		shownAnim = "NoAnim";
		setSearchToNoAnim = false;
		if (myRenderer != null)
		{
			myRenderer.enabled = false;
		}
		if (gc != null && gc.serverPlayer && playfieldObject != null && playfieldObject.objectMult != null)
		{
			playfieldObject.objectMult.StateIndicatorOff();
		}
		gameObject.SetActive(false);
	}
}
