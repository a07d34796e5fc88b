/*
 * A wall-mounted trap that alternates between an idle state 0 and a firing state 1, spraying fire
 * bullets along the way it faces and holding agents back from walking into the flame lane. Start
 * turns it to its wall direction and, for a static spewer, steps outward tile by tile to find the
 * wall opposite (myBlocker). On the server, SetupDanger then sizes a danger box and a pathing box
 * to span the gap between the two. Update runs the timed cycle: it fires a bullet every 0.05 s in
 * state 1 and, on the server, freezes agents about to cross the lane. Once trapped, the spewer
 * becomes a moving object that slides along its wall at 3 units per second and bounces off walls
 * and solid objects. The state is synced to clients through Networkstate under dirty bit 1024.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pathfinding;

public class FireSpewer : ObjectReal
{
	/// <summary>
	/// Update reads this to choose between the idle and firing branches. Server code writes it
	/// through Networkstate, so the change is sent to clients.
	/// </summary>
	[SyncVar] public int state;

	//0: You can walk in front of it
	//1: It sends out particles

	public float timeToNextstate;
	/// <summary>
	/// Despite its name, this counts down. Update subtracts frame time and fires when it reaches 0,
	/// then reloads it with 0.05 s, which gives about 20 bullets per second.
	/// </summary>
	public float timeSinceLastBullet;
	/// <summary>
	/// StartedFire resets this to 0 and Update counts it up, stopping once it passes 5. StartedFire
	/// reads it to tell whether firing has stopped.
	/// </summary>
	public float timeSinceLastFlamethrowerFire;
	/// <summary>
	/// Countdown for the server's agent-freezing pass in state 1. It is reloaded with 0.2 s, so the
	/// pass runs about five times a second.
	/// </summary>
	public float timeSinceLastPathChange;
	/// <summary>
	/// Set only by BecomeMovingObject, to a compass letter at right angles to direction.
	/// MyCollision flips it when the spewer bounces.
	/// </summary>
	private string movementDirection;
	/// <summary>
	/// state0Time and state1Time are each drawn once in Awake, between 1 and 3 s, and reused every
	/// cycle, so each spewer keeps its own fixed rhythm.
	/// </summary>
	public float state0Time;
	public float state1Time;
	/// <summary>
	/// Cleared by the freezing pass in state 1 and set again once agents are released, so the
	/// release loop in state 0 runs once per cycle.
	/// </summary>
	public bool agentsCanMove;
	/// <summary>
	/// Captured in Awake, before Start rotates the object. The wall scan in Start measures its
	/// probe points from here.
	/// </summary>
	private Vector3 originalPosition;

	/// <summary>
	/// The wall found by the scan in Start. SetupDanger spans both of its boxes from this object's
	/// position to this wall's position.
	/// </summary>
	private GameObject myBlocker;

	protected override void Awake()
	{
		base.Awake ();

		shiftTowardWalls = true;
		faceAwayFromWalls = true;
		fourDirection = true;
		shiftAmountEW = 0.2f;
		shiftAmountN = 0.36f;
		Networkinteractable = false;
		hazardType = "NoFlee";
		fireProof = true;
		noInterest = true;
		attachedToWall = true;

		// Both helpers are child objects found by name. SetupDanger attaches the danger to
		// dangerHelper and stamps a pathing tag through pathingHelper.
		dangerHelper = tr.FindChild("DangerHelper").GetComponent<PlayfieldObject>();
		pathingHelper = tr.FindChild("PathingHelper").GetComponent<PlayfieldObject>();

		// Example: a state0Time of 2.0 and a state1Time of 1.5 give 2 s idle, then 1.5 s of
		// firing, repeating.
		state0Time = Random.Range(1f, 3f);
		state1Time = Random.Range(1f, 3f);
		timeToNextstate = state0Time;
		agentsCanMove = true;
		originalPosition = tr.position;

		if (gc.levelType == "Tutorial")
		{
			spawnChanceSpecial = false;
		}
		else
		{
			spawnChanceSpecial = true;
		}
	}

	/// <summary>
	/// Turns the body to match direction, keeps the sprite unrotated in world space, and for a
	/// static spewer finds the wall it fires toward.
	/// </summary>
	protected override void Start()
	{
		base.Start();

		//Rotate to attached direction
		float degRot = 0;

		switch (direction)
		{
		case "N":
			degRot = 0;
			break;

		case "S":
			degRot = 180;
			break;

		case "E":
			degRot = 270;
			// E and W also turn the danger helper by 90 degrees; N and S leave it as it was.
			dangerHelper.tr.rotation = Quaternion.Euler(0, 0, 90);
			break;

		case "W":
			degRot = 90;
			dangerHelper.tr.rotation = Quaternion.Euler(0, 0, 90);
			break;
		}

		tr.rotation = Quaternion.Euler(0, 0, degRot);
		// The parent was just rotated, so the sprite's own rotation is reset to zero. This keeps
		// its world orientation the same whatever the facing.
		spr.transform.rotation = Quaternion.Euler(0, 0, 0);

		if (!movingObject)
		{
			bool doContinue = false;
			int i = 0;

			// Steps outward one 0.64-unit tile at a time, up to 100 tiles, until the probe point
			// overlaps a wall. Example: facing E from x = 1.0, the probes fall at 1.64, 2.28 and
			// so on.
			while (!doContinue && i < 100)
			{ 
				i += 1;
				Vector2 detectorPos = Vector2.zero;

				if (direction == "E")
				{
					detectorPos = new Vector2(originalPosition.x + i * 0.64f, originalPosition.y);
				}
				else if (direction == "W")
				{
					detectorPos = new Vector2(originalPosition.x - i * 0.64f, originalPosition.y);
				}
				else if (direction == "N")
				{
					detectorPos = new Vector2(originalPosition.x, originalPosition.y + i * 0.64f + 0.08f);
				}
				else if (direction == "S")
				{
					detectorPos = new Vector2(originalPosition.x, originalPosition.y - i * 0.64f);;
				}

				myBlocker = gc.tileInfo.IsOverlapping(detectorPos, "Wall");

				if (myBlocker != null)
				{
					doContinue = true;
				}
			}

			if (i > 6)
			{
				i = 6;
			}

			// Only the server builds the danger and pathing boxes.
			if (gc.serverPlayer)
			{
				SetupDanger();
			}
		}
	}

	/// <summary>
	/// Sizes the boxes between spewer and wall. The pathing box is 1 wide and the full
	/// spewer-to-wall distance long, centred at the midpoint. The 3-wide danger box keeps its near
	/// end at the spewer and pulls its far end back from the wall's centre: by 0.32 for N, E and W,
	/// and by 0.64 for S. Example, facing N with the wall 2.56 above: the box is 3 by 2.24, centred
	/// 1.12 above the spewer.
	/// </summary>
	public void SetupDanger()
	{
		Danger danger = gc.spawnerMain.SpawnDanger(dangerHelper, "FireSpewer", "Varied");
		pathingHelper.GetComponent<BoxCollider2D>().size = new Vector2(1f, Vector2.Distance(tr.position, myBlocker.transform.position));
		pathingHelper.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x)/2, (tr.position.y + myBlocker.transform.position.y)/2);

		if (direction == "N")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(3f, Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f);
			danger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x)/2, (tr.position.y + myBlocker.transform.position.y)/2 - 0.16f);
		}
		else if (direction == "S")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(3f, Vector2.Distance(tr.position, myBlocker.transform.position) - 0.64f);
			danger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x)/2, (tr.position.y + myBlocker.transform.position.y)/2 + 0.32f);
		}
		else if (direction == "E")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f, 3f);
			danger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x)/2 - 0.16f, (tr.position.y + myBlocker.transform.position.y)/2);
		}
		else if (direction == "W")
		{
			danger.GetComponent<BoxCollider2D>().size = new Vector2(Vector2.Distance(tr.position, myBlocker.transform.position) - 0.32f, 3f);
			danger.GetComponent<BoxCollider2D>().transform.position = new Vector2((tr.position.x + myBlocker.transform.position.x)/2 + 0.16f, (tr.position.y + myBlocker.transform.position.y)/2);
		}

		objectCollider.offset = new Vector2(0, -0.06f);

		UpdateDanger();
		danger.noFlee = true;
		// The danger's own graph update is applied with zero penalty and tag 0. The pathing box
		// then stamps tag 7 over the whole lane between spewer and wall.
		danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
		danger.GetComponent<GraphUpdateScene>().Apply();
		gc.tileInfo.RefreshPenalties(dangerHelper.danger.tr.position);
		danger.GetComponent<GraphUpdateScene>().setTag = 0;
		danger.GetComponent<GraphUpdateScene>().Apply();
		pathingHelper.GetComponent<GraphUpdateScene>().setTag = 7;
		pathingHelper.GetComponent<GraphUpdateScene>().Apply();
	}

	/// <summary>
	/// Triggering the trap starts firing at once. The first time, it also turns the spewer into a
	/// sliding object.
	/// </summary>
	public override void Trap (Agent myAgent)
	{
		base.Trap (myAgent);

		StartSpewing();

		if (!movingObject)
		{
			BecomeMovingObject();
		}
	}

	public override void Interact (Agent agent)
	{
		base.Interact (agent);
	}

	/// <summary>
	/// Turns the spewer into a sliding trigger. It stops being static, its collider becomes a
	/// trigger, and it moves along the wall at right angles to its facing: N goes E, S goes W, E
	/// goes N, W goes S. The collider is then resized for that heading.
	/// </summary>
	public void BecomeMovingObject()
	{
		movingObject = true;
		Networkinteractable = false;
		go.isStatic = false;
		objectCollider.isTrigger = true;
		go.layer = 23;
		noBrokenSprite = true;

		//Work out movement direction

		if (direction == "N")
		{
			movementDirection = "E";
		}
		else if (direction == "S")
		{
			movementDirection = "W";
		}
		else if (direction == "E")
		{
			movementDirection = "N";
		}
		else if (direction == "W")
		{
			movementDirection = "S";
		}

		FindColliderSize();
	}

	/// <summary>
	/// Sets rePath on every agent in gc.agentList whose pathing value is 1.
	/// </summary>
	public void ChangePathing()
	{
		for(int i = 0; i< gc.agentList.Count; i++)
		{
			if (gc.agentList[i].pathing == 1)
			{
				//Ask them to repath
				gc.agentList[i].pathfindingAI.rePath = true;
			}
		}
	}
		
	/// <summary>
	/// Both collision callbacks feed MyCollision. A wall hit passes null, which always reverses the
	/// slide.
	/// </summary>
	public override void ObjectCollide (PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide (collidingObject, isTrigger);

		MyCollision (collidingObject);
	}

	public override void ObjectCollideWall (GameObject collidingObject, bool isTrigger)
	{
		base.ObjectCollideWall (collidingObject, isTrigger);

		MyCollision (null);
	}

	/// <summary>
	/// Decides whether a sliding spewer bounces. Null (a wall) always reverses it, as does a real
	/// ObjectReal that is not on the floor. Agents never reverse it. On a reversal the heading
	/// flips and the collider is resized.
	/// </summary>
	public void MyCollision(PlayfieldObject collidingObject)
	{
		bool shouldReverse = false;

		if (collidingObject == null)
		{
			shouldReverse = true;
		}
		else if (collidingObject.CompareTag("ObjectReal"))
		{
			ObjectReal objectReal = (ObjectReal)collidingObject;

			if (objectReal.notRealObject == false)
			{
				if (objectReal.OnFloor == false)
				{
					shouldReverse = true;
				}
			}
		}
		else if (collidingObject.CompareTag("Agent"))
		{
			Agent agent = (Agent)collidingObject;

			if (agent.objectAgent)
			{
			}
			else
			{
				//Agents will manually walk through it
			}
		}
			
		if (shouldReverse)
		{
			if (movementDirection == "N")
			{
				movementDirection = "S";
			}
			else if (movementDirection == "S")
			{
				movementDirection = "N";
			}
			else if (movementDirection == "E")
			{
				movementDirection = "W";
			}
			else if (movementDirection == "W")
			{
				movementDirection = "E";
			}

			FindColliderSize();
		}
	}

	/// <summary>
	/// Sets the collider box for the current heading: 0.32 by 0.28 going N, 0.32 by 0.64 going S,
	/// and 0.64 by 0.24 for E, W, or no heading yet.
	/// </summary>
	public void FindColliderSize()
	{
		if (movementDirection == "N")
		{
			objectCollider.size = new Vector2(0.32f, 0.28f);
			objectCollider.offset = new Vector2(0, 0f);
		}
		else if (movementDirection == "S")
		{
			objectCollider.size = new Vector2(0.32f, 0.64f);
			objectCollider.offset = new Vector2(0, 0);
		}
		else
		{
			objectCollider.size = new Vector2(0.64f, 0.24f);
			objectCollider.offset = new Vector2(0, 0);
		}
	}

	/// <summary>
	/// A single hit at or above damageThreshold destroys the spewer. Smaller hits get only the base
	/// handling.
	/// </summary>
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}

	/// <summary>
	/// Before the base destruction, stops the fire sound, clears the lane's pathing tag and
	/// releases every agent sprite inside the danger zone.
	/// </summary>
	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		gc.audioHandler.Fade(this, "FireSpewerFire");
		pathingHelper.GetComponent<GraphUpdateScene>().setTag = 0;
		pathingHelper.GetComponent<GraphUpdateScene>().Apply();

		if (dangerHelper.danger != null)
		{
			for(int i = 0; i < dangerHelper.danger.colliderList.Count; i++)
			{
				if (dangerHelper.danger.colliderList[i].CompareTag("AgentSprite"))
				{
					Agent agent = dangerHelper.danger.colliderList[i].transform.parent.GetComponent<Agent>();

					//Don't stop them moving any more
					agent.tempDontMove = false;
					agent.tempRun = false;
				}
			}
		}

		base.DestroyMe(damagerObject);
	}

	/// <summary>
	/// Sets the danger's graph penalty to 100000, then passes the danger to the spawner's
	/// UpdateDangerAfterLoad coroutine. The coroutine runs on this component, so it ends if this
	/// object is destroyed or deactivated.
	/// </summary>
	void UpdateDanger()
	{
		//Work around
		dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 100000;
		StartCoroutine(gc.spawnerMain.UpdateDangerAfterLoad(dangerHelper.danger));
	}
		
	/// <summary>
	/// Runs once per bullet. It resets the counter, waits 0.15 s, and fades the sound only if no
	/// later bullet has reset the counter within the last 0.1 s. Bullets arrive every 0.05 s, so
	/// the fade happens only after firing stops.
	/// </summary>
	public IEnumerator StartedFire(Bullet myBullet)
	{
		timeSinceLastFlamethrowerFire = 0;
		yield return new WaitForSeconds(0.15f);

		if (timeSinceLastFlamethrowerFire > 0.1f)
		{
			gc.audioHandler.Fade(this, "FireSpewerFire");
		}
	}

	/// <summary>
	/// Moves agentHelperTr to local position (3, 0, 0) and returns true when the spewer's line lies
	/// between the agent and that point. N and S spewers compare x; E and W compare y. Example:
	/// spewer at x = 5, agent at 4, helper at 7 gives true.
	/// </summary>
	public bool MustStop(Agent myAgent)
	{
		myAgent.agentHelperTr.localPosition = new Vector3(3, 0, 0);

		if (direction == "N" || direction == "S")
		{
			if (myAgent.agentHelperTr.position.x > tr.position.x)
			{
				if (myAgent.tr.position.x < tr.position.x)
				{
					return true;
				}
			}

			if (myAgent.agentHelperTr.position.x < tr.position.x)
			{
				if (myAgent.tr.position.x > tr.position.x)
				{
					return true;
				}
			}
		}
		else
		{
			if (myAgent.agentHelperTr.position.y > tr.position.y)
			{
				if (myAgent.tr.position.y < tr.position.y)
				{
					return true;
				}
			}

			if (myAgent.agentHelperTr.position.y < tr.position.y)
			{
				if (myAgent.tr.position.y > tr.position.y)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Enters firing. It loads the state-1 duration, makes the first bullet and the first freeze
	/// pass due on the next frame, and on the server sets the synced state to 1.
	/// </summary>
	public void StartSpewing()
	{
		timeToNextstate = state1Time;
		timeSinceLastBullet = 0;
		timeSinceLastPathChange = 0;

		if (gc.serverPlayer)
		{
			Networkstate = 1;
		}

		//Stop agents moving in the need area
		if (gc.serverPlayer && !movingObject)
		{
			// For a static spewer on the server, every agent already in the danger zone is told to
			// repath, and those MustStop picks are held in place.
			for(int i = 0; i < dangerHelper.danger.colliderList.Count; i++)
			{
				if (dangerHelper.danger.colliderList[i].CompareTag("AgentSprite"))
				{
					Agent agent = dangerHelper.danger.colliderList[i].transform.parent.GetComponent<Agent>();
					agent.pathfindingAI.rePath = true;

					if (MustStop(agent))
					{
						agent.tempDontMove = true;
					}
				}
			}
		}
	}

	public void ToggleFunctional()
	{
		if (functional)
		{
			MakeNonFunctional(null);
		}
		else
		{
			MakeFunctional();
		}
	}

	/// <summary>
	/// The check reads functional after the base call, so SwitchOn runs only if the base has left
	/// it false.
	/// </summary>
	public override void MakeFunctional()
	{
		base.MakeFunctional();

		if (!functional)
		{
			Networkfunctional = true;
			SwitchOn();
		}
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		if (functional)
		{
			Networkfunctional = false;
			SwitchOff();
		}
	}

	/// <summary>
	/// Undoes what SetupDanger set up. It fades the sound, releases the agents in the zone, zeroes
	/// the danger's penalty and refreshes nearby penalties, then destroys the danger.
	/// </summary>
	public void SwitchOff()
	{
		gc.audioHandler.Fade(this, "FireSpewerFire");

		for(int i = 0; i < dangerHelper.danger.colliderList.Count; i++)
		{
			if (dangerHelper.danger.colliderList[i].CompareTag("AgentSprite"))
			{
				Agent agent = dangerHelper.danger.colliderList[i].transform.parent.GetComponent<Agent>();

				//Don't stop them moving any more
				agent.tempDontMove = false;
				agent.tempRun = false;
			}
		}

		dangerHelper.danger.GetComponent<GraphUpdateScene>().penaltyDelta = 0;
		dangerHelper.danger.GetComponent<GraphUpdateScene>().Apply();
		gc.tileInfo.RefreshPenalties(dangerHelper.danger.tr.position);

		dangerHelper.danger.DestroyMe(false);
	}

	public void SwitchOn()
	{
		SetupDanger();
	}

	void Update()
	{
		//Only runs while intact and functional
		if (!destroyed && !destroying)
		{
			if (functional)
			{
				if (state == 0)
				{
					// The idle countdown advances only while activeObject is set. The firing
					// countdown below runs regardless.
					if (activeObject)
					{
						timeToNextstate -= Time.deltaTime;
					}

					//Let agents move in once fire is on
					if (gc.serverPlayer && timeToNextstate <= state0Time - 0.2f && agentsCanMove == false && !movingObject)
					{
						for(int i = 0; i < dangerHelper.danger.colliderList.Count; i++)
						{
							if (dangerHelper.danger.colliderList[i].CompareTag("AgentSprite"))
							{
								Agent agent = dangerHelper.danger.colliderList[i].transform.parent.GetComponent<Agent>();

								//Don't stop them moving any more
								agent.tempDontMove = false;
								agent.tempRun = true;
							}
						}

						agentsCanMove = true;
					}

					// When the countdown reaches 0, firing starts and the timer is reloaded with
					// the state-1 duration.
					if (timeToNextstate <= 0)
					{
						StartSpewing();
					}
				}
				else if (state == 1)
				{
					// All three timers run every frame in state 1.
					timeToNextstate -= Time.deltaTime;
					timeSinceLastBullet -= Time.deltaTime;
					timeSinceLastPathChange -= Time.deltaTime;

					// This branch has no server check, so each peer in state 1 spawns its own
					// bullets.
					if (timeSinceLastBullet <= 0)
					{
						timeSinceLastBullet = 0.05f;
						Bullet bullet = gc.spawnerMain.SpawnBullet(tr.position, "Fire", this);

						//Rotate to attached direction
						float degRot = 0;

						// Same angle mapping as Start: N is 0, W is 90, S is 180 and E is 270
						// degrees.
						switch (direction)
						{
						case "N":
							degRot = 0;
							break;

						case "S":
							degRot = 180;
							break;

						case "E":
							degRot = 270;
							break;

						case "W":
							degRot = 90;
							break;
						}

						bullet.tr.rotation = Quaternion.Euler(0, 0, degRot);

						gc.audioHandler.Play(this, "FireSpewerFire");
						// Each bullet starts its own StartedFire check, so only the check after
						// the last bullet fades the sound.
						StartCoroutine(StartedFire(bullet));
					}

					if (gc.serverPlayer)
					{
						//Stop agents moving in the need area
						if (timeSinceLastPathChange <= 0)
						{
							timeSinceLastPathChange = 0.2f;

							// Every 0.2 s the server holds again the agents MustStop picks. Unlike
							// StartSpewing, this pass does not ask them to repath.
							for(int i = 0; i < dangerHelper.danger.colliderList.Count; i++)
							{
								if (dangerHelper != null && dangerHelper.danger.colliderList[i].CompareTag("AgentSprite"))
								{
									Agent agent = dangerHelper.danger.colliderList[i].transform.parent.GetComponent<Agent>();

									if (MustStop(agent))
									{
										agent.tempDontMove = true;
									}
								}
							}

							// Marks agents as held, so the idle branch releases them in the next
							// phase.
							agentsCanMove = false;
						}

						// The end of firing is checked only on the server. Clients wait for the
						// synced state to drop back to 0.
						if (timeToNextstate <= 0)
						{
							timeToNextstate = state0Time;

							if (gc.serverPlayer)
							{
								Networkstate = 0;
							}
						}
					}
				}

				if (timeSinceLastFlamethrowerFire < 5)
				{
					timeSinceLastFlamethrowerFire += Time.deltaTime;
				}

				// A sliding spewer moves 3 units per second along movementDirection. It moves in
				// world space, so its rotation does not change the path.
				if (movingObject)
				{
					Vector2 movement = Vector2.zero;

					switch(movementDirection)
					{
					case "N":
						movement = movement + Vector2.up;
						break;

					case "S":
						movement = movement - Vector2.up;
						break;

					case "E":
						movement = movement + Vector2.right;
						break;

					case "W":
						movement = movement - Vector2.right;
						break;
					}

					tr.Translate(movement * Time.deltaTime * 3, Space.World);

					//Set render depth
					tr.position = new Vector3(tr.position.x, tr.position.y, -2 + ((tr.position.y * 100)/100000));
				}
			}
		}
	}

    private void UNetVersion()
    {
    }
    /// <summary>
    /// The setter goes through SetSyncVar with dirty bit 1024, which stores the value and marks it
    /// for the next OnSerialize.
    /// </summary>
    public int Networkstate
    {
        get
        {
            return this.state;
        }
        [param: In]
        set
        {
            base.SetSyncVar<int>(value, ref this.state, 1024u);
        }
    }
    /// <summary>
    /// A full write sends state right after the base data. A delta write sends the dirty mask, then
    /// state only if bit 1024 is set. Returns true if this class or the base wrote changes.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = base.OnSerialize(writer, forceAll);
        if (forceAll)
        {
            writer.WritePackedUInt32((uint)this.state);
            return true;
        }
        bool flag2 = false;
        if ((base.syncVarDirtyBits & 1024u) != 0u)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt32((uint)this.state);
        }
        if (!flag2)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        return flag2 || flag;
    }
    /// <summary>
    /// Reads in the same order OnSerialize writes. An initial update reads state directly; a later
    /// update reads the mask first, then state only when bit 1024 is set.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        if (initialState)
        {
            this.state = (int)reader.ReadPackedUInt32();
            return;
        }
        int num = (int)reader.ReadPackedUInt32();
        if ((num & 1024) != 0)
        {
            this.state = (int)reader.ReadPackedUInt32();
        }
    }
}
