/*
 * Keeps one agent's view of every other agent as Relationship records and turns game events into
 * changes of those records. Each record holds a relationship type string, hate and strike
 * counters, sight flags and other per-pair data, and is stored in both RelList and RelDic, the
 * latter keyed by the other agent's UID. Setup methods first create Neutral records in both
 * directions, then apply starting rules based on names, owners, chunks and traits. SetRelHate,
 * AddRelHate, SetStrikes and AddStrikes change the counters and then call DetermineRel, which
 * turns hate and strikes into a new type through SetRel. LastSaw, AlignmentCheck, DeadBodyCheck,
 * OwnCheck and the Enforcer methods turn what the agent sees or hears into hate or strikes, while
 * the copy and restore methods move records between an agent, another agent and two backup agents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity component that sits beside an Agent. Awake caches that agent and the game controller, and
/// nearly every method reads one or both, so calls before Awake would fail on a null reference.
/// </summary>
public class Relationships : MonoBehaviour
{
	/// <summary>
	/// Holds the same Relationship records as RelList, keyed by the other agent's UID. Code that
	/// adds or clears records updates both collections together. Many methods index this directly,
	/// so a missing UID throws KeyNotFoundException there; GetRel is the only method that catches
	/// it.
	/// </summary>
	public Dictionary<int, Relationship> RelDic = new Dictionary<int, Relationship>();

	/// <summary>
	/// Holds the same records as RelDic, in insertion order. SetRel, SetRelInitial and the counter
	/// setters scan the whole list and apply to every record whose agent matches. GetRelationship,
	/// GetRelHate and GetStrikes return the first match.
	/// </summary>
	public List<Relationship> RelList = new List<Relationship>();

	private void Awake()
	{
		this.gc = GameController.gameController;
		// Other agents reach this component through agent.relationships, so this Agent reference
		// is how they get back to the owner.
		this.agent = base.GetComponent<Agent>();
	}

	private void Start()
	{
	}

	/// <summary>
	/// Builds the agent's interest list from the ObjectReal entries in the playfield dictionary,
	/// and for patrolling agents picks the nearest matching patrol point as the starting one. An
	/// object is first accepted or rejected through the prison, Bars and ownership tests, and then
	/// the level and distance filters can still reject it. Each accepted object gets an Interest
	/// starting at 50 with a maximum of 50, which IncrementInterests later refills over time.
	/// </summary>
	public void SetupInterests()
	{
		// Rolled once per call, not once per object. When it comes up true, the 10.24-unit
		// distance cap further down is skipped for every object this agent considers.
		bool flag = this.gc.percentChance(50);
		foreach (KeyValuePair<int, PlayfieldObject> keyValuePair in this.gc.playfieldObjectDic)
		{
			if (keyValuePair.Value != null)
			{
				if (keyValuePair.Value.CompareTag("ObjectReal"))
				{
					ObjectReal objectReal = (ObjectReal)keyValuePair.Value;
					bool flag2 = false;
					// Interest requires the same prison number as the object. Bars only count for
					// agents whose prisoner value is non-zero, and objects marked noInterest never
					// count.
					if (!objectReal.noInterest && this.agent.prisoner == objectReal.prisonObject && (objectReal.objectName != "Bars" || this.agent.prisoner != 0))
					{
						// This is the tile under the agent, not under the object. The ownership
						// rules below compare that tile's owner.
						TileData tileData = this.gc.tileInfo.GetTileData(this.agent.tr.position);
						// The object belongs to another owner. It is accepted only when the agent
						// is standing on a tile of that owner and both share a starting chunk.
						if (objectReal.owner > 0 && objectReal.owner != this.agent.ownerID)
						{
							if (tileData.owner == objectReal.owner && objectReal.startingChunk == this.agent.startingChunk)
							{
								flag2 = true;
							}
						}
						else if ((objectReal.owner <= 0 || objectReal.owner != this.agent.ownerID || this.agent.startingChunk == objectReal.startingChunk) && (objectReal.owner != 0 || this.agent.ownerID <= 0) && (objectReal.owner != 0 || tileData.owner <= 0) && objectReal.startingChunk == this.agent.startingChunk)
						{
							// Reached for unowned objects or the agent's own. An unowned object is
							// rejected when the agent has a positive ownerID or stands on an owned
							// tile. Every case here needs the same starting chunk: for example,
							// object owner 0, agent ownerID 3 is rejected, and object owner 3 with
							// agent ownerID 3 in the same chunk is accepted.
							flag2 = true;
						}
					}
					// Because && binds tighter than ||, outdoor objects are dropped only for
					// agents that protect property or during Lockdown. During Riot or
					// HarmAtIntervals, every object is dropped whether indoors or not.
					if (!this.gc.tileInfo.IsIndoors(objectReal.tr.position) && (this.agent.modProtectsProperty != 0 || this.gc.levelFeeling == "Lockdown") || this.gc.levelFeeling == "Riot" || this.gc.levelFeeling == "HarmAtIntervals")
					{
						flag2 = false;
					}
					// For agents whose real starting chunk is not Normal sized, objects more than
					// 10.24 units from the agent are dropped. The 50% roll at the top can skip
					// this filter.
					if (this.agent.startingChunkReal != null && !flag && this.agent.startingChunkReal.chunkSize != "Normal" && Vector2.Distance(objectReal.tr.position, this.agent.tr.position) > 10.24f)
					{
						flag2 = false;
					}
					if (flag2)
					{
						// New interests start full, so IncrementInterests has nothing to add until
						// something lowers interestValue.
						Interest interest = new Interest();
						interest.interestValue = 50f;
						interest.interestValueMax = 50f;
						interest.playfieldObject = objectReal;
						this.agent.interests.Add(interest);
					}
				}
				else if (keyValuePair.Value.CompareTag("PatrolPoint") && this.agent.patrolNum > 0)
				{
					PatrolPoint patrolPoint = (PatrolPoint)keyValuePair.Value;
					// Runs only while curPatrolPoint is still -1. The first matching point met by
					// the outer loop triggers a full inner pass that registers every point with
					// the same patrol number and chunk. That pass sets curPatrolPoint, so later
					// matching points in the outer loop do not register the set again.
					if (this.agent.patrolNum == patrolPoint.patrolNum && this.agent.startingChunk == patrolPoint.startingChunk && this.agent.curPatrolPoint == -1)
					{
						// Starting distance large enough that the first matching point always
						// becomes the nearest so far.
						float num = 999999f;
						PatrolPoint curPatrolPoint = null;
						using (Dictionary<int, PlayfieldObject>.Enumerator enumerator2 = this.gc.playfieldObjectDic.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								KeyValuePair<int, PlayfieldObject> keyValuePair2 = enumerator2.Current;
								if (keyValuePair2.Value != null && keyValuePair2.Value.CompareTag("PatrolPoint"))
								{
									PatrolPoint patrolPoint2 = (PatrolPoint)keyValuePair2.Value;
									if (this.agent.patrolNum == patrolPoint2.patrolNum && this.agent.startingChunk == patrolPoint2.startingChunk)
									{
										PatrolPointInterest patrolPointInterest = new PatrolPointInterest();
										patrolPointInterest.patrolPoint = patrolPoint2;
										this.agent.patrolPointInterests.Add(patrolPointInterest);
										// totalPatrolPoints counts the points registered in this
										// pass, one per matching patrol point.
										this.agent.totalPatrolPoints++;
										if (Vector2.Distance(this.agent.tr.position, patrolPoint2.tr.position) < num)
										{
											num = Vector2.Distance(this.agent.tr.position, patrolPoint2.tr.position);
											curPatrolPoint = patrolPoint2;
										}
									}
								}
							}
						}
						// Stores the pointNum of the nearest point. For example, with points at
						// distances 4, 2 and 7, the one at 2 becomes current.
						this.agent.curPatrolPoint = curPatrolPoint.pointNum;
					}
				}
			}
		}
		// An owned agent whose default goal is CuriousObject but which found nothing of interest
		// falls back to Wander.
		if (this.agent.interests.Count == 0 && this.agent.defaultGoal == "CuriousObject" && this.agent.ownerID > 0)
		{
			this.agent.defaultGoal = "Wander";
		}
	}

	/// <summary>
	/// Called from Update every frame. Each interest below its maximum gains Time.deltaTime, so an
	/// interest drained to 0 with maximum 50 takes about 50 seconds to refill. The check comes
	/// before the add, so a value can end up to one frame's delta above its maximum. Patrol point
	/// interests refill the same way.
	/// </summary>
	public void IncrementInterests()
	{
		for (int i = 0; i < this.agent.interests.Count; i++)
		{
			if (this.agent.interests[i].interestValue < this.agent.interests[i].interestValueMax)
			{
				this.agent.interests[i].interestValue += Time.deltaTime;
			}
		}
		for (int j = 0; j < this.agent.patrolPointInterests.Count; j++)
		{
			if (this.agent.patrolPointInterests[j].interestValue < this.agent.patrolPointInterests[j].interestValueMax)
			{
				this.agent.patrolPointInterests[j].interestValue += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// First setup pass. For each agent in agentListWithBackups other than this one (compared by
	/// agentID) that RelList does not already hold, it adds a Neutral record with zero hate and
	/// passes the type to objectMult. The RelList scan keeps repeated calls from adding a second
	/// record for the same agent object. RelDic.Add throws if another agent already has a record
	/// under the same UID.
	/// </summary>
	public void SetupRelationshipList()
	{
		for (int i = 0; i < this.gc.agentListWithBackups.Count; i++)
		{
			if (this.gc.agentListWithBackups[i].agentID != this.agent.agentID)
			{
				bool flag = true;
				for (int j = 0; j < this.RelList.Count; j++)
				{
					if (this.RelList[j].agent == this.gc.agentListWithBackups[i])
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					Relationship relationship = new Relationship();
					relationship.agent = this.gc.agentListWithBackups[i];
					this.RelDic.Add(relationship.agent.UID, relationship);
					this.RelList.Add(relationship);
					relationship.relType = "Neutral";
					relationship.initialRelType = "Neutral";
					relationship.relHate = 0f;
					// Every relType change in this class is paired with an objectMult.SetRel call
					// for the same agent and type.
					this.agent.objectMult.SetRel(relationship.agent, relationship.relType);
				}
			}
		}
	}

	/// <summary>
	/// Reverse setup pass. For each agent this one knows, it makes sure that agent holds a Neutral
	/// record pointing back here. It walks RelList, so it has to run after SetupRelationshipList
	/// has filled it; together the two passes give every pair a record in each direction.
	/// </summary>
	public void SetupRelationshipList2()
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent != this.agent)
			{
				bool flag = true;
				for (int i = 0; i < relationship.agent.relationships.RelList.Count; i++)
				{
					if (relationship.agent.relationships.RelList[i].agent == this.agent)
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					Relationship relationship2 = new Relationship();
					relationship2.agent = this.agent;
					relationship2.relType = "Neutral";
					relationship2.initialRelType = "Neutral";
					relationship2.relHate = 0f;
					relationship.agent.relationships.RelList.Add(relationship2);
					// The reverse record is added to both of the other agent's collections,
					// keeping its RelList and RelDic in step.
					relationship.agent.relationships.RelDic.Add(this.agent.UID, relationship2);
					relationship.agent.objectMult.SetRel(this.agent, relationship2.relType);
				}
			}
		}
	}

	/// <summary>
	/// Makes this agent take over otherAgent's place in the relationship web. A player agent first
	/// saves its current records into backupAgent1 or backupAgent2 according to its player number.
	/// RelList and RelDic are then refilled from otherAgent's records. Finally, each qualifying
	/// agent's record toward this agent is overwritten field by field from its record toward
	/// otherAgent, so that agent now regards this one as it regarded otherAgent.
	/// </summary>
	public void CopyRelationships(Agent otherAgent)
	{
		if (this.agent.isPlayer > 0)
		{
			if (this.agent.isPlayer == 1)
			{
				// Clearing the backup before copying means the backup ends up holding exactly the
				// player's current records, with no leftovers from an earlier save.
				this.gc.backupAgent1.relationships.RelList.Clear();
				this.gc.backupAgent1.relationships.RelDic.Clear();
				foreach (Relationship relationship in this.RelList)
				{
					this.gc.backupAgent1.relationships.RelList.Add(relationship);
					this.gc.backupAgent1.relationships.RelDic.Add(relationship.agent.UID, relationship);
				}
			}
			else if (this.agent.isPlayer == 2)
			{
				this.gc.backupAgent2.relationships.RelList.Clear();
				this.gc.backupAgent2.relationships.RelDic.Clear();
				foreach (Relationship relationship2 in this.RelList)
				{
					this.gc.backupAgent2.relationships.RelList.Add(relationship2);
					this.gc.backupAgent2.relationships.RelDic.Add(relationship2.agent.UID, relationship2);
				}
			}
		}
		// Cleared only after the backup loops above, which read RelList.
		this.RelList.Clear();
		this.RelDic.Clear();
		foreach (Relationship relationship3 in otherAgent.relationships.RelList)
		{
			this.RelList.Add(relationship3);
			this.RelDic.Add(relationship3.agent.UID, relationship3);
			// For a player, records toward other players and toward hired agents are not taken
			// from otherAgent. They are swapped for the player's own records just saved to its
			// backup. The backup indexer throws if that saved set has no record for the UID.
			if (this.agent.isPlayer > 0 && this.agent != relationship3.agent && (relationship3.agent.isPlayer != 0 || relationship3.agent.employer != null))
			{
				this.RelList.Remove(relationship3);
				this.RelDic.Remove(relationship3.agent.UID);
				if (this.agent.isPlayer == 1)
				{
					this.RelList.Add(this.gc.backupAgent1.relationships.RelDic[relationship3.agent.UID]);
					this.RelDic.Add(relationship3.agent.UID, this.gc.backupAgent1.relationships.RelDic[relationship3.agent.UID]);
				}
				else if (this.agent.isPlayer == 2)
				{
					this.RelList.Add(this.gc.backupAgent2.relationships.RelDic[relationship3.agent.UID]);
					this.RelDic.Add(relationship3.agent.UID, this.gc.backupAgent2.relationships.RelDic[relationship3.agent.UID]);
				}
			}
		}
		using (List<Agent>.Enumerator enumerator2 = this.gc.agentListWithBackups.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				Agent agent = enumerator2.Current;
				bool flag = true;
				// For a player, its own followers and other players keep their current view of it.
				// Every other agent inherits otherAgent's standing.
				if (this.agent.isPlayer > 0)
				{
					if (agent.employer == this.agent || agent.isPlayer > 0)
					{
						flag = false;
					}
					else
					{
						flag = true;
					}
				}
				else if (agent.isPlayer == 0 && agent.employer == null)
				{
					// For a non-player, only unhired non-player agents inherit otherAgent's
					// standing.
					flag = true;
				}
				else
				{
					// When this agent is a non-player, any player or hired agent becomes mutually
					// Hateful with it, with 5 hate added each way, unless this agent is one of the
					// two backups. AddRelHate may reduce or cancel the added hate for LightAligned
					// pairs and player agents.
					flag = false;
					if (this.agent != this.gc.backupAgent1 && this.agent != this.gc.backupAgent2)
					{
						this.agent.relationships.SetRel(agent, "Hateful");
						this.agent.relationships.AddRelHate(agent, 5);
						agent.relationships.SetRel(this.agent, "Hateful");
						agent.relationships.AddRelHate(this.agent, 5);
					}
				}
				// This agent itself, otherAgent, both backups and agents tied to a rescue quest
				// are never rewritten.
				if (agent != this.agent && agent != otherAgent && flag && agent != this.gc.backupAgent1 && agent != this.gc.backupAgent2 && agent.rescueForQuest == null)
				{
					// Both indexers throw if the agent lacks a record for this agent or for
					// otherAgent. This relies on the setup passes having created records in both
					// directions.
					Relationship relationship4 = agent.relationships.RelDic[this.agent.UID];
					Relationship relationship5 = agent.relationships.RelDic[otherAgent.UID];
					// objectMult is told the new type before the fields are copied. The copy that
					// follows carries over type, hate, strikes, last-seen data, sight caches and
					// per-pair flags such as didAnger and saidStrike1, so the agent continues from
					// exactly where it stood with otherAgent.
					agent.objectMult.SetRel(this.agent, relationship5.relType);
					relationship4.relType = relationship5.relType;
					relationship4.initialRelType = relationship5.initialRelType;
					relationship4.relBeforeRage = relationship5.relBeforeRage;
					relationship4.relHate = relationship5.relHate;
					relationship4.relHateBeforeRage = relationship5.relHateBeforeRage;
					relationship4.relBeforeRageOtherAgent = relationship5.relBeforeRageOtherAgent;
					relationship4.relStrikes = relationship5.relStrikes;
					relationship4.lastSawPosition = relationship5.lastSawPosition;
					relationship4.lastSawAngle = relationship5.lastSawAngle;
					relationship4.annoyedCountdown = relationship5.annoyedCountdown;
					relationship4.distance = relationship5.distance;
					relationship4.hasLOS = relationship5.hasLOS;
					relationship4.hasLOS360 = relationship5.hasLOS360;
					relationship4.checkedLOS = relationship5.checkedLOS;
					relationship4.checkedLOS360 = relationship5.checkedLOS360;
					relationship4.didLOS360Check = relationship5.didLOS360Check;
					relationship4.LOS360CheckResult = relationship5.LOS360CheckResult;
					relationship4.didDeadBodySearch = relationship5.didDeadBodySearch;
					relationship4.sawProjectileWeapon = relationship5.sawProjectileWeapon;
					relationship4.saidStrike1 = relationship5.saidStrike1;
					relationship4.saidStrike2 = relationship5.saidStrike2;
					relationship4.didAnger = relationship5.didAnger;
					relationship4.sawUnderBox = relationship5.sawUnderBox;
					relationship4.hitNumberOfTimes = relationship5.hitNumberOfTimes;
					relationship4.hitNumberOfTimesInCombat = relationship5.hitNumberOfTimesInCombat;
					relationship4.damageDone = relationship5.damageDone;
					relationship4.canBeSetBack = relationship5.canBeSetBack;
					relationship4.toldJoke = relationship5.toldJoke;
				}
			}
		}
	}

	/// <summary>
	/// Reverse of the player branch of CopyRelationships. It reloads this player's records from
	/// backupAgent1 or backupAgent2, then rewrites each unhired non-player agent's record toward
	/// this agent from its record toward the backup. An isPlayer other than 1 or 2 leaves both
	/// collections empty. In the rewrite loop, any value other than 1 reads from backupAgent2.
	/// </summary>
	public void RestoreBackupRelationships(Agent otherAgent)
	{
		this.RelList.Clear();
		this.RelDic.Clear();
		if (this.agent.isPlayer == 1)
		{
			foreach (Relationship relationship in this.gc.backupAgent1.relationships.RelList)
			{
				this.RelList.Add(relationship);
				this.RelDic.Add(relationship.agent.UID, relationship);
			}
		}
		else if (this.agent.isPlayer == 2)
		{
			foreach (Relationship relationship2 in this.gc.backupAgent2.relationships.RelList)
			{
				this.RelList.Add(relationship2);
				this.RelDic.Add(relationship2.agent.UID, relationship2);
			}
		}
		using (List<Agent>.Enumerator enumerator2 = this.gc.agentListWithBackups.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				Agent agent = enumerator2.Current;
				// Skips this agent itself, otherAgent, the backups, this player's employees, all
				// players and agents tied to a rescue quest. These are the same agents that
				// CopyRelationships leaves out for a player.
				if (agent != this.agent && agent != otherAgent && agent != this.gc.backupAgent1 && agent != this.gc.backupAgent2 && agent.employer != this.agent && agent.isPlayer == 0 && agent.rescueForQuest == null)
				{
					// Throws if the agent has no record for this agent or for the backup agent.
					Relationship relationship3 = agent.relationships.RelDic[this.agent.UID];
					Relationship relationship4;
					if (this.agent.isPlayer == 1)
					{
						relationship4 = agent.relationships.RelDic[this.gc.backupAgent1.UID];
					}
					else
					{
						relationship4 = agent.relationships.RelDic[this.gc.backupAgent2.UID];
					}
					agent.objectMult.SetRel(this.agent, relationship4.relType);
					relationship3.relType = relationship4.relType;
					relationship3.initialRelType = relationship4.initialRelType;
					relationship3.relBeforeRage = relationship4.relBeforeRage;
					relationship3.relHate = relationship4.relHate;
					relationship3.relHateBeforeRage = relationship4.relHateBeforeRage;
					relationship3.relBeforeRageOtherAgent = relationship4.relBeforeRageOtherAgent;
					relationship3.relStrikes = relationship4.relStrikes;
					relationship3.lastSawPosition = relationship4.lastSawPosition;
					relationship3.lastSawAngle = relationship4.lastSawAngle;
					relationship3.annoyedCountdown = relationship4.annoyedCountdown;
					relationship3.distance = relationship4.distance;
					relationship3.hasLOS = relationship4.hasLOS;
					relationship3.hasLOS360 = relationship4.hasLOS360;
					relationship3.checkedLOS = relationship4.checkedLOS;
					relationship3.checkedLOS360 = relationship4.checkedLOS360;
					relationship3.didLOS360Check = relationship4.didLOS360Check;
					relationship3.LOS360CheckResult = relationship4.LOS360CheckResult;
					relationship3.didDeadBodySearch = relationship4.didDeadBodySearch;
					relationship3.sawProjectileWeapon = relationship4.sawProjectileWeapon;
					relationship3.saidStrike1 = relationship4.saidStrike1;
					relationship3.saidStrike2 = relationship4.saidStrike2;
					relationship3.didAnger = relationship4.didAnger;
					relationship3.sawUnderBox = relationship4.sawUnderBox;
					relationship3.hitNumberOfTimes = relationship4.hitNumberOfTimes;
					relationship3.hitNumberOfTimesInCombat = relationship4.hitNumberOfTimesInCombat;
					relationship3.damageDone = relationship4.damageDone;
					relationship3.canBeSetBack = relationship4.canBeSetBack;
					relationship3.toldJoke = relationship4.toldJoke;
				}
			}
		}
	}

	/// <summary>
	/// Copies otherAgent's identity onto this agent: ownership, prison escape state, starting
	/// chunk, sector and position through the Network-prefixed setters, default goal, patrol data
	/// and interests. It also copies appearance fields, facial hair visibility, the default head
	/// armor and health. interests and patrolPointInterests are assigned directly from otherAgent
	/// rather than rebuilt.
	/// </summary>
	public void CopyImportantStats(Agent otherAgent)
	{
		this.agent.ownerID = otherAgent.ownerID;
		this.agent.prisonEscape = otherAgent.prisonEscape;
		this.agent.NetworkstartingChunk = otherAgent.startingChunk;
		this.agent.NetworkstartingSector = otherAgent.startingSector;
		this.agent.NetworkstartingPosition = otherAgent.startingPosition;
		this.agent.startingAngle = otherAgent.startingAngle;
		this.agent.defaultGoal = otherAgent.defaultGoal;
		this.agent.patrolNum = otherAgent.patrolNum;
		this.agent.totalPatrolPoints = otherAgent.totalPatrolPoints;
		this.agent.interests = otherAgent.interests;
		this.agent.patrolPointInterests = otherAgent.patrolPointInterests;
		this.agent.curPatrolPoint = otherAgent.curPatrolPoint;
		this.agent.agentHitboxScript.skinColor = otherAgent.agentHitboxScript.skinColor;
		this.agent.agentHitboxScript.hairColor = otherAgent.agentHitboxScript.hairColor;
		this.agent.agentHitboxScript.facialHairColor = otherAgent.agentHitboxScript.facialHairColor;
		this.agent.agentHitboxScript.bodyColor = otherAgent.agentHitboxScript.bodyColor;
		this.agent.agentHitboxScript.legsColor = otherAgent.agentHitboxScript.legsColor;
		this.agent.agentHitboxScript.hairType = otherAgent.agentHitboxScript.hairType;
		this.agent.agentHitboxScript.facialHairType = otherAgent.agentHitboxScript.facialHairType;
		this.agent.agentHitboxScript.headPieceType = otherAgent.agentHitboxScript.headPieceType;
		this.agent.agentHitboxScript.canHaveFacialHair = otherAgent.agentHitboxScript.canHaveFacialHair;
		this.agent.agentHitboxScript.cantShowHairUnderHeadPiece = otherAgent.agentHitboxScript.cantShowHairUnderHeadPiece;
		this.agent.inventory.defaultArmorHead = otherAgent.inventory.defaultArmorHead;
		// Facial hair objects copy otherAgent's own active flag (activeSelf), not whether they
		// appear in the hierarchy.
		this.agent.agentHitboxScript.facialHair.gameObject.SetActive(otherAgent.agentHitboxScript.facialHair.gameObject.activeSelf);
		this.agent.agentHitboxScript.facialHairWB.gameObject.SetActive(otherAgent.agentHitboxScript.facialHairWB.gameObject.activeSelf);
		// Rebuilds the eight direction sprite names from otherAgent's agentName in the order N,
		// NE, E, SE, S, SW, W, NW. For example, agentName Cop gives CopN, CopNE and so on to
		// CopNW.
		this.agent.agentHitboxScript.agentBodyStrings.Clear();
		string text = string.Empty;
		for (int i = 0; i < 8; i++)
		{
			switch (i)
			{
			case 0:
				text = "N";
				break;
			case 1:
				text = "NE";
				break;
			case 2:
				text = "E";
				break;
			case 3:
				text = "SE";
				break;
			case 4:
				text = "S";
				break;
			case 5:
				text = "SW";
				break;
			case 6:
				text = "W";
				break;
			case 7:
				text = "NW";
				break;
			}
			this.agent.agentHitboxScript.agentBodyStrings.Add(otherAgent.agentName + text);
			this.agent.playerDir = "X";
			this.agent.objectSprite.RefreshRenderer();
		}
		this.agent.melee.realArm2.enabled = true;
		// hasSetup is set only after the body strings and colours are in place.
		this.agent.agentHitboxScript.hasSetup = true;
		// Health is copied through the networked setter. Only player agents restart the health bar
		// change.
		this.agent.Networkhealth = otherAgent.health;
		if (this.agent.isPlayer > 0)
		{
			this.agent.healthBar.StartChange();
		}
	}

	/// <summary>
	/// Treats the call as local, so on a client that is not the server it changes nothing.
	/// </summary>
	public void SetRel(Agent otherAgent, string newRel)
	{
		this.SetRel(otherAgent, newRel, false);
	}

	/// <summary>
	/// Applies only on the server, or when the call is marked as coming from the server. For each
	/// matching record it updates objectMult, records an anger stat and dirties walls when needed,
	/// stores the new type and lets CancelJob drop any job tied to that player. The anger and wall
	/// checks compare against the old relType, so they must run before the assignment.
	/// </summary>
	public void SetRel(Agent otherAgent, string newRel, bool cameFromServer)
	{
		if (this.gc.serverPlayer || cameFromServer)
		{
			foreach (Relationship relationship in this.RelList)
			{
				if (relationship.agent == otherAgent)
				{
					this.agent.objectMult.SetRel(otherAgent, newRel);
					// An anger stat is counted only when a player is newly moved into Hateful or
					// Annoyed after loading has completed, and only once per record, guarded by
					// didAnger.
					if (otherAgent.isPlayer > 0 && ((newRel == "Hateful" || newRel == "Annoyed") && relationship.relType != newRel && this.gc.loadComplete && !relationship.didAnger))
					{
						this.AddToAngerStat(otherAgent, relationship);
					}
					// Walls are dirtied only on a change into Hateful. LastSaw treats dirtied
					// walls as a reason to run a fresh line-of-sight test instead of reusing the
					// cached one.
					if (newRel == "Hateful" && relationship.relType != newRel)
					{
						this.gc.tileInfo.DirtyWalls();
					}
					relationship.relType = newRel;
					this.CancelJob(otherAgent, newRel);
				}
			}
		}
	}

	/// <summary>
	/// Sets both the current and the initial type. Unlike SetRel, it has no server check, no anger
	/// stat, no wall dirtying and no job cancel. The starting rules in SetupRelationshipOriginal
	/// use it.
	/// </summary>
	public void SetRelInitial(Agent otherAgent, string newRel)
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent == otherAgent)
			{
				this.agent.objectMult.SetRel(otherAgent, newRel);
				relationship.relType = newRel;
				relationship.initialRelType = newRel;
			}
		}
	}

	/// <summary>
	/// Counts a player angering this agent at most once per record: didAnger guards the counter,
	/// and only local players count. stats.angered is indexed by player number, so player 1
	/// increments slot 1. If the agent's starting chunk has a final quest with a non-empty type,
	/// that quest is also marked as angered for the player, unless this agent is a player or
	/// knocked out.
	/// </summary>
	private void AddToAngerStat(Agent otherAgent, Relationship rel)
	{
		if (!this.agent.dead && !rel.didAnger && otherAgent.localPlayer)
		{
			rel.didAnger = true;
			this.gc.stats.angered[otherAgent.isPlayer]++;
			if (this.agent.startingChunkReal != null && this.agent.startingChunkReal.finalQuest != null && this.agent.isPlayer == 0 && otherAgent.isPlayer != 0 && !this.agent.knockedOut && this.agent.startingChunkReal.finalQuest.questType != string.Empty)
			{
				this.agent.startingChunkReal.finalQuest.angeredOnQuest[otherAgent.isPlayer] = true;
			}
		}
	}

	/// <summary>
	/// Server only. Sets this agent's current and initial type toward everyone else, lets CancelJob
	/// react, and updates objectMult. The dead check sits inside the loop, so a dead agent changes
	/// nothing.
	/// </summary>
	public void SetAllRel(string newRel)
	{
		if (!this.gc.serverPlayer)
		{
			return;
		}
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent != this.agent && !this.agent.dead)
			{
				relationship.relType = newRel;
				relationship.initialRelType = newRel;
				this.CancelJob(relationship.agent, newRel);
				this.agent.objectMult.SetRel(relationship.agent, newRel);
			}
		}
	}

	/// <summary>
	/// Mirror of SetAllRel: it changes how every other agent regards this one. It does this by
	/// finding, in each known agent's list, the records that point back here and setting them
	/// through that agent's objectMult and CancelJob.
	/// </summary>
	public void SetAllRel2(string newRel)
	{
		if (!this.gc.serverPlayer)
		{
			return;
		}
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent != this.agent && !this.agent.dead)
			{
				foreach (Relationship relationship2 in relationship.agent.relationships.RelList)
				{
					if (relationship2.agent == this.agent)
					{
						relationship.agent.objectMult.SetRel(this.agent, newRel);
						relationship2.relType = newRel;
						relationship2.initialRelType = newRel;
						relationship.agent.relationships.CancelJob(this.agent, newRel);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the type toward otherAgent, or null. Before loading completes it scans RelList;
	/// after that it uses RelDic and turns a missing UID into null through the catch. Asking about
	/// this agent itself, or about a null agent after loading, also returns null.
	/// </summary>
	public string GetRel(Agent otherAgent)
	{
		if (!this.gc.loadComplete)
		{
			for (int i = 0; i < this.RelList.Count; i++)
			{
				if (this.RelList[i].agent == otherAgent)
				{
					return this.RelList[i].relType;
				}
			}
			return null;
		}
		if (otherAgent != null)
		{
			if (this.agent.UID != otherAgent.UID)
			{
				try
				{
					return this.RelDic[otherAgent.UID].relType;
				}
				catch
				{
					return null;
				}
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Returns the first record whose agent matches, or null. Unlike the RelDic indexers elsewhere,
	/// it never throws for an unknown agent.
	/// </summary>
	public Relationship GetRelationship(Agent otherAgent)
	{
		for (int i = 0; i < this.RelList.Count; i++)
		{
			if (this.RelList[i].agent == otherAgent)
			{
				return this.RelList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Sets hate to newHate and re-derives the type. Once hate is 5 or more it can only be raised:
	/// with relHate 7, a call with 5 is ignored but a call with 9 applies. With relHate 3, any
	/// value applies, including lowering it. Dead agents keep their values.
	/// </summary>
	public void SetRelHate(Agent otherAgent, int newHate)
	{
		if (this.agent.dead)
		{
			return;
		}
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent == otherAgent && (relationship.relHate < 5f || newHate >= relationship.relHate))
			{
				relationship.relHate = (float)newHate;
				this.DetermineRel(otherAgent);
			}
		}
	}

	/// <summary>
	/// Adds hate, except for dead agents and in Tutorial or HomeBase levels. If either side's
	/// record is LightAligned, the amount is divided by 3 with integer division, so 5 becomes 1 and
	/// 2 becomes 0. For a player agent the amount is 0 unless the other agent is already Hateful
	/// toward it. Indexing otherAgent's RelDic throws if that agent has no record for this one.
	/// </summary>
	public void AddRelHate(Agent otherAgent, int addedHate)
	{
		if (this.agent.dead || this.gc.levelType == "Tutorial" || this.gc.levelType == "HomeBase")
		{
			return;
		}
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent == otherAgent)
			{
				int num = addedHate;
				Relationship relationship2 = otherAgent.relationships.RelDic[this.agent.UID];
				if (relationship.relType == "LightAligned" || relationship2.relType == "LightAligned")
				{
					num /= 3;
				}
				if (relationship2.relType != "Hateful" && this.agent.isPlayer > 0)
				{
					num = 0;
				}
				relationship.relHate += (float)num;
				this.DetermineRel(otherAgent);
			}
		}
	}

	/// <summary>
	/// Overwrites hate toward every other agent, without the rule in SetRelHate that keeps hate of
	/// 5 or more from being lowered, and re-derives each type.
	/// </summary>
	public void SetAllRelHate(int newHate)
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent != this.agent && !this.agent.dead)
			{
				relationship.relHate = (float)newHate;
				this.DetermineRel(relationship.agent);
			}
		}
	}

	/// <summary>
	/// Writes newHate into every record held by each agent this one knows, and does nothing while
	/// this agent is dead.
	/// </summary>
	public void SetAllRelHate2(int newHate)
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent != this.agent && !this.agent.dead)
			{
				foreach (Relationship relationship2 in relationship.agent.relationships.RelList)
				{
					relationship2.relHate = (float)newHate;
					this.DetermineRel(relationship.agent);
				}
			}
		}
	}

	/// <summary>
	/// Sets the strike count directly and re-derives the type. DetermineRel reacts at exactly 1
	/// strike, exactly 2 strikes, and 3 or more.
	/// </summary>
	public void SetStrikes(Agent otherAgent, int newStrikes)
	{
		if (this.agent.dead)
		{
			return;
		}
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent == otherAgent)
			{
				relationship.relStrikes = (float)newStrikes;
				this.DetermineRel(otherAgent);
			}
		}
	}

	/// <summary>
	/// Adds strikes. For LightAligned records the amount is halved with integer division, so 1
	/// strike becomes 0 and 3 become 1.
	/// </summary>
	public void AddStrikes(Agent otherAgent, int numStrikes)
	{
		if (this.agent.dead)
		{
			return;
		}
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent == otherAgent)
			{
				int num = numStrikes;
				if (relationship.relType == "LightAligned")
				{
					num /= 2;
				}
				relationship.relStrikes += (float)num;
				this.DetermineRel(otherAgent);
			}
		}
	}

	/// <summary>
	/// Returns hate toward otherAgent, or 0 when no record matches, so an unknown agent reads as
	/// not hated.
	/// </summary>
	public float GetRelHate(Agent otherAgent)
	{
		using (List<Relationship>.Enumerator enumerator = this.RelList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Relationship relationship = enumerator.Current;
				if (relationship.agent == otherAgent)
				{
					return relationship.relHate;
				}
			}
		}
		return 0f;
	}

	/// <summary>
	/// Returns the strike count toward otherAgent, or 0 when no record matches.
	/// </summary>
	public float GetStrikes(Agent otherAgent)
	{
		foreach (Relationship relationship in this.RelList)
		{
			if (relationship.agent == otherAgent)
			{
				return relationship.relStrikes;
			}
		}
		return 0f;
	}

	/// <summary>
	/// Applies starting relationships between this agent and otherAgent from agent names, owner
	/// IDs, chunks and traits. Most rules set both directions with SetRelInitial; hostile pairs
	/// also get hate through SetRelHate, normally 5 and 25 for Hologram. Rules run in order, and a
	/// later rule can overwrite an earlier one. Two players are made Aligned and the method returns
	/// at once. The trait rules at the end read the current type, so they only apply when the
	/// record is still Neutral at that point.
	/// </summary>
	public void SetupRelationshipOriginal(Agent otherAgent)
	{
		if (this.agent.isPlayer > 0 && otherAgent.isPlayer > 0)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			return;
		}
		// Bartenders, Shopkeepers and owned OfficeDrones give Gorilla, ShapeShifter and WerewolfB
		// two strikes unless they are Likeable. A transforming agent is exempt only when this
		// agent holds a quest giver, quest ender or rescue role.
		if (this.agent.agentName == "Bartender" && (otherAgent.agentName == "Gorilla" || otherAgent.agentName == "ShapeShifter" || otherAgent.agentName == "WerewolfB") && !otherAgent.statusEffects.hasTrait("Likeable") && (!otherAgent.transforming || (this.agent.questGiverQuest == null && this.agent.questEnderQuest == null && this.agent.rescueForQuest == null)))
		{
			// Two strikes make DetermineRel move a Neutral record to Annoyed.
			this.SetStrikes(otherAgent, 2);
		}
		if (this.agent.agentName == "Cop")
		{
			if (otherAgent.agentName == "Cop")
			{
				// Cop and Cop2 agents are Aligned with each other and among themselves, in both
				// directions.
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			else if (otherAgent.agentName == "Cop2")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
		}
		if (this.agent.agentName == "Cop2")
		{
			if (otherAgent.agentName == "Cop2")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			if (otherAgent.agentName == "Cop")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
		}
		// Firefighters ally with each other.
		if (this.agent.agentName == "Firefighter" && otherAgent.agentName == "Firefighter")
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		if (this.agent.agentName == "Shopkeeper" && (otherAgent.agentName == "Gorilla" || otherAgent.agentName == "ShapeShifter" || otherAgent.agentName == "WerewolfB") && !otherAgent.statusEffects.hasTrait("Likeable") && (!otherAgent.transforming || (this.agent.questGiverQuest == null && this.agent.questEnderQuest == null && this.agent.rescueForQuest == null)))
		{
			this.SetStrikes(otherAgent, 2);
		}
		if (this.agent.agentName == "OfficeDrone" && this.agent.ownerID > 0 && (otherAgent.agentName == "Gorilla" || otherAgent.agentName == "ShapeShifter" || otherAgent.agentName == "WerewolfB") && !otherAgent.statusEffects.hasTrait("Likeable") && (!otherAgent.transforming || (this.agent.questGiverQuest == null && this.agent.questEnderQuest == null && this.agent.rescueForQuest == null)))
		{
			this.SetStrikes(otherAgent, 2);
		}
		if (this.agent.agentName == "Scientist" && otherAgent.agentName == "Gorilla")
		{
			// Scientists and Gorillas start mutually Hateful with hate 5. The same pair is handled
			// again from the Gorilla side below, so the result is the same whichever agent calls.
			this.SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
			this.SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(this.agent, 5);
		}
		if (this.agent.agentName == "Gorilla")
		{
			if (otherAgent.agentName == "Gorilla")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			}
			if (otherAgent.agentName == "Scientist")
			{
				this.SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
				this.SetRelHate(otherAgent, 5);
				otherAgent.relationships.SetRelHate(this.agent, 5);
			}
		}
		if (this.agent.agentName == "Slave" && otherAgent.agentName == "Slave" && otherAgent.startingChunk == this.agent.startingChunk)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		// A Slave and a Slavemaster from the same chunk: the slave is Submissive toward the
		// master, the master is Aligned toward the slave, and the master is added once to the
		// slave's slaveOwners. The next block does the same with the roles reversed.
		if (this.agent.agentName == "Slave" && otherAgent.agentName == "Slavemaster" && otherAgent.startingChunk == this.agent.startingChunk)
		{
			this.SetRelInitial(otherAgent, "Submissive");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			if (!this.agent.slaveOwners.Contains(otherAgent))
			{
				this.agent.slaveOwners.Add(otherAgent);
			}
		}
		if (this.agent.agentName == "Slavemaster" && otherAgent.agentName == "Slave" && otherAgent.startingChunk == this.agent.startingChunk)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Submissive");
			if (!otherAgent.slaveOwners.Contains(this.agent))
			{
				otherAgent.slaveOwners.Add(this.agent);
			}
		}
		// Prostitute and Pimp: the Prostitute is Submissive toward the Pimp, and the Pimp stays
		// Neutral toward her.
		if (this.agent.agentName == "Prostitute" && otherAgent.agentName == "Pimp")
		{
			this.SetRelInitial(otherAgent, "Submissive");
			otherAgent.relationships.SetRelInitial(this.agent, "Neutral");
		}
		if (this.agent.agentName == "Pimp" && otherAgent.agentName == "Prostitute")
		{
			this.SetRelInitial(otherAgent, "Neutral");
			otherAgent.relationships.SetRelInitial(this.agent, "Submissive");
		}
		if (this.agent.agentName == "Gangbanger")
		{
			if (otherAgent.agentName == "Gangbanger")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
				// The first same-chunk gang partner met while this agent has gang 0 starts a new
				// gang number from the static Agent.gangCount and assigns it to both agents. For
				// example, gangCount 2 becomes 3 and both get gang 3. Once gang is non-zero, this
				// agent's later partners are not reassigned here.
				if (this.agent.gang == 0 && this.agent.startingChunk == otherAgent.startingChunk)
				{
					Agent.gangCount++;
					this.agent.gang = Agent.gangCount;
					otherAgent.gang = Agent.gangCount;
				}
			}
			else if (otherAgent.agentName == "GangbangerB")
			{
				// The two gang types start mutually Hateful with hate 5 from either side.
				this.SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
				this.SetRelHate(otherAgent, 5);
				otherAgent.relationships.SetRelHate(this.agent, 5);
			}
		}
		if (this.agent.agentName == "GangbangerB")
		{
			if (otherAgent.agentName == "GangbangerB")
			{
				this.SetRelInitial(otherAgent, "Aligned");
				otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
				if (this.agent.gang == 0 && this.agent.startingChunk == otherAgent.startingChunk)
				{
					Agent.gangCount++;
					this.agent.gang = Agent.gangCount;
					otherAgent.gang = Agent.gangCount;
				}
			}
			else if (otherAgent.agentName == "Gangbanger")
			{
				this.SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
				this.SetRelHate(otherAgent, 5);
				otherAgent.relationships.SetRelHate(this.agent, 5);
			}
		}
		// Bouncers and Guards ally with any owned agent from their own chunk.
		if (this.agent.agentName == "Bouncer" && otherAgent.startingChunk == this.agent.startingChunk && otherAgent.ownerID > 0)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		if (this.agent.agentName == "Guard" && otherAgent.startingChunk == this.agent.startingChunk && otherAgent.ownerID > 0)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		// Robots start mutually Hateful with players, with hate 5.
		if (this.agent.agentName == "Robot" && otherAgent.isPlayer > 0)
		{
			this.SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
			this.SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(this.agent, 5);
		}
		// ShapeShifters start mutually Hateful with enforcers.
		if (this.agent.agentName == "ShapeShifter" && otherAgent.enforcer)
		{
			this.SetRelInitial(otherAgent, "Hateful");
			otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
			this.SetRelHate(otherAgent, 5);
			otherAgent.relationships.SetRelHate(this.agent, 5);
		}
		// A Hologram becomes mutually Hateful, with hate 25, with any non-player agent that is not
		// Aligned, LightAligned or Submissive toward at least one player. One such bond with any
		// player spares that agent.
		if (this.agent.agentName == "Hologram" && otherAgent.isPlayer == 0)
		{
			bool flag = true;
			for (int i = 0; i < this.gc.playerAgentList.Count; i++)
			{
				string rel = otherAgent.relationships.GetRel(this.gc.playerAgentList[i]);
				if (rel == "Aligned" || rel == "LightAligned" || rel == "Submissive")
				{
					flag = false;
				}
			}
			if (flag)
			{
				this.SetRelInitial(otherAgent, "Hateful");
				otherAgent.relationships.SetRelInitial(this.agent, "Hateful");
				this.SetRelHate(otherAgent, 25);
				otherAgent.relationships.SetRelHate(this.agent, 25);
			}
		}
		// An object agent allies with the owner of the object it is assigned to, when that owner
		// ID is positive.
		if (this.agent.agentName == "ObjectAgent" && this.agent.assignedObjectReal != null && this.agent.assignedObjectReal.owner == otherAgent.ownerID && otherAgent.ownerID > 0)
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
		}
		// Agents that share a positive owner ID, and either the same chunk or the same non-zero
		// sector, become Aligned unless this agent already holds Hateful. The other agent then
		// copies this agent's stance toward each player where its own is empty or Neutral: Aligned
		// stays Aligned, and Hateful becomes Annoyed.
		if (this.agent.ownerID == otherAgent.ownerID && otherAgent.ownerID > 0 && (this.agent.startingChunk == otherAgent.startingChunk || (this.agent.startingSector == otherAgent.startingSector && this.agent.startingSector != 0)) && this.GetRel(otherAgent) != "Hateful")
		{
			this.SetRelInitial(otherAgent, "Aligned");
			otherAgent.relationships.SetRelInitial(this.agent, "Aligned");
			for (int j = 0; j < this.gc.playerAgentList.Count; j++)
			{
				string rel2 = otherAgent.relationships.GetRel(this.gc.playerAgentList[j]);
				if ((rel2 == string.Empty || rel2 == "Neutral") && (this.GetRel(this.gc.playerAgentList[j]) == "Aligned" || this.GetRel(this.gc.playerAgentList[j]) == "Hateful"))
				{
					if (this.GetRel(this.gc.playerAgentList[j]) == "Aligned")
					{
						otherAgent.relationships.SetRelInitial(this.gc.playerAgentList[j], "Aligned");
					}
					if (this.GetRel(this.gc.playerAgentList[j]) == "Hateful")
					{
						otherAgent.relationships.SetRelInitial(this.gc.playerAgentList[j], "Annoyed");
					}
				}
			}
		}
		// Only the Hobo's side changes: it becomes LightAligned toward an agent with
		// GenericAgentsAligned.
		if (this.agent.statusEffects.hasTrait("GenericAgentsAligned") && otherAgent.agentName == "Hobo")
		{
			otherAgent.relationships.SetRelInitial(this.agent, "LightAligned");
		}
		// A Likeable agent becomes Friendly with a still-Neutral agent, unless that agent has
		// modProtectsProperty 1 and dontLeavePost false. The method ends here, so the Unlikeable
		// and Suspicious rules below are skipped.
		if (this.GetRel(otherAgent) == "Neutral" && ((this.agent.modProtectsProperty != 1 || this.agent.dontLeavePost) && otherAgent.statusEffects.hasTrait("Likeable")))
		{
			this.SetRelInitial(otherAgent, "Friendly");
			return;
		}
		// An Unlikeable agent gets one strike from a still-Neutral agent, and the method ends.
		if (this.GetRel(otherAgent) == "Neutral" && otherAgent.statusEffects.hasTrait("Unlikeable"))
		{
			this.SetStrikes(otherAgent, 1);
			return;
		}
		// Owned Shopkeepers, Bartenders and OfficeDrones give Suspicious Neutral agents two
		// strikes.
		if ((this.agent.agentName == "Shopkeeper" || this.agent.agentName == "Bartender" || this.agent.agentName == "OfficeDrone") && this.GetRel(otherAgent) == "Neutral" && otherAgent.statusEffects.hasTrait("Suspicious") && this.agent.ownerID > 0)
		{
			this.SetStrikes(otherAgent, 2);
		}
	}

	/// <summary>
	/// Re-derives relType after a change to hate or strikes, and throws if RelDic lacks
	/// otherAgent's UID. Strikes act first, on Neutral, Friendly and Annoyed records. Hate then
	/// decides: negative hate gives Friendly (Neutral when Annoyed), 5 or more gives Hateful, and
	/// positive hate turns Neutral or Friendly into Annoyed. Aligned, Submissive and Hateful
	/// records are left alone, and LightAligned changes only when hate reaches 5.
	/// </summary>
	public void DetermineRel(Agent otherAgent)
	{
		Relationship relationship = this.RelDic[otherAgent.UID];
		string relType = relationship.relType;
		float relHate = relationship.relHate;
		float relStrikes = relationship.relStrikes;
		if (relType == "Neutral" || relType == "Friendly" || relType == "Annoyed")
		{
			if (relStrikes >= 3f)
			{
				// Three or more strikes turn into hate. A Neutral record with 3 strikes and 0 hate
				// reaches 5, and the hate check below makes it Hateful. The strike count stays as
				// it is, so each later call here adds another 5.
				relationship.relHate += 5f;
				relHate = relationship.relHate;
			}
			else if (relStrikes == 1f && !relationship.saidStrike1)
			{
				relationship.saidStrike1 = true;
				// The spoken reaction needs a loaded level, a non-player agent, neither agent
				// freshly spawned and no Battle goal. saidStrike1 is set even when the reaction is
				// skipped, so it does not play later.
				if (this.gc.loadComplete && this.agent.isPlayer == 0 && !otherAgent.justSpawned && !this.agent.justSpawned && this.agent.brain.Goals[0].goalName != "Battle")
				{
					if (!this.agent.SomeoneSaying("Strike1"))
					{
						this.agent.SayDialogue("Strike1");
						this.gc.audioHandler.Play(this.agent, "AgentAnnoyed");
					}
					this.agent.movement.RotateToObject(otherAgent.go);
					// An active search indicator is cleared: a static one is replaced with NoAnim,
					// and a moving one is flagged to switch to NoAnim.
					if (this.agent.stateIndicator != null)
					{
						if (this.agent.stateIndicator.curAnim == "SearchStatic")
						{
							this.gc.spawnerMain.SpawnStateIndicator(this.agent, "NoAnim");
						}
						else if (this.agent.stateIndicator.curAnim == "Search")
						{
							this.agent.stateIndicator.setSearchToNoAnim = true;
						}
					}
				}
			}
			else if (relStrikes == 2f)
			{
				// Two strikes make a Neutral or Friendly record Annoyed through SetRel, with all
				// of SetRel's side effects.
				if (relType != "Annoyed")
				{
					this.SetRel(otherAgent, "Annoyed");
				}
				// The Strike2 line is spoken only while annoyedCountdown is exactly 10.
				// ProtectOwnedLight lowers it by 0.1 per call, so after one such call this
				// reaction no longer fires.
				if (this.gc.loadComplete && relationship.annoyedCountdown == 10f && !relationship.saidStrike2)
				{
					relationship.saidStrike2 = true;
					if (this.agent.isPlayer == 0 && !otherAgent.justSpawned && !this.agent.justSpawned && this.agent.brain.Goals[0].goalName != "Battle")
					{
						if (!this.agent.SomeoneSaying("Strike2") && !this.agent.SomeoneSaying("Strike2Owner") && !this.agent.SomeoneSaying("AnnoyedGetOut"))
						{
							// Owners that have not fled use the Strike2Owner line instead of
							// Strike2. The agent also turns toward the offender and cantSleep is
							// set.
							if (this.agent.ownerID > 0 && !this.agent.hasFled)
							{
								this.agent.SayDialogue("Strike2Owner");
							}
							else
							{
								this.agent.SayDialogue("Strike2");
							}
							this.gc.audioHandler.Play(this.agent, "AgentAnnoyed");
						}
						this.agent.movement.RotateToObject(otherAgent.go);
						this.agent.cantSleep = true;
						if (this.agent.stateIndicator != null)
						{
							if (this.agent.stateIndicator.curAnim == "SearchStatic")
							{
								this.gc.spawnerMain.SpawnStateIndicator(this.agent, "NoAnim");
							}
							else if (this.agent.stateIndicator.curAnim == "Search")
							{
								this.agent.stateIndicator.setSearchToNoAnim = true;
							}
						}
					}
				}
			}
		}
		// Uses the relType and relHate read at the top (hate refreshed after the three-strike
		// bump), not the record. A change to Annoyed made just above therefore does not change
		// which branch runs here.
		if (relType == "Neutral")
		{
			if (relHate < 0f)
			{
				this.SetRel(otherAgent, "Friendly");
				return;
			}
			if (relHate >= 5f)
			{
				this.SetRel(otherAgent, "Hateful");
				return;
			}
			if (relHate > 0f)
			{
				this.SetRel(otherAgent, "Annoyed");
				return;
			}
		}
		else if (relType == "Friendly")
		{
			if (relHate < 0f)
			{
				this.SetRel(otherAgent, "Friendly");
				return;
			}
			if (relHate >= 5f)
			{
				this.SetRel(otherAgent, "Hateful");
				return;
			}
			if (relHate > 0f)
			{
				this.SetRel(otherAgent, "Annoyed");
				return;
			}
		}
		else if (relType == "Annoyed")
		{
			// The Annoyed branch does not return. After the hate checks, a record with fewer than
			// 1 strike is given 1 through SetStrikes, which runs DetermineRel again on the
			// possibly changed type.
			if (relHate < 0f)
			{
				this.SetRel(otherAgent, "Neutral");
			}
			else if (relHate >= 5f)
			{
				this.SetRel(otherAgent, "Hateful");
			}
			if (relStrikes < 1f)
			{
				this.SetStrikes(otherAgent, 1);
			}
		}
		else if (relType == "LightAligned" && relHate >= 5f)
		{
			this.SetRel(otherAgent, "Hateful");
		}
	}

	/// <summary>
	/// Runs when this agent turns Hateful toward a player and either has a job or is employed by
	/// that player. It then clears the job, stops following and working for that player, resets
	/// traversal and leaves the party. Other types and non-player targets change nothing.
	/// </summary>
	public void CancelJob(Agent otherAgent, string relType)
	{
		if ((this.agent.job != string.Empty || this.agent.employer == otherAgent) && otherAgent.isPlayer > 0 && relType == "Hateful")
		{
			this.agent.Networkjob = string.Empty;
			this.agent.jobBig = string.Empty;
			if (this.agent.following == otherAgent)
			{
				this.agent.following = null;
			}
			if (this.agent.employer == otherAgent)
			{
				this.agent.employer = null;
			}
			this.agent.SetTraversable(string.Empty);
			// LeaveParty receives this agent itself, and its body does not read the argument.
			this.LeaveParty(this.agent);
		}
	}

	/// <summary>
	/// Coroutine that waits one frame, then joins the party and sets the Follow job, with
	/// otherAgent as both the agent followed and the employer.
	/// </summary>
	public IEnumerator joinPartyDelay(Agent otherAgent)
	{
		yield return null;
		this.JoinParty(otherAgent);
		this.agent.Networkjob = "Follow";
		this.agent.following = otherAgent;
		this.agent.employer = otherAgent;
		this.agent.SetTraversable(string.Empty);
	}

	/// <summary>
	/// Applies follower stats and shares the leader's standing. Unless the agent came from a
	/// previous level and less than 5 seconds have passed since load, it sets halfEndurance (or
	/// halfEndurancePlus if the leader has FollowersExtraHealth), recomputes endurance and resets
	/// health to maximum after a delay. It then adjusts this agent's relations with every agent
	/// that is neither Hateful nor Aligned with it in either direction.
	/// </summary>
	public void JoinParty(Agent interactingAgent)
	{
		if (this.agent.npcFromPreviousLevel <= 0 || this.gc.timeSinceLoad >= 5f)
		{
			this.agent.settingNewHealth = true;
			if (interactingAgent != null)
			{
				if (interactingAgent.statusEffects.hasTrait("FollowersExtraHealth"))
				{
					this.agent.halfEndurancePlus = true;
				}
				else
				{
					this.agent.halfEndurance = true;
				}
			}
			else
			{
				this.agent.halfEndurance = true;
			}
			this.agent.SetEndurance(this.agent.enduranceStatMod);
			this.agent.StartCoroutine(this.agent.SetHealthDelay(this.agent.healthMax));
		}
		if (interactingAgent.aboveTheLaw)
		{
			this.agent.statusEffects.AddStatusEffect("AboveTheLaw");
		}
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent agent = this.gc.agentList[i];
			if (this.agent.relationships.GetRel(agent) != "Hateful" && agent.relationships.GetRel(this.agent) != "Hateful" && this.agent.relationships.GetRel(agent) != "Aligned" && agent.relationships.GetRel(this.agent) != "Aligned")
			{
				// For quest givers, Annoyed in either direction is reset to Neutral both ways.
				if (this.agent.questGiverQuest != null && (this.agent.relationships.GetRel(agent) == "Annoyed" || agent.relationships.GetRel(this.agent) == "Annoyed"))
				{
					this.agent.relationships.SetRel(agent, "Neutral");
					agent.relationships.SetRel(this.agent, "Neutral");
				}
				// Agents Friendly toward the leader become mutually Friendly with the follower.
				if (agent.relationships.GetRel(interactingAgent) == "Friendly")
				{
					this.agent.relationships.SetRel(agent, "Friendly");
					agent.relationships.SetRel(this.agent, "Friendly");
				}
				// If the follower is allied with the leader, agents that are Aligned or
				// LightAligned with the leader become mutually LightAligned with the follower.
				if (this.agent.relationships.GetRel(interactingAgent) == "Aligned" || this.agent.relationships.GetRel(interactingAgent) == "LightAligned")
				{
					if (agent.relationships.GetRel(interactingAgent) == "LightAligned")
					{
						this.agent.relationships.SetRel(agent, "LightAligned");
						agent.relationships.SetRel(this.agent, "LightAligned");
					}
					if (agent.relationships.GetRel(interactingAgent) == "Aligned")
					{
						this.agent.relationships.SetRel(agent, "LightAligned");
						agent.relationships.SetRel(this.agent, "LightAligned");
					}
				}
			}
		}
	}

	/// <summary>
	/// Undoes JoinParty. It clears both endurance flags, recomputes endurance and refreshes the
	/// health bar if present, drops AboveTheLaw, and returns every LightAligned bond of this agent
	/// to Neutral in both directions. Friendly bonds made on joining are kept.
	/// </summary>
	public void LeaveParty(Agent interactingAgent)
	{
		this.agent.halfEndurance = false;
		this.agent.halfEndurancePlus = false;
		this.agent.SetEndurance(this.agent.enduranceStatMod);
		if (this.agent.agentHealthBar != null)
		{
			this.agent.agentHealthBar.ChangeHealth();
		}
		if (this.agent.aboveTheLaw)
		{
			this.agent.statusEffects.RemoveStatusEffect("AboveTheLaw");
		}
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent agent = this.gc.agentList[i];
			if (this.agent.relationships.GetRel(agent) == "LightAligned")
			{
				this.agent.relationships.SetRel(agent, "Neutral");
				agent.relationships.SetRel(this.agent, "Neutral");
			}
		}
	}

	/// <summary>
	/// Writes the first matching record into arrayToFill[0]. If no record matches, the slot is left
	/// untouched and keeps whatever it held before.
	/// </summary>
	public void GetRelationship2(Agent otherAgent, Relationship[] arrayToFill)
	{
		for (int i = 0; i < this.RelList.Count; i++)
		{
			if (this.RelList[i].agent == otherAgent)
			{
				arrayToFill[0] = this.RelList[i];
				break;
			}
		}
	}

	/// <summary>
	/// Updates what this agent sees of otherAgent. It refreshes the distance and the hasLOS and
	/// hasLOS360 flags, stores the last-seen position and angle, and sends sightings to
	/// AlignmentCheck, DeadBodyCheck and property protection. The range test divides LOSRange by
	/// hardToSeeFromDistance, so an agent with a factor of 2 is seen only at half range.
	/// </summary>
	public void LastSaw(Agent otherAgent)
	{
		// If either agent is a prisoner, tracking continues only when both share the same prisoner
		// value and otherAgent is a player. Two non-prisoners always pass.
		if ((otherAgent.prisoner != 0 || this.agent.prisoner != 0) && (otherAgent.prisoner != this.agent.prisoner || otherAgent.isPlayer <= 0))
		{
			return;
		}
		bool sees = false;
		Relationship relationship = this.RelDic[otherAgent.UID];
		// The 360 cache is reset on each call, before the checks below may fill it again.
		relationship.didLOS360Check = false;
		relationship.LOS360CheckResult = false;
		relationship.distance = Vector2.Distance(this.agent.tr.position, otherAgent.tr.position);
		if (relationship.distance < this.agent.LOSRange / otherAgent.hardToSeeFromDistance && this.agent.movement.InVisionBounds(otherAgent) && !otherAgent.invisible && !otherAgent.ghost && (!otherAgent.underBox || relationship.sawUnderBox || otherAgent.walking))
		{
			// Agents in Battle, Flee or RobotFollow use the all-round test. If otherAgent's record
			// toward this agent already holds a 360 result, that result is reused. Otherwise the
			// test runs and its result is stored on this record, where otherAgent's own call can
			// reuse it.
			if (this.agent.mostRecentGoal == "Battle" || this.agent.mostRecentGoal == "Flee" || this.agent.mostRecentGoal == "RobotFollow")
			{
				bool sees360 = false;
				Relationship relationship2 = otherAgent.relationships.RelDic[this.agent.UID];
				if (relationship2.didLOS360Check && relationship2.LOS360CheckResult)
				{
					sees360 = true;
				}
				else if (relationship2.didLOS360Check && !relationship2.LOS360CheckResult)
				{
					sees360 = false;
				}
				else if (this.agent.movement.HasLOSObject360(otherAgent))
				{
					sees360 = true;
					relationship.didLOS360Check = true;
					relationship.LOS360CheckResult = true;
				}
				else
				{
					relationship.didLOS360Check = true;
					relationship.LOS360CheckResult = false;
				}
				if (sees360)
				{
					sees = true;
					relationship.hasLOS = true;
					relationship.hasLOS360 = true;
				}
			}
			else
			{
				// When neither agent has moved or turned across two stored angles, walls are not
				// dirtied, this agent was active last time and it is not haterated, the earlier
				// hasLOS result is reused instead of testing again.
				bool nothingMoved = this.agent.previousPosition == this.agent.tr.position && this.agent.previousAngle == this.agent.tr.eulerAngles.z && this.agent.previousPreviousAngle == this.agent.tr.eulerAngles.z && otherAgent.previousPosition == otherAgent.tr.position && otherAgent.previousAngle == otherAgent.tr.eulerAngles.z && otherAgent.previousPreviousAngle == otherAgent.tr.eulerAngles.z && !this.gc.tileInfo.wallsDirtied && this.agent.previousActiveState && !this.agent.haterated;
				if (nothingMoved && relationship.hasLOS)
				{
					sees = true;
				}
				if (!nothingMoved && this.agent.movement.HasLOSObjectNormal(otherAgent))
				{
					sees = true;
					relationship.hasLOS = true;
					relationship.hasLOS360 = false;
					// A haterated agent becomes mutually Hateful, with hate 5, with the first
					// living non-object agent it sees by a fresh test, and then the flag is
					// cleared.
					if (this.agent.haterated && !otherAgent.dead && !otherAgent.objectAgent)
					{
						this.SetRel(otherAgent, "Hateful");
						this.SetRelHate(otherAgent, 5);
						otherAgent.relationships.SetRel(this.agent, "Hateful");
						otherAgent.relationships.SetRelHate(this.agent, 5);
						this.agent.haterated = false;
					}
					// Once a hostile agent, or an Annoyed agent that is following, has spotted
					// someone under a box, sawUnderBox lets the range check above keep seeing
					// them.
					if (otherAgent.underBox && (relationship.relType == "Hateful" || (relationship.relType == "Annoyed" && this.agent.mostRecentGoal == "Follow")))
					{
						relationship.sawUnderBox = true;
					}
				}
			}
			if (otherAgent.objectAgent)
			{
				// A hostile agent also sees an object agent whose object blocks view or is a door,
				// using a normal line-of-sight test.
				if (relationship.relType == "Hateful" && (otherAgent.assignedObjectReal.blocksView || otherAgent.assignedObjectReal.objectName == "Door") && this.agent.movement.HasLOSObject(otherAgent, "Normal"))
				{
					sees = true;
					relationship.hasLOS = true;
					relationship.hasLOS360 = false;
				}
			}
			if (sees)
			{
				// Saved only when seen; other code can use this as the last-known position.
				relationship.lastSawPosition = otherAgent.tr.position;
				relationship.lastSawAngle = otherAgent.tr.eulerAngles.z;
				// Rioters skip the alignment, body and property reactions.
				if (!this.agent.rioter)
				{
					this.AlignmentCheck(otherAgent, relationship, false);
					this.DeadBodyCheck(otherAgent, relationship);
					TileData tileData = this.gc.tileInfo.GetTileData(otherAgent.tr.position);
					// Full protection applies when modProtectsProperty is 1, or when the other
					// agent stands on a prison tile outside its own starting chunk.
					if (!otherAgent.dead && (this.agent.modProtectsProperty == 1 || (tileData.prison > 0 && otherAgent.startingChunk != this.agent.startingChunk)))
					{
						this.ProtectOwned(otherAgent);
					}
				}
			}
		}
		// Light protection can run without sight when this agent is following or answering a door.
		// Mode 0 agents use it only against someone already Annoyed with more than 1 strike.
		// Otherwise a pending warning to otherAgent is withdrawn, and the AnnoyedGetOut line is
		// blanked if it is still showing.
		if (this.agent.modProtectsProperty == 2 && !otherAgent.dead && !otherAgent.invisible && !otherAgent.ghost)
		{
			if (sees || this.agent.brain.Goals[0].goalName == "Follow" || this.agent.answeringDoor)
			{
				this.ProtectOwnedLight(otherAgent);
			}
		}
		else if (this.agent.modProtectsProperty == 0 && !otherAgent.dead && !otherAgent.invisible && !otherAgent.ghost && relationship.relType == "Annoyed" && relationship.relStrikes > 1f)
		{
			if (sees || this.agent.brain.Goals[0].goalName == "Follow" || this.agent.answeringDoor)
			{
				this.ProtectOwnedLight(otherAgent);
			}
		}
		else if (this.agent.justWarned == otherAgent)
		{
			if (this.agent.talkText != null && (this.agent.talkText.myText.text == this.gc.nameDB.GetName(this.agent.agentName + "_AnnoyedGetOut", "Dialogue") || this.agent.talkText.myText.text == this.gc.nameDB.GetName("NA_AnnoyedGetOut", "Dialogue")))
			{
				this.agent.Say(string.Empty);
			}
			this.agent.justWarned = null;
		}
		// Any path that did not set sees clears both sight flags, so a stale hasLOS cannot carry
		// over to the next call.
		if (!sees)
		{
			relationship.hasLOS = false;
			relationship.hasLOS360 = false;
		}
	}

	/// <summary>
	/// Entry point for callers without a record; the full form looks the record up and resets its
	/// 360 cache.
	/// </summary>
	public void AlignmentCheck(Agent otherAgent)
	{
		this.AlignmentCheck(otherAgent, null, false);
	}

	/// <summary>
	/// Spreads hostility through alliances. If this agent is Aligned or LightAligned with
	/// otherAgent, it gains hate 5 toward each nearby visible agent that hates otherAgent or is
	/// hated by it. If this agent hates otherAgent, it gains hate 5 toward nearby visible agents
	/// allied with otherAgent. An agent that otherAgent holds as an ally but that is Submissive
	/// toward otherAgent is not counted.
	/// </summary>
	public void AlignmentCheck(Agent otherAgent, Relationship myRelationship, bool needsLOSCheck)
	{
		if (this.agent == otherAgent)
		{
			return;
		}
		if (otherAgent.dead && (!otherAgent.dead || otherAgent.bodyVanished || otherAgent.deadTime >= 8f))
		{
			return;
		}
		if (myRelationship == null)
		{
			myRelationship = this.RelDic[otherAgent.UID];
			// When looked up here, the record's 360 cache is reset so the checks below start
			// fresh.
			myRelationship.didLOS360Check = false;
			myRelationship.LOS360CheckResult = false;
		}
		string relType = myRelationship.relType;
		if (relType == "Aligned" || relType == "LightAligned")
		{
			bool flag = true;
			// With needsLOSCheck, the spread happens only if a fresh 360 test sees otherAgent. It
			// is skipped entirely when otherAgent's record toward this agent already holds a 360
			// result.
			if (needsLOSCheck)
			{
				flag = false;
				Relationship relationship = otherAgent.relationships.RelDic[this.agent.UID];
				if (!relationship.didLOS360Check)
				{
					if (this.agent.movement.HasLOSObject360(otherAgent))
					{
						flag = true;
						myRelationship.didLOS360Check = true;
						myRelationship.LOS360CheckResult = true;
					}
					else
					{
						myRelationship.didLOS360Check = true;
						myRelationship.LOS360CheckResult = false;
					}
				}
			}
			if (flag)
			{
				for (int i = 0; i < this.gc.agentList.Count; i++)
				{
					// The distance is measured fresh here, while the later check uses
					// relationship2.distance as stored by LastSaw.
					if (!(this.gc.agentList[i] == this.agent) && Vector2.Distance(this.agent.tr.position, this.gc.agentList[i].tr.position) <= this.agent.LOSRange / this.gc.agentList[i].hardToSeeFromDistance)
					{
						Agent agent = this.gc.agentList[i];
						Relationship relationship2 = this.RelDic[agent.UID];
						string relType2 = relationship2.relType;
						// Agents already Hateful to this one are skipped. While this agent has
						// slave owners and a rescue quest, nobody is added.
						if (!(relType2 == "Hateful") && !(this.agent == agent) && !(otherAgent == agent) && (this.agent.slaveOwners.Count <= 0 || this.agent.rescueForQuest == null))
						{
							string relType3 = agent.relationships.RelDic[otherAgent.UID].relType;
							string relType4 = otherAgent.relationships.RelDic[agent.UID].relType;
							// A LightAligned watcher that is an enforcer does not turn on agents
							// that are aboveTheLaw.
							if ((relType4 == "Hateful" || relType3 == "Hateful") && relationship2.distance <= this.agent.LOSRange / agent.hardToSeeFromDistance && this.agent.movement.InVisionBounds(agent) && !agent.invisible && !agent.ghost && (!(relType == "LightAligned") || !agent.aboveTheLaw || !this.agent.enforcer) && this.agent.movement.HasLOSObject360(agent))
							{
								this.SetRelHate(agent, 5);
							}
						}
					}
				}
			}
			return;
		}
		if (relType == "Hateful")
		{
			bool flag2 = true;
			if (needsLOSCheck)
			{
				flag2 = false;
				Relationship relationship3 = otherAgent.relationships.RelDic[this.agent.UID];
				if (!relationship3.didLOS360Check)
				{
					if (this.agent.movement.HasLOSObject360(otherAgent))
					{
						flag2 = true;
						myRelationship.didLOS360Check = true;
						myRelationship.LOS360CheckResult = true;
					}
					else
					{
						myRelationship.didLOS360Check = true;
						myRelationship.LOS360CheckResult = false;
					}
				}
			}
			if (!flag2)
			{
				return;
			}
			for (int j = 0; j < this.gc.agentList.Count; j++)
			{
				if (!(this.gc.agentList[j] == this.agent) && Vector2.Distance(this.agent.tr.position, this.gc.agentList[j].tr.position) <= this.agent.LOSRange / this.gc.agentList[j].hardToSeeFromDistance)
				{
					Agent agent2 = this.gc.agentList[j];
					Relationship relationship4 = this.RelDic[agent2.UID];
					string relType5 = relationship4.relType;
					if (!(relType5 == "Hateful") && !(this.agent == agent2) && !(otherAgent == agent2) && (agent2.slaveOwners.Count <= 0 || agent2.rescueForQuest == null))
					{
						string relType6 = agent2.relationships.RelDic[otherAgent.UID].relType;
						string relType7 = otherAgent.relationships.RelDic[agent2.UID].relType;
						// The Submissive exclusion applies only to otherAgent's side of the
						// alliance. An agent that itself holds otherAgent as Aligned or
						// LightAligned always counts.
						if (((relType7 == "Aligned" && relType6 != "Submissive") || relType6 == "Aligned" || (relType7 == "LightAligned" && relType6 != "Submissive") || relType6 == "LightAligned") && relationship4.distance <= this.agent.LOSRange / agent2.hardToSeeFromDistance && this.agent.movement.InVisionBounds(agent2) && !agent2.invisible && !agent2.ghost && this.agent.movement.HasLOSObject360(agent2))
						{
							this.SetRelHate(agent2, 5);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// When this agent sees the body of an Aligned agent killed by someone it is not Aligned with,
	/// within 7.4 units, it spawns a noise at the body naming the killer. The same noise is spawned
	/// on behalf of each active agent within 7.4 units that is Aligned with both this agent and the
	/// dead one and has not searched this body. didDeadBodySearch stops this agent from reacting
	/// twice to the same body, and sleeping knocked-out bodies are ignored.
	/// </summary>
	public void DeadBodyCheck(Agent otherAgent, Relationship myRelationship)
	{
		if (this.agent == otherAgent || !otherAgent.dead || otherAgent.bodyVanished || otherAgent.sleepKnockedOut)
		{
			return;
		}
		if (myRelationship == null)
		{
			myRelationship = this.RelDic[otherAgent.UID];
			myRelationship.didLOS360Check = false;
			myRelationship.LOS360CheckResult = false;
		}
		string relType = myRelationship.relType;
		if (relType == "Aligned" && !myRelationship.didDeadBodySearch && otherAgent.killedByAgent != null && this.agent != otherAgent.killedByAgent)
		{
			Relationship relationship = null;
			// Throws if the killer has no record in this agent's RelDic.
			relationship = this.RelDic[otherAgent.killedByAgent.UID];
			if (relationship != null && relationship.relType != "Aligned" && Vector2.Distance(this.agent.tr.position, otherAgent.tr.position) < 7.4f)
			{
				myRelationship.didDeadBodySearch = true;
				this.gc.spawnerMain.SpawnNoise(otherAgent.tr.position, 3f, null, null, otherAgent.killedByAgent, false, this.agent);
				for (int i = 0; i < this.gc.agentList.Count; i++)
				{
					Agent agent = this.gc.agentList[i];
					if (!(agent == this.agent) && !(agent == otherAgent) && agent.brain.active && Vector2.Distance(agent.tr.position, this.agent.tr.position) < 7.4f)
					{
						Relationship relationship2 = agent.relationships.RelDic[this.agent.UID];
						Relationship relationship3 = agent.relationships.RelDic[otherAgent.UID];
						if (relationship2 == null || relationship3 == null)
						{
							// A null record is only logged, and the loop moves on to the next
							// agent.
							Debug.LogError(string.Concat(new object[]
							{
								agent,
								" - ",
								relationship2,
								"(",
								this.agent,
								") - ",
								relationship3,
								"(",
								otherAgent,
								")"
							}));
						}
						else if (relationship2.relType == "Aligned" && relationship3.relType == "Aligned" && !relationship3.didDeadBodySearch)
						{
							this.gc.spawnerMain.SpawnNoise(otherAgent.tr.position, 3f, null, null, otherAgent.killedByAgent, false, agent);
						}
					}
				}
				// Finally reports the killing to gc.OwnCheck as type Agent with no strikes.
				this.gc.OwnCheck(otherAgent.killedByAgent, otherAgent.gameObject, "Agent", 0);
			}
		}
	}

	/// <summary>
	/// For an attack by this agent on hurtAgent, each active agent that is Aligned with the victim,
	/// currently has line of sight to this agent and is not Aligned with it becomes Hateful with
	/// hate 5, and so does the victim. Returns true if any witness reacted. Invisible or ghost
	/// attackers are never noticed.
	/// </summary>
	public bool HurtFriendCheck(Agent hurtAgent)
	{
		bool flag = false;
		if (!this.agent.ghost && !this.agent.invisible)
		{
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				Agent agent = this.gc.agentList[i];
				if (!(agent == this.agent) && !(agent == hurtAgent) && agent.brain.active)
				{
					string rel = agent.relationships.GetRel(hurtAgent);
					if (rel == "Aligned")
					{
						Relationship relationship = agent.relationships.RelDic[this.agent.UID];
						if (relationship.relType != "Aligned" && relationship.hasLOS)
						{
							agent.relationships.SetRel(this.agent, "Hateful");
							agent.relationships.SetRelHate(this.agent, 5);
							hurtAgent.relationships.SetRel(this.agent, "Hateful");
							hurtAgent.relationships.SetRelHate(this.agent, 5);
							flag = true;
						}
					}
				}
			}
		}
		return flag;
	}

	public float AssessBattle(Agent otherAgent, int teamSize, int otherTeamSize, float dist, float relHate, Relationship rel)
	{
		// Worked example: team 1, hate 5, health 40, modToughness 0, dist 4, enemy team 1 gives
		// 1×5×80×1 / (4×2.5×1) = 40. A dist of 0 divides by zero, giving infinity or NaN under
		// float rules.
		float f = (float)this.agent.health * 2f;
		return (float)teamSize * relHate * f * (float)(1 + this.agent.modToughness * 4) / (dist * 100f / 40f * (float)otherTeamSize);
	}

	public float AssessFlee(Agent otherAgent, int teamSize, int otherTeamSize, float dist, float relHate, Relationship rel)
	{
		// Missing health is clamped to between 1 and 1000, so a fully healthy agent still scores
		// above zero.
		float num = Mathf.Clamp(this.agent.healthMax - this.agent.health, 1f, 1000f);
		float num2 = 1f;
		// When the other was seen with a projectile weapon and this agent's equipped weapon is not
		// WeaponProjectile, the divisor is halved, which doubles the flee score.
		if (rel.sawProjectileWeapon && this.agent.inventory.equippedWeapon.itemType != "WeaponProjectile")
		{
			num2 = 0.5f;
		}
		float num3 = 1f;
		// Scary opponents multiply the score by 2.5.
		if (otherAgent.scary)
		{
			num3 = 2.5f;
		}
		// Worked example: not scary, both teams 1, hate 5, missing health 20, modToughness 0, dist
		// 4 gives 1×1×5×20×1 / (4×2.5×1×1) = 10.
		return num3 * (float)otherTeamSize * relHate * num * (float)(1 - this.agent.modToughness / 4) / (dist * 100f / 40f * (float)teamSize * num2);
	}

	/// <summary>
	/// Counts this agent plus nearby allies, cached for 0.4 seconds. Update counts the timer down,
	/// and only a call at or below 0 recounts, so a cached value may have been counted with a
	/// different inBattle argument.
	/// </summary>
	public int GetTeamSize(bool inBattle)
	{
		if (this.timeSinceLastTeamSizeCheck <= 0f)
		{
			this.timeSinceLastTeamSizeCheck = 0.4f;
			int num = 1;
			string text = string.Empty;
			Agent agent = null;
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				agent = this.gc.agentList[i];
				// Counts an agent only if it has goals, is active or a player, is alive, not a
				// ghost, in the same prison group and within scaled range. With inBattle set,
				// non-players must also have Battle as their current goal.
				if (agent.brain.Goals.Count > 0 && (agent.brain.active || agent.isPlayer > 0) && !(this.agent == agent) && !agent.dead && !agent.ghost && (!inBattle || agent.brain.Goals[0].goalName == "Battle" || agent.isPlayer > 0) && this.agent.prisoner == agent.prisoner && Vector2.Distance(this.agent.tr.position, agent.tr.position) < this.agent.LOSRange / agent.hardToSeeFromDistance)
				{
					// A non-player uses its own view of the other agent. A player uses the other
					// agent's view of the player, since players' own records do not drive
					// alliance.
					if (this.agent.isPlayer == 0)
					{
						text = this.agent.relationships.GetRel(agent);
					}
					else
					{
						text = agent.relationships.GetRel(this.agent);
					}
					if (text == "Aligned" || text == "LightAligned")
					{
						num++;
					}
				}
			}
			this.curTeamSize = num;
			return num;
		}
		return this.curTeamSize;
	}

	/// <summary>
	/// Returns the threat percentage from both team sizes. The other team weighs 1.5 per member,
	/// against 1 plus 1.5 per own member. For example, own team 2 and other team 3 give 4.5 against
	/// 4, so (int)(4.5/8.5×100) = 52.
	/// </summary>
	public int FindThreat(Agent otherAgent)
	{
		float num = 0f;
		float num2 = 1f;
		int teamSize = this.GetTeamSize(false);
		int teamSize2 = otherAgent.relationships.GetTeamSize(false);
		num2 += (float)teamSize * 1.5f;
		num += (float)teamSize2 * 1.5f;
		float num3 = num + num2;
		return (int)(num / num3 * 100f);
	}

	/// <summary>
	/// Full property defense. An intruder this agent is not Aligned, LightAligned, Friendly,
	/// Submissive or Hateful toward gets hate 5 if it meets all of these: it stands on a tile with
	/// empty wallSide, of this agent's owner ID and chunk (or anywhere when levelShape is 2),
	/// carries no PropertyDeed, is not an object agent and is not a non-player enforcer.
	/// </summary>
	public void ProtectOwned(Agent otherAgent)
	{
		string rel = this.GetRel(otherAgent);
		TileData tileData = this.gc.tileInfo.GetTileData(otherAgent.tr.position);
		if (rel != "Aligned" && rel != "LightAligned" && rel != "Friendly" && rel != "Submissive" && rel != "Hateful" && ((tileData.owner == this.agent.ownerID && tileData.chunkID == this.agent.startingChunk) || this.gc.levelShape == 2) && tileData.wallSide == string.Empty && !otherAgent.inventory.HasItem("PropertyDeed") && !otherAgent.objectAgent && (!otherAgent.enforcer || otherAgent.isPlayer != 0))
		{
			this.SetRelHate(otherAgent, 5);
		}
	}

	/// <summary>
	/// Warning form of property defense, for Neutral or Annoyed intruders on this owner's tiles.
	/// Each qualifying call makes the record Annoyed with exactly 2 strikes, spawns a targeted
	/// danger, lowers annoyedCountdown by 0.1 and says AnnoyedGetOut if nobody is already saying
	/// it. Anything that does not qualify withdraws a pending warning to otherAgent.
	/// </summary>
	public void ProtectOwnedLight(Agent otherAgent)
	{
		Relationship relationship = this.RelDic[otherAgent.UID];
		string relType = relationship.relType;
		TileData tileData = this.gc.tileInfo.GetTileData(otherAgent.tr.position);
		bool flag = false;
		if ((relType == "Neutral" || relType == "Annoyed") && this.agent.ownerID != 0 && ((tileData.owner == this.agent.ownerID && tileData.chunkID == this.agent.startingChunk) || this.gc.levelShape == 2) && !otherAgent.inventory.HasItem("PropertyDeed") && !otherAgent.objectAgent && (!otherAgent.enforcer || otherAgent.isPlayer != 0))
		{
			// Requires a positive stored distance unless the agent is following, so a record whose
			// distance is still 0 is treated as not qualifying.
			if (this.agent.brain.Goals[0].goalName == "Follow" || relationship.distance > 0f)
			{
				if (relType != "Annoyed")
				{
					this.SetRel(otherAgent, "Annoyed");
				}
				if (relationship.relStrikes != 2f)
				{
					relationship.relStrikes = 2f;
				}
				this.gc.spawnerMain.SpawnDanger(this.agent, "Targeted", "AnnoyedAgent", otherAgent);
				relationship.annoyedCountdown -= 0.1f;
				if (!this.agent.SomeoneSaying("AnnoyedGetOut") && this.agent.listeningToAgentsJoke == null)
				{
					this.agent.SayDialogue("AnnoyedGetOut");
				}
				this.agent.cantSleep = true;
				// The Trespassing noise fires on the first of every four qualifying calls: the
				// counter goes 0 (noise), 1, 2, 3, then back to 0. The counter is a single field
				// shared by all intruders.
				if (this.protectOwnedNoiseNum == 0)
				{
					this.gc.spawnerMain.SpawnNoise(otherAgent.tr.position, 1f, null, "Trespassing", otherAgent);
					this.protectOwnedNoiseNum++;
				}
				else
				{
					this.protectOwnedNoiseNum++;
					if (this.protectOwnedNoiseNum == 4)
					{
						this.protectOwnedNoiseNum = 0;
					}
				}
				// canWarnBestDist keeps the closest intruder so far as canWarn and justWarned.
				// Starting from a countdown of 10, roughly 100 calls bring it to 0, and then that
				// intruder gets hate 5 and is marked as justHitByAgent.
				if (relationship.distance < this.agent.canWarnBestDist)
				{
					this.agent.canWarnBestDist = relationship.distance;
					this.agent.canWarn = otherAgent;
					this.agent.justWarned = otherAgent;
					if (relationship.annoyedCountdown <= 0f && this.agent.listeningToAgentsJoke == null)
					{
						this.SetRelHate(otherAgent, 5);
						this.agent.justHitByAgent = otherAgent;
					}
				}
			}
			else
			{
				flag = true;
			}
		}
		else
		{
			flag = true;
		}
		if (flag && this.agent.justWarned == otherAgent)
		{
			if (this.agent.talkText != null && (this.agent.talkText.myText.text == this.gc.nameDB.GetName(this.agent.agentName + "_AnnoyedGetOut", "Dialogue") || this.agent.talkText.myText.text == this.gc.nameDB.GetName("NA_AnnoyedGetOut", "Dialogue")))
			{
				this.agent.Say(string.Empty);
			}
			this.agent.justWarned = null;
		}
	}

	/// <summary>
	/// Decides how this agent reacts when otherAgent damages or uses affectedGameObject. It first
	/// reads the owner and chunk from an ObjectReal, an item or a wall tile (or takes the Agent for
	/// agent targets), and may cancel the check or set strikes to 0. It then handles type Agent
	/// (attacks on this agent's allies), type Door (door opening), and all other types (damage to
	/// property this agent owns, or any crime for enforcers).
	/// </summary>
	public void OwnCheck(Agent otherAgent, GameObject affectedGameObject, string ownCheckType, int strikes, Fire fire)
	{
		bool flag = true;
		int num = 0;
		int chunkID = 0;
		ObjectReal objectReal = null;
		Item item = null;
		Agent agent = null;
		bool flag2 = false;
		if (affectedGameObject.CompareTag("ObjectRealSprite") || affectedGameObject.CompareTag("ObjectReal"))
		{
			if (affectedGameObject.CompareTag("ObjectRealSprite"))
			{
				// Sprite children carry the ObjectRealSprite tag, so the ObjectReal is read from
				// the parent.
				objectReal = affectedGameObject.transform.parent.GetComponent<ObjectReal>();
			}
			else if (affectedGameObject.CompareTag("ObjectReal"))
			{
				objectReal = affectedGameObject.GetComponent<ObjectReal>();
			}
			num = objectReal.owner;
			chunkID = objectReal.startingChunk;
			// Prison objects never trigger a reaction, except doors, windows, security cameras and
			// laser emitters.
			if (objectReal.prisonObject > 0 && objectReal.objectName != "Door" && objectReal.objectName != "Window" && objectReal.objectName != "SecurityCam" && objectReal.objectName != "LaserEmitter")
			{
				flag = false;
			}
			if (objectReal.objectName == "Door")
			{
				Door door = (Door)objectReal;
				// Opening a door is allowed for anyone this agent holds as Aligned, LightAligned,
				// Friendly or Submissive.
				if (door.openingOwnCheck)
				{
					string rel = this.GetRel(otherAgent);
					if (rel == "Aligned" || rel == "LightAligned" || rel == "Friendly" || rel == "Submissive")
					{
						flag = false;
					}
				}
			}
			// For quest objects and for strict protectors (mode 1), strikes become 0, which makes
			// a witnessed act give hate 5 through SetRelHate below.
			if (objectReal.destroyForQuest != null || objectReal.useForQuest != null || this.agent.modProtectsProperty == 1)
			{
				strikes = 0;
			}
			else if (objectReal.noStrikesIfDestroyed && objectReal.destroying && ownCheckType != "AgentBody")
			{
				strikes = 0;
			}
			else if (!objectReal.strikeOnHit && !objectReal.destroying && strikes != 0 && objectReal != otherAgent.hoistingObject)
			{
				// An object without strikeOnHit, not being destroyed and not hoisted by otherAgent
				// cancels the check when strikes are non-zero.
				flag = false;
			}
			if (otherAgent.statusEffects.hasTrait("NoOwnCheckOnBreak") && objectReal.objectName != "Door")
			{
				flag = false;
			}
			if (objectReal.objectName == "Door" && ownCheckType != "AgentBody")
			{
				// flag2 marks a door event, which later makes this agent follow and search when it
				// hears it.
				flag2 = true;
			}
		}
		else if (affectedGameObject.CompareTag("Item"))
		{
			item = affectedGameObject.GetComponent<Item>();
			// Items use their starting owner and chunk, and prison items cancel the check.
			num = item.startingOwner;
			chunkID = item.startingChunk;
			if (item.prisonObject > 0)
			{
				flag = false;
			}
		}
		else if (affectedGameObject.CompareTag("Wall"))
		{
			TileData tileData = this.gc.tileInfo.GetTileData(affectedGameObject.transform.position);
			// Walls take their owner and chunk from the tile data at their position.
			num = tileData.owner;
			chunkID = tileData.chunkID;
			if (this.agent.modProtectsProperty == 1)
			{
				strikes = 0;
			}
		}
		else if (affectedGameObject.CompareTag("Agent"))
		{
			agent = affectedGameObject.GetComponent<Agent>();
		}
		else if (affectedGameObject.CompareTag("AgentSprite"))
		{
			agent = affectedGameObject.transform.parent.GetComponent<Agent>();
		}
		if (!flag)
		{
			return;
		}
		// For type Agent, only attacks on this agent's Aligned contacts matter. Sight with normal
		// LOS and vision bounds gives hate 5. A noise within 7.4 units of this agent and 0.512 of
		// the victim either counts as seen, if every 360 test passes and hearing is not blocked,
		// or files a NoiseCrime on that noise for later handling.
		if (ownCheckType == "Agent")
		{
			bool flag3 = false;
			bool flag4 = false;
			if (otherAgent.invisible || otherAgent.ghost)
			{
				flag4 = true;
			}
			string rel = this.GetRel(agent);
			if (rel == "Aligned")
			{
				if (this.agent.movement.HasLOSObjectNormal(otherAgent) && !flag4 && this.agent.movement.InVisionBounds(otherAgent))
				{
					flag3 = true;
				}
				for (int i = 0; i < this.gc.noiseList.Count; i++)
				{
					Noise noise = this.gc.noiseList[i];
					if (Vector2.Distance(this.agent.tr.position, noise.tr.position) < 7.4f && Vector2.Distance(affectedGameObject.transform.position, noise.tr.position) < 0.512f)
					{
						if (this.agent.movement.HasLOSObject360(otherAgent) && !flag4 && this.agent.movement.HasLOSPosition360(affectedGameObject.transform.position) && this.agent.movement.InVisionBounds(otherAgent) && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
						{
							flag3 = true;
						}
						else
						{
							noise.timeLeft = 5f;
							NoiseCrime noiseCrime = new NoiseCrime();
							noiseCrime.criminal = otherAgent;
							noiseCrime.victim = this.agent;
							noiseCrime.playfieldObject = agent;
							noise.noiseCrimes.Add(noiseCrime);
							noise.noiseDistance = 7.4f;
							noise.volume = 1f;
							noise.initialPause += 0.1f;
							if (strikes == 0)
							{
								// With 0 strikes, the filed crime also sets cantSleep.
								this.agent.cantSleep = true;
							}
						}
					}
				}
				if (flag3)
				{
					this.SetRelHate(otherAgent, 5);
				}
			}
		}
		else if (ownCheckType == "Door")
		{
			TileData tileData2 = this.gc.tileInfo.GetTileData(otherAgent.tr.position);
			// Only an owner of the door's owner ID and chunk reacts. The opener must not be
			// Friendly, Aligned, LightAligned or Submissive with it, and hate must be below 5. The
			// owner must be in strict mode, or the door must be a prison door opened by someone
			// from another chunk, and hearing must not be blocked.
			if (this.agent.ownerID != 0 && this.agent.ownerID == num && this.agent.startingChunk == chunkID && this.GetRel(otherAgent) != "Friendly" && this.GetRel(otherAgent) != "Aligned" && this.GetRel(otherAgent) != "LightAligned" && this.GetRelHate(otherAgent) < 5f && this.GetRel(otherAgent) != "Submissive" && (this.agent.modProtectsProperty == 1 || (objectReal.prisonObject > 0 && otherAgent.startingChunk != this.agent.startingChunk)) && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
			{
				if (this.agent.mostRecentGoal == "Guard")
				{
					// Guarding agents within 1.92 units of the door give hate 5 and, if not
					// already following someone, follow the opener for 4 seconds through
					// StopFollowing.
					if (Vector2.Distance(this.agent.tr.position, affectedGameObject.transform.position) < 1.92f)
					{
						this.SetRelHate(otherAgent, 5);
						if (this.agent.following == null)
						{
							this.agent.Networkjob = "Follow";
							this.agent.following = otherAgent;
							base.StartCoroutine(this.StopFollowing());
						}
					}
				}
				else
				{
					bool flag5 = false;
					if (otherAgent.invisible || otherAgent.ghost)
					{
						flag5 = true;
					}
					if (this.agent.movement.HasLOSObject(otherAgent, "Normal") && !flag5 && this.agent.movement.InVisionBounds(otherAgent))
					{
						this.SetRelHate(otherAgent, 5);
					}
				}
			}
		}
		else if ((this.agent.ownerID != 0 && this.agent.ownerID == num && this.agent.startingChunk == chunkID) || (this.agent.enforcer && !otherAgent.aboveTheLaw))
		{
			// Owners of the affected property, and enforcers for anyone not above the law, react
			// here unless they are already Aligned with otherAgent.
			if (this.GetRel(otherAgent) != "Aligned")
			{
				bool flag6 = false;
				bool flag7 = false;
				if (otherAgent.invisible || otherAgent.ghost)
				{
					flag7 = true;
				}
				if (this.agent.movement.HasLOSObjectNormal(otherAgent) && !flag7 && this.agent.movement.InVisionBounds(otherAgent))
				{
					flag6 = true;
				}
				if (this.agent.movement.HasLOSObjectNormal(otherAgent) && !flag7 && this.agent.movement.InVisionBounds(otherAgent))
				{
					// Any exception from reading the component is swallowed, leaving flag6 as it
					// was.
					try
					{
						if (affectedGameObject.GetComponent<ObjectReal>().objectName == "Door")
						{
							flag6 = true;
						}
					}
					catch
					{
					}
				}
				// Fire counts as seen only if the fire's ownCheckWallHelper position is also in
				// normal view.
				if (ownCheckType == "Fire" && this.agent.movement.HasLOSObjectNormal(otherAgent) && !flag7 && this.agent.movement.HasLOSPositionNormal(fire.ownCheckWallHelper.position) && this.agent.movement.InVisionBounds(otherAgent))
				{
					flag6 = true;
				}
				// Looks for a noise heard near the act: within the noise's range of this agent (or
				// a bullet noise while otherAgent is within 10.8 units), and within 0.512 units of
				// the object (2.048 for a volume-3 explosion noise, 0.768 for walls). A Security
				// check with a zero-length noise also matches. Only the first match is handled,
				// then the loop breaks.
				for (int j = 0; j < this.gc.noiseList.Count; j++)
				{
					Noise noise2 = this.gc.noiseList[j];
					if (((Vector2.Distance(this.agent.tr.position, noise2.tr.position) < noise2.noiseDistance || (noise2.bulletMadeNoise && Vector2.Distance(this.agent.tr.position, otherAgent.tr.position) < 10.8f)) && (Vector2.Distance(affectedGameObject.transform.position, noise2.tr.position) < 0.512f || (ownCheckType == "Explosion" && noise2.volume == 3f && Vector2.Distance(affectedGameObject.transform.position, noise2.tr.position) < 2.048f) || (affectedGameObject.CompareTag("Wall") && Vector2.Distance(affectedGameObject.transform.position, noise2.tr.position) < 0.768f))) || (ownCheckType == "Security" && noise2.timeTotal == 0f))
					{
						// If every 360 test confirms the act, it counts as witnessed. Otherwise an
						// enforcer alerts through gc.EnforcerAlert, and any other agent attaches a
						// NoiseCrime to the noise, resets its state and restarts its timer, moving
						// a bullet noise to otherAgent's position.
						if (this.agent.movement.HasLOSObject360(otherAgent) && !flag7 && this.agent.movement.HasLOSPosition360(affectedGameObject.transform.position) && this.agent.movement.InVisionBounds(otherAgent) && !this.agent.statusEffects.hasStatusEffect("HearingBlocked"))
						{
							flag6 = true;
						}
						else if (this.agent.enforcer)
						{
							this.gc.EnforcerAlert(otherAgent, noise2.noiseDistance, strikes);
						}
						else
						{
							noise2.timeLeft = 5f;
							NoiseCrime noiseCrime2 = new NoiseCrime();
							noiseCrime2.criminal = otherAgent;
							noiseCrime2.victim = this.agent;
							noiseCrime2.playfieldObject = objectReal;
							noiseCrime2.strikes = strikes;
							noise2.noiseCrimes.Add(noiseCrime2);
							noise2.state = 0;
							noise2.initialPause += 0.1f;
							if (noise2.bulletMadeNoise)
							{
								noise2.tr.position = otherAgent.tr.position;
							}
							if (strikes == 0)
							{
								this.agent.cantSleep = true;
							}
							// For AgentBody, a positive strike count with otherAgent alive raises
							// the crime to 2 strikes. criminal2 names otherAgent's justHitByAgent,
							// or failing that its opponent, skipping this agent, invisible agents
							// and one named DummyAgent.
							if (ownCheckType == "AgentBody")
							{
								if (strikes > 0 && !otherAgent.dead)
								{
									noiseCrime2.strikes = 2;
								}
								if (otherAgent.justHitByAgent != null && otherAgent.justHitByAgent != this.agent && !otherAgent.justHitByAgent.invisible && otherAgent.justHitByAgent.name != "DummyAgent")
								{
									noiseCrime2.criminal2 = otherAgent.justHitByAgent;
								}
								if (noiseCrime2.criminal2 == null && otherAgent.opponent != null && otherAgent.opponent != this.agent && !otherAgent.opponent.invisible)
								{
									noiseCrime2.criminal2 = otherAgent.opponent;
								}
							}
						}
						// Door events also make this agent follow otherAgent for 4 seconds and,
						// unless it is fighting or fleeing, show a Search indicator.
						if (flag2 && !otherAgent.statusEffects.hasStatusEffect("Invisible"))
						{
							this.agent.Networkjob = "Follow";
							this.agent.following = otherAgent;
							base.StartCoroutine(this.StopFollowing());
							if (this.agent.brain.Goals[0].goalName != "Battle" && this.agent.brain.Goals[0].goalName != "Flee")
							{
								this.gc.spawnerMain.SpawnStateIndicator(this.agent, "Search");
							}
						}
						break;
					}
				}
				if (flag6)
				{
					// Witnessed AgentBody: 2 strikes go to otherAgent if it is alive and strikes
					// were given, and 2 more to whoever last hit it, or else to its opponent.
					if (ownCheckType == "AgentBody")
					{
						if (strikes > 0 && !otherAgent.dead)
						{
							this.SetStrikes(otherAgent, 2);
						}
						bool flag8 = false;
						if (otherAgent.justHitByAgent != null && otherAgent.justHitByAgent != this.agent && !otherAgent.justHitByAgent.invisible)
						{
							this.SetStrikes(otherAgent.justHitByAgent, 2);
							flag8 = true;
						}
						if (!flag8 && otherAgent.opponent != null && otherAgent.opponent != this.agent && !otherAgent.opponent.invisible)
						{
							this.SetStrikes(otherAgent.opponent, 2);
						}
					}
					else if (strikes == 0)
					{
						// Any other witnessed act: 0 strikes means hate 5, and a positive count is
						// added through AddStrikes.
						this.SetRelHate(otherAgent, 5);
					}
					else if (strikes > 0)
					{
						this.AddStrikes(otherAgent, strikes);
					}
				}
			}
		}
	}

	/// <summary>
	/// Coroutine that sets doorFollow, waits 4 seconds, then stops following. The job is cleared
	/// only if it is still Follow, so a job changed in the meantime is kept.
	/// </summary>
	private IEnumerator StopFollowing()
	{
		this.agent.doorFollow = true;
		yield return new WaitForSeconds(4f);
		this.agent.following = null;
		this.agent.doorFollow = false;
		if (this.agent.job == "Follow")
		{
			this.agent.Networkjob = string.Empty;
		}
	}

	/// <summary>
	/// Returns the nearest living, active enforcer this agent can see within scaled range with a
	/// 360 test, or null. An agent that is itself an enforcer always gets null.
	/// </summary>
	public Agent EnforcerCheck()
	{
		float num = 1000000f;
		Agent result = null;
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			if (this.gc.agentList[i].enforcer)
			{
				Agent agent = this.gc.agentList[i];
				if (agent.brain.active && agent != this.agent && !this.agent.enforcer)
				{
					float num2 = Vector2.Distance(this.agent.tr.position, agent.tr.position);
					if (num2 <= this.agent.LOSRange / agent.hardToSeeFromDistance && this.agent.movement.InVisionBounds(agent) && !agent.invisible && !agent.ghost && this.agent.movement.HasLOSObject360(agent) && num2 < num && !agent.dead)
					{
						num = num2;
						result = agent;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Called on an enforcer to judge a crime by criminal. A noiseDist of 0 means the act must be
	/// seen with normal line of sight; otherwise the criminal must be within noiseDist, visible,
	/// and pass a 360 test. An unowned criminal without a PropertyDeed, not an enforcer and not yet
	/// Hateful to this agent gets 1 strike when numStrikes is non-zero, otherwise hate 5. Criminals
	/// above the law are ignored.
	/// </summary>
	public void EnforcerAlert(Agent criminal, float noiseDist, int numStrikes)
	{
		if (!criminal.aboveTheLaw)
		{
			bool flag = false;
			float num = Vector2.Distance(criminal.tr.position, this.agent.tr.position);
			if (noiseDist == 0f && this.agent.movement.HasLOSObjectNormal(criminal) && this.agent.movement.InVisionBounds(criminal))
			{
				flag = true;
			}
			else if (num < noiseDist && this.agent.movement.InVisionBounds(criminal) && !criminal.invisible && !criminal.ghost && this.agent.movement.HasLOSObject360(criminal))
			{
				flag = true;
			}
			if (flag)
			{
				TileData tileData = this.gc.tileInfo.GetTileData(criminal.tr.position);
				if (criminal.ownerID == 0 && !criminal.inventory.HasItem("PropertyDeed") && this.agent.relationships.GetRel(criminal) != "Hateful" && !criminal.enforcer)
				{
					if (numStrikes != 0)
					{
						this.AddStrikes(criminal, 1);
						return;
					}
					this.agent.relationships.SetRelHate(criminal, 5);
				}
			}
		}
	}

	/// <summary>
	/// Uses the same sighting rule for an attack. If the enforcer is Hateful toward neither side,
	/// it sides with whoever owns the tile: an attacker standing on its own property (owner and
	/// chunk match) makes the enforcer hate the victim, and otherwise the attacker. An attacker
	/// that is an enforcer never triggers a reaction.
	/// </summary>
	public void EnforcerAlertAttack(Agent criminal, Agent victim, float noiseDist)
	{
		bool sawAttack = false;
		if (noiseDist == 0f && this.agent.movement.HasLOSObjectNormal(criminal) && this.agent.movement.InVisionBounds(criminal))
		{
			if (this.agent.movement.HasLOSObjectNormal(criminal))
			{
				sawAttack = true;
			}
		}
		else if (Vector2.Distance(criminal.tr.position, this.agent.tr.position) < noiseDist && this.agent.movement.InVisionBounds(criminal) && !criminal.invisible && !criminal.ghost && this.agent.movement.HasLOSObject360(criminal))
		{
			sawAttack = true;
		}
		if (sawAttack && this.agent.relationships.GetRel(criminal) != "Hateful" && this.agent.relationships.GetRel(victim) != "Hateful")
		{
			TileData tileData = this.gc.tileInfo.GetTileData(criminal.tr.position);
			if ((criminal.ownerID == tileData.owner && criminal.startingChunk == tileData.chunkID) && !criminal.enforcer)
			{
				this.agent.relationships.SetRelHate(victim, 5);
			}
			else if (!criminal.enforcer)
			{
				this.agent.relationships.SetRelHate(criminal, 5);
			}
		}
	}

	/// <summary>
	/// Each frame refills interests and counts the team-size timer down to 0, at which point
	/// GetTeamSize recounts.
	/// </summary>
	private void Update()
	{
		this.IncrementInterests();
		if (this.timeSinceLastTeamSizeCheck > 0f)
		{
			this.timeSinceLastTeamSizeCheck -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Set in Awake from GameController.gameController.
	/// </summary>
	private GameController gc;

	private Agent agent;

	/// <summary>
	/// Last count from GetTeamSize, returned while the timer is still positive.
	/// </summary>
	public int curTeamSize;

	/// <summary>
	/// Seconds left before GetTeamSize recounts. A recount sets it to 0.4.
	/// </summary>
	public float timeSinceLastTeamSizeCheck;

	/// <summary>
	/// Call counter for ProtectOwnedLight's noise cycle. It runs from 0 to 3 and is shared across
	/// all intruders.
	/// </summary>
	private int protectOwnedNoiseNum;
}
