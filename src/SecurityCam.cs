/*
 * Runs a wall-mounted security camera that sweeps a fan of particle beams, detects agents in its
 * view cone and raises alarms or hands targets to linked turrets. Awake gathers the eight beam
 * children. Start decides from nearby Turret objects whether the camera drives turrets, snaps it
 * against its wall and schedules MyUpdate every 0.1 s. Update animates the camera and beams each
 * frame and sizes every beam to the nearest blocking collider; MyUpdate rebuilds agentsInView and
 * fires alarms throttled by countdownToNoise. Players can disarm it up close or hack it remotely;
 * a non-server player sends each action by name through objectMult.ObjectAction, and ObjectAction
 * applies it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class SecurityCam : ObjectReal
{
	public Agent opponent;
	/// <summary>
	/// Set to 8 in Awake. Awake, SpawnParticles, RemoveParticles, RotateParticles and
	/// FindParticleShape all loop over this many beams.
	/// </summary>
	public int numBeams;
	public float initialRotation;
	public bool rotatingCamera;
	public string securityType;
	/// <summary>
	/// Reused result buffer for the beam raycasts in FindStoppingPoint; hits beyond its 20 slots
	/// are not reported.
	/// </summary>
	private RaycastHit2D[] hitsAlloc;
	/// <summary>
	/// Rebuilt from scratch on each MyUpdate tick and cleared when the camera is destroyed.
	/// </summary>
	public List<Agent> agentsInView = new List<Agent>();
	/// <summary>
	/// Remembers whether anyone was seen on the previous tick, so particles are rebuilt only when
	/// that changes.
	/// </summary>
	private bool agentsPreviouslyInView;
	public int stage;
	/// <summary>
	/// Seconds until the next alarm may fire: set to 1 after an alarm, lowered each frame in
	/// Update, reset to 0 once nobody is in view.
	/// </summary>
	public float countdownToNoise;
	public List<Turret> turrets = new List<Turret>();
	/// <summary>
	/// particles and particleSystems are parallel to beam: entry i is the effect parented to beam
	/// i.
	/// </summary>
	public List<GameObject> particles = new List<GameObject>();
	public List<ParticleSystem> particleSystems = new List<ParticleSystem>();
	public List<Transform> beam = new List<Transform>();
	public List<Transform> beamDirHelper = new List<Transform>();
	public List<Movement> beamMovement = new List<Movement>();
	public List<int> beamDirection = new List<int>();
	public float timeToNextStage;
	public float blindSpotDistance;
	/// <summary>
	/// Chooses which agents MyUpdate counts; its filter tests the values NonOwners, Owners and
	/// Everyone.
	/// </summary>
	[SyncVar]
	public string targets;
	/// <summary>
	/// myLayerMask feeds the beam raycasts, myLayerMaskEfficient the line-of-sight linecast.
	/// </summary>
	public LayerMask myLayerMask;
	public LayerMask myLayerMaskEfficient;
	/// <summary>
	/// Written by FindStoppingPoint as a second result (9 when nothing is hit), so it must be read
	/// right after that call, as FindParticleShape does.
	/// </summary>
	public float stoppingPointDistance;

	// Use this for initialization
	protected override void Awake ()
	{
		base.Awake ();
		// Must be set before the loop below, which collects one transform per beam.
		numBeams = 8;
		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		noShadow = true;
		Networkhackable = true;
		attachedToWall = true;
		hazardType = "NoFlee";
		timeToNextStage = 3f;
		targets = "NonOwners";
		hitsAlloc = new RaycastHit2D[20];
		NetworkdamageThreshold = 15;
		blindSpotDistance = 0.96f;
		if (gc.levelType == "Tutorial") {
			spawnChanceSpecial = false;
		} else {
			spawnChanceSpecial = true;
		}
		// Expects children named Beam0 to Beam7, each with a BeamDirHelper child; a missing one
		// fails here.
		for (int i = 0; i < numBeams; i++) {
			beam.Add (tr.FindChild ("Beam" + i).transform);
			beamDirHelper.Add (beam [i].FindChild ("BeamDirHelper").transform);
			beamMovement.Add (beam [i].GetComponent<Movement> ());
			beamDirection.Add (0);
		}
		rotatingCamera = true;
		electronic = true;
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();
		objectHitbox.offset = new Vector2 (0.16f, 0f);
		objectHitbox.size = new Vector2 (0.8f, 0.8f);
		// Defaults to Noise and becomes Turret only if a matching turret is found below.
		securityType = "Noise";
		foreach (ObjectReal currentObject in gc.objectRealList) {
			if (currentObject.objectName == "Turret") {
				// A turret matches if it started in the same chunk or the same nonzero sector, and
				// also carries the same extraVar.
				if (currentObject.startingChunk == startingChunk || (currentObject.startingSector == startingSector && startingSector != 0)) {
					if (currentObject.extraVar == extraVar) {
						securityType = "Turret";
						break;
					}
				}
			}
		}
		SetupBeams ();
		// Only the server player switches the camera on here.
		if (gc.serverPlayer) {
			MakeFunctional ();
		}
		StartCoroutine (SpawnObjectAgentAtStart ());
		// Gathers every turret that passes the same match test used for securityType.
		for (int i = 0; i < gc.objectRealList.Count; i++) {
			if (gc.objectRealList [i].objectName == "Turret") {
				if (gc.objectRealList [i].startingChunk == startingChunk || (gc.objectRealList [i].startingSector == startingSector && startingSector != 0)) {
					if (gc.objectRealList [i].extraVar == extraVar) {
						turrets.Add ((Turret)gc.objectRealList [i]);
					}
				}
			}
		}
		// Detection runs ten times a second, while Update animates every frame.
		InvokeRepeating ("MyUpdate", 0.01f, 0.1f);
		int xPos = 0;
		int yPos = 0;
		// Finds the wall tile 0.16 below the camera so the tiles to its left and right can be
		// tested.
		gc.tileInfo.tilemapWalls.GetTileAtPosition (new Vector2 (tr.position.x, tr.position.y - 0.16f), out xPos, out yPos);
		switch (direction) {
		// A north-facing camera with a wall to its west turns to 45 degrees and shifts down-left
		// into the corner. A wall to its east gives 135 degrees and a down-right shift. Otherwise
		// it faces 90 degrees and only moves down.
		case "N":
			tr.rotation = Quaternion.Euler (0, 0, 90);
			if (gc.tileInfo.tileArray [xPos - 1, yPos].wallMaterial != string.Empty) {
				tr.rotation = Quaternion.Euler (0, 0, 45);
				tr.position = new Vector3 (tr.position.x - 0.16f, tr.position.y - 0.16f, tr.position.z);
			} else if (gc.tileInfo.tileArray [xPos + 1, yPos].wallMaterial != string.Empty) {
				tr.rotation = Quaternion.Euler (0, 0, 135);
				tr.position = new Vector3 (tr.position.x + 0.16f, tr.position.y - 0.16f, tr.position.z);
			} else {
				tr.position = new Vector3 (tr.position.x, tr.position.y - 0.16f, tr.position.z);
			}
			break;
		case "S":
			tr.rotation = Quaternion.Euler (0, 0, 270);
			if (gc.tileInfo.tileArray [xPos - 1, yPos].wallMaterial != string.Empty) {
				tr.rotation = Quaternion.Euler (0, 0, 315);
				tr.position = new Vector3 (tr.position.x - 0.16f, tr.position.y + 0.14f, tr.position.z);
			} else if (gc.tileInfo.tileArray [xPos + 1, yPos].wallMaterial != string.Empty) {
				tr.rotation = Quaternion.Euler (0, 0, 225);
				tr.position = new Vector3 (tr.position.x + 0.16f, tr.position.y + 0.14f, tr.position.z);
			} else {
				tr.position = new Vector3 (tr.position.x, tr.position.y + 0.14f, tr.position.z);
			}
			break;
		case "E":
			tr.rotation = Quaternion.Euler (0, 0, 0);
			tr.position = new Vector3 (tr.position.x - 0.16f, tr.position.y, tr.position.z);
			break;
		case "W":
			tr.rotation = Quaternion.Euler (0, 0, 180);
			tr.position = new Vector3 (tr.position.x + 0.16f, tr.position.y, tr.position.z);
			break;
		}
		// Captured after snapping, so RotateCamera sweeps around the wall-facing angle.
		initialRotation = tr.eulerAngles.z;
		if (rotatingCamera) {
			tr.rotation = Quaternion.Euler (0, 0, initialRotation + 45f);
		} else {
			// A fixed camera keeps its sprite upright while the body stays rotated.
			spr.transform.rotation = Quaternion.Euler (0, 0, 0);
		}
	}

	public override void Interact (Agent agent)
	{
		base.Interact (agent);
		// A broken camera offers nothing. Agents with the NoTechSkill trait are refused with
		// dialogue.
		if (isBroken () == false) {
			if (interactingAgent.statusEffects.hasTrait ("NoTechSkill")) {
				interactingAgent.SayDialogue ("CantUseTech");
				StopInteraction ();
			} else {
				ShowObjectButtons ();
			}
		}
	}

	public override void InteractFar (Agent agent)
	{
		base.InteractFar (agent);
		// A remote hack shows a 2-second Hacking bar with the item in use. FinishedOperating then
		// shows the remote menu.
		StartCoroutine (Operating (interactingAgent, interactingAgent.interactingUsingItem, 2f, false, "Hacking"));
	}

	public override void FinishedOperating ()
	{
		// Remote interactions go to the menu. A close interaction that finished the
		// TurningOffSecurityCam bar rolls against FindDisarmPercentage.
		if (interactingAgent.interactionHelper.interactingFar == true) {
			ShowObjectButtons ();
		} else if (operatingBarType == "TurningOffSecurityCam") {
			if (gc.percentChance (FindDisarmPercentage ())) {
				// The server applies the change directly; a client sends it by name instead.
				if (gc.serverPlayer) {
					MakeNonFunctional (null);
				} else {
					interactingAgent.objectMult.ObjectAction (objectNetID, "TurnCameraOff");
				}
				StopInteraction ();
			} else {
				// A failed disarm sets off the same alarm as being spotted.
				FailToDisable ();
				StopInteraction ();
			}
		}
	}

	public override void DetermineButtons ()
	{
		base.DetermineButtons ();
		// The remote menu offers on/off and three targeting modes. The close menu offers only the
		// disarm attempt, with the chance appended, e.g. " (50%)".
		if (interactingAgent.interactionHelper.interactingFar == true) {
			if (functional) {
				buttons.Add ("TurnCameraOff");
			} else {
				buttons.Add ("TurnCameraOn");
			}
			buttons.Add ("CamerasCaptureOwners");
			buttons.Add ("CamerasCaptureNonOwners");
			buttons.Add ("CamerasCaptureEveryone");
		} else {
			buttons.Add ("AttemptTurnOffSecurityCam");
			buttonsExtra.Add (" (" + FindDisarmPercentage () + "%)");
		}
	}

	public override void PressedButton (string buttonText, int buttonPrice)
	{
		base.PressedButton (buttonText, buttonPrice);
		switch (buttonText) {
		case "TurnCameraOff":
			if (gc.serverPlayer) {
				MakeNonFunctional (null);
			} else {
				interactingAgent.objectMult.ObjectAction (objectNetID, "TurnCameraOff");
			}
			StopInteraction ();
			break;
		case "TurnCameraOn":
			// Unlike turning off, turning on is applied locally even on a client before being
			// forwarded.
			MakeFunctional ();
			if (gc.serverPlayer == false) {
				interactingAgent.objectMult.ObjectAction (objectNetID, "TurnCameraOn");
			}
			StopInteraction ();
			break;
		// Each targeting choice sets targets locally and, on a client, also forwards the same
		// action name.
		case "CamerasCaptureEveryone":
			targets = "Everyone";
			if (gc.serverPlayer == false) {
				interactingAgent.objectMult.ObjectAction (objectNetID, "CamerasCaptureEveryone");
			}
			StopInteraction ();
			break;
		case "CamerasCaptureAllies":
			targets = "Allies";
			if (gc.serverPlayer == false) {
				interactingAgent.objectMult.ObjectAction (objectNetID, "CamerasCaptureAllies");
			}
			StopInteraction ();
			break;
		case "CamerasCaptureEnemies":
			targets = "Enemies";
			if (gc.serverPlayer == false) {
				interactingAgent.objectMult.ObjectAction (objectNetID, "CamerasCaptureEnemies");
			}
			StopInteraction ();
			break;
		case "CamerasCaptureOwners":
			targets = "Owners";
			if (gc.serverPlayer == false) {
				interactingAgent.objectMult.ObjectAction (objectNetID, "CamerasCaptureOwners");
			}
			StopInteraction ();
			break;
		case "CamerasCaptureNonOwners":
			targets = "NonOwners";
			if (gc.serverPlayer == false) {
				interactingAgent.objectMult.ObjectAction (objectNetID, "CamerasCaptureNonOwners");
			}
			StopInteraction ();
			break;
		case "AttemptTurnOffSecurityCam":
			// Starts a 2-second bar; the roll happens in FinishedOperating.
			StartCoroutine (Operating (interactingAgent, null, 2f, true, "TurningOffSecurityCam"));
			break;
		default:
			StopInteraction ();
			break;
		}
	}

	public override void ObjectAction (string myAction, string extraString, float extraFloat, Agent causerAgent)
	{
		base.ObjectAction (myAction, extraString, extraFloat, causerAgent);
		// noMoreObjectActions suppresses this one dispatch; it is reset to false at the end of
		// every call.
		if (noMoreObjectActions == false) {
			switch (myAction) {
			case "TurnCameraOff":
				MakeNonFunctional (null);
				break;
			case "TurnCameraOn":
				MakeFunctional ();
				break;
			case "CamerasCaptureEveryone":
				targets = "Everyone";
				break;
			case "CamerasCaptureAllies":
				targets = "Allies";
				break;
			case "CamerasCaptureEnemies":
				targets = "Enemies";
				break;
			case "CamerasCaptureOwners":
				targets = "Owners";
				break;
			case "CamerasCaptureNonOwners":
				targets = "NonOwners";
				break;
			case "FailToDisable":
				FailToDisable ();
				break;
			}
		}
		noMoreObjectActions = false;
	}
	
	public void FailToDisable ()
	{
		// On the server, opens the matching prison doors, plays the spot sound, shows a
		// high-volume indicator, makes a radius-4 alarm noise at the interacting agent and runs an
		// ownership check on them.
		if (gc.serverPlayer) {
			ChangeDoorTags ();
			gc.audioHandler.Play (this, "SecurityCamSpot");
			gc.spawnerMain.SpawnStateIndicator (this, "HighVolume");
			gc.spawnerMain.SpawnNoise (interactingAgent.tr.position, 4f, this, "Alarm", interactingAgent);
			gc.OwnCheck (interactingAgent, gameObject, "Security", 0);
		} else {
			interactingAgent.objectMult.ObjectAction (objectNetID, "FailToDisable");
		}
	}

	public void ToggleFunctional ()
	{
		if (functional) {
			MakeNonFunctional (null);
		} else {
			MakeFunctional ();
		}
	}

	public void SwitchOn ()
	{
		SpawnParticles ();
	}

	public void SwitchOff ()
	{
		RemoveParticles (true);
		for (int i = 0; i < turrets.Count; i++) {
			turrets [i].opponent = null;
		}
	}

	public override void MakeFunctional ()
	{
		base.MakeFunctional ();
		// Acts only if functional is false when checked, so repeated calls do not respawn
		// particles.
		if (functional == false) {
			Networkfunctional = true;
			SwitchOn ();
		}
	}

	public override void MakeNonFunctional (PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional (damagerObject);
		// Acts only if functional is true when checked. SwitchOff fades the beams and clears each
		// linked turret's opponent.
		if (functional) {
			Networkfunctional = false;
			SwitchOff ();
		}
	}

	public int FindDisarmPercentage ()
	{
		// The disarm chance is always 50 percent.
		int percentage = 0;
		percentage = 50;
		return percentage;
	}

	public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject (damagerObject, damageAmount);
		// A single hit at or above damageThreshold destroys the camera outright; smaller hits are
		// left to the base class.
		if (damageAmount >= damageThreshold) {
			DestroyMe (damagerObject);
		}
	}

	public bool HasLOSObjectNormal (PlayfieldObject playfieldObject)
	{
		// Sees a target only if it lies within 25 degrees of tr.right and no collider on
		// myLayerMaskEfficient lies between them. A target 30 degrees off returns false without a
		// linecast.
		Vector2 targetDir = playfieldObject.tr.position - tr.position;
		float angleDifference = Vector2.Angle (targetDir, tr.right);
		if (angleDifference < 25f) {
			RaycastHit2D hit = Physics2D.Linecast (tr.position, playfieldObject.tr.position, myLayerMaskEfficient);
			if (hit) {
				return false;
			} else {
				return true;
			}
		} else {
			return false;
		}
	}

	public Vector2 FindStoppingPoint (int beamNum)
	{
		Vector2 dir = Vector2.zero;
		Vector2 stoppingPoint = Vector2.zero;
		// Puts the helper blindSpotDistance along the beam's local up, so helper minus camera
		// gives the beam's world direction.
		beamDirHelper [beamNum].localPosition = new Vector3 (0, blindSpotDistance, 0);
		dir = beamDirHelper [beamNum].position - tr.position;
		int hitlen = Physics2D.RaycastNonAlloc (tr.position, dir.normalized, hitsAlloc, 9f, myLayerMask);
		float progress = 9f;
		// Keeps the closest wall, shown door, window or blocksView object within 9 units.
		// Candidates are compared by distance to their collider's transform against progress,
		// which holds the ray hit distance of the last one accepted. Returns that collider's
		// position, or Vector2.zero if none qualified.
		for (int i = 0; i < hitlen; i++) {
			RaycastHit2D ray = hitsAlloc [i];
			if (ray.collider.CompareTag ("Wall")) {
				if (Vector2.Distance (tr.position, ray.collider.transform.position) < progress) {
					progress = ray.distance;
					stoppingPoint = ray.collider.transform.position;
				}
			} else if (ray.collider.CompareTag ("ObjectRealSprite")) {
				bool stopsBeam = false;
				ObjectReal foundObject = ray.collider.transform.parent.GetComponent<ObjectReal> ();
				if ((foundObject.objectName == "Door" && foundObject.objectSprite.meshRenderer.enabled == true) || foundObject.objectName == "Window" || foundObject.blocksView == true) {
					stopsBeam = true;
				}
				if (stopsBeam) {
					if (Vector2.Distance (tr.position, ray.collider.transform.position) < progress) {
						progress = ray.distance;
						stoppingPoint = ray.collider.transform.position;
					}
				}
			}
		}
		stoppingPointDistance = progress;
		return stoppingPoint;
	}

	public void SetupBeams ()
	{
		// Beams 0 and 1 sit 25 degrees either side of 270.
		beam [0].localRotation = Quaternion.Euler (0, 0, 245f);
		beam [1].localRotation = Quaternion.Euler (0, 0, 295f);
		if (numBeams == 4) {
			beam [2].localRotation = Quaternion.Euler (0, 0, 270f);
			beam [3].localRotation = Quaternion.Euler (0, 0, 270f);
		}
		if (numBeams == 8) {
			// With 8 beams the offset is 12.5, giving 257.5 and 282.5 for beams 4 and 5 and 232.5
			// and 307.5 for beams 6 and 7.
			float newOffset = 25f / 2f;
			beam [4].localRotation = Quaternion.Euler (0, 0, 270 - newOffset);
			beam [5].localRotation = Quaternion.Euler (0, 0, 270f + newOffset);
			beam [6].localRotation = Quaternion.Euler (0, 0, 270f - newOffset * 3);
			beam [7].localRotation = Quaternion.Euler (0, 0, 270f + newOffset * 3);
		}
	}

	public void SpawnParticles ()
	{
		// Builds effects only when none exist, so Update can call this every frame cheaply.
		if (particles.Count == 0) {
			for (int i = 0; i < numBeams; i++) {
				GameObject beam = null;
				// The SecurityCamBeam2 effect is used while nobody is in view, SecurityCamBeam
				// once someone is. Both securityType values give the same effect.
				if (agentsInView.Count == 0) {
					if (securityType == "Turret") {
						beam = gc.spawnerMain.SpawnParticleEffect ("SecurityCamBeam2", tr.position, tr.eulerAngles.z);
					} else if (securityType == "Noise") {
						beam = gc.spawnerMain.SpawnParticleEffect ("SecurityCamBeam2", tr.position, tr.eulerAngles.z);
					}
				} else {
					beam = gc.spawnerMain.SpawnParticleEffect ("SecurityCamBeam", tr.position, tr.eulerAngles.z);
				}
				beam.transform.parent = this.beam [i];
				beam.transform.localPosition = new Vector3 (0, 0.16f, 0);
				beam.transform.localRotation = Quaternion.Euler (270, 90, 0);
				beam.transform.localScale = Vector3.one;
				// Emission and shape length start at zero until FindParticleShape sizes each beam.
				beam.GetComponent<ParticleSystem> ().emissionRate = 0;
				ParticleSystem.ShapeModule shape = beam.GetComponent<ParticleSystem> ().shape;
				shape.length = 0f;
				particles.Add (beam);
				particleSystems.Add (beam.GetComponent<ParticleSystem> ());
			}
		}
	}

	public void RemoveParticles (bool fadeParticles)
	{
		// Fading stops emission and recycles the object after 1 s; otherwise it is recycled at
		// once. Clearing both lists lets the next SpawnParticles rebuild them.
		if (particles.Count > 0) {
			for (int i = 0; i < numBeams; i++) {
				particleSystems [i].Stop ();
				if (fadeParticles) {
					StartCoroutine (RemoveParticlesDelayed (particles [i]));
				} else {
					particles [i].Recycle ();
				}
			}
			particles.Clear ();
			particleSystems.Clear ();
		}
	}

	IEnumerator RemoveParticlesDelayed (GameObject myParticles)
	{
		yield return new WaitForSeconds (1f);
		myParticles.Recycle ();
	}

	public void RotateCamera ()
	{
		Vector3 particleEulers = tr.localEulerAngles;
		float angleCheck = 0f;
		float speed = 0.5f;
		// Sweeps 45 degrees either side of initialRotation with a period of about 12.6 s (2π/0.5).
		// From 90 it swings between 45 and 135. Real time is used, so the time scale does not
		// affect the sweep.
		angleCheck = initialRotation - Mathf.Sin (speed * Time.realtimeSinceStartup) * 45f;
		particleEulers = new Vector3 (0, 0, angleCheck);
		tr.localEulerAngles = particleEulers;
	}

	public void RotateParticles ()
	{
		// Each beam swings 25 degrees either side of 270, with a period of about 1.26 s. Beams
		// come in mirrored pairs with phase offsets 0, 1.5, 0.75 and 2.25, which overrides the
		// angles set by SetupBeams.
		for (int i = 0; i < numBeams; i++) {
			Vector3 particleEulers = beam [i].localEulerAngles;
			float angleCheck = 0f;
			float speed = 5f;
			if (i == 0) {
				angleCheck = 270f + Mathf.Sin (speed * Time.realtimeSinceStartup) * 50f / 2f;
			} else if (i == 1) {
				angleCheck = 270f - Mathf.Sin (speed * Time.realtimeSinceStartup) * 50f / 2f;
			} else if (i == 2) {
				angleCheck = 270f + Mathf.Sin (speed * Time.realtimeSinceStartup + 1.5f) * 50f / 2f;
			} else if (i == 3) {
				angleCheck = 270f - Mathf.Sin (speed * Time.realtimeSinceStartup + 1.5f) * 50f / 2f;
			} else if (i == 4) {
				angleCheck = 270f + Mathf.Sin (speed * Time.realtimeSinceStartup + 0.75f) * 50f / 2f;
			} else if (i == 5) {
				angleCheck = 270f - Mathf.Sin (speed * Time.realtimeSinceStartup + 0.75f) * 50f / 2f;
			} else if (i == 6) {
				angleCheck = 270f + Mathf.Sin (speed * Time.realtimeSinceStartup + 2.25f) * 50f / 2f;
			} else if (i == 7) {
				angleCheck = 270f - Mathf.Sin (speed * Time.realtimeSinceStartup + 2.25f) * 50f / 2f;
			}
			particleEulers = new Vector3 (0, 0, angleCheck);
			beam [i].localEulerAngles = particleEulers;
		}
	}

	public void FindParticleShape ()
	{
		// Relies on particles already existing, which Update ensures by calling SpawnParticles
		// first.
		for (int i = 0; i < numBeams; i++) {
			beam [i].position = tr.position;
			Vector2 stoppingPoint = FindStoppingPoint (i);
			// A blocker 4 units away gives y-scale 2, emission 200 and shape length 4 − 0.96 =
			// 3.04. With no blocker the beam uses the full 9: scale 4.5, emission 450, length
			// 8.04.
			if (stoppingPoint != Vector2.zero) {
				beam [i].localScale = new Vector3 (beam [i].localScale.x, stoppingPointDistance / 2f, beam [i].localScale.z);
				particleSystems [i].emissionRate = stoppingPointDistance * 50f;
				ParticleSystem.ShapeModule shape = particleSystems [i].shape;
				shape.length = stoppingPointDistance - blindSpotDistance;
			} else {
				beam [i].localScale = new Vector3 (beam [i].localScale.x, 4.5f, beam [i].localScale.z);
				particleSystems [i].emissionRate = 450f;
				ParticleSystem.ShapeModule shape = particleSystems [i].shape;
				shape.length = 9f - blindSpotDistance;
			}
			particles [i].transform.position = beam [i].position;
			// Moves the effect forward by blindSpotDistance in its own space, so nothing is
			// emitted inside the blind spot.
			particles [i].transform.Translate (Vector3.forward * blindSpotDistance, Space.Self);
		}
	}

	public void ChangeDoorTags ()
	{
		bool opened = false;
		Door currentDoor = null;
		for (int i = 0; i < gc.objectRealList.Count; i++) {
			// Matches doors in the same chunk that share this camera's positive prisonObject.
			if (gc.objectRealList [i].startingChunk == startingChunk && gc.objectRealList [i].prisonObject > 0 && gc.objectRealList [i].prisonObject == prisonObject && gc.objectRealList [i].objectName == "Door") {
				currentDoor = (Door)gc.objectRealList [i];
				if (currentDoor.locked) {
					// Only locked doors get pathfinding tag 4, which is applied to the graph; any
					// such door triggers the tile pass below.
					currentDoor.graphUpdateScene.setTag = 4;
					currentDoor.graphUpdateScene.Apply ();
					opened = true;
				}
			}
		}
		if (opened == true) {
			// Scans the full grid of levelSizeAxis × 16 tiles per axis and marks this prison's
			// tiles in this chunk as opened.
			for (int i = 0; i < gc.loadLevel.levelSizeAxis * 16; i++) {
				for (int u = 0; u < gc.loadLevel.levelSizeAxis * 16; u++) {
					if (gc.tileInfo.tileArray [i, u].prison == prisonObject && gc.tileInfo.tileArray [i, u].chunkID == startingChunk) {
						gc.tileInfo.tileArray [i, u].prisonOpened = true;
					}
				}
			}
		}
	}

	public override void DestroyMe (PlayfieldObject damagerObject)
	{
		// Shuts the camera down and clears turret targets before the base class destroys it. The
		// alarm centres on the last agent to hit it, or on the camera if there was none.
		MakeNonFunctional (null);
		for (int i = 0; i < turrets.Count; i++) {
			turrets [i].opponent = null;
		}
		RemoveParticles (true);
		gc.audioHandler.Play (this, "SecurityCamSpot");
		if (lastHitByAgent != null) {
			gc.spawnerMain.SpawnNoise (lastHitByAgent.tr.position, 4f, this, "Alarm", lastHitByAgent);
		} else {
			gc.spawnerMain.SpawnNoise (tr.position, 4f, this, "Alarm");
		}
		agentsInView.Clear ();
		base.DestroyMe (damagerObject);
	}
	
	private void Update ()
	{
		if (functional == true && destroyed == false) {
			if (activeObject) {
				SpawnParticles ();
				// Only the server player drives the sweep here.
				if (rotatingCamera && gc.serverPlayer) {
					RotateCamera ();
				}
				RotateParticles ();
				FindParticleShape ();
				// Counts down per frame, so an alarm can fire again about one second after the
				// last.
				if (countdownToNoise > 0f) {
					countdownToNoise -= Time.deltaTime;
				}
			} else {
				// When the object is inactive, the beams fade out.
				RemoveParticles (true);
			}
		}
	}
	
	private void MyUpdate ()
	{
		if (functional == true && destroyed == false) {
			if (activeObject) {
				agentsInView.Clear ();
				for (int i = 0; i < gc.agentList.Count; i++) {
					bool validAgent = false;
					// Counts only agents with an active brain that are visible, not ghosts, not
					// object agents and alive. Prisoners count only if owned, and agents under a
					// box are never counted.
					if (gc.agentList [i].brain.active == true && gc.agentList [i].invisible == false && gc.agentList [i].ghost == false && gc.agentList [i].objectAgent == false && gc.agentList [i].dead == false) {
						if (gc.agentList [i].prisoner <= 0 || gc.agentList [i].ownerID != 0) {
							if (gc.agentList [i].underBox == false) {
								if (targets == "NonOwners") {
									// NonOwners counts anyone with a different owner. It also
									// counts an agent from elsewhere: a different chunk, plus
									// either this camera's sector is 0 or the agent's sector
									// differs.
									if (gc.agentList [i].ownerID != owner || (gc.agentList [i].startingChunk != startingChunk && (startingSector == 0 || gc.agentList [i].startingSector != startingSector))) {
										validAgent = true;
									}
								} else if (targets == "Owners") {
									// Owners counts agents of the same owner from this chunk, or
									// from this camera's nonzero sector.
									if (gc.agentList [i].ownerID == owner) {
										if (gc.agentList [i].startingChunk == startingChunk || (startingSector != 0 && gc.agentList [i].startingSector == startingSector)) {
											validAgent = true;
										}
									}
								} else if (targets == "Everyone") {
									validAgent = true;
								}
							}
						}
					}
					if (validAgent) {
						float distance = Vector2.Distance (gc.agentList [i].tr.position, tr.position);
						// Beyond the 0.96 blind spot and within 9 units, in the view cone,
						// indoors, and without the InvisibleToCameras trait.
						if (distance > blindSpotDistance && distance < 9f && HasLOSObjectNormal (gc.agentList [i]) == true && gc.tileInfo.IsIndoors (gc.agentList [i].tr.position) == true && gc.agentList [i].statusEffects.hasTrait ("InvisibleToCameras") == false) {
							agentsInView.Add (gc.agentList [i]);
						}
					}
				}
				if (securityType == "Turret") {
					for (int i = 0; i < turrets.Count; i++) {
						// While anyone is in view, each turret chooses its own opponent; otherwise
						// its targets are cleared.
						if (agentsInView.Count > 0) {
							turrets [i].FindOpponent ();
						} else {
							turrets [i].agentsInView.Clear ();
							turrets [i].opponent = null;
						}
					}
					// Alarms fire once per seen agent in the same tick, then wait for the
					// one-second countdown. When owners are watched, the owner's own agents turn
					// hateful toward objectAgent.
					if (agentsInView.Count > 0 && countdownToNoise <= 0f) {
						for (int i = 0; i < agentsInView.Count; i++) {
							ChangeDoorTags ();
							gc.audioHandler.Play (this, "SecurityCamSpot");
							gc.spawnerMain.SpawnStateIndicator (this, "HighVolume");
							gc.spawnerMain.SpawnNoise (agentsInView [i].tr.position, 4f, this, "Alarm", agentsInView [i]);
							if (targets == "Everyone" || targets == "Owners") {
								if (agentsInView [i].ownerID == owner && agentsInView [i].startingChunk == startingChunk) {
									agentsInView [i].relationships.SetRel (objectAgent, "Hateful");
									agentsInView [i].relationships.SetRelHate (objectAgent, 5);
								}
							}
							countdownToNoise = 1f;
						}
					} else if (agentsInView.Count == 0) {
						// Clearing the countdown lets the next sighting alarm immediately.
						countdownToNoise = 0f;
					}
				} else if (securityType == "Noise") {
					if (agentsInView.Count > 0 && countdownToNoise <= 0f) {
						for (int i = 0; i < agentsInView.Count; i++) {
							ChangeDoorTags ();
							gc.audioHandler.Play (this, "SecurityCamSpot");
							gc.spawnerMain.SpawnStateIndicator (this, "HighVolume");
							gc.spawnerMain.SpawnNoise (agentsInView [i].tr.position, 4f, this, "Alarm", agentsInView [i]);
							if (targets == "Everyone" || targets == "Owners") {
								if (agentsInView [i].ownerID == owner && agentsInView [i].startingChunk == startingChunk) {
									agentsInView [i].relationships.SetRel (objectAgent, "Hateful");
									agentsInView [i].relationships.SetRelHate (objectAgent, 5);
								}
							}
							countdownToNoise = 1f;
						}
					} else if (agentsInView.Count == 0) {
						countdownToNoise = 0f;
					}
				}
				// When sightings start or stop, particles are rebuilt at once so the beam effect
				// switches.
				if (agentsPreviouslyInView == false && agentsInView.Count > 0) {
					agentsPreviouslyInView = true;
					RemoveParticles (false);
					SpawnParticles ();
				} else if (agentsPreviouslyInView == true && agentsInView.Count == 0) {
					agentsPreviouslyInView = false;
					RemoveParticles (false);
					SpawnParticles ();
				}
			}
		}
	}
}
