/*
 * Shows a floating name label under a playfield object for one viewing agent, adding for
 * characters their relationship toward that agent and, for enforcer viewers, a guilty tag.
 * OnEnable caches the child texts and backgrounds and starts a distance check that clears isActive
 * once the object is out of range. Each frame Update fades and grows the label in while isActive
 * holds, or fades and shrinks it out and then recycles it. LateUpdate rewrites the text, places
 * the label below the object and sizes the chosen background.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class ObjectInfo : MonoBehaviour
{
	private GameController gc;
	public Text myText;
	public Text myText2;
	public Text myText3;
	public PlayfieldObject playfieldObject;
	public Agent myAgent;
	public Agent otherAgent;
	public ObjectReal objectReal;
	public Transform tr;
	public Transform tr2;
	public GameObject go;
	public CanvasGroup canvasGroup;
	public CanvasGroup textCanvasGroup;
	public CanvasGroup textCanvasGroup2;
	public CanvasGroup textCanvasGroup3;
	public Canvas canvas;
	public bool isActive;
	public RectTransform rectTransform;
	public RectTransform myTextRect;
	public RectTransform myTextRect2;
	public RectTransform myTextRect3;
    public RectTransform backgroundRect;
	public RectTransform backgroundRect2;
	public RectTransform backgroundRect3;
	public RectTransform myBackgroundRect;
	public float curPosY;
	public float curScale;
	public bool importantText;
	public GameObject backgroundGo;
	public GameObject backgroundGo2;
	public GameObject backgroundGo3;
	public string previousRel;
	public bool previousInnocence;

	/// <summary>
	/// Runs each time the pooled label is reused, so all cached references and fade values are
	/// reset here; the label starts invisible with curScale 0.72 and curPosY -0.14, and UpdateStuff
	/// raises them to 1 and 0.
	/// </summary>
	private void OnEnable ()
	{
		gc = GameController.gameController;
		tr = transform;
		tr2 = transform.GetChild(0).transform;
		go = gameObject;
		myText = tr2.FindChild("ObjectInfoText").GetComponent<Text>();
		myText2 = tr2.FindChild("ObjectInfoText2").GetComponent<Text>();
		myText3 = tr2.FindChild("ObjectInfoText3").GetComponent<Text>();
		rectTransform = GetComponent<RectTransform>();
		myTextRect = myText.GetComponent<RectTransform>();
		myTextRect2 = myText2.GetComponent<RectTransform>();
		myTextRect3 = myText3.GetComponent<RectTransform>();
		canvasGroup = GetComponent<CanvasGroup>();
		canvas = GetComponent<Canvas>();
		textCanvasGroup = tr2.FindChild("ObjectInfoText").GetComponent<CanvasGroup>();
		textCanvasGroup2 = tr2.FindChild("ObjectInfoText2").GetComponent<CanvasGroup>();
		textCanvasGroup3 = tr2.FindChild("ObjectInfoText3").GetComponent<CanvasGroup>();
		backgroundGo = tr2.FindChild("Background").gameObject;
		backgroundRect = backgroundGo.GetComponent<RectTransform>();
		backgroundGo2 = tr2.FindChild("Background2").gameObject;
		backgroundRect2 = backgroundGo2.GetComponent<RectTransform>();
		backgroundGo3 = tr2.FindChild("Background3").gameObject;
		backgroundRect3 = backgroundGo3.GetComponent<RectTransform>();
		// LateUpdate sets this only when otherAgent or objectReal is assigned.
		myBackgroundRect = null;

		isActive = true;
		canvasGroup.alpha = 0;
		textCanvasGroup.alpha = 0;
		textCanvasGroup2.alpha = 0;

		otherAgent = null;
		objectReal = null;

		previousRel = null;
		previousInnocence = false;

		rectTransform.localScale = new Vector3(1, 1, 1) * 0.0072f;
		curPosY = -0.14f;
		curScale = 0.72f;

		StartCoroutine(CheckDistance());
	}
	
	private void OnDisable ()
	{
	}

	private void Start ()
	{
		// With override sorting this canvas is drawn by its own order -3 rather than its parent's.
		canvas.overrideSorting = true;
		canvas.sortingOrder = -3;
	}

	/// <summary>
	/// Polls ten times a second rather than every frame, measuring in 2D between the object and the
	/// viewing agent: the range is 30 units in shared-screen co-op and 13.44 otherwise. Once
	/// isActive is false the loop ends and UpdateStuff starts the fade-out.
	/// </summary>
	private IEnumerator CheckDistance()
	{
		while(isActive)
		{
			yield return new WaitForSeconds(0.1f);
			if(gc.coopMode && !gc.splitScreen)
			{
			    if(Vector2.Distance(playfieldObject.tr.position, myAgent.tr.position) >= 30)
				{
					isActive = false;
				}
			}
			else
			{
			    if(Vector2.Distance(playfieldObject.tr.position, myAgent.tr.position) >= 13.44f)
				{
					isActive = false;
				}
			}
		}
	}

	/// <summary>
	/// Clears the object's slot for this viewer (isPlayer 1 uses index 0, isPlayer 2 index 1),
	/// drops the label from the controller's list and returns it to the pool.
	/// </summary>
	public void DestroyMe ()
	{
		playfieldObject.objectInfo[myAgent.isPlayer - 1] = null;
		gc.objectInfoList.Remove(this);
		gameObject.Recycle();
	}

	private void LateUpdate ()
	{
		if(otherAgent != null)
		{
			myText.text = otherAgent.agentRealName;
			// Characters with an owner ID above zero get a yellow name, others white.
			if(otherAgent.ownerID > 0)
			{
				myText.color = new Color32(255, 225, 0, 255);
			}
			else
			{
				myText.color = Color.white;
			}
			
			// The relationship comes from the other agent's table under the viewer's UID, so that
			// entry has to exist.
			string rel = otherAgent.relationships.RelDic[myAgent.UID].relType;
			bool innocent = false;
			// Innocence is checked only for enforcer viewers; for anyone else it stays false.
			if(myAgent.enforcer)
			{
				innocent = otherAgent.statusEffects.IsInnocent(myAgent);
			}
			
			// Backgrounds and the extra lines are cleared each frame and rebuilt below when the
			// relationship or innocence differs from the stored previous values.
			backgroundGo.SetActive(false);
			backgroundGo2.SetActive(false);
			backgroundGo3.SetActive(false);
			myText2.text = string.Empty;
			myText3.text = string.Empty;
			if(previousRel != rel || innocent != previousInnocence)
			{
				// Types are matched by substring in this order, so a type containing both
				// LightAligned and Aligned takes the LightAligned branch; each named relationship
				// uses the second line and its background, anything else the plain one.
				if(rel.Contains("Hateful"))
				{
					myText2.color = Color.red;
					myText2.text = "(" + InvInterface.hatefulName + ")";
					myBackgroundRect = backgroundRect2;
					backgroundGo.SetActive(false);
					backgroundGo2.SetActive(true);
					backgroundGo3.SetActive(false);
				}
				else if(rel.Contains("Annoyed"))
				{
					myText2.color = new Color32(255, 155, 0, 255);
					myText2.text = "(" + InvInterface.annoyedName + ")";
					myBackgroundRect = backgroundRect2;
					backgroundGo.SetActive(false);
					backgroundGo2.SetActive(true);
					backgroundGo3.SetActive(false);
				}
				else if(rel.Contains("Friendly"))
				{
					myText2.color = Color.cyan;
					myText2.text = "(" + InvInterface.friendlyName + ")";
					myBackgroundRect = backgroundRect2;
					backgroundGo.SetActive(false);
					backgroundGo2.SetActive(true);
					backgroundGo3.SetActive(false);
				}
				else if(rel.Contains("LightAligned"))
				{
					myText2.color = Color.cyan;
					myText2.text = "(" + InvInterface.lightAlignedName + ")";
					myBackgroundRect = backgroundRect2;
					backgroundGo.SetActive(false);
					backgroundGo2.SetActive(true);
					backgroundGo3.SetActive(false);
				}
				else if(rel.Contains("Aligned"))
				{
					myText2.color = Color.green;
					myText2.text = "(" + InvInterface.alignedName + ")";
					myBackgroundRect = backgroundRect2;
					backgroundGo.SetActive(false);
					backgroundGo2.SetActive(true);
					backgroundGo3.SetActive(false);
				}
				else if(rel.Contains("Submissive"))
				{
					myText2.color = Color.green;
					myText2.text = "(" + InvInterface.submissiveName + ")";
					myBackgroundRect = backgroundRect2;
					backgroundGo.SetActive(false);
					backgroundGo2.SetActive(true);
					backgroundGo3.SetActive(false);
				}
				else
				{
					myText2.text = string.Empty;
					myBackgroundRect = backgroundRect;
					backgroundGo.SetActive(true);
					backgroundGo2.SetActive(false);
					backgroundGo3.SetActive(false);
				}
				
				// For an enforcer viewer a non-innocent character gets a guilty tag on the third
				// line when the second already holds a relationship, otherwise on the second.
				if(myAgent.enforcer && !innocent)
				{
					if(backgroundGo2.activeSelf)
					{
						myText3.color = new Color32(255, 155, 0, 255);
						myText3.text = "(" + InvInterface.guiltyName + ")";
						myBackgroundRect = backgroundRect3;
						backgroundGo.SetActive(false);
						backgroundGo2.SetActive(false);
						backgroundGo3.SetActive(true);
						
					}
					else
					{
						myText2.color = new Color32(255, 155, 0, 255);
						myText2.text = "(" + InvInterface.guiltyName + ")";
						myBackgroundRect = backgroundRect2;
						backgroundGo.SetActive(false);
						backgroundGo2.SetActive(true);
						backgroundGo3.SetActive(false);
					}
				}
			}
		}
		else if(objectReal != null)
		{
			myText.text = objectReal.objectRealRealName;
			myBackgroundRect = backgroundRect;
		}

		// The label sits 0.72 below the object at z -8, with curPosY adding the slide from -0.14
		// when hidden up to 0 when shown.
		tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y - 0.72f + curPosY, -8);
		tr.localScale = new Vector3(curScale, curScale, curScale);

		// The background width follows the wider of the first two lines; for example widths 200
		// and 260 give 260 * 0.5 + 30 = 160.
		float myTextRectWidth = myTextRect.rect.width;
		if(myTextRect2.rect.width > myTextRect.rect.width)
		{
			myTextRectWidth = myTextRect2.rect.width;
		}
		// An object's label has the one-line background; a character's relationship picks its own.
		myBackgroundRect.sizeDelta = new Vector2(myTextRectWidth * 0.5f + 30, myBackgroundRect.sizeDelta.y);
	}

	/// <summary>
	/// Steps are multiplied by deltaTime * 60 and divided by timeScale, so at 60 fps and timeScale
	/// 1 alpha rises 0.25 per frame (about four frames to show) and falls 0.15 per frame, and slow
	/// motion does not slow the fade; at timeScale 0 nothing changes.
	/// </summary>
	public void UpdateStuff ()
	{
		if(isActive == false && Time.timeScale > 0)
		{
			if(canvasGroup.alpha > 0)
			{
				canvasGroup.alpha -= 0.15f * Time.deltaTime * 60 * (1 / Time.timeScale);
				textCanvasGroup.alpha -= 0.15f * Time.deltaTime * 60 * (1 / Time.timeScale);
				textCanvasGroup2.alpha -= 0.15f * Time.deltaTime * 60 * (1 / Time.timeScale);

				curScale -= 0.04f * Time.deltaTime * 60 * (1 / Time.timeScale);
				curPosY -= 0.02f * Time.deltaTime * 60 * (1 / Time.timeScale);
			}

			// Once fully faded the values are reset and the label is handed back to the pool
			// through DestroyMe.
			if(canvasGroup.alpha <= 0)
			{
				canvasGroup.alpha = 0;
				textCanvasGroup.alpha = 0;
				textCanvasGroup2.alpha = 0;
				curScale = curScale;
				curPosY = -0.14f;
				DestroyMe();
			}
		}
		else if(Time.timeScale > 0)
		{
			if(canvasGroup.alpha < 1)
			{
				canvasGroup.alpha += 0.25f * Time.deltaTime * 60 * (1 / Time.timeScale);
				textCanvasGroup.alpha += 0.25f * Time.deltaTime * 60 * (1 / Time.timeScale);
				textCanvasGroup2.alpha += 0.25f * Time.deltaTime * 60 * (1 / Time.timeScale);

				curScale += 0.04f * Time.deltaTime * 60 * (1 / Time.timeScale);
				curPosY += 0.02f * Time.deltaTime * 60 * (1 / Time.timeScale);
			}

			// Clamps at fully shown, snapping scale to 1 and offset to 0 so the overshoot of the
			// last step is removed.
			if(canvasGroup.alpha >= 1)
			{
				canvasGroup.alpha = 1;
				textCanvasGroup.alpha = 1;
				textCanvasGroup2.alpha = 1;

				curScale = 1;
				curPosY = 0;
			}
		}
	}

	private void Update ()
	{
		UpdateStuff();
	}
}
