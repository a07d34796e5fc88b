/*
 * Shows the floor-loading banner with a random tip between levels. Awake points proTips at the
 * early-tip list in sessionDataBig until finishedEarlyProTips is set or debug mode is on, and at
 * the regular list otherwise. SetProTipLevelStart fills an empty list from nameDB and shows the
 * banner text stored in session data. SetProTipLevelEnd picks and removes one tip, stores the new
 * text, and then loads the BetweenLevels scene. Update hides the banner when textTimer runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ProTip : MonoBehaviour
{

	GameController gc;

	Transform tr;
	public Text myText;

	public float textTimer;
	public Animator animator;

	public bool messageOnScreen;

	public List<string> proTips = new List<string>();
	public List<string> earlyProTips = new List<string>();

	void Awake ()
	{
		gc = GameController.gameController;
		tr = transform;
		animator = tr.GetChild (0).GetComponent<Animator> ();
		myText = tr.GetChild(0).transform.GetChild(0).GetComponent<Text> ();

		// proTips shares the List object held in sessionDataBig, so tips added or removed here
		// also change the session's list.
		proTips = gc.sessionDataBig.proTips;
		if (!gc.sessionDataBig.finishedEarlyProTips && !gc.debugMode) {
			proTips = gc.sessionDataBig.earlyProTips;
		} else {
			proTips = gc.sessionDataBig.proTips;
		}

		// A missing list is replaced by a new empty early list, which SetProTipLevelStart then
		// fills.
		if (proTips == null) {
			gc.sessionDataBig.earlyProTips = new List<string> ();
			proTips = gc.sessionDataBig.earlyProTips;
		}
    }

	void Start ()
	{
		SetProTipLevelStart ();
	}

	public void SetProTipLevelStart ()
	{
		if (proTips.Count == 0 && !gc.sessionDataBig.finishedEarlyProTips && !gc.debugMode) 
		{
			// Probes the keys Protip_Early_1 to Protip_Early_999 and skips any returned text that
			// contains E_.
			for (int i = 1; i < 1000; i++) {
				string s = gc.nameDB.GetName ("Protip_Early_" + i, "Dialogue");
				if (!s.Contains ("E_")) {
					proTips.Add (s);
				}
			}
		}

		// Reached with an empty list when early tips are finished, in debug mode, or when no early
		// key gave usable text.
		if (proTips.Count == 0) {
			for (int i = 1; i < 1000; i++) {
				string s = gc.nameDB.GetName ("Protip_" + i, "Dialogue");
				if (!s.Contains ("E_")) {
					proTips.Add (s);
				}
			}
		}

		// With no stored banner text the banner is hidden.
		if (gc.sessionDataBig.generatingFloorText == string.Empty || gc.sessionDataBig.generatingFloorText == null) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
			myText.text = gc.sessionDataBig.generatingFloorText + "\n\n" + gc.sessionDataBig.proTipText;
			myText.text = gc.sessionDataBig.generatingFloorText + "\n\n" + gc.sessionDataBig.proTipText;
		}
	}

	public void ClearProTip ()
	{
		gameObject.SetActive (false);
		gc.sessionDataBig.proTipText = string.Empty;
	}

	/// <summary>
	/// This is a coroutine, so it must be run with StartCoroutine. The scene load happens only
	/// after the one-frame yield.
	/// </summary>
	public IEnumerator SetProTipLevelEnd ()
	{
		gameObject.SetActive (true);

		string generatingFloorText;
		string proTipText;

		if (gc.sessionDataBig.nextLevelType == "HomeBase") {
			if (gc.demoMode) {
				generatingFloorText = "Get Psyched!";
			} else if (gc.loadLevel.switchLevelMessage == "CoopMode") {
				generatingFloorText = gc.nameDB.GetName ("GeneratingHomeCoop", "Interface");
			} else if (gc.loadLevel.switchLevelMessage == "NoCoop") {
				generatingFloorText = gc.nameDB.GetName ("GeneratingHomeNoCoop", "Interface");
			} else if (gc.loadLevel.switchLevelMessage == "SwitchedToKeyboard") {
				generatingFloorText = gc.nameDB.GetName ("GeneratingHomeKeyboard", "Interface");
			} else if (gc.loadLevel.switchLevelMessage == "SwitchedToGamepad") {
				generatingFloorText = gc.nameDB.GetName ("GeneratingHomeGamepad", "Interface");
			} else {
				generatingFloorText = gc.nameDB.GetName ("GeneratingHome", "Interface");
			}

			proTipText = string.Empty;
		} else if (gc.sessionDataBig.nextLevelType == "Tutorial") {
			generatingFloorText = gc.nameDB.GetName ("GeneratingTutorial", "Interface");
			proTipText = string.Empty;
		} else {
			// The upper bound is exclusive, so with 5 tips the index falls from 0 to 4.
			int numProTip = UnityEngine.Random.Range (0, proTips.Count);

			gc.findFloorName ();
			generatingFloorText = gc.nameDB.GetName ("GeneratingFloor", "Interface");
			string protipNameText = gc.nameDB.GetName ("Protip", "Interface");

			generatingFloorText = generatingFloorText + " " + gc.floorNameNum;
			proTipText = protipNameText + ": " + proTips [numProTip];
			// The removal carries through the shared session list, so no tip repeats until the
			// list is drained and refilled.
			proTips.Remove (proTips [numProTip]);

			// Once the early list is drained this flag is set, and the next Awake switches to the
			// regular list.
			if (proTips.Count == 0 && !gc.sessionDataBig.finishedEarlyProTips && !gc.demoMode && !gc.debugMode) {
				gc.sessionDataBig.finishedEarlyProTips = true;
			}

			gc.unlocks.SaveUnlockData ();
		}

		myText.text = generatingFloorText + "\n\n" + proTipText;
		gc.sessionDataBig.generatingFloorText = generatingFloorText;
		gc.sessionDataBig.proTipText = proTipText;

		// Unused assets are released and one frame passes before the scene change. The text stored
		// just above is what SetProTipLevelStart later displays.
		Resources.UnloadUnusedAssets ();
		yield return null;

		SceneManager.LoadScene ("BetweenLevels");
	}

	void Update ()
	{
		// Only a positive timer counts down, and the banner hides on the frame the timer reaches
		// zero or below.
		if (textTimer > 0) {
			textTimer -= Time.deltaTime;
			if (textTimer <= 0) {
				gameObject.SetActive (false);
			}
		}
	}
}
