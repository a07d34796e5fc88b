/*
 * Tracks an agent's status effects and traits and applies every change to its health. Awake caches
 * the game controller and the agent. Start then binds the first or second local player's HUD
 * health bar and effect displays, and restores saved effects from session data. All ChangeHealth
 * overloads end in the five-argument version. It adjusts the amount, updates relationships, shows
 * feedback and writes Networkhealth. Then it settles death: resurrection, kill credit, stats,
 * ghost respawn and gibbing. Throughout, it reads agent.justHitByAgent2 as the attacker of the
 * current hit and clears it at the end.
 */
using Pathfinding;
using Rewired;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class StatusEffects : MonoBehaviour
{
	/// <summary>
	/// Set in Awake from the static GameController.gameController, so it is ready before Start and
	/// any ChangeHealth call.
	/// </summary>
	private GameController gc;

	private Agent agent;

	public List<StatusEffect> StatusEffectList = new List<StatusEffect>();

	public List<Trait> TraitList = new List<Trait>();

	private HealthBar healthBar;

	private HealthBar healthBar2;

	public StatusEffectDisplay myStatusEffectDisplay;

	public StatusEffectDisplay myTraitDisplay;

	public bool justRevived;

	/// <summary>
	/// Reset to 0 in ChangeHealth whenever a player agent takes damage.
	/// </summary>
	public float timeSinceLastDamaged;

	public bool justExitedBox;

	public bool justTempExitedBox;

	private bool makingJoke;

	public List<Agent> jokeAgents = new List<Agent>();

	public float storedTransformHealth;

	public PlayfieldObject specialAttackAimObject;

	private bool startedSpecialAbilityInterfaceCheck;

	private bool startedRechargeSpecialAbility;

	private bool rechargesSpecialAbility;

	private List<Trait> tempTraitList = new List<Trait>();

	/// <summary>
	/// Runs before Start, so Start can compare the cached agent against the controller's player
	/// agents.
	/// </summary>
	private void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponent<Agent>();
	}

	private void Start()
	{
		// The first local player binds to nonClickableGUI and the second to nonClickableGUI2.
		// Other agents leave healthBar unset and use their own agentHealthBar instead.
		if (agent == gc.playerAgent)
		{
			healthBar = gc.nonClickableGUI.GetComponentInChildren<HealthBar>();
			myStatusEffectDisplay = gc.nonClickableGUI.transform.FindChild("StatusEffectDisplay").GetComponentInChildren<StatusEffectDisplay>();
			myTraitDisplay = gc.nonClickableGUI.transform.FindChild("TraitDisplay").GetComponent<StatusEffectDisplay>();
		}
		if (agent == gc.playerAgent2)
		{
			healthBar = gc.nonClickableGUI2.GetComponentInChildren<HealthBar>();
			myStatusEffectDisplay = gc.nonClickableGUI2.transform.FindChild("StatusEffectDisplay").GetComponentInChildren<StatusEffectDisplay>();
			myTraitDisplay = gc.nonClickableGUI2.transform.FindChild("TraitDisplay").GetComponentInChildren<StatusEffectDisplay>();
		}
		// Players restore by player number with a null agent, and only when session data exists.
		// NPCs carried over from the previous level restore by their carry-over index and pass
		// themselves.
		if (agent.isPlayer > 0 && gc.sessionData.gotData)
		{
			gc.sessionData.RetrieveStatusEffects(agent.isPlayer, null);
		}
		else if (agent.npcFromPreviousLevel > 0)
		{
			gc.sessionData.RetrieveStatusEffects(agent.npcFromPreviousLevel, agent);
		}
	}

	/// <summary>
	/// -999f is the "no client-supplied final amount" value checked later, and the damager name is
	/// left empty.
	/// </summary>
	public void ChangeHealth(float healthNum)
	{
		NetworkInstanceId cameFromClient = agent.objectMult.IsFromClient();
		ChangeHealth(healthNum, null, cameFromClient, -999f, string.Empty);
	}

	/// <summary>
	/// Reads damagerObject.objectName, so this overload needs a non-null damager.
	/// </summary>
	public void ChangeHealth(float healthNum, PlayfieldObject damagerObject)
	{
		NetworkInstanceId cameFromClient = agent.objectMult.IsFromClient();
		ChangeHealth(healthNum, damagerObject, cameFromClient, -999f, damagerObject.objectName);
	}

	/// <summary>
	/// Negative healthNum is damage and positive is healing. When clientFinalHealthNum is not -999,
	/// it replaces the adjusted amount written to health. damagerObjectName decides whether a hit
	/// flash is also sent over the network.
	/// </summary>
	public void ChangeHealth(float healthNum, PlayfieldObject damagerObject, NetworkInstanceId cameFromClient, float clientFinalHealthNum, string damagerObjectName)
	{
		Debug.Log("ChangeHealth - " + agent + " - " + cameFromClient + " - " + clientFinalHealthNum + " - " + damagerObject);
		// Teleporting agents ignore every change, heals included.
		if (agent.teleporting)
		{
			return;
		}
		// The unmodified amount is kept so objectMult.ChangeHealth receives both the requested and
		// the final value.
		float originalHealthNum = healthNum;
		if (healthNum < 0f)
		{
			// Invincible only zeroes the amount; the rest of the damage branch still runs (box
			// exit, flash, status text of "0").
			if (hasTrait("Invincible"))
			{
				healthNum = 0f;
			}
			// A hit from any damager pulls the agent out of a box and strips limited invisibility.
			if (damagerObject != null)
			{
				ExitBox(true);
				RemoveInvisibleLimited();
			}
			if (agent.isPlayer > 0)
			{
				// Both arguments scale with damage. For a hit of -10: 10/100+0.05 = 0.15 (cap
				// 0.25) and 10/132+0.05 ≈ 0.126 (cap 0.2).
				gc.playerControl.Vibrate(agent.isPlayer, Mathf.Clamp((0f - healthNum) / 100f + 0.05f, 0f, 0.25f), Mathf.Clamp((0f - healthNum) / 132f + 0.05f, 0f, 0.2f));
			}
			// Relationship bookkeeping runs only on the server and never for self-inflicted hits.
			if (agent.justHitByAgent2 != null && agent.justHitByAgent2 != agent && gc.serverPlayer)
			{
				Relationship relToAttacker = agent.relationships.RelDic[agent.justHitByAgent2.UID];
				Relationship attackerRel = agent.justHitByAgent2.relationships.RelDic[agent.UID];
				if (relToAttacker != null && attackerRel != null)
				{
					// Hits from object agents, and deaths by Bite, are never reduced.
					if (!agent.justHitByAgent2.objectAgent && agent.deathMethod != "Bite")
					{
						bool damageReduced = false;
						bool canReduceDamage = true;
						if (damagerObject != null)
						{
							// Non-Normal explosions and fire always deal full damage to allies.
							if (damagerObject.playfieldObjectType == "Explosion")
							{
								Explosion explosion = (Explosion)damagerObject;
								if (explosion.explosionType != "Normal")
								{
									canReduceDamage = false;
								}
							}
							else if (damagerObject.playfieldObjectType == "Fire")
							{
								canReduceDamage = false;
							}
						}
						if (canReduceDamage && healthNum < 0f)
						{
							if (relToAttacker.relType == "Aligned" || relToAttacker.relType == "LightAligned")
							{
								// An amount of exactly -200 is never reduced here, and no status
								// text is shown for it below.
								if (!agent.dead && healthNum != -200f)
								{
									// Divides by 3, truncates and keeps the result in -1000..-1.
									// For example, -10 becomes -3, -2 becomes -1 so an ally hit
									// always costs at least 1, and -5000 becomes -1000.
									healthNum = Mathf.Clamp((int)(healthNum / 3f), -1000f, -1f);
									damageReduced = true;
								}
							}
							// The second reduction covers an NPC attacker that counts the victim
							// as aligned. It applies only when the first did not, so the two never
							// stack.
							if ((attackerRel.relType == "Aligned" || attackerRel.relType == "LightAligned") && agent.justHitByAgent2.isPlayer == 0 && !agent.dead && healthNum != -200f && !damageReduced)
							{
								healthNum = Mathf.Clamp((int)(healthNum / 3f), -1000f, -1f);
							}
						}
					}
					// Aligned victims record damage only while it is still negative. Submissive
					// ones record it even when Invincible zeroed it.
					if ((healthNum < 0f && relToAttacker.relType == "Aligned") || relToAttacker.relType == "Submissive")
					{
						// healthNum is negative here, so the negation adds a positive amount.
						relToAttacker.damageDone += -(int)healthNum;
						if (!agent.justHitByAgent2.objectAgent)
						{
							if (agent.justHitByAgent2.mostRecentGoal == "Battle")
							{
								relToAttacker.hitNumberOfTimesInCombat++;
							}
							else
							{
								relToAttacker.hitNumberOfTimes++;
							}
						}
						// Turns an NPC victim hostile after at least 10 total damage and either
						// more than 4 hits outside battle or more than 12 in battle.
						if (relToAttacker.damageDone >= 10 && (relToAttacker.hitNumberOfTimes > 4 || relToAttacker.hitNumberOfTimesInCombat > 12) && agent.isPlayer == 0 && (agent.isPlayer != 0 || agent.justHitByAgent2.isPlayer != 0))
						{
							agent.relationships.SetRel(agent.justHitByAgent2, "Hateful");
							agent.relationships.SetRelHate(agent.justHitByAgent2, 5);
							if (agent.justHitByAgent2.isPlayer > 0)
							{
								agent.justHitByAgent2.relationships.SetRel(agent, "Hateful");
							}
							// Witnesses must be closer than their LOS range divided by the
							// victim's hardToSeeFromDistance, and must also have 360° line of
							// sight.
							for (int i = 0; i < gc.agentList.Count; i++)
							{
								Agent witness = gc.agentList[i];
								if (!(Vector2.Distance(witness.tr.position, agent.tr.position) < witness.LOSRange / agent.hardToSeeFromDistance))
								{
									continue;
								}
								string rel = witness.relationships.GetRel(agent);
								if (rel == "Aligned" && witness.movement.HasLOSObject360(agent))
								{
									witness.relationships.SetRel(agent.justHitByAgent2, "Hateful");
									witness.relationships.SetRelHate(agent.justHitByAgent2, 5);
									if (agent.justHitByAgent2.isPlayer > 0)
									{
										agent.justHitByAgent2.relationships.SetRel(witness, "Hateful");
									}
								}
								// LightAligned witnesses join in only when they are not themselves
								// aligned or light-aligned with the attacker.
								if (rel == "LightAligned")
								{
									string rel2 = witness.relationships.GetRel(agent.justHitByAgent2);
									if (rel2 != "Aligned" && rel2 != "LightAligned" && witness.movement.HasLOSObject360(agent))
									{
										witness.relationships.SetRel(agent.justHitByAgent2, "Hateful");
										witness.relationships.SetRelHate(agent.justHitByAgent2, 5);
										if (agent.justHitByAgent2.isPlayer > 0)
										{
											agent.justHitByAgent2.relationships.SetRel(witness, "Hateful");
										}
									}
								}
							}
						}
					}
				}
			}
			// Poison-like deaths tick slowly, so they break interactions and remove Dizzy only
			// when this hit is lethal.
			if ((agent.deathMethod != "Poison" && agent.deathMethod != "Nicotine" && agent.deathMethod != "Acid" && agent.deathMethod != "Cyanide") || agent.health + healthNum <= 0f)
			{
				if (agent.isPlayer == 0 && agent.interactingAgent != null)
				{
					agent.StopInteraction();
				}
				if (hasStatusEffect("Dizzy"))
				{
					RemoveStatusEffect("Dizzy");
				}
			}
			// The status text type depends on whether the target is a local player and whether the
			// hit critted. None is shown once the agent is dead.
			if (healthNum != -200f)
			{
				if (agent.isPlayer > 0 && agent.localPlayer)
				{
					if (agent.critted && !agent.dead)
					{
						gc.spawnerMain.SpawnStatusText(agent, "PlayerHealthDownCrit", Mathf.Abs(healthNum).ToString(), cameFromClient);
					}
					else if (!agent.dead)
					{
						gc.spawnerMain.SpawnStatusText(agent, "PlayerHealthDown", Mathf.Abs(healthNum).ToString(), cameFromClient);
					}
				}
				else if (agent.critted && !agent.dead)
				{
					gc.spawnerMain.SpawnStatusText(agent, "NPCHealthDownCrit", Mathf.Abs(healthNum).ToString(), cameFromClient);
				}
				else if (!agent.dead)
				{
					gc.spawnerMain.SpawnStatusText(agent, "NPCHealthDown", Mathf.Abs(healthNum).ToString(), cameFromClient);
				}
			}
			// The crit flag applies to one hit only and is consumed here.
			agent.critted = false;
			// Flashes on hits the agent survives, or on already-dead agents. A newly lethal hit
			// does not flash.
			if (!(agent.health + healthNum <= 0f) || agent.dead)
			{
				bool flashedGhostBlaster = false;
				if (damagerObject != null && damagerObject.bulletType == "GhostBlaster")
				{
					agent.objectSprite.Flash("GhostBlaster");
					flashedGhostBlaster = true;
				}
				if (!flashedGhostBlaster)
				{
					agent.objectSprite.Flash();
					// In multiplayer, the flash is sent to other clients only for damager names
					// other than Bullet, Melee and Explosion.
					if (gc.multiplayerMode && damagerObject != null && (damagerObjectName != "Bullet" && damagerObjectName != "Melee") && damagerObjectName != "Explosion")
					{
						agent.objectMult.AgentFlash();
					}
				}
			}
			if (gc.levelType == "Tutorial" && agent.isPlayer > 0)
			{
				gc.tutorial.LoseHealth();
			}
			if (agent.isPlayer > 0)
			{
				timeSinceLastDamaged = 0f;
			}
		}
		else if (healthNum > 0f)
		{
			// A heal of exactly healthMax shows the localized FullHealth text instead of a number.
			// No text appears after the level is finished.
			if (healthNum == agent.healthMax && !agent.finishedLevel)
			{
				gc.spawnerMain.SpawnStatusText(agent, "HealthUp", gc.nameDB.GetName("FullHealth", "StatusEffect"), cameFromClient);
			}
			else if (!agent.finishedLevel)
			{
				gc.spawnerMain.SpawnStatusText(agent, "HealthUp", healthNum.ToString(), cameFromClient);
			}
		}
		// Example: health 50 with a client final amount of -12 gives 38, whatever healthNum became
		// locally.
		if (clientFinalHealthNum != -999f)
		{
			agent.Networkhealth = agent.health + clientFinalHealthNum;
		}
		else
		{
			agent.Networkhealth = agent.health + healthNum;
		}
		if (cameFromClient != NetworkInstanceId.Invalid && healthNum < 0f && agent.isPlayer == 0)
		{
			Agent clientAgent = NetworkServer.FindLocalObject(cameFromClient).GetComponent<Agent>();
			// NPCs hit through a client add hate toward that client's agent, clamped to 5..200. A
			// hit of -3 adds 5 and a hit of -300 adds 200.
			agent.relationships.AddRelHate(clientAgent, Mathf.Clamp((int)Mathf.Abs(healthNum), 5, 200));
		}
		agent.objectMult.ChangeHealth(originalHealthNum, damagerObject, cameFromClient, healthNum);
		// Any change wakes the brain; the death path below switches it off again.
		agent.brain.active = true;
		if (hasTrait("FastWhenHealthLow"))
		{
			agent.FindSpeed();
		}
		// Health above healthMax is allowed only while Supercharge is held. The trait is dropped
		// once health is back at or below max.
		if (agent.health > agent.healthMax && !hasTrait("Supercharge"))
		{
			agent.Networkhealth = agent.healthMax;
		}
		if (agent.health <= agent.healthMax && hasTrait("Supercharge"))
		{
			RemoveTrait("Supercharge");
		}
		// Local players update the HUD bar bound in Start, and everyone else updates their
		// overhead bar.
		if (agent.isPlayer > 0 && agent.localPlayer)
		{
			healthBar.StartChange();
		}
		if (agent.isPlayer == 0 || !agent.localPlayer)
		{
			agent.agentHealthBar.ChangeHealth();
		}
		if (agent.isPlayer > 0 && agent.localPlayer && !agent.dead && healthNum != -200f && healthNum < 0f)
		{
			// healthNum is negative, so subtracting it adds the damage taken to the stat.
			gc.stats.damageTaken[agent.isPlayer] -= (int)healthNum;
		}
		// Auto-uses the teleporter when a hit leaves 1..15 health; for example, 20 health hit for
		// 8 leaves 12. Slow or special deaths such as poison, revival and withdrawal are excluded.
		if (agent.health <= 15f && agent.health > 0f && healthNum < 0f && !agent.possessing && agent.inventory.HasItem("QuickEscapeTeleporter") && agent.deathMethod != "Poison" && agent.deathMethod != "Nicotine" && agent.deathMethod != "Acid" && agent.deathMethod != "Cyanide" && agent.deathMethod != "Revival" && agent.deathMethod != "Withdrawal")
		{
			InvItem teleporter = agent.inventory.FindItem("QuickEscapeTeleporter");
			teleporter.UseItem();
		}
		// A fake-dead agent counts as alive, so it can "die" again. Player ghosts count as dead
		// until health reaches -40 or below.
		bool alreadyDead = false;
		if (agent.dead && agent.fakeDead)
		{
			alreadyDead = false;
		}
		else if (agent.dead)
		{
			alreadyDead = true;
		}
		if (agent.ghost && agent.isPlayer > 0 && agent.health > -40f)
		{
			alreadyDead = true;
		}
		if (agent.health <= 0f && !alreadyDead)
		{
			// Marks the agent to come back if it has Resurrection, ExtraLife or is possessing,
			// unless the game has ended.
			if ((hasStatusEffect("Resurrection") || hasStatusEffect("ExtraLife") || agent.possessing) && !gc.mainGUI.menuGUI.endedGame)
			{
				agent.resurrect = true;
			}
			if (agent.transforming && agent.isPlayer > 0)
			{
				WerewolfTransformBack(true);
			}
			agent.movement.StopChargingForward();
			if (agent.isPlayer > 0)
			{
				RechargeSpecialAbilityImmediate();
			}
			// A knock-out pins health to 0 instead of killing. The later knockedOut branch
			// finishes the agent off at -10.
			if (agent.knockedOut)
			{
				if (!gc.audioHandler.soundsPlaying.Contains("ChloroformAgent") && !agent.arrested)
				{
					gc.audioHandler.Play(agent, "AgentKnockOut");
				}
				if (!agent.arrested)
				{
					gc.spawnerMain.SpawnStateIndicator(agent, "DizzyStars");
				}
				agent.Networkhealth = 0f;
				if (agent.sleeping)
				{
					agent.sleepKnockedOut = true;
				}
				// In co-op, the fallen player's indicator shows for 3 seconds only while the
				// partner can still act.
				if (gc.coopMode && agent.isPlayer > 0)
				{
					Agent otherPlayer = null;
					otherPlayer = ((agent.isPlayer == 1) ? gc.playerAgent2 : gc.playerAgent);
					if ((!otherPlayer.dead || otherPlayer.resurrect) && !otherPlayer.ghost && !otherPlayer.fakeDead)
					{
						StartCoroutine(agent.DisplayPlayerIndicator(3f));
					}
				}
			}
			else
			{
				gc.audioHandler.Play(agent, "AgentDie");
			}
			if (gc.levelType == "Tutorial")
			{
				gc.tutorial.KillAgent(agent);
			}
			// Lethal bullets knock the body back with force |healthNum|×30; a -10 hit gives 300.
			// Non-lethal bullets and tick damage are skipped.
			if (damagerObject != null && damagerObject.CompareTag("Bullet") && !damagerObject.nonLethal && agent.tickEndDamage == 0)
			{
				agent.rb.velocity = Vector2.zero;
				agent.rb.angularVelocity = 0f;
				agent.movement.KnockBackBullet(damagerObject.go, Mathf.Abs(healthNum) * 30f, false, damagerObject);
			}
			ExitBox(true);
			RemoveInvisibleLimited();
			// NPCs, single-player deaths and resurrecting agents go through full death. Co-op and
			// multiplayer players instead wait to respawn as ghosts in the else branch.
			if (((!gc.coopMode && !gc.multiplayerMode) || agent.isPlayer == 0) || agent.resurrect)
			{
				SetupDeath(damagerObject);
				agent.pathing = 0;
				agent.movement.PathStop();
				agent.brain.active = false;
				// Subgoals of the first goal are removed before the goal list is cleared.
				if (agent.brain.Goals.Count > 0)
				{
					agent.brain.RemoveAllSubgoals(agent.brain.Goals[0]);
				}
				agent.brain.Goals.Clear();
				agent.inCombat = false;
				agent.inFleeCombat = false;
				if (agent.isPlayer > 0)
				{
					agent.interactionHelper.gameObject.SetActive(false);
				}
				// Knocked-out agents keep their relationships, job and follower links.
				if (!agent.knockedOut)
				{
					gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
					agent.relationships.SetAllRel2("Dead");
					agent.Networkjob = string.Empty;
					agent.jobBig = string.Empty;
					agent.following = null;
					agent.employer = null;
					agent.SetTraversable();
				}
				if (agent.lightReal != null)
				{
					agent.lightReal.tr.position = new Vector3(agent.lightReal.tr.position.x, agent.lightReal.tr.position.y - 0.2f, agent.lightReal.tr.position.z);
				}
				// Innocence is judged against the player responsible: the killer, or the killer's
				// player employer. Otherwise persToCheck stays null.
				bool innocent = true;
				if ((bool)agent.justHitByAgent2 || (bool)agent.killedByAgentIndirect)
				{
					if ((bool)agent.justHitByAgent2)
					{
						agent.killedByAgent = agent.justHitByAgent2;
					}
					else if ((bool)agent.killedByAgentIndirect)
					{
						agent.killedByAgent = agent.killedByAgentIndirect;
					}
					Agent persToCheck = null;
					if (agent.killedByAgent.isPlayer > 0)
					{
						persToCheck = agent.killedByAgent;
					}
					else if (agent.killedByAgent.employer != null && agent.killedByAgent.employer.isPlayer > 0)
					{
						persToCheck = agent.killedByAgent.employer;
					}
					innocent = IsInnocent(persToCheck);
				}
				// An indirect killer other than the victim overrides the direct hitter for
				// killedByAgent and gets the indirect stats.
				if (agent.killedByAgentIndirect != null && agent.killedByAgentIndirect != agent)
				{
					agent.killedByAgent = agent.killedByAgentIndirect;
					if (agent.isPlayer == 0 && agent.killedByAgent.isPlayer != 0)
					{
						gc.stats.indirectlyKilled[agent.killedByAgent.isPlayer]++;
						if (innocent)
						{
							gc.stats.innocentsKilled[agent.killedByAgent.isPlayer]++;
						}
						if (agent.startingChunkReal != null && agent.startingChunkReal.finalQuest != null && agent.killedByAgent.isPlayer != 0 && agent.startingChunkReal.finalQuest.questType != string.Empty)
						{
							agent.startingChunkReal.finalQuest.killedOnQuest[agent.killedByAgent.isPlayer] = true;
						}
					}
					// No skill points are given when the victim is aligned with the killer or will
					// resurrect.
					if (agent.isPlayer == 0 && !agent.resurrect && agent.relationships.RelDic[agent.killedByAgent.UID].relType != "Aligned")
					{
						if (innocent)
						{
							agent.killedByAgent.skillPoints.AddPoints("IndirectlyKillInnocent");
						}
						else
						{
							agent.killedByAgent.skillPoints.AddPoints("IndirectlyKill");
						}
					}
				}
				else if (agent.justHitByAgent2 != null && agent.justHitByAgent2 != agent)
				{
					agent.killedByAgent = agent.justHitByAgent2;
					if (agent.isPlayer == 0 && agent.killedByAgent.isPlayer != 0)
					{
						if (!agent.arrested)
						{
							if (agent.knockedOut)
							{
								gc.stats.knockedOut[agent.killedByAgent.isPlayer]++;
							}
							else
							{
								gc.stats.killed[agent.killedByAgent.isPlayer]++;
								if (innocent)
								{
									gc.stats.innocentsKilled[agent.killedByAgent.isPlayer]++;
								}
								if (agent.startingChunkReal != null && agent.startingChunkReal.finalQuest != null && agent.killedByAgent.isPlayer != 0 && agent.startingChunkReal.finalQuest.questType != string.Empty)
								{
									agent.startingChunkReal.finalQuest.killedOnQuest[agent.killedByAgent.isPlayer] = true;
								}
							}
						}
					}
					if (agent.isPlayer == 0 && !agent.resurrect && agent.relationships.RelDic[agent.killedByAgent.UID].relType != "Aligned")
					{
						// Knock-outs award arrest points when the death method is Arrested,
						// knock-out points otherwise, and kills award kill points. Each has an
						// innocent variant.
						if (agent.knockedOut)
						{
							if (agent.deathMethod == "Arrested")
							{
								if (innocent)
								{
									agent.killedByAgent.skillPoints.AddPoints("ArrestedPointsInnocent");
								}
								else
								{
									agent.killedByAgent.skillPoints.AddPoints("ArrestedPoints");
								}
							}
							else if (innocent)
							{
								agent.killedByAgent.skillPoints.AddPoints("KnockOutPointsInnocent");
							}
							else
							{
								agent.killedByAgent.skillPoints.AddPoints("KnockOutPoints");
							}
						}
						else
						{
							if (innocent)
							{
								agent.killedByAgent.skillPoints.AddPoints("KillPointsInnocent");
							}
							else
							{
								agent.killedByAgent.skillPoints.AddPoints("KillPoints");
							}
						}
					}
				}
				if (agent.killForQuest != null && agent.justHitByAgent2 != null && agent.justHitByAgent2.isPlayer > 0)
				{
					// playerTally is indexed from 0 (isPlayer - 1), while the stats arrays are
					// indexed by isPlayer itself.
					agent.killForQuest.playerTally[agent.justHitByAgent2.isPlayer - 1]++;
				}
				if (agent.justHitByAgent2 != null && agent.isPlayer == 0 && !agent.justHitByAgent2.resurrect)
				{
					// A hireling's kill credits its employer with indirect-kill stats, points and
					// the quest kill flag.
					if (agent.justHitByAgent2.employer != null)
					{
						agent.justHitByAgent2.killsForEmployer++;
						gc.stats.indirectlyKilled[agent.justHitByAgent2.employer.isPlayer]++;
						if (innocent)
						{
							agent.justHitByAgent2.employer.skillPoints.AddPoints("IndirectlyKillInnocent");
						}
						else
						{
							agent.justHitByAgent2.employer.skillPoints.AddPoints("IndirectlyKill");
						}
						if (agent.startingChunkReal != null && agent.startingChunkReal.finalQuest != null && agent.startingChunkReal.finalQuest.questType != string.Empty)
						{
							agent.startingChunkReal.finalQuest.killedOnQuest[agent.justHitByAgent2.employer.isPlayer] = true;
						}
					}
					ActivateKillProfiter();
				}
			}
			else
			{
				SetupDeath(damagerObject);
				if (!agent.knockedOut)
				{
					// Knocked-out players skip the ghost respawn wait here.
					StartCoroutine(WaitForGhostRespawn());
				}
			}
		}
		else if ((agent.knockedOut && agent.health <= -10f) || (agent.fellInHole && agent.health <= 0f) || agent.burnt)
		{
			agent.NetworkknockedOut = false;
			agent.sleepKnockedOut = false;
			gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
			agent.relationships.SetAllRel2("Dead");
			agent.Networkjob = string.Empty;
			agent.jobBig = string.Empty;
			agent.following = null;
			agent.employer = null;
			agent.SetTraversable();
			agent.agentHitboxScript.eyesWBGO.SetActive(true);
			if (agent.lastHitByAgent != null && !agent.resurrect)
			{
				ActivateKillProfiter();
			}
			if (agent.isPlayer > 0)
			{
				SetupDeath(damagerObject);
				// Falling into a hole respawns the ghost at once; other deaths wait for the
				// coroutine.
				if (gc.coopMode || gc.multiplayerMode)
				{
					if (agent.fellInHole)
					{
						RespawnAsGhost();
					}
					else
					{
						StartCoroutine(WaitForGhostRespawn());
					}
				}
			}
			else
			{
				agent.Say(string.Empty, true);
			}
			agent.agentHitboxScript.wholeBodyMode = 0;
			agent.agentHitboxScript.SetWBSprites();
		}
		// A surviving hit thaws the agent, except during poison-like deaths.
		if (agent.frozen && !agent.dead && agent.deathMethod != "Poison" && agent.deathMethod != "Nicotine" && agent.deathMethod != "Acid" && agent.deathMethod != "Cyanide")
		{
			RemoveStatusEffect("Frozen");
		}
		if (agent.frozen && agent.resurrect)
		{
			RemoveStatusEffect("Frozen");
			agent.frozen = false;
		}
		// With blood disabled, Bloodlust heals the attacker 8 on any hit. With blood enabled, it
		// heals 10 only when a body shatters or gibs.
		if (!gc.bloodEnabled && healthNum < 0f && agent.lastHitByAgent != null && agent.lastHitByAgent.statusEffects.hasTrait("Bloodlust"))
		{
			agent.lastHitByAgent.statusEffects.ChangeHealth(8f);
		}
		if (agent.ghost && agent.dead)
		{
			GhostGib();
		}
		else if (agent.frozen && agent.dead && !agent.knockedOut && !agent.fellInHole && !agent.disappeared && gc.bloodEnabled)
		{
			Disappear();
			if (!agent.overHole)
			{
				InvItem iceGiblet = new InvItem();
				iceGiblet.invItemName = "Giblet";
				iceGiblet.SetupDetails(false);
				iceGiblet.LoadItemSprite("GibletIce1");
				gc.spawnerMain.SpawnWreckage(agent.tr.position, iceGiblet, agent);
				iceGiblet.LoadItemSprite("GibletIce2");
				gc.spawnerMain.SpawnWreckage(agent.tr.position, iceGiblet, agent);
				iceGiblet.LoadItemSprite("GibletIce1");
				gc.spawnerMain.SpawnWreckage(agent.tr.position, iceGiblet, agent);
				iceGiblet.LoadItemSprite("GibletIce2");
				gc.spawnerMain.SpawnWreckage(agent.tr.position, iceGiblet, agent);
				iceGiblet.LoadItemSprite("GibletIce1");
				gc.spawnerMain.SpawnWreckage(agent.tr.position, iceGiblet, agent);
			}
			gc.spawnerMain.SpawnParticleEffect("ObjectDestroyedSmoke", agent.tr.position, 0f);
			gc.audioHandler.Play(agent, "IceBreak");
			if (agent.lastHitByAgent != null && agent.lastHitByAgent.statusEffects.hasTrait("Bloodlust"))
			{
				agent.lastHitByAgent.statusEffects.ChangeHealth(10f);
			}
		}
		else if (agent.health <= -20f || healthNum <= -20f || agent.bloodyMessed)
		{
			if (gc.bloodEnabled && agent.dead && !agent.knockedOut && !agent.resurrect && !agent.fellInHole && !agent.disappeared)
			{
				bool shouldGib = true;
				if (agent.justHitByAgent2 != null && agent.justHitByAgent2.melee.successfullyBackstabbed)
				{
					shouldGib = false;
				}
				if (shouldGib)
				{
					Disappear();
					if (!agent.overHole)
					{
						InvItem giblet = new InvItem();
						giblet.invItemName = "Giblet";
						giblet.SetupDetails(false);
						gc.spawnerMain.SpawnWreckage(agent.tr.position, giblet, agent);
						giblet.LoadItemSprite("Giblet2");
						gc.spawnerMain.SpawnWreckage(agent.tr.position, giblet, agent);
						giblet.LoadItemSprite("Giblet3");
						gc.spawnerMain.SpawnWreckage(agent.tr.position, giblet, agent);
						giblet.LoadItemSprite("Giblet4");
						gc.spawnerMain.SpawnWreckage(agent.tr.position, giblet, agent);
						giblet.LoadItemSprite("Giblet5");
						gc.spawnerMain.SpawnWreckage(agent.tr.position, giblet, agent);
						gc.spawnerMain.SpawnFloorDecal(agent.tr.position, "BloodExplosion");
					}
					gc.spawnerMain.SpawnParticleEffect("BloodExplosion", agent.tr.position, 0f);
					gc.audioHandler.Play(agent, "AgentGib");
					if (agent.lastHitByAgent != null && agent.lastHitByAgent.statusEffects.hasTrait("Bloodlust"))
					{
						agent.lastHitByAgent.statusEffects.ChangeHealth(10f);
					}
				}
			}
		}
		// Cleared after the shatter check so a frozen corpse shatters only once.
		if (agent.frozen && agent.dead)
		{
			agent.frozen = false;
		}
		// These per-hit flags are reset so the next call does not credit this hit's attacker.
		agent.bloodyMessed = false;
		agent.justHitByAgent2 = null;
	}
}
