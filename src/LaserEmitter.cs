/*
 * A laser tripwire mounted on a wall. On Start, the original emitter steps along its facing
 * direction in 0.64 increments until it meets a wall. There it spawns a partner emitter that faces
 * back, and it records the beam's centre and scale. After the level loads, the server picks a
 * security type (Noise, Explosive or Trap), copies it to the partner and spawns the beam through
 * LaserOn. Trips, damage and destruction at either end are routed to the original's TripLaser,
 * which removes the beam and reacts by type; a client only marks the trip locally and forwards it
 * to the server. Only the original (isOtherEmitter false) creates, removes or reacts to the beam.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Linq;

public class LaserEmitter : ObjectReal
{
	/// <summary>
	/// The spawned beam, assigned only by LaserOn on the original emitter.
	/// </summary>
	public Laser laser;
	/// <summary>
	/// On the original, the partner emitter that SetupLaserEmitter spawned at the far wall.
	/// </summary>
	public LaserEmitter otherLaserEmitter;
	/// <summary>
	/// Set on the partner and points back at the emitter that spawned it; DestroyMe uses it to
	/// route a trip to the original.
	/// </summary>
	public LaserEmitter originalLaserEmitter;
	/// <summary>
	/// A SyncVar, so the server's value reaches clients. While it is false, TripLaser does nothing,
	/// which also stops re-entry from DestroyMe.
	/// </summary>
	[SyncVar]
	public bool emittingLaser = true;
	/// <summary>
	/// Noise, Explosive or Trap. The server picks it in SetupAfterLoadComplete unless it is already
	/// set, then copies it to the partner.
	/// </summary>
	[SyncVar]
	public string securityType;
	/// <summary>
	/// True for the emitter created by SetupLaserEmitter; such an emitter skips its own wall search
	/// and leaves beam work to the original.
	/// </summary>
	public bool isOtherEmitter;
	/// <summary>
	/// The number of steps walked before the wall was found; it keeps that value and later decides
	/// whether Explosive is offered (fewer than 6 steps).
	/// </summary>
	int stepCount;
	/// <summary>
	/// Beam centre and scale, computed once in SetupLaserEmitter and reused by every LaserOn.
	/// </summary>
	public Vector3 laserPosition;
	public Vector3 laserScale;
	/// <summary>
	/// Kept from the last hit at or above the threshold so DestroyMe3 can pass it to the explosion;
	/// it stays null if no such hit happened.
	/// </summary>
	PlayfieldObject savedDamagerObject;

	protected override void Awake()
	{
		base.Awake();

		faceAwayFromWalls = true;
		shiftTowardWalls = true;
		interactable = false;
		noInterest = true;
		collidersDontDisappear = true;

		// Tutorial levels turn spawnChanceSpecial off; every other level type turns it on.
		if (gc.levelType == "Tutorial")
		{
			spawnChanceSpecial = false;
		}
		else
		{
			spawnChanceSpecial = true;
		}

		// A single hit of 5 or more destroys the emitter (see DamagedObject).
		damageThreshold = 5;

		StartCoroutine(FindTraps());

		customShadow = true;

		cantMakeFollowersAttack = true;
		electronic = true;
	}

	protected override void Start()
    {
		base.Start();

		// The partner is instantiated and flagged inside the original's SetupLaserEmitter, but its
		// own Start runs later, so by then it already sees isOtherEmitter and skips the wall
		// search.
		if (!isOtherEmitter)
		{
			SetupLaserEmitter();
		}
		// Runs after the wall search, so the beam geometry comes from the position before SetupPos
		// nudges E and W emitters by 0.12.
		SetupPos();
	}

	public override void MakeNonFunctional(PlayfieldObject damagerObject)
	{
		base.MakeNonFunctional(damagerObject);

		// The light is removed only on the first call; later calls find functional already false.
		if (functional == true)
		{
			functional = false;
			DestroyLightReal();
		}

		// Either end going non-functional switches the shared beam off through the original.
		if (!isOtherEmitter)
		{
			LaserOff();
		}
		else
		{
			originalLaserEmitter.LaserOff();
		}
	}

	public void SetupAfterLoadComplete()
	{
		//This is the setup for other noninteligent things after the level is done loading.

		if (!isOtherEmitter)
		{
			// Only the server picks the type; clients receive it through the SyncVar.
			if (gc.serverPlayer)
			{

				List<string> secTypeChoices = new List<string>();

				// Noise is offered when a non-player agent started in this chunk, or in the same
				// nonzero sector, and its ownerID equals this emitter's owner; the first match is
				// enough.
				for (int i = 0; i < gc.agentList.Count; i++)
				{
					if (gc.agentList[i].isPlayer == 0)
					{
						if (gc.agentList[i].startingChunk == startingChunk || (gc.agentList[i].startingSector == startingSector && startingSector != 0))
						{
							if (gc.agentList[i].ownerID == owner)
							{
								secTypeChoices.Add("Noise");
								break;
							}
						}
					}
				}

				// Short beams can be explosive. A wall found at step 4 leaves stepCount at 4, so
				// Explosive joins the choices (up to three, equally likely). At step 8 with no
				// matching agent, Trap is the only choice.
				if (stepCount < 6)
				{
					secTypeChoices.Add("Explosive");
				}

				secTypeChoices.Add("Trap");



				// A type that is already set is kept; only a null or empty one is rolled.
				if (securityType == string.Empty || securityType == null)
				{
					securityType = secTypeChoices[Random.Range(0, secTypeChoices.Count)];
				}

				// The partner needs the same type so that its own DestroyMe3 takes the Explosive
				// branch.
				otherLaserEmitter.securityType = securityType;

				if (gc.serverPlayer)
				{
					LaserOn();
				}
			}
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
	{
		base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

		// The action is handled only while noMoreObjectActions is clear, and the flag is reset
		// afterwards. TripLaser is the action name a client sends from TripLaser's client branch.
		if (noMoreObjectActions == false)
		{
			if (myAction == "TripLaser")
			{
				TripLaser(causerAgent);
			}
		}

		noMoreObjectActions = false;
	}

	public void SetupPos()
	{
		// E and W emitters move 0.12 back from the way they face; N and S keep their position and
		// only change sprite.
		if (direction == "E")
		{
			tr.position = new Vector3(tr.position.x - 0.12f, tr.position.y, tr.position.z);
			spr.SetSprite(spr.GetSpriteIdByName("LaserEmitterE"));
		}
		else if (direction == "W")
		{
			tr.position = new Vector3(tr.position.x + 0.12f, tr.position.y, tr.position.z);
			spr.SetSprite(spr.GetSpriteIdByName("LaserEmitterW"));
		}
		else if (direction == "N")
		{
			tr.position = new Vector3(tr.position.x, tr.position.y, tr.position.z);
			spr.SetSprite(spr.GetSpriteIdByName("LaserEmitterN"));
		}
		else if (direction == "S")
		{
			tr.position = new Vector3(tr.position.x, tr.position.y, tr.position.z);
			spr.SetSprite(spr.GetSpriteIdByName("LaserEmitterS"));
		}

		objectSprite.RefreshRenderer();
	}

	public void SetupLaserEmitter()
	{
		bool foundWall = false;

		// Walks outward 0.64 per step, at most 100 steps, testing each point for a wall. On a
		// client foundWall stays false, so all 100 steps run, nothing is spawned and stepCount
		// ends at 100.
		while (foundWall == false && stepCount < 100)
		{
			stepCount++;
			Vector2 laserOffset = Vector2.zero;

			if (direction == "E")
			{
				laserOffset = new Vector2(tr.position.x + (stepCount * 0.64f), tr.position.y);
			}
			else if (direction == "W")
			{
				laserOffset = new Vector2(tr.position.x - (stepCount * 0.64f), tr.position.y);
			}
			else if (direction == "N")
			{
				// The N probe sits 0.08 above the step point, the same 0.08 used when placing an N
				// partner.
				laserOffset = new Vector2(tr.position.x, tr.position.y + (stepCount * 0.64f) + 0.08f);
			}
			else if (direction == "S")
			{
				laserOffset = new Vector2(tr.position.x, tr.position.y - (stepCount * 0.64f));
			}

			GameObject temp = gc.tileInfo.IsOverlapping(laserOffset, "Wall");
			if (temp != null)
			{
				if (gc.serverPlayer)
				{
					foundWall = true;

					GameObject ini = Resources.Load<GameObject>("LaserEmitter");
					Vector2 pos = Vector2.zero;

					// The partner sits one step short of the wall, then moves 0.24 toward it for E
					// and W or 0.08 for N and S. For example, facing E from x = 10 with the wall
					// at step 3 gives 10 + 2 × 0.64 + 0.24 = 11.52.
					if (direction == "E")
					{
						if (otherLaserEmitter == null)
						{
							pos = new Vector2(tr.position.x + ((stepCount - 1) * 0.64f) + 0.24f, tr.position.y);
						}
					}
					else if (direction == "W")
					{
						if (otherLaserEmitter == null)
						{
							pos = new Vector2(tr.position.x - ((stepCount -1) * 0.64f) - 0.24f, tr.position.y);
						}
					}
					else if (direction == "N")
					{
						if (otherLaserEmitter == null)
						{
							pos = new Vector2(tr.position.x, tr.position.y + ((stepCount - 1) * 0.64f) + 0.08f);
						}
					}
					else if (direction == "S")
					{
						if (otherLaserEmitter == null)
						{
							pos = new Vector2(tr.position.x, tr.position.y - ((stepCount - 1) * 0.64f) - 0.08f);
						}
					}

					Vector3 finalPos = new Vector3(pos.x, pos.y, -0.7f);

					//Creates the laser emitter
					GameObject myObject = Instantiate(ini, finalPos, Quaternion.Euler(0, 0, 0)) as GameObject;
					ObjectReal objectInfo = myObject.GetComponent<ObjectReal>();
					myObject.name = "LaserEmitter (" + objectInfo.UID + ")";

					objectInfo.objectName = "LaserEmitter";
					objectInfo.owner = owner;
					objectInfo.startingChunk = startingChunk;
					objectInfo.startingPosition = myObject.transform.position;
					myObject.transform.parent = gc.objectRealsNest.transform;
					objectInfo.extraVar = extraVar;
					StartCoroutine(objectInfo.SpawnShadow());
					gc.spawnerMain.SetLighting(objectInfo);

					// Depth is rewritten from height as z = -2 + y / 1000. At y = 5 the partner
					// gets z = -1.995, and a lower y gives a smaller z.
					Vector3 finalPos2 = new Vector3(objectInfo.transform.position.x, objectInfo.transform.position.y, -2 + (objectInfo.transform.position.y * 100f / 100000f));
					objectInfo.transform.position = finalPos2;
					// Keeps the partner's first child a hair in front of it on z.
					objectInfo.transform.GetChild(0).transform.localPosition = new Vector3(0, 0, -0.000001f);

					BoxCollider2D tempCollider = GetComponent<BoxCollider2D>();
					BoxCollider2D tempCollider2 = transform.GetChild(0).GetComponent<BoxCollider2D>();
					BoxCollider2D tempCollider3 = objectInfo.GetComponent<BoxCollider2D>();
					BoxCollider2D tempCollider4 = objectInfo.transform.GetChild(0).GetComponent<BoxCollider2D>();

					// The partner copies this emitter's collider sizes and offsets, on the root
					// and on child 0, so both ends have matching colliders.
					tempCollider3.size = tempCollider.size;
					tempCollider3.offset = tempCollider.offset;

					tempCollider4.size = tempCollider2.size;
					tempCollider4.offset = tempCollider2.offset;

					if (direction == "N")
					{
						// For N, laserOffset.y - 0.64 equals pos.y, so the centre is the exact
						// midpoint of the two emitters. For S it lands 0.04 nearer the original,
						// because laserOffset.y + 0.64 is 0.08 past pos.y. E and W average x with
						// pos and keep the emitter's y.
						laserPosition = new Vector3((tr.position.x + laserOffset.x) / 2, ((tr.position.y + laserOffset.y) - 0.64f) / 2, tr.position.z + 0.002f);
						// Length along the beam axis is the distance from this emitter to the
						// partner; the cross-axis scale comes from the partner's local scale.
						laserScale = new Vector3(objectInfo.tr.localScale.x, Vector2.Distance(tr.position, pos), objectInfo.tr.localScale.z);
					}
					if (direction == "S")
					{
						laserPosition = new Vector3((tr.position.x + laserOffset.x) / 2, ((tr.position.y + laserOffset.y) + 0.64f) / 2, tr.position.z - 0.001f);
						laserScale = new Vector3(objectInfo.tr.localScale.x, Vector2.Distance(tr.position, pos), objectInfo.tr.localScale.z);
					}
					else if (direction == "E")
					{
						laserPosition = new Vector3((tr.position.x + pos.x) / 2, (tr.position.y + laserOffset.y) / 2, tr.position.z - 0.002f);
						laserScale = new Vector3(Vector2.Distance(tr.position, pos), objectInfo.tr.localScale.y, objectInfo.tr.localScale.z);
					}
					else if (direction == "W")
					{
						laserPosition = new Vector3((tr.position.x + pos.x) / 2, (tr.position.y + laserOffset.y) / 2, tr.position.z - 0.002f);
						laserScale = new Vector3(Vector2.Distance(tr.position, pos), objectInfo.tr.localScale.y, objectInfo.tr.localScale.z);
					}

					otherLaserEmitter = myObject.GetComponent<LaserEmitter>();
					otherLaserEmitter.originalLaserEmitter = this;
					otherLaserEmitter.isOtherEmitter = true;

					// The partner faces back toward this emitter.
					if (direction == "N")
					{
						otherLaserEmitter.direction = "S";
					}
					else if (direction == "S")
					{
						otherLaserEmitter.direction = "N";
					}
					else if (direction == "E")
					{
						otherLaserEmitter.direction = "W";
					}
					else if (direction == "W")
					{
						otherLaserEmitter.direction = "E";
					}


				}
			}
		}
	}

	#region Laser
	public void ToggleLaser()
	{
		if (emittingLaser == true)
		{
			LaserOff();
		}
		else
		{
			LaserOn();
		}
	}

	public void LaserOn()
	{
		// Only the original with a partner spawns a beam. On the partner, or before
		// SetupLaserEmitter has found a wall, this does nothing.
		if (!isOtherEmitter && otherLaserEmitter != null)
		{
			emittingLaser = true;
			GameObject otherIni = Resources.Load<GameObject>("Laser");
			GameObject myObject = Instantiate(otherIni, laserPosition, Quaternion.Euler(0, 0, 0)) as GameObject;
			ObjectReal objectInfo = myObject.GetComponent<ObjectReal>();
			myObject.name = "Laser" + " (" + objectInfo.UID + ")";

			objectInfo.objectName = "Laser";
			objectInfo.owner = owner;
			objectInfo.startingChunk = startingChunk;
			objectInfo.startingPosition = myObject.transform.position;
			gc.spawnerMain.SetLighting(objectInfo);
			myObject.transform.parent = gc.objectRealsNest.transform;
			objectInfo.tr.localScale = laserScale;

			laser = myObject.GetComponent<Laser>();
			laser.laserEmitter = this;
			laser.laserEmitter2 = otherLaserEmitter;

			// N and S beams turn the light sprite 90 degrees; both orientations use the same 1 ×
			// 0.4 light scale.
			if (direction == "N" || direction == "S")
			{
				laser.laserLightSprite.transform.localEulerAngles = new Vector3(0, 0, 90);
				laser.laserLightSprite.transform.localScale = new Vector3(1.0f, 0.4f, 1);
			}
			else
			{
				laser.laserLightSprite.transform.localEulerAngles = Vector3.zero;
				laser.laserLightSprite.transform.localScale = new Vector3(1.0f, 0.4f, 1);
			}

			// Each type sets a colour at alpha 0.6 (kept as defaultColor), a pathfinding tag (3
			// for Explosive and Trap, 6 for Noise) and a major danger. Any other securityType
			// gives a beam with none of these.
			if (securityType == "Explosive")
			{
				laser.spr.color = Color.red;
				laser.laserLightSprite.Color = Color.red;
				Color myCol = laser.spr.color;
				myCol.a = 0.6f;
				laser.spr.color = myCol;
				laser.defaultColor = laser.spr.color;

				laser.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 3;

				gc.spawnerMain.SpawnDanger(laser, "Major", "Varied");
			}
			else if (securityType == "Trap")
			{
				laser.spr.color = Color.blue;
				laser.laserLightSprite.Color = Color.blue;
				Color myCol = laser.spr.color;
				myCol.a = 0.6f;
				laser.spr.color = myCol;
				laser.defaultColor = laser.spr.color;

				laser.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 3;

				gc.spawnerMain.SpawnDanger(laser, "Major", "Varied");
			}
			else if (securityType == "Noise")
			{
				laser.spr.color = Color.yellow;
				laser.laserLightSprite.Color = new Color32(255, 235, 004, 192);
				Color myCol = laser.spr.color;
				myCol.a = 0.6f;
				laser.spr.color = myCol;
				laser.defaultColor = laser.spr.color;

				laser.GetComponent<Pathfinding.GraphUpdateScene>().setTag = 6;

				gc.spawnerMain.SpawnDanger(laser, "Major", "Varied");
			}
		}
	}

	public void LaserOff()
	{
		if (!isOtherEmitter)
		{
			// Needs a spawned beam. Clearing both ends' flags also makes later TripLaser calls do
			// nothing.
			if (laser != null)
			{
				emittingLaser = false;
				otherLaserEmitter.emittingLaser = false;
				laser.DestroyMe();

				laser.laserLightSprite.gameObject.SetActive(false);
			}
		}
	}
	#endregion

	public void TripLaser(Agent myAgent)
	{
		// Because it returns when emittingLaser is false, a beam trips once, and the DestroyMe
		// calls below do not trip it again.
		if (emittingLaser == true)
		{
			if (gc.serverPlayer == true)
			{
				// All server-side effects belong to the original; a trip that reaches the partner
				// on the server does nothing.
				if (!isOtherEmitter)
				{
					gc.audioHandler.Play(laser, "TripLaser");

					emittingLaser = false;
					otherLaserEmitter.emittingLaser = false;
					laser.DestroyMe();
					laser.laserLightSprite.gameObject.SetActive(false);

					graphUpdateScene.Apply();
				}

				// Explosive destroys both ends. Each DestroyMe calls back into TripLaser, which
				// returns at once because emittingLaser is already false.
				if (securityType == "Explosive" && !isOtherEmitter)
				{
					otherLaserEmitter.DestroyMe();
					DestroyMe();
				}
				else if (securityType == "Trap" && !isOtherEmitter)
				{
					TrapOperate(myAgent);
				}
				else if (securityType == "Noise" && !isOtherEmitter)
				{
					//This is the actual Noise laser
					gc.spawnerMain.SpawnStateIndicator(this, "HighVolume");
					// Noise marks both ends with HighVolume and raises an Alarm noise at the beam.
					// OwnCheck runs only when a causing agent is known.
					gc.spawnerMain.SpawnStateIndicator(otherLaserEmitter, "HighVolume");
					gc.spawnerMain.SpawnNoise(laser.tr.position, 4.0f, this, "Alarm", myAgent);

					if (myAgent != null)
					{
						gc.OwnCheck(myAgent, laser.gameObject, "Security", 0);
					}
				}
			}
			else
			{
				// A client marks the laser off locally and asks the server to trip it through the
				// causing agent, or through its own player when there is none (a destroyed emitter).
				emittingLaser = false;
				if (myAgent == null)
				{
					myAgent = gc.playerAgent;
				}
				myAgent.objectMult.ObjectAction(objectNetID, "TripLaser");
			}
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		// With a threshold of 5, a hit of 4.9 only reaches the base handling, while 5 destroys the
		// emitter and keeps the damager for the explosion.
		if (damageAmount >= damageThreshold)
		{
			savedDamagerObject = damagerObject;
			DestroyMe();
		}
	}

	public override void DestroyMe()
	{
		// A partner forwards the trip to the original, which owns the beam; the original trips
		// itself. Neither names a causer.
		if (originalLaserEmitter != null)
		{
			originalLaserEmitter.TripLaser(null);
		}
		else
		{
			TripLaser(null);
		}

		base.DestroyMe();
	}

	public override void DestroyMe3()
	{
		// Explodes at this end, on the server only. The partner shares the type, so each end of an
		// Explosive pair takes this branch when its DestroyMe3 runs.
		if (securityType == "Explosive")
		{
			if (gc.serverPlayer)
			{
				gc.spawnerMain.SpawnExplosion(savedDamagerObject, tr.position, "Normal");
			}
		}
	}
}
