/*
 * Drives an agent's fighting behaviour for one opponent by re-deciding its intent every 0.1
 * seconds and applying that intent as physics each fixed step. CombatCheck sends the agent to
 * CombatEngage or FleeCombatEngage. These choose whether to path toward the opponent or hold
 * position, set advanceRetreat, strafe and the three move-away targets, and start melee or gun
 * attacks. ShootFar, DoRapidFire and SetPersonalCooldown handle firing and its timers, and
 * CollideCheck cancels moves into blocked tiles. Update counts the timers down and keeps firing a
 * rapid-fire burst, and FixedUpdate turns the movement fields into a relative force only while the
 * agent is in combat and not pathing.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class Combat : NetworkBehaviour
{
	private GameController gc;

	private Agent agent;

	public Transform tr;

	public GameObject go;

	/// <summary>
	/// Melee hysteresis flag: set when the agent stops to fight at close range, cleared once the
	/// opponent is farther than 4 * distOffset or out of combat sight.
	/// </summary>
	public bool inMeleeRange;

	[SyncVar]
	public bool inGunRange;

	/// <summary>
	/// 0 means no forward or back move, 1 pushes along local +x (advance), 2 along local -x
	/// (retreat); FixedUpdate reads it only while pathing is 0.
	/// </summary>
	public int advanceRetreat;

	/// <summary>
	/// 0 means no sideways move, 1 pushes along local +y and 2 along local -y; CollideCheck can
	/// reset it to 0 when that side is blocked.
	/// </summary>
	public int strafe;

	/// <summary>
	/// Nearest danger flagged avoidInCombat; while set, FixedUpdate backs the agent away from it
	/// before turning back to the opponent.
	/// </summary>
	public Danger avoidDanger;

	/// <summary>
	/// Nearest active agent within 0.96 that this agent does not hate; the agent backs away from it
	/// and it also blocks rolled melee attacks.
	/// </summary>
	public Agent moveAwayFromAgent;

	/// <summary>
	/// Nearest agent within 2.4 whose first goal is "Battle", used like moveAwayFromAgent to keep
	/// clear of other fights.
	/// </summary>
	public Agent moveAwayFromInCombatAgent;

	public float holdingAttack;

	/// <summary>
	/// Set to 0.1 each time this class starts a melee attack.
	/// </summary>
	public float AIHold;

	public int meleeStrength;

	/// <summary>
	/// Flips on every CombatEngage call, so random direction and strafe changes happen on every
	/// other check, about every 0.2 seconds.
	/// </summary>
	public bool canChangeDirection;

	/// <summary>
	/// Same codes as advanceRetreat (0 hold, 1 advance, 2 retreat); it holds the choice made this
	/// check before it is copied into advanceRetreat.
	/// </summary>
	public int forwardBackChoice;

	[SyncVar]
	public bool canSee;

	/// <summary>
	/// Seconds left before this agent may fire again, on top of the agent's own weaponCooldown;
	/// counted down in Update.
	/// </summary>
	public float personalCooldown;

	/// <summary>
	/// These three melee cooldowns must be at or below zero before a rolled melee attack is
	/// allowed; Update counts each down by frame time.
	/// </summary>
	public float meleeJustHitCooldown;

	/// <summary>
	/// The TimeStart fields are set per melee skill in Start.
	/// </summary>
	public float meleeJustHitTimeStart;

	public float meleeJustHitCloseCooldown;

	public float meleeJustHitCloseTimeStart;

	public float meleeJustBlockedCooldown;

	public float meleeJustBlockedTimeStart;

	/// <summary>
	/// Seconds left in the current burst; while above zero Update calls CheckAttack every frame and
	/// new shots are not rolled.
	/// </summary>
	public float rapidFireTime;

	/// <summary>
	/// Weapon the burst started with; switching weapons ends the burst.
	/// </summary>
	public InvItem rapidFireWeapon;

	/// <summary>
	/// Base distance unit for all range checks, 0.8 normally or 0.42624 when the game is scaled
	/// down; for example the gun release range of 10 * distOffset is 8 at normal scale.
	/// </summary>
	public float distOffset;

	/// <summary>
	/// Multiplier on gun hit chances, 1 when the opponent holds a projectile or thrown weapon and
	/// 0.75 otherwise; set anew by SetSawProjectileWeapon on every check.
	/// </summary>
	public float gunPercentMod;

	/// <summary>
	/// True while melee was forced because the opponent is an object agent whose object lets
	/// bullets pass.
	/// </summary>
	public bool choseMeleeForLowObject;

	private void Awake()
	{
		// Cached in Awake so Start and later calls can use the controller and sibling Agent.
		this.gc = GameController.gameController;
		this.agent = base.GetComponent<Agent>();
	}

	private void Start()
	{
		this.go = base.gameObject;
		this.tr = base.transform;
		// Starts the 0.1-second decision loop; between calls the fields set there keep steering
		// FixedUpdate.
		base.InvokeRepeating("CombatCheck", 0.01f, 0.1f);
		if (this.gc.scaledDown)
		{
			this.distOffset = 0.42624f;
		}
		else
		{
			this.distOffset = 0.79999995f;
		}
		// A modMeleeSkill outside 0 to 2 leaves all three TimeStart values at zero.
		if (this.agent.modMeleeSkill == 0)
		{
			this.meleeJustHitTimeStart = 0.5f;
			this.meleeJustHitCloseTimeStart = 0.5f;
			this.meleeJustBlockedTimeStart = 1f;
		}
		else if (this.agent.modMeleeSkill == 1)
		{
			this.meleeJustHitTimeStart = 0.5f;
			this.meleeJustHitCloseTimeStart = 0.3f;
			this.meleeJustBlockedTimeStart = 0.8f;
		}
		else if (this.agent.modMeleeSkill == 2)
		{
			this.meleeJustHitTimeStart = 0.5f;
			this.meleeJustHitCloseTimeStart = 0.3f;
			this.meleeJustBlockedTimeStart = 0.8f;
		}
	}

	public void CombatCheck()
	{
		// Dead agents make no decisions, but Update and FixedUpdate still run on their own checks.
		if (!this.agent.dead)
		{
			if (this.agent.inCombat)
			{
				this.CombatEngage();
			}
			else if (this.agent.inFleeCombat && this.agent.opponent.agentName != "Robot")
			{
				this.FleeCombatEngage();
			}
		}
	}

	public void CombatEngage()
	{
		Agent opponent = this.agent.opponent;
		// Both directions of the relationship are read: this agent's view of the opponent for
		// sight, and the opponent's view of this agent for whether it is hostile.
		Relationship relationship = this.agent.relationships.RelDic[opponent.UID];
		Relationship relationship2 = opponent.relationships.RelDic[this.agent.UID];
		float dist = Vector2.Distance((Vector2)this.tr.position, (Vector2)opponent.tr.position);
		this.canSee = relationship.HasLOS(string.Empty);
		int num = 0;
		bool flag = false;
		// Refreshes gunPercentMod before any gun roll below uses it.
		this.SetSawProjectileWeapon(opponent, relationship);
		// Out of sight: go to where the opponent was last seen and clear all close-range movement
		// so FixedUpdate stays idle.
		if (!this.canSee)
		{
			this.agent.finalDestPosition = relationship.lastSawPosition;
			this.agent.finalDestObject = null;
			// A pathing value of 2 is kept as is; only other values are switched to 1.
			if (this.agent.pathing != 2)
			{
				this.agent.pathing = 1;
			}
			this.advanceRetreat = 0;
			this.strafe = 0;
			this.avoidDanger = null;
			this.moveAwayFromAgent = null;
			this.moveAwayFromInCombatAgent = null;
			if (opponent.isPlayer > 0 && !opponent.outOfControl)
			{
				// For a controlled player, a CornerCombatHelper within 1.28 of them marks a
				// corner: within 0.96 of it the agent stops and backs off, within 1.28 it only
				// stops, so it does not walk round the corner into them. Every helper is checked,
				// so a later match can override an earlier one.
				for (int i = 0; i < this.gc.objectRealList.Count; i++)
				{
					ObjectReal objectReal = this.gc.objectRealList[i];
					if (objectReal.objectName == "CornerCombatHelper" && Vector2.Distance((Vector2)objectReal.tr.position, (Vector2)opponent.tr.position) < 1.28)
					{
						float num2 = Vector2.Distance((Vector2)objectReal.tr.position, (Vector2)this.agent.tr.position);
						if (num2 < 0.96)
						{
							this.agent.pathing = 0;
							this.advanceRetreat = 2;
						}
						else if (num2 < 1.28f)
						{
							this.agent.pathing = 0;
						}
					}
				}
			}
		}
		else if (opponent.objectAgent && opponent.assignedObjectReal.bulletsCanPass)
		{
			this.agent.inventory.ChooseWeapon(true);
			this.choseMeleeForLowObject = true;
		}
		// The forced melee is dropped, and the normal weapon choice made once, when the opponent
		// is no longer such an object.
		if (this.choseMeleeForLowObject)
		{
			if (!opponent.objectAgent)
			{
				this.choseMeleeForLowObject = false;
			}
			else if (opponent.objectAgent && !opponent.assignedObjectReal.bulletsCanPass)
			{
				this.choseMeleeForLowObject = false;
			}
			if (!this.choseMeleeForLowObject)
			{
				this.agent.inventory.ChooseWeapon();
			}
		}
		if (this.agent.inventory.equippedWeapon.itemType == "WeaponMelee" && this.canSee)
		{
			bool flag2 = false;
			// An AI or out-of-control opponent that is not hostile to this agent, and is not an
			// object, is just chased to its position. flag2 then skips every range branch below
			// and falls into the close-range block without stopping the path.
			if ((opponent.isPlayer == 0 || opponent.outOfControl) && relationship2.relType != "Hateful" && !opponent.objectAgent)
			{
				this.agent.finalDestObject = opponent;
				this.agent.finalDestPosition = opponent.tr.position;
				if (this.agent.pathing != 2)
				{
					this.agent.pathing = 1;
				}
				this.advanceRetreat = 0;
				this.strafe = 0;
				this.avoidDanger = null;
				this.moveAwayFromAgent = null;
				this.moveAwayFromInCombatAgent = null;
				flag2 = true;
			}
			// Melee hysteresis: approach beyond 3 * distOffset while not in range, and only let go
			// of range beyond 4 * distOffset. At normal scale that is 2.4 and 3.2.
			if (dist > this.distOffset * 3f && !this.inMeleeRange && !flag2)
			{
				this.agent.finalDestObject = opponent;
				this.agent.finalDestPosition = opponent.tr.position;
				if (this.agent.pathing != 2)
				{
					this.agent.pathing = 1;
				}
				this.advanceRetreat = 0;
				this.strafe = 0;
				this.avoidDanger = null;
				this.moveAwayFromAgent = null;
				this.moveAwayFromInCombatAgent = null;
			}
			else if (dist > this.distOffset * 4f && this.inMeleeRange && !flag2)
			{
				this.inMeleeRange = false;
				this.agent.finalDestObject = opponent;
				this.agent.finalDestPosition = opponent.tr.position;
				if (this.agent.pathing != 2)
				{
					this.agent.pathing = 1;
				}
				this.advanceRetreat = 0;
				this.strafe = 0;
				this.avoidDanger = null;
				this.moveAwayFromAgent = null;
				this.moveAwayFromInCombatAgent = null;
			}
			else if (!this.agent.movement.HasLOSCombat(opponent) && dist > this.distOffset && !flag2)
			{
				this.inMeleeRange = false;
				this.agent.finalDestObject = opponent;
				this.agent.finalDestPosition = opponent.tr.position;
				if (this.agent.pathing != 2)
				{
					this.agent.pathing = 1;
				}
				this.advanceRetreat = 0;
				this.strafe = 0;
				this.avoidDanger = null;
				this.moveAwayFromAgent = null;
				this.moveAwayFromInCombatAgent = null;
			}
			else
			{
				if (!flag2)
				{
					// Standing fight: pathing 0 hands movement to FixedUpdate, which pushes
					// relative to the facing set by RotateToObject.
					this.agent.movement.PathStop();
					this.agent.pathing = 0;
					this.inMeleeRange = true;
					this.agent.movement.RotateToObject(opponent.go);
				}
				// Picks the nearest avoidInCombat danger and starts a random strafe if none is
				// running.
				if (this.agent.dangersAvoid.Count > 0)
				{
					Danger danger = null;
					float num3 = 1000000f;
					for (int j = 0; j < this.agent.dangersAvoid.Count; j++)
					{
						Danger danger2 = this.agent.dangersAvoid[j];
						if (danger2.avoidInCombat && Vector2.Distance((Vector2)danger2.tr.position, (Vector2)this.agent.tr.position) < num3)
						{
							danger = danger2;
							num3 = Vector2.Distance((Vector2)danger2.tr.position, (Vector2)this.agent.tr.position);
						}
					}
					this.avoidDanger = danger;
					if (this.avoidDanger != null && this.strafe == 0)
					{
						this.strafe = this.gc.Choose<int>(1, 2, new int[0]);
					}
				}
				else
				{
					this.avoidDanger = null;
				}
				Agent agent = null;
				Agent agent2 = null;
				float num4 = 1000000f;
				float num5 = 1000000f;
				// One pass over all agents finds two neighbours. A non-hated agent within 0.96
				// fills the first slot; in the same pass the else-if lets an agent that missed it
				// fill the second slot, within 2.4 and with first goal "Battle". Goals[0] is read
				// for each candidate.
				for (int k = 0; k < this.gc.agentList.Count; k++)
				{
					Agent agent3 = this.gc.agentList[k];
					if (agent3.brain.active && !agent3.dead && agent3 != this.agent && agent3 != opponent)
					{
						float num6 = Vector2.Distance((Vector2)agent3.tr.position, (Vector2)this.agent.tr.position);
						if (num6 < num4 && num6 < 0.96f && this.agent.relationships.GetRel(agent3) != "Hateful")
						{
							agent = agent3;
							num4 = Vector2.Distance((Vector2)agent3.tr.position, (Vector2)this.agent.tr.position);
						}
						else if (num6 < num5 && num6 < 2.4f && agent3.brain.Goals[0].goalName == "Battle")
						{
							agent2 = agent3;
							num5 = Vector2.Distance((Vector2)agent3.tr.position, (Vector2)this.agent.tr.position);
						}
					}
				}
				if (agent != null)
				{
					this.moveAwayFromAgent = agent;
				}
				else
				{
					this.moveAwayFromAgent = null;
				}
				if (agent2 != null)
				{
					this.moveAwayFromInCombatAgent = agent2;
				}
				else
				{
					this.moveAwayFromInCombatAgent = null;
				}
				// Neighbours that are aligned AI or out-of-control agents are not avoided while
				// the opponent is fleeing, so they do not hold up the chase.
				if (this.moveAwayFromAgent != null && this.agent.opponent.mostRecentGoal == "Flee" && this.moveAwayFromAgent.relationships.GetRel(this.agent) == "Aligned" && (this.moveAwayFromAgent.isPlayer == 0 || this.moveAwayFromAgent.outOfControl))
				{
					this.moveAwayFromAgent = null;
				}
				if (this.moveAwayFromInCombatAgent != null && this.agent.opponent.mostRecentGoal == "Flee" && this.moveAwayFromInCombatAgent.relationships.GetRel(this.agent) == "Aligned" && (this.moveAwayFromInCombatAgent.isPlayer == 0 || this.moveAwayFromInCombatAgent.outOfControl))
				{
					this.moveAwayFromInCombatAgent = null;
				}
				if (agent != null && this.strafe == 0)
				{
					this.strafe = this.gc.Choose<int>(1, 2, new int[0]);
				}
				// Against a gun, thrown weapon or object, close in unless nearer than distOffset,
				// and only when no danger is being avoided.
				if ((opponent.inventory.equippedWeapon.itemType == "WeaponProjectile" || opponent.inventory.equippedWeapon.itemType == "WeaponThrown" || opponent.objectAgent) && this.avoidDanger == null)
				{
					if (dist < this.distOffset)
					{
						this.forwardBackChoice = 2;
					}
					else
					{
						this.forwardBackChoice = 1;
					}
				}
				else if (dist < this.distOffset)
				{
					this.forwardBackChoice = 2;
				}
				else if (dist >= this.distOffset && dist < this.distOffset * 3f && this.canChangeDirection)
				{
					if (this.agent.modMeleeSkill == 0)
					{
						this.forwardBackChoice = this.gc.Choose<int>(0, 0, new int[]
						{
							0,
							0,
							1,
							1
						});
					}
					else
					{
						this.forwardBackChoice = this.gc.Choose<int>(1, 1, new int[]
						{
							1,
							1,
							2
						});
					}
				}
				else if (dist >= this.distOffset * 3f)
				{
					this.forwardBackChoice = 1;
				}
				// While this agent's weapon is cooling down, it backs off from any opponent
				// without a ranged weapon.
				if (this.agent.weaponCooldown > 0f && opponent.inventory.equippedWeapon.itemType != "WeaponProjectile" && opponent.inventory.equippedWeapon.itemType != "WeaponThrown" && !opponent.objectAgent)
				{
					this.forwardBackChoice = 2;
				}
				// A fleeing opponent overrides all of the above: advance and, further down, never
				// strafe.
				if (!opponent.dead && opponent.brain.Goals[0].goalName == "Flee")
				{
					this.forwardBackChoice = 1;
				}
				if (this.forwardBackChoice == 0)
				{
					this.advanceRetreat = 0;
				}
				else if (this.forwardBackChoice == 1)
				{
					this.advanceRetreat = 1;
				}
				else if (this.forwardBackChoice == 2)
				{
					this.advanceRetreat = 2;
				}
				// Against ranged opponents the agent does not strafe unless something needs
				// dodging. Otherwise on toggle ticks a running strafe may stop (candidates
				// 1,1,1,0), and a new one may start only for melee skill above 0.
				if ((opponent.inventory.equippedWeapon.itemType == "WeaponProjectile" || opponent.inventory.equippedWeapon.itemType == "WeaponThrown" || opponent.objectAgent) && this.avoidDanger == null && this.moveAwayFromAgent == null && this.moveAwayFromInCombatAgent == null)
				{
					this.strafe = 0;
				}
				else if (this.strafe > 0 && this.canChangeDirection)
				{
					num = this.gc.Choose<int>(1, 1, new int[]
					{
						1,
						0
					});
					if (num == 0)
					{
						this.strafe = 0;
					}
				}
				else if (this.canChangeDirection)
				{
					if (this.agent.modMeleeSkill == 0)
					{
						num = 0;
					}
					else
					{
						num = this.gc.Choose<int>(0, 0, new int[]
						{
							0,
							0,
							1
						});
					}
					if (num == 1)
					{
						this.strafe = this.gc.Choose<int>(1, 2, new int[0]);
					}
				}
				if (!opponent.dead && opponent.brain.Goals[0].goalName == "Flee")
				{
					this.strafe = 0;
				}
				// Runs after all movement choices so blocked directions are cancelled before
				// FixedUpdate uses them.
				this.CollideCheck();
				float num7 = 0f;
				// Reach grows by one distOffset against a controlled player: at normal scale 1.6 +
				// 0.8 = 2.4 instead of 1.6.
				if (opponent.isPlayer > 0 && !opponent.outOfControl)
				{
					num7 = this.distOffset;
				}
				if (dist < this.distOffset * 2f + num7)
				{
					bool flag3 = false;
					bool flag4 = true;
					// flag is the attack roll, flag3 marks that the roll is decided, and flag4
					// false forbids any attack. A fleeing AI opponent is rolled at 50, 65 or 75 by
					// skill.
					if (opponent.isPlayer == 0 && !opponent.dead && opponent.brain.Goals[0].goalName == "Flee")
					{
						if (this.agent.modMeleeSkill == 0)
						{
							flag = this.gc.percentChance(50);
						}
						else if (this.agent.modMeleeSkill == 1)
						{
							flag = this.gc.percentChance(65);
						}
						else
						{
							flag = this.gc.percentChance(75);
						}
						flag3 = true;
					}
					if (opponent.inventory.equippedWeapon.itemType == "WeaponProjectile" || opponent.inventory.equippedWeapon.itemType == "WeaponThrown" || opponent.objectAgent)
					{
						if (!flag3)
						{
							// Against a ranged or object opponent, a running close-hit cooldown
							// both cancels the attack and stops forward or back movement.
							if (this.meleeJustHitCloseCooldown <= 0f)
							{
								if (this.agent.modMeleeSkill == 0)
								{
									flag = this.gc.percentChance(20);
								}
								else if (this.agent.modMeleeSkill == 1)
								{
									flag = this.gc.percentChance(30);
								}
								else
								{
									flag = this.gc.percentChance(40);
								}
								flag3 = true;
							}
							else
							{
								flag = false;
								this.advanceRetreat = 0;
								num = 0;
								flag3 = true;
							}
						}
					}
					if (!flag3)
					{
						// Otherwise the roll happens only when both block and hit cooldowns have
						// run out; while either runs, flag4 blocks even the forced attacks below.
						if (this.meleeJustBlockedCooldown <= 0f && this.meleeJustHitCooldown <= 0f)
						{
							if (this.agent.modMeleeSkill == 0)
							{
								flag = this.gc.percentChance(20);
							}
							else if (this.agent.modMeleeSkill == 1)
							{
								flag = this.gc.percentChance(30);
							}
							else
							{
								flag = this.gc.percentChance(40);
							}
						}
						else
						{
							flag = false;
							flag3 = true;
							flag4 = false;
						}
					}
					// The attack happens on a won roll (when not bouncy and not avoiding a
					// neighbour), or whenever justKnocked is positive, or whenever the opponent is
					// not hateful and not an object. In the last case it needs no roll at all.
					if (((flag && !this.agent.bouncy && !this.moveAwayFromAgent) || this.agent.justKnocked > 0f || (relationship2.relType != "Hateful" && !opponent.objectAgent)) && flag4)
					{
						this.meleeStrength = 0;
						this.agent.melee.Attack(opponent);
						this.AIHold = 0.1f;
					}
				}
			}
		}
		if (this.agent.inventory.equippedWeapon.itemType == "WeaponProjectile" || this.agent.inventory.equippedWeapon.itemType == "WeaponThrown")
		{
			if (this.canSee)
			{
				// Gun range hysteresis is entered within 8 units and left beyond 10. This only
				// drops the flag outward, since the else branch below sets it for anything closer.
				if (dist > this.distOffset * 8f && !this.inGunRange)
				{
					this.agent.finalDestObject = opponent;
					this.agent.finalDestPosition = opponent.tr.position;
					if (this.agent.pathing != 2)
					{
						this.agent.pathing = 1;
					}
					this.advanceRetreat = 0;
					this.strafe = 0;
					this.avoidDanger = null;
					this.moveAwayFromAgent = null;
					this.moveAwayFromInCombatAgent = null;
					this.ShootFar(relationship, dist);
				}
				else if (dist > this.distOffset * 10f && this.inGunRange)
				{
					this.inGunRange = false;
					this.agent.finalDestObject = opponent;
					this.agent.finalDestPosition = opponent.tr.position;
					if (this.agent.pathing != 2)
					{
						this.agent.pathing = 1;
					}
					this.advanceRetreat = 0;
					this.strafe = 0;
					this.avoidDanger = null;
					this.moveAwayFromAgent = null;
					this.moveAwayFromInCombatAgent = null;
					this.ShootFar(relationship, dist);
				}
				else
				{
					this.agent.movement.PathStop();
					this.agent.pathing = 0;
					this.inGunRange = true;
					this.agent.movement.RotateToObject(opponent.go);
					if (this.agent.dangersAvoid.Count > 0)
					{
						Danger danger3 = null;
						float num8 = 1000000f;
						for (int l = 0; l < this.agent.dangersAvoid.Count; l++)
						{
							Danger danger4 = this.agent.dangersAvoid[l];
							if (danger4.avoidInCombat && Vector2.Distance((Vector2)danger4.tr.position, (Vector2)this.agent.tr.position) < num8)
							{
								danger3 = danger4;
								num8 = Vector2.Distance((Vector2)danger4.tr.position, (Vector2)this.agent.tr.position);
							}
						}
						this.avoidDanger = danger3;
						if (this.avoidDanger != null && this.strafe == 0)
						{
							this.strafe = this.gc.Choose<int>(1, 2, new int[0]);
						}
					}
					else
					{
						this.avoidDanger = null;
					}
					// Gun spacing, as multiples of distOffset: from 6 up always advance. From 4 to
					// 6, on toggle ticks only, skill 0 holds and higher skills mostly retreat.
					// Below 4, skill 0 holds, skill 1 passes 2,2,0,0 and skill 2 always retreats,
					// without waiting for a toggle tick.
					if (dist >= this.distOffset * 6f)
					{
						this.forwardBackChoice = 1;
					}
					else if (dist >= this.distOffset * 4f && dist < this.distOffset * 6f && this.canChangeDirection)
					{
						if (this.agent.modGunSkill == 0)
						{
							this.forwardBackChoice = 0;
						}
						else if (this.agent.modGunSkill == 1)
						{
							this.forwardBackChoice = this.gc.Choose<int>(0, 0, new int[]
							{
								2,
								2,
								1
							});
						}
						else
						{
							this.forwardBackChoice = this.gc.Choose<int>(2, 2, new int[]
							{
								2,
								1
							});
						}
					}
					else if (dist < this.distOffset * 4f)
					{
						if (this.agent.modGunSkill == 0)
						{
							this.forwardBackChoice = 0;
						}
						else if (this.agent.modGunSkill == 1)
						{
							this.forwardBackChoice = this.gc.Choose<int>(2, 2, new int[2]);
						}
						else
						{
							this.forwardBackChoice = 2;
						}
					}
					if (this.forwardBackChoice == 0)
					{
						this.advanceRetreat = 0;
					}
					else if (this.forwardBackChoice == 1)
					{
						this.advanceRetreat = 1;
					}
					else if (this.forwardBackChoice == 2)
					{
						this.advanceRetreat = 2;
					}
					bool flag5 = false;
					// Fire chance is skill-based times gunPercentMod; e.g. skill 1 against a melee
					// opponent gives (int)(50 * 0.75) = 37.
					if (this.agent.weaponCooldown <= 0f && this.personalCooldown <= 0f && this.rapidFireTime <= 0f)
					{
						if (this.agent.modGunSkill == 0)
						{
							flag = this.gc.percentChance((int)(25f * this.gunPercentMod));
						}
						else if (this.agent.modGunSkill == 1)
						{
							flag = this.gc.percentChance((int)(50f * this.gunPercentMod));
						}
						else if (this.agent.modGunSkill == 2)
						{
							flag = this.gc.percentChance((int)(75f * this.gunPercentMod));
						}
						if (flag && !this.agent.bouncy)
						{
							// Without a clear shot line, flag5 starts a strafe to find one. It
							// also skips the random strafe change and CollideCheck for this check.
							if (this.agent.movement.HasShotLine(opponent))
							{
								if (this.agent.inventory.equippedWeapon.rapidFire)
								{
									this.DoRapidFire();
								}
								else
								{
									this.agent.gun.CheckAttack(false);
								}
								// Set after starting a burst as well, so the next roll waits for
								// the burst and this cooldown.
								this.SetPersonalCooldown();
							}
							else
							{
								flag5 = true;
								if (this.strafe == 0)
								{
									this.strafe = this.gc.Choose<int>(1, 2, new int[0]);
								}
							}
						}
					}
					if (!flag5)
					{
						if (this.strafe > 0 && this.canChangeDirection)
						{
							num = this.gc.Choose<int>(1, 1, new int[]
							{
								1,
								0
							});
							if (num == 0)
							{
								this.strafe = 0;
							}
						}
						else if (this.canChangeDirection)
						{
							if (this.agent.modGunSkill == 0)
							{
								num = 0;
							}
							else if (this.agent.modGunSkill == 1)
							{
								num = 0;
							}
							else
							{
								num = this.gc.Choose<int>(0, 0, new int[]
								{
									0,
									1
								});
							}
							if (num == 1)
							{
								this.strafe = this.gc.Choose<int>(1, 2, new int[0]);
							}
						}
						this.CollideCheck();
					}
				}
			}
		}
		// Toggles the tick flag read by both branches above.
		if (!this.canChangeDirection)
		{
			this.canChangeDirection = true;
		}
		else
		{
			this.canChangeDirection = false;
		}
	}

	public void FleeCombatEngage()
	{
		Agent opponent = this.agent.opponent;
		Relationship relationship = this.agent.relationships.RelDic[opponent.UID];
		float dist = Vector2.Distance((Vector2)this.tr.position, (Vector2)opponent.tr.position);
		// Fleeing combat never sets movement fields; it only strikes or shoots when chances arise.
		this.canSee = relationship.HasLOS("360");
		bool flag = false;
		this.SetSawProjectileWeapon(opponent, relationship);
		if (this.agent.inventory.equippedWeapon.itemType == "WeaponMelee" && this.canSee)
		{
			// Melee reach while fleeing is 1.5 * distOffset, 1.2 at normal scale, rolled at 25, 40
			// or 60 by skill.
			if (dist < this.distOffset * 1.5f)
			{
				if (this.agent.modMeleeSkill == 0)
				{
					flag = this.gc.percentChance(25);
				}
				else if (this.agent.modMeleeSkill == 1)
				{
					flag = this.gc.percentChance(40);
				}
				else
				{
					flag = this.gc.percentChance(60);
				}
				if (flag && !this.agent.bouncy && !this.moveAwayFromAgent)
				{
					this.meleeStrength = 0;
					this.agent.melee.Attack(opponent);
					this.AIHold = 0.1f;
				}
			}
			if (flag && !this.agent.bouncy && !this.moveAwayFromAgent)
			{
				this.meleeStrength = 0;
				this.agent.melee.Attack(opponent);
				this.AIHold = 0.1f;
			}
		}
		if (this.agent.inventory.equippedWeapon.itemType == "WeaponProjectile" || this.agent.inventory.equippedWeapon.itemType == "WeaponThrown")
		{
			if (this.canSee)
			{
				// Shots while fleeing are allowed up to 8 * distOffset, with the same rolls,
				// cooldowns and shot-line check as CombatEngage.
				if (dist <= this.distOffset * 8f)
				{
					this.inGunRange = true;
					if (this.agent.weaponCooldown <= 0f && this.personalCooldown <= 0f && this.rapidFireTime <= 0f)
					{
						if (this.agent.modGunSkill == 0)
						{
							flag = this.gc.percentChance((int)(25f * this.gunPercentMod));
						}
						else if (this.agent.modGunSkill == 1)
						{
							flag = this.gc.percentChance((int)(50f * this.gunPercentMod));
						}
						else if (this.agent.modGunSkill == 2)
						{
							flag = this.gc.percentChance((int)(75f * this.gunPercentMod));
						}
						if (flag && !this.agent.bouncy && this.agent.movement.HasShotLine(opponent))
						{
							if (this.agent.inventory.equippedWeapon.rapidFire)
							{
								this.DoRapidFire();
							}
							else
							{
								this.agent.gun.CheckAttack(false);
							}
							this.SetPersonalCooldown();
						}
					}
				}
				else
				{
					this.inGunRange = false;
				}
			}
		}
	}

	/// <summary>
	/// Gives a chance to shoot at an opponent beyond normal gun range while the agent closes in.
	/// Reach depends on accuracyStatMod: 1, 2 and 3 give 12, 14 and 16 times distOffset (9.6, 11.2
	/// and 12.8 at normal scale), and any other value never shoots here.
	/// </summary>
	public void ShootFar(Relationship rel, float dist)
	{
		Agent opponent = this.agent.opponent;
		// Re-reads sight with "360" and overwrites canSee, which CombatEngage tests again after
		// this returns.
		this.canSee = rel.HasLOS("360");
		bool flag = false;
		if (this.agent.inventory.equippedWeapon.itemType == "WeaponProjectile" || this.agent.inventory.equippedWeapon.itemType == "WeaponThrown")
		{
			if (this.canSee)
			{
				if ((this.agent.accuracyStatMod == 1 && dist <= this.distOffset * 12f) || (this.agent.accuracyStatMod == 2 && dist <= this.distOffset * 14f) || (this.agent.accuracyStatMod == 3 && dist <= this.distOffset * 16f))
				{
					// Within reach inGunRange is set, so the next CombatEngage check uses the
					// release threshold of 10 * distOffset instead of the 8 * distOffset approach
					// threshold.
					this.inGunRange = true;
					if (this.agent.weaponCooldown <= 0f && this.personalCooldown <= 0f && this.rapidFireTime <= 0f)
					{
						if (this.agent.modGunSkill == 0)
						{
							flag = this.gc.percentChance((int)(25f * this.gunPercentMod));
						}
						else if (this.agent.modGunSkill == 1)
						{
							flag = this.gc.percentChance((int)(50f * this.gunPercentMod));
						}
						else if (this.agent.modGunSkill == 2)
						{
							flag = this.gc.percentChance((int)(75f * this.gunPercentMod));
						}
						if (flag && !this.agent.bouncy && this.agent.movement.HasShotLine(opponent))
						{
							if (this.agent.inventory.equippedWeapon.rapidFire)
							{
								this.DoRapidFire();
							}
							else
							{
								this.agent.gun.CheckAttack(false);
							}
							this.SetPersonalCooldown();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Marks on the relationship that the opponent was seen with a ranged weapon and lowers gun
	/// odds to 0.75 against opponents without one.
	/// </summary>
	public void SetSawProjectileWeapon(Agent opponent, Relationship rel)
	{
		this.gunPercentMod = 1f;
		if (opponent.inventory.equippedWeapon.itemType == "WeaponProjectile" || opponent.inventory.equippedWeapon.itemType == "WeaponThrown")
		{
			if (!rel.sawProjectileWeapon)
			{
				rel.sawProjectileWeapon = true;
			}
		}
		else
		{
			this.gunPercentMod = 0.75f;
		}
	}

	/// <summary>
	/// Starts a burst: Update keeps calling CheckAttack every frame until rapidFireTime runs out.
	/// Higher gun skill draws a longer burst, and a skill outside 0 to 2 starts none.
	/// </summary>
	public void DoRapidFire()
	{
		this.rapidFireWeapon = this.agent.inventory.equippedWeapon;
		if (this.agent.modGunSkill == 0)
		{
			this.rapidFireTime = UnityEngine.Random.Range(0.1f, 0.25f);
		}
		else if (this.agent.modGunSkill == 1)
		{
			this.rapidFireTime = UnityEngine.Random.Range(0.15f, 0.35f);
		}
		else if (this.agent.modGunSkill == 2)
		{
			this.rapidFireTime = UnityEngine.Random.Range(0.2f, 0.4f);
		}
	}

	/// <summary>
	/// Thrown weapons always wait 1 second; other weapons wait 0.5, 0.3 or 0.2 seconds by gun
	/// skill, and an out-of-range skill leaves the value unchanged.
	/// </summary>
	public void SetPersonalCooldown()
	{
		if (this.agent.inventory.equippedWeapon.itemType == "WeaponThrown")
		{
			this.personalCooldown = 1f;
		}
		else if (this.agent.modGunSkill == 0)
		{
			this.personalCooldown = 0.5f;
		}
		else if (this.agent.modGunSkill == 1)
		{
			this.personalCooldown = 0.3f;
		}
		else if (this.agent.modGunSkill == 2)
		{
			this.personalCooldown = 0.2f;
		}
	}

	public void CollideCheck()
	{
		// Moves the helper transform to four local offsets of 0.32 to read world points below,
		// above, left and right of the agent, so the points follow its rotation. The helper is
		// left at the right-hand offset.
		this.agent.agentHelperTr.localPosition = new Vector3(0f, -0.32f, 0f);
		Vector3 position = this.agent.agentHelperTr.position;
		this.agent.agentHelperTr.localPosition = new Vector3(0f, 0.32f, 0f);
		Vector3 position2 = this.agent.agentHelperTr.position;
		this.agent.agentHelperTr.localPosition = new Vector3(-0.32f, 0f, 0f);
		Vector3 position3 = this.agent.agentHelperTr.position;
		this.agent.agentHelperTr.localPosition = new Vector3(0.32f, 0f, 0f);
		Vector3 position4 = this.agent.agentHelperTr.position;
		// Strafe 1 (local +y) checks the upper point and strafe 2 the lower one; any overlap
		// cancels the strafe.
		if (this.strafe == 1)
		{
			if (null != this.gc.tileInfo.IsOverlapping(position2, "Anything"))
			{
				this.strafe = 0;
			}
		}
		else if (this.strafe == 2 && null != this.gc.tileInfo.IsOverlapping(position, "Anything"))
		{
			this.strafe = 0;
		}
		// Retreat (local -x) checks the left point. A blocked advance checks the right point and
		// turns into a random strafe so the agent can go round.
		if (this.advanceRetreat == 2)
		{
			if (null != this.gc.tileInfo.IsOverlapping(position3, "Anything"))
			{
				this.advanceRetreat = 0;
			}
		}
		else if (this.advanceRetreat == 1 && null != this.gc.tileInfo.IsOverlapping(position4, "Anything"))
		{
			this.advanceRetreat = 0;
			this.strafe = this.gc.Choose<int>(1, 2, new int[0]);
		}
	}

	/// <summary>
	/// Timers count down by frame time and may end slightly below zero; every check that reads them
	/// uses &lt;= 0.
	/// </summary>
	private void Update()
	{
		if (this.personalCooldown > 0f)
		{
			this.personalCooldown -= Time.deltaTime;
		}
		if (this.meleeJustHitCooldown > 0f)
		{
			this.meleeJustHitCooldown -= Time.deltaTime;
		}
		if (this.meleeJustHitCloseCooldown > 0f)
		{
			this.meleeJustHitCloseCooldown -= Time.deltaTime;
		}
		if (this.meleeJustBlockedCooldown > 0f)
		{
			this.meleeJustBlockedCooldown -= Time.deltaTime;
		}
		// A burst ends at once if the opponent is gone, dead, or no longer faced with the same
		// weapon.
		if (this.rapidFireTime > 0f)
		{
			if (this.agent.opponent != null)
			{
				if (!this.agent.opponent.dead)
				{
					this.rapidFireTime -= Time.deltaTime;
					if (this.agent.inventory.equippedWeapon == this.rapidFireWeapon)
					{
						this.agent.gun.CheckAttack(false);
					}
					else
					{
						this.rapidFireTime = 0f;
					}
				}
				else
				{
					this.rapidFireTime = 0f;
				}
			}
			else
			{
				this.rapidFireTime = 0f;
			}
		}
	}

	/// <summary>
	/// Applies the movement chosen in CombatEngage only while pathing is 0, so pathfinding and this
	/// force never both drive the agent.
	/// </summary>
	private void FixedUpdate()
	{
		if (this.agent.inCombat && this.agent.pathing == 0)
		{
			// Starts from the transform's Euler angles cast to two dimensions, then adds unit axes
			// for each active move; only the direction survives normalization.
			Vector2 vector = this.tr.eulerAngles;
			bool flag = false;
			if (this.advanceRetreat > 0)
			{
				if (this.advanceRetreat == 1)
				{
					vector += Vector2.right;
					flag = true;
				}
				else if (this.advanceRetreat == 2)
				{
					vector -= Vector2.right;
					flag = true;
				}
			}
			if (this.strafe > 0)
			{
				if (this.strafe == 1)
				{
					vector += Vector2.up;
					flag = true;
				}
				else if (this.strafe == 2)
				{
					vector -= Vector2.up;
					flag = true;
				}
			}
			// A danger or neighbour to avoid turns the agent toward it before the backward push is
			// applied. Only one is handled, in the order danger, close neighbour, fighting
			// neighbour.
			if (this.avoidDanger != null)
			{
				this.agent.movement.RotateToObject(this.avoidDanger.go);
				vector -= Vector2.right;
				flag = true;
			}
			else if (this.moveAwayFromAgent != null)
			{
				this.agent.movement.RotateToObject(this.moveAwayFromAgent.go);
				vector -= Vector2.right;
				flag = true;
			}
			else if (this.moveAwayFromInCombatAgent != null)
			{
				this.agent.movement.RotateToObject(this.moveAwayFromInCombatAgent.go);
				vector -= Vector2.right;
				flag = true;
			}
			if (flag)
			{
				this.agent.walking = true;
			}
			else
			{
				this.agent.walking = false;
			}
			// Force is applied only when the melee component allows movement. A confused agent
			// uses confusedDir instead, and the result is scaled to the agent's current speed.
			if (this.agent.melee.canMove)
			{
				if (this.agent.confused)
				{
					vector = new Vector2(this.agent.pathfindingAI.confusedDir.x, this.agent.pathfindingAI.confusedDir.y);
				}
				this.agent.rb.AddRelativeForce(vector.normalized * this.agent.GetCurSpeed());
			}
			// Turns back to face the opponent after the force is applied, so the next CombatEngage
			// keeps judging from the opponent's side.
			if (this.avoidDanger != null)
			{
				this.agent.movement.RotateToObject(this.agent.opponent.go);
			}
			else if (this.moveAwayFromAgent != null)
			{
				this.agent.movement.RotateToObject(this.agent.opponent.go);
			}
			else if (this.moveAwayFromInCombatAgent != null)
			{
				this.agent.movement.RotateToObject(this.agent.opponent.go);
			}
		}
	}
}
