/*
 * Runs scripted cutscenes. An entry method (TestCinematic or AboutMeSoldier) sets canSkip and
 * cinematicPlayer and calls StartCinematic, which raises gc.cinematic, sets up the skip prompt and
 * locks gameplay buttons for both player slots. It then starts a coroutine that moves cameraFocus,
 * plays dialogue and ends with EndCinematic, which restores the GUI and unlocks input.
 * currentCinematic records the running scene, so SkipCinematic can stop every coroutine and put
 * agents where the scene would have left them. Update only listens for the skip button while a
 * skippable cinematic runs outside menus, and it answers by starting the fade animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Rewired;

/// <summary>
/// Class to control in-game cinematics.
/// </summary>
public class Cinematics : MonoBehaviour {
	/// <summary>
	/// Cached in Start from GameController.gameController; every method dereferences it, so none
	/// may run before Start.
	/// </summary>
	GameController gc;

	public int cinematicPart;
	/// <summary>
	/// The scene coroutines point this at whichever agent is speaking or acting.
	/// </summary>
	public Transform cameraFocus;

	/// <summary>
	/// Set right after StartCinematic in each entry method; SkipCinematic switches on it, and an
	/// unmatched name only gets the shared cleanup.
	/// </summary>
	public string currentCinematic;

	/// <summary>
	/// Defaults to player one in Start; AboutMeSoldier overwrites it. It chooses the keyboard or
	/// gamepad prompt and which Rewired player Update listens to.
	/// </summary>
	public Agent cinematicPlayer;

	/// <summary>
	/// Must be set before StartCinematic, because prompt visibility is decided there; it also gates
	/// skip input in Update.
	/// </summary>
	bool canSkip;

	// Use this for initialization
	void Start () {
		gc = GameController.gameController;
        cinematicPlayer = gc.playerAgent;
	}

    /// <summary>
    /// Function to start a cutscene and start graphics to indicate how to skip
    /// </summary>
	public void StartCinematic () {
		//Show cutscene instructions

        gc.cinematic = true;


        GameObject cinematicsTextGroup = gc.mainGUI.skipCutscene.gameObject;
        cinematicsTextGroup.SetActive(true);

        Text skipCutsceneText;
        // Both children are found by name; if either is renamed, FindChild returns null and the
        // GetComponent call throws.
        skipCutsceneText = cinematicsTextGroup.transform.FindChild("InstructionText1").GetComponent<Text>();

        Image skipCutsceneIcon;
        skipCutsceneIcon = cinematicsTextGroup.transform.FindChild("InstructionTextImage1").GetComponent<Image>();

        cinematicsTextGroup.SetActive(true);

        // Keyboard users get the key name as text with the icon hidden; other users get a button
        // sprite in the icon.
        if (cinematicPlayer.controllerType == "Keyboard") {
            // Always reads rewired player 0's first "Keyboard" map; element 11 of AllMaps is used
            // as the skip key label, so the map needs at least twelve entries or the indexing
            // throws.
            ControllerMap cMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Keyboard, 0, "Keyboard");
            List<string> actionElementStrings = new List<string>();
            foreach (ActionElementMap aem in cMap.AllMaps) {
                actionElementStrings.Add(aem.elementIdentifierName);
            }

            // Visibility follows canSkip; the instruction text below is filled in either way.
            if (this.canSkip) {
                cinematicsTextGroup.gameObject.SetActive(true);
            } else {
                cinematicsTextGroup.gameObject.SetActive(false);
            }


            //Sets text for keyboard player 1's cutscene skipping instructions with the game's in built keyboard navigation
            skipCutsceneText.text = gc.menuGUI.FixText(actionElementStrings[11]) + " - " + gc.nameDB.GetName("SkipCutscene","Interface");
            Vector3 oldLocalPosition = skipCutsceneText.rectTransform.localPosition;
            // Text moves to x = -40 while the icon is hidden; the gamepad branch uses x = 0 with
            // the icon shown.
            skipCutsceneText.rectTransform.localPosition = new Vector3(-40f, oldLocalPosition.y, oldLocalPosition.z);
            skipCutsceneIcon.gameObject.SetActive(false);
        } else {
            ControllerMap cMap;
            // Player one's prompt uses joystick 0 of rewired player 0.
            if (gc.cinematics.cinematicPlayer.isPlayer == 1) {
                cMap = gc.playerControl.rewiredPlayer[0].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 0, "Gamepad");
            } else {
                //Sets up for player 2 but now i've sorted out the game to be able to get the cinematic player number
                if (gc.debugMode && gc.playerAgent.controllerTypeSpecific == "Keyboard" || gc.sessionDataBig.player1Controller == "Keyboard") {
                    cMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 0, "Gamepad");
                } else { //If player 1 isn't a keyboard player

                    cMap = gc.playerControl.rewiredPlayer[1].controllers.maps.GetFirstMapInCategory(ControllerType.Joystick, 1, "Gamepad");
                }
            }


            List<string> actionElementStrings = new List<string>();
            // A map with fewer than nine elements throws at index 8; the error is logged and the
            // icon keeps its previous sprite. A null map is skipped silently.
            try {
                if (cMap != null) {
                    foreach (ActionElementMap aem in cMap.AllMaps) {
                        actionElementStrings.Add(aem.elementIdentifierName);
                    }

                    skipCutsceneIcon.sprite = gc.menuGUI.GetButtonSprite(actionElementStrings[8]);
                }

            } catch {
                Debug.LogError("Failed to load buttons");
            }

            if (this.canSkip) {
                cinematicsTextGroup.gameObject.SetActive(true);
            } else {
                cinematicsTextGroup.gameObject.SetActive(false);
            }


            skipCutsceneText.text = gc.nameDB.GetName("SkipCutscene", "Interface");
            Vector3 oldLocalPosition = skipCutsceneText.rectTransform.localPosition;
            skipCutsceneText.rectTransform.localPosition = new Vector3(0, oldLocalPosition.y, oldLocalPosition.z);
            skipCutsceneIcon.gameObject.SetActive(true);

        }

        //Stop player from causing cutscene to be cancelled
        gc.playerControl.cantPressGameplayButtonsP[0] = 1;
        // Both slots are locked even outside co-op; EndCinematic sets both back to 0.
        gc.playerControl.cantPressGameplayButtonsP[1] = 1;
    }

    /// <summary>
    /// Function to hide the in-game GUIs
    /// </summary>
    public void HideInterface() {
        //Cinematic cam
        this.gc.nonClickableGUI.gameObject.SetActive(false);
        // EndCinematic turns the GUI and toolbars back on but not the world-space object buttons.
        this.gc.mainGUI.toolbar.SetActive(false);
        this.gc.worldSpaceGUI.HideObjectButtons();

        //Co-op
        if (this.gc.coopMode) {
            this.gc.nonClickableGUI2.gameObject.SetActive(false);
            this.gc.mainGUI2.toolbar.SetActive(false);
            this.gc.worldSpaceGUI2.HideObjectButtons();
        }
    }

    /// <summary>
    /// Function to end a cutscene and clean up the menu
    /// </summary>
	public void EndCinematic () {

        //|Ending a cutscene
        gc.cinematic = false;
        gc.mainGUI.skipCutscene.gameObject.SetActive(false);
        gc.mainGUI.skipCutscene.SetActive(false); //For HUD in new cutscenes

        //Show GUI
        if (this.gc.levelType != "HomeBase") {
            this.gc.nonClickableGUI.gameObject.SetActive(true);
            this.gc.mainGUI.toolbar.SetActive(true);
            //Co-op
            if (this.gc.coopMode) {
                this.gc.nonClickableGUI2.gameObject.SetActive(true);
                this.gc.mainGUI2.toolbar.SetActive(true);
            }
        }

        //Stop player from causing cutscene to be cancelled
        gc.playerControl.cantPressGameplayButtonsP[0] = 0;
        gc.playerControl.cantPressGameplayButtonsP[1] = 0;
	}

	/// <summary>
	/// Agents are found by scanning the whole list, with the last name match winning; if none is
	/// found, null reaches the coroutine and it throws at its first access.
	/// </summary>
	public void TestCinematic() {
        canSkip = true;

		StartCinematic ();
		currentCinematic = "TestCinematic";

        Agent doctorA = null;
        Agent scientistA = null;
        for (int i = 0; i < gc.agentList.Count; i++) {
            Agent myAgent = gc.agentList[i];
            if (myAgent.agentName == "Doctor") {
                doctorA = myAgent;
            }
            if (myAgent.agentName == "Scientist") {
                scientistA = myAgent;
            }
        }

		StartCoroutine (TestCinematic1 (doctorA, scientistA));
	}

	/// <summary>
	/// Focuses the doctor, waits 3 s, then plays two dialogue lines, each polled until
	/// dialogueBox.finished, before the walk, greetings and attack.
	/// </summary>
	public IEnumerator TestCinematic1 (Agent myDoctor, Agent myScientist) {
		this.cameraFocus = myDoctor.tr;
		yield return new WaitForSeconds (3f);

        gc.mainGUI.ShowDialogueBox();
        // ShowText runs as a coroutine on this component, so StopAllCoroutines in SkipCinematic
        // also halts it.
        StartCoroutine(gc.dialogueBox.ShowText(myDoctor, gc.nameDB.GetName("Slavemaster_WontJoinA", "Dialogue")));

        while (gc.dialogueBox.finished == false) {
            yield return null;
        }
        cameraFocus = myScientist.tr;

        StartCoroutine(gc.dialogueBox.ShowText(myScientist, gc.nameDB.GetName("Slavemaster_WontJoinB", "Dialogue")));

        while (gc.dialogueBox.finished == false) {
            yield return null;
        }
        gc.mainGUI.HideDialogueBox();

		this.cameraFocus = myDoctor.tr;
		// The Vector2 cast gives z = 0; SkipCinematic uses the same x and y but keeps the agent's
		// existing z.
		myDoctor.finalDestPosition = (Vector3)new Vector2 (15.85f, 5.03f);
		myDoctor.finalDestObject = null;
		myDoctor.pathing = 1;

		
		// The short wait gives the agent time to start moving before walking is polled; the loop
		// then waits until walking is false.
		yield return new WaitForSeconds (0.1f);
		while (myDoctor.walking) {
			yield return null;
		}
		myDoctor.Say ("Hello");
		yield return new WaitForSeconds (3f);
		// SkipCinematic sets this back to false.
		myDoctor.Networktripped = true;
		myDoctor.Say ("Good Morning!");
		yield return new WaitForSeconds (3f);
		myDoctor.movement.RotateToObject (this.gc.playerAgent.gameObject);
		yield return new WaitForSeconds (2f);
		myDoctor.melee.Attack (this.gc.playerAgent);
		this.cameraFocus = this.gc.playerAgent.tr;


		yield return new WaitForSeconds (2f);
		this.gc.cinematics.EndCinematic ();
		
	}

    public void AboutMeSoldier() {
        Agent mySoldier = null;
        for (int i = 0; i < gc.agentList.Count; i++) {
            Agent myAgent = gc.agentList[i];
            if (myAgent.agentName == "Soldier") {
                mySoldier = myAgent;
            }
        }

        // The prompt and skip input follow whichever agent is talking to the soldier.
        this.cinematicPlayer = mySoldier.interactingAgent;

        // Unskippable: the prompt is hidden and Update ignores skip input.
        canSkip = false;

        StartCinematic();
        currentCinematic = "AboutMeSoldier";
        StartCoroutine(AboutMeSoldier2(mySoldier));

        this.HideInterface();
    }

    /// <summary>
    /// Reuses TestCinematic's two dialogue keys on the soldier, then ends the cinematic and closes
    /// the soldier's interaction.
    /// </summary>
    public IEnumerator AboutMeSoldier2(Agent mySoldier) {
        this.cameraFocus = mySoldier.tr;

        gc.mainGUI.ShowDialogueBox();

        StartCoroutine(gc.dialogueBox.ShowText(mySoldier, gc.nameDB.GetName("Slavemaster_WontJoinA", "Dialogue")));
        while (gc.dialogueBox.finished == false) {
            yield return null;
        }

        StartCoroutine(gc.dialogueBox.ShowText(mySoldier, gc.nameDB.GetName("Slavemaster_WontJoinB", "Dialogue")));
        while (gc.dialogueBox.finished == false) {
            yield return null;
        }

        gc.mainGUI.HideDialogueBox();

        gc.cinematics.EndCinematic();
        mySoldier.StopInteraction();
    }

    /// <summary>
    /// Function to skip a cinematic and move things to where they should if the cutscene played through
    /// </summary>
    public void SkipCinematic () {
		//Stop cutscene playing
		StopAllCoroutines ();

		// After all scene coroutines stop, each case puts agents in the scene's final state.
		switch (currentCinematic) {

		case "TestCinematic":
                Agent doctorA = null;
                Agent scientistA = null;

                // Every agent, not only the two named ones, has its path stopped and speech text
                // removed.
                for (int i = 0; i < gc.agentList.Count; i++) {
                    Agent myAgent = gc.agentList[i];
                    if (myAgent.agentName == "Doctor") {
                        doctorA = myAgent;
                    }
                    if (myAgent.agentName == "Scientist") {
                        scientistA = myAgent;
                    }
                    myAgent.movement.PathStop();
                    if (myAgent.talkText != null) {
                        myAgent.talkText.DestroyMe();
                    }
                }
                // Same x and y as the walk target in TestCinematic1.
                doctorA.tr.position = new Vector3(15.85f, 5.03f, doctorA.tr.position.z);
                doctorA.movement.RotateToObject(gc.playerAgent.gameObject);
                doctorA.Networktripped = false;
                break;
		default:
			break;

		}

        gc.mainGUI.HideDialogueBox();

        // Snaps the camera container to the player's x and y, keeping its z.
        gc.cameraScript.containerRigidbody.transform.position = new Vector3 (gc.playerAgent.transform.position.x, gc.playerAgent.transform.position.y, gc.cameraScript.containerRigidbody.transform.position.z);
        EndCinematic();
	}

    /// <summary>
    /// Plays "FadeCutscene" at double speed; Update calls only this on skip input and never
    /// SkipCinematic directly.
    /// </summary>
    public void CinematicFade() {
        gc.mainGUI.fader.GetComponent<Animator>().speed = 2f;
        gc.mainGUI.fader.GetComponent<Animator>().Play("FadeCutscene");
    }

	// Update is called once per frame
	void Update () {
		if (gc.cinematic && !gc.menuGUI.onMenu && this.canSkip) {

            // Player one's skip listens on rewired player 0 for InventoryK or InventoryJ; player
            // two only on rewired player 1's InventoryJ.
            if (this.cinematicPlayer == this.gc.playerAgent) {
                if (this.gc.playerAgent.controllerType == "Keyboard") {
                    if (this.gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryK") || this.gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryJ")) {
                        this.CinematicFade();
                    }
                } else {
                    if (this.gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryK") || this.gc.playerControl.rewiredPlayer[0].GetButtonDown("InventoryJ")) {
                        this.CinematicFade();
                    }
                }
            } else if (this.cinematicPlayer == this.gc.playerAgent2) {
                if (this.gc.playerControl.rewiredPlayer[1].GetButtonDown("InventoryJ")) {
                    this.CinematicFade();
                }
            }
		}
	}
}
