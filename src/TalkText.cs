/*
 * Shows a pooled speech bubble above a playfield object. It fades and grows in while active, then
 * fades and shrinks out once its real-time timer runs out, and then recycles itself. LateUpdate
 * follows the object, counts the timer and sizes the bubble to the text. Update runs the fade
 * through UpdateStuff.
 */
using UnityEngine;
using UnityEngine.UI;

// The text that appears over an agent or object
public class TalkText : MonoBehaviour {
	private GameController gc;
	public Text myText;
	public PlayfieldObject playfieldObject;
	public Transform tr;
	public Transform tr2;
	public GameObject go;
	public float textTimer;
	public bool setTalkTextTime;
	public CanvasGroup canvasGroup;
	public CanvasGroup textCanvasGroup;
	public Canvas canvas;
	public bool isActive;
	public RectTransform rectTransform;
	public RectTransform myTextRect;
	public RectTransform panelEdgesRect;
	public RectTransform backgroundRect;
	public float curPosY;
	public float curScale;
	public bool importantText;
	public Transform panelEdgesTr;
	public GameObject backgroundGo;
	public Transform backgroundTr;
	public ContentSizeFitter contentSizeFitter;

	void OnEnable () {
		tr = transform;
		tr2 = transform.GetChild (0).transform;
		go = gameObject;
		myText = GetComponentInChildren<Text> ();
		contentSizeFitter = GetComponentInChildren<ContentSizeFitter> ();
		rectTransform = GetComponent<RectTransform> ();
		myTextRect = myText.GetComponent<RectTransform> ();
		// The pooled object resets on every enable: hidden, 3 seconds of display, timer not yet
		// fixed, starting at scale 0.72 and slightly lowered.
		textTimer = 3;
		setTalkTextTime = false;
		canvasGroup = GetComponent<CanvasGroup>();
		canvas = GetComponent<Canvas> ();
		textCanvasGroup = tr2.FindChild("TalkTextReal").GetComponent<CanvasGroup>();
		panelEdgesTr = tr2.FindChild ("PanelEdges").transform;
		backgroundTr = tr2.FindChild ("Background").transform;
		backgroundGo = backgroundTr.gameObject;
		panelEdgesRect = panelEdgesTr.GetComponent<RectTransform>();
		backgroundRect = backgroundTr.GetComponent<RectTransform>();

		isActive = true;
		canvasGroup.alpha = 0;
		textCanvasGroup.alpha = 0;
		// tr is this same transform, so LateUpdate replaces this scale with curScale on its first
		// run.
		rectTransform.localScale = new Vector3 (0.0072f, 0.0072f, 0.0072f);
		curPosY = -0.14f;
		curScale = 0.72f;
	}

	void OnDisable () {
		
	}

	void Start () {
		canvas.overrideSorting = true;
		canvas.sortingOrder = 0;
	}

	public void DestroyMe () {
		playfieldObject.talkText = null;
		go.Recycle ();
	}

	void LateUpdate () {
		// z is pinned at -8, whatever the object's depth.
		tr.position =
			new Vector3 (playfieldObject.tr.position.x, playfieldObject.tr.position.y + 0.9f + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f) + curPosY,
				-8f);

			
		tr.localScale = new Vector3 (curScale, curScale, curScale);

		if (textTimer > 0) {
			if (Time.timeScale > 0) {
				// Dividing by timeScale makes the timer count real time. At timeScale 0.5, each
				// frame removes twice deltaTime. At timeScale 0 the timer pauses.
				textTimer -= Time.deltaTime * (1 / Time.timeScale);
			}
		} else {
			isActive = false;
		}

		contentSizeFitter.enabled = true;
		LayoutRebuilder.ForceRebuildLayoutImmediate (myTextRect);
		float myTextWidth = myTextRect.rect.width;
		float myTextHeight = 55;
		// Text wider than 1400 is held in a fixed 1400 by 1080 box with a taller 99 background,
		// and it gets 5 seconds instead of 3.
		if (myTextWidth > 1400) {
			myTextWidth = 1400;
			contentSizeFitter.enabled = false;
			myTextRect.sizeDelta = new Vector2 (1400, 1080);
			LayoutRebuilder.ForceRebuildLayoutImmediate (myTextRect);

			backgroundTr.localPosition = new Vector2 (0, 27);
			myTextHeight = 99;
			// setTalkTextTime lets the timer be chosen only on the first frame after enable;
			// otherwise every frame would reset it and the bubble would never expire.
			if (!setTalkTextTime) {
				textTimer = 5;// longer time for larger text
				setTalkTextTime = true;
			}
		} else {
			backgroundTr.localPosition = new Vector2 (0, 5);
			if (!setTalkTextTime) {
				textTimer = 3;
				setTalkTextTime = true;
			}
		}
		// Panel and background are half the text width plus 50. Example: text 600 wide gives a 350
		// wide panel.
		panelEdgesRect.sizeDelta = new Vector2 (myTextWidth * 0.5f + 50, myTextHeight);
		backgroundRect.sizeDelta = new Vector2 (myTextWidth * 0.5f + 50, myTextHeight);
	}

	public void UpdateStuff () {
		if (!isActive && Time.timeScale > 0) {
			if (canvasGroup.alpha > 0) {
				// Fading is scaled to 60 frames per second of real time. Fading out at 0.15 per
				// frame takes about 7 frames; fading in at 0.25 takes about 4.
				canvasGroup.alpha -= 0.15f * Time.deltaTime * 60f * (1 / Time.timeScale);
				textCanvasGroup.alpha -= 0.15f * Time.deltaTime * 60f * (1 / Time.timeScale);
				curScale -= 0.04f * Time.deltaTime * 60f * (1 / Time.timeScale);
				curPosY -= 0.02f * Time.deltaTime * 60f * (1 / Time.timeScale);
			}
			if (canvasGroup.alpha <= 0) {
				canvasGroup.alpha = 0;
				textCanvasGroup.alpha = 0;
				curScale = curScale;
				curPosY = -0.14f;
				// Fully faded: DestroyMe clears the object's talkText link and recycles this
				// bubble.
				DestroyMe ();
			}
		} else if (Time.timeScale > 0) {
			if (canvasGroup.alpha < 1) {
				canvasGroup.alpha += 0.25f * Time.deltaTime * 60f * (1 / Time.timeScale);
				textCanvasGroup.alpha += 0.25f * Time.deltaTime * 60f * (1 / Time.timeScale);
				curScale += 0.04f * Time.deltaTime * 60f * (1 / Time.timeScale);
				curPosY += 0.02f * Time.deltaTime * 60f * (1 / Time.timeScale);
			} 
			// Snapping to exact values removes overshoot from the last fade step.
			if (canvasGroup.alpha >= 1) {
				canvasGroup.alpha = 1;
				textCanvasGroup.alpha = 1;
				curScale = 1;
				curPosY = 0;
			}
		}
	}

	void Update () {
		UpdateStuff ();
	}

	public void FixedUpdate () {
	}
}
