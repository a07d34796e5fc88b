/*
 * Runs an agent's special ability from start to end: it equips the ability, finds targets, shows a
 * target indicator for players, acts on a button press, and reverts a werewolf transformation.
 * GiveSpecialAbility builds the ability item, and for some abilities it starts
 * SpecialAbilityInterfaceCheck2. That coroutine runs every 0.1 seconds and uses
 * FindSpecialAbilityObject or CanSpecialAttack(false) to show or revert the indicator.
 * PressedSpecialAbility uses the same searches to act. The equipped item's invItemCount works as a
 * gate: several abilities run only at 0, and using them sets it to 10, 15 or 20. The
 * startedSpecialAbilityInterfaceCheck flag keeps the polling loop alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class StatusEffects : MonoBehaviour
{
	/// <summary>
	/// Reverts a werewolf to its normal form. It first records the facing angle, the health, and
	/// the nearby agents who see it as Hateful or Annoyed. Then it transforms the agent, restores
	/// the backup relationships and stats, and applies those hostilities again. When isDead is
	/// true, health is set to 0 and the delayed follow-up in WerewolfTransformBack2 does not run.
	/// </summary>
	public void WerewolfTransformBack(bool isDead)
	{
		this.ExitBox(false);
		// Indexes the player array with isPlayer - 1, so the agent must be player 1 or 2 here.
		this.gc.playerControl.player[this.agent.isPlayer - 1].statusEffects.ReleasedSpecialAbility();
		float angle = this.agent.tr.eulerAngles.z;
		// Stored before TransformAgent so that the value can be written back as Networkhealth once
		// the transform is done.
		this.storedTransformHealth = (float)this.agent.health;
		Debug.Log("Transforming back. Old sprite modes size is " + this.agent.spriteAnimConfig.CharSpriteModes.Count);
		this.agent.usesNewHead = false;
		this.agent.spriteAnimConfig = this.gc.GetComponent<SpriteAnimConfig>();
		Debug.Log("New sprite modes size is " + this.agent.spriteAnimConfig.CharSpriteModes.Count);
		// Witnesses are collected before TransformAgent and RestoreBackupRelationships and applied
		// again after them, so their hostility carries over to the reverted agent.
		List<Agent> hatefulAgents = new List<Agent>();
		List<Agent> annoyedAgents = new List<Agent>();
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent otherAgent = this.gc.agentList[i];
			// The range shrinks with hardToSeeFromDistance. For example, LOSRange 10 and
			// hardToSeeFromDistance 2 mean only agents within 5 units count. The agent itself is
			// excluded.
			if (Vector2.Distance(otherAgent.tr.position, this.agent.tr.position) < otherAgent.LOSRange / this.agent.hardToSeeFromDistance && otherAgent != this.agent)
			{
				string rel = otherAgent.relationships.GetRel(this.agent);
				if (rel == "Hateful")
				{
					// Reads the RelDic entry under this agent's UID, so every listed agent is
					// expected to have one. Only witnesses whose relationship reports hasLOS are
					// kept.
					if (otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
					{
						hatefulAgents.Add(otherAgent);
					}
				}
				else if (rel == "Annoyed" && otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
				{
					annoyedAgents.Add(otherAgent);
				}
			}
		}
		this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
		this.gc.audioHandler.Play(this.agent, "Depossess");
		this.agent.inventory.buffDisplay.RemoveSpecialAbility();
		this.agent.inventory.equippedSpecialAbility = null;
		this.agent.specialAbility = string.Empty;
		// The invisible flag is saved before TransformAgent and set again after it, so
		// invisibility from werewolf form carries over.
		bool invisible = false;
		if (this.agent.invisible)
		{
			invisible = true;
		}
		this.gc.spawnerMain.TransformAgent(this.agent, "Werewolf", "Possessing");
		if (invisible)
		{
			this.agent.invisible = true;
		}
		this.agent.relationships.RestoreBackupRelationships(this.agent);
		// Players 1 and 2 each copy stats from their own backup agent. Any other isPlayer value
		// copies nothing.
		if (this.agent.isPlayer == 1)
		{
			this.agent.relationships.CopyImportantStats(this.gc.backupAgent1);
		}
		else if (this.agent.isPlayer == 2)
		{
			this.agent.relationships.CopyImportantStats(this.gc.backupAgent2);
		}
		this.agent.agentHitboxScript.SetupBodyStrings();
		// Hateful witnesses become hateful both ways, with 5 hate added on each side. Annoyed
		// witnesses change only their own side and get 2 strikes.
		for (int j = 0; j < hatefulAgents.Count; j++)
		{
			hatefulAgents[j].relationships.SetRel(this.agent, "Hateful");
			hatefulAgents[j].relationships.AddRelHate(this.agent, 5);
			this.agent.relationships.SetRel(hatefulAgents[j], "Hateful");
			this.agent.relationships.AddRelHate(hatefulAgents[j], 5);
		}
		for (int k = 0; k < annoyedAgents.Count; k++)
		{
			annoyedAgents[k].relationships.SetRel(this.agent, "Annoyed");
			annoyedAgents[k].relationships.SetStrikes(this.agent, 2);
		}
		// Traits are reset to a fixed set of three. Then each trait in tempTraitList is added
		// again with the false flag.
		this.RemoveAllTraits();
		this.AddTrait("NoFollowers", true);
		this.AddTrait("BadTrader", true);
		this.AddTrait("KnockbackMore", true);
		for (int l = 0; l < this.tempTraitList.Count; l++)
		{
			this.AddTrait(this.tempTraitList[l].traitName, false);
		}
		this.agent.transforming = false;
		// A living agent gets its stored health back. A local player refreshes healthBar and a
		// remote player refreshes agentHealthBar. Non-players update neither.
		if (!isDead)
		{
			this.agent.Networkhealth = this.storedTransformHealth;
			if (this.agent.isPlayer > 0 && this.agent.localPlayer)
			{
				this.agent.healthBar.StartChange();
			}
			else if (this.agent.isPlayer > 0 && !this.agent.localPlayer)
			{
				this.agent.agentHealthBar.ChangeHealth();
			}
			base.StartCoroutine(this.WerewolfTransformBack2(angle));
		}
		else
		{
			this.agent.Networkhealth = 0f;
		}
		this.agent.inventory.fist.hitSoundType = "Normal";
		// Lighting is reset only when no agent named "WerewolfB" is left in agentList. The loop
		// stops at the first match.
		bool noWerewolfLeft = true;
		for (int m = 0; m < this.gc.agentList.Count; m++)
		{
			if (this.gc.agentList[m].agentName == "WerewolfB")
			{
				noWerewolfLeft = false;
				break;
			}
		}
		if (noWerewolfLeft)
		{
			this.gc.loadLevel.SetNewLightingRenderer(-1f, -1f, -1f, -1f, 0.1f);
			this.gc.loadLevel.SetNewLightingAmbient(99, 99, 99, 99);
		}
		if (this.agent.danger != null)
		{
			this.agent.danger.DestroyMe(false);
		}
	}

	/// <summary>
	/// Waits one frame, then applies DizzyB, sets the ability count to 20 and greys out the slot,
	/// unless the agent is dead or has finished the level. In every case it restores the angle
	/// saved in WerewolfTransformBack and sets playerDir to "X".
	/// </summary>
	public IEnumerator WerewolfTransformBack2(float myAngle)
	{
		yield return null;
		if (!(agent.finishedLevel) && !(agent.dead))
		{
			AddStatusEffect("DizzyB");
			agent.inventory.equippedSpecialAbility.invItemCount = 20;
			agent.inventory.buffDisplay.specialAbilitySlot.MakeNotUsable();
		}
		agent.tr.eulerAngles = new Vector3(0f, 0f, myAngle);
		agent.playerDir = "X";
		agent.agentHitboxScript.UpdateAnim();
	}

	/// <summary>
	/// Waits one frame, then takes off this agent's head armor with wasPossessing set true only for
	/// that call. It gives the helmet item to depossessedAgent and then destroys it in this agent's
	/// own inventory.
	/// </summary>
	public IEnumerator ExchangeSlaveHelmet(Agent depossessedAgent, InvItem mySlaveHelmet)
	{
		yield return null;
		agent.wasPossessing = true;
		agent.inventory.UnequipArmorHead(false);
		agent.wasPossessing = false;
		depossessedAgent.inventory.AddItem(mySlaveHelmet);
		agent.inventory.DestroyItem(mySlaveHelmet, true);
		yield break;
	}

	/// <summary>
	/// Builds a new InvItem for the ability and equips it. For the named dummy and backup agents it
	/// stops there. For other agents it starts a recharge and/or the indicator polling, depending
	/// on the ability. Abilities not listed in the switch, such as Charge or Laptop, get only the
	/// item.
	/// </summary>
	public void GiveSpecialAbility(string abilityName)
	{
		InvItem invItem = new InvItem();
		invItem.invItemName = abilityName;
		invItem.SetupDetails(false);
		// The starting count is read only after SetupDetails has run for this item name.
		invItem.invItemCount = invItem.initCount;
		invItem.agent = this.agent;
		invItem.invInterface = this.agent.mainGUI.invInterface;
		this.agent.inventory.equippedSpecialAbility = invItem;
		this.agent.specialAbility = abilityName;
		if (this.agent.name != "DummyAgent" && this.agent.name != "BackupAgent1" && this.agent.name != "BackupAgent2")
		{
			switch (abilityName)
			{
			// Bite, ChloroformHankie, Handcuffs, InvisibleLimitedItem, Possess and Toss start the
			// polling loop. ChloroformHankie, InvisibleLimitedItem, Joke and WerewolfTransform
			// call RechargeSpecialAbility.
			case "Bite":
				this.SpecialAbilityInterfaceCheck();
				break;
			case "ChloroformHankie":
				this.RechargeSpecialAbility(abilityName);
				this.SpecialAbilityInterfaceCheck();
				break;
			case "Handcuffs":
				this.SpecialAbilityInterfaceCheck();
				break;
			case "InvisibleLimitedItem":
				this.RechargeSpecialAbility(abilityName);
				this.SpecialAbilityInterfaceCheck();
				break;
			case "Joke":
				this.RechargeSpecialAbility(abilityName);
				break;
			case "Possess":
				this.SpecialAbilityInterfaceCheck();
				break;
			case "Toss":
				this.SpecialAbilityInterfaceCheck();
				break;
			case "WerewolfTransform":
				this.RechargeSpecialAbility(abilityName);
				break;
			}
		}
	}

	/// <summary>
	/// Finds a target for the direct-attack abilities. ChloroformHankie returns the first valid
	/// agent in the trigger list, not the nearest, and only when the item count is 0. StealingGlove
	/// always targets the agent itself. Any other ability returns null. When doAttack is true, a
	/// chloroform target is stored as the aim object, and the count is set to 10 with the slot
	/// greyed out.
	/// </summary>
	public Agent CanSpecialAttack(bool doAttack)
	{
		switch (this.agent.specialAbility)
		{
		case "ChloroformHankie":
			bool foundTarget = false;
			if (this.agent.inventory.equippedSpecialAbility.invItemCount == 0)
			{
				for (int i = 0; i < this.agent.interactionHelper.TriggerList.Count; i++)
				{
					if (this.agent.interactionHelper.TriggerList[i].CompareTag("AgentSprite"))
					{
						Agent component = this.agent.interactionHelper.TriggerList[i].transform.parent.GetComponent<Agent>();
						// A target must be alive, not a ghost and not a hologram, and this agent
						// must not be a ghost. The target must pass the HasLOSObjectBehind test or
						// be asleep, and this agent must have 360-degree LOS to it.
						if (!component.dead && !component.ghost && !this.agent.ghost && !component.hologram && (!component.movement.HasLOSObjectBehind(this.agent) || component.sleeping) && this.agent.movement.HasLOSObject(component, "360", false, true))
						{
							// Moves the target's helper 0.64 units along its local negative x and
							// tests that point for wall overlap. Sleeping targets skip this test.
							// The helper goes back to zero on both paths.
							component.agentHelperTr.localPosition = new Vector3(-0.64f, 0f, 0f);
							if (!this.gc.tileInfo.IsOverlapping(component.agentHelperTr.position, "Wall") || component.sleeping)
							{
								component.agentHelperTr.localPosition = Vector3.zero;
								foundTarget = true;
								if (doAttack)
								{
									this.specialAttackAimObject = component;
									this.agent.inventory.equippedSpecialAbility.invItemCount = 10;
									this.agent.inventory.buffDisplay.specialAbilitySlot.MakeNotUsable();
								}
								return component;
							}
							component.agentHelperTr.localPosition = Vector3.zero;
						}
					}
				}
			}
			// With doAttack true, failing to find a target plays CantDo, unless an interface is
			// open or was just closed.
			if (!foundTarget && !this.agent.mainGUI.invInterface.justClosedInterface && !this.agent.mainGUI.showingInterface && doAttack)
			{
				this.gc.audioHandler.Play(this.agent, "CantDo");
			}
			break;
		case "StealingGlove":
			this.specialAttackAimObject = this.agent;
			return this.agent;
		}
		return null;
	}

	/// <summary>
	/// Searches the trigger list for the best target of the current ability. Bite, Handcuffs and
	/// Possess pick an agent: they take a highlighted Hateful agent or any Annoyed agent at once,
	/// and otherwise the nearest valid one. Toss picks the nearest object. It returns null for
	/// other abilities or when nothing qualifies.
	/// </summary>
	public PlayfieldObject FindSpecialAbilityObject()
	{
		Agent closestAgent = null;
		// The starting distance of 10000 means any valid candidate becomes the first choice.
		float closestAgentDistance = 10000f;
		ObjectReal closestObject = null;
		float closestObjectDistance = 10000f;
		switch (this.agent.specialAbility)
		{
		case "Bite":
			for (int i = 0; i < this.agent.interactionHelper.TriggerList.Count; i++)
			{
				if (this.agent.interactionHelper.TriggerList[i].CompareTag("AgentSprite"))
				{
					Agent component = this.agent.interactionHelper.TriggerList[i].transform.parent.GetComponent<Agent>();
					// Bite also excludes an agent that is already battling this one.
					if (!(component.dead || component.ghost || this.agent.ghost || component.hologram) && (!component.movement.HasLOSObjectBehind(this.agent) || component.sleeping) && (!(component.mostRecentGoal == "Battle") || !(component.opponent == this.agent)) && this.agent.movement.HasLOSObject(component, "360", false, true))
					{
						// Same wall probe behind the target as in CanSpecialAttack. Sleeping
						// targets pass without it.
						component.agentHelperTr.localPosition = new Vector3(-0.64f, 0f, 0f);
						if (!this.gc.tileInfo.IsOverlapping(component.agentHelperTr.position, "Wall") || component.sleeping)
						{
							component.agentHelperTr.localPosition = Vector3.zero;
							string rel = component.relationships.GetRel(this.agent);
							float distance = Vector2.Distance(this.agent.tr.position, component.tr.position);
							// The condition groups as (highlighted and Hateful) or Annoyed, so any
							// Annoyed agent wins over a nearer one. For example, if A is 2 units
							// away and neutral and B is 3 units away and Annoyed, B is returned.
							if ((component.go == this.agent.interactionHelper.highlightedObject && rel == "Hateful") || rel == "Annoyed")
							{
								closestAgent = component;
								break;
							}
							if (distance < closestAgentDistance)
							{
								closestAgent = component;
								closestAgentDistance = distance;
							}
						}
						component.agentHelperTr.localPosition = Vector3.zero;
					}
				}
			}
			return closestAgent;
		case "Handcuffs":
			for (int k = 0; k < this.agent.interactionHelper.TriggerList.Count; k++)
			{
				if (this.agent.interactionHelper.TriggerList[k].CompareTag("AgentSprite"))
				{
					Agent component3 = this.agent.interactionHelper.TriggerList[k].transform.parent.GetComponent<Agent>();
					// Handcuffs has no wall probe and no behind check. It limits targets to
					// non-player, non-enforcer, non-inhuman agents.
					if (!(component3.dead || component3.ghost || this.agent.ghost || component3.hologram) && (!(component3.mostRecentGoal == "Battle") || !(component3.opponent == this.agent)))
					{
						if (component3.isPlayer == 0 && !component3.enforcer && !component3.inhuman && this.agent.movement.HasLOSObject(component3, "360", false, true))
						{
							string rel2 = component3.relationships.GetRel(this.agent);
							float distance2 = Vector2.Distance(this.agent.tr.position, component3.tr.position);
							if ((component3.go == this.agent.interactionHelper.highlightedObject && rel2 == "Hateful") || rel2 == "Annoyed")
							{
								closestAgent = component3;
								break;
							}
							if (distance2 < closestAgentDistance)
							{
								closestAgent = component3;
								closestAgentDistance = distance2;
							}
						}
					}
				}
			}
			return closestAgent;
		case "Possess":
			for (int l = 0; l < this.agent.interactionHelper.TriggerList.Count; l++)
			{
				if (this.agent.interactionHelper.TriggerList[l].CompareTag("AgentSprite"))
				{
					Agent component4 = this.agent.interactionHelper.TriggerList[l].transform.parent.GetComponent<Agent>();
					// Possess also refuses inhuman agents, players, agents that are biting, and
					// agents tied to any quest role. It checks sight with
					// HasLOSObject360IncludingObjects.
					if (!(component4.dead || component4.ghost || this.agent.ghost || component4.hologram || component4.inhuman) && (!component4.movement.HasLOSObjectBehind(this.agent) || component4.sleeping) && component4.isPlayer == 0 && component4.bitingAgent == null && component4.killForQuest == null && component4.rescueForQuest == null && component4.questGiverQuest == null && component4.questEnderQuest == null && (!(component4.mostRecentGoal == "Battle") || !(component4.opponent == this.agent)) && this.agent.movement.HasLOSObject360IncludingObjects(component4))
					{
						component4.agentHelperTr.localPosition = new Vector3(-0.64f, 0f, 0f);
						if (!this.gc.tileInfo.IsOverlapping(component4.agentHelperTr.position, "Wall") || component4.sleeping)
						{
							component4.agentHelperTr.localPosition = Vector3.zero;
							string rel3 = component4.relationships.GetRel(this.agent);
							float distance3 = Vector2.Distance(this.agent.tr.position, component4.tr.position);
							if ((component4.go == this.agent.interactionHelper.highlightedObject && rel3 == "Hateful") || rel3 == "Annoyed")
							{
								closestAgent = component4;
								break;
							}
							if (distance3 < closestAgentDistance)
							{
								closestAgent = component4;
								closestAgentDistance = distance3;
							}
						}
						component4.agentHelperTr.localPosition = Vector3.zero;
					}
				}
			}
			return closestAgent;
		case "Toss":
			for (int j = 0; j < this.agent.interactionHelper.TriggerList.Count; j++)
			{
				if (this.agent.interactionHelper.TriggerList[j].CompareTag("ObjectRealSprite"))
				{
					ObjectReal component2 = this.agent.interactionHelper.TriggerList[j].transform.parent.GetComponent<ObjectReal>();
					// Toss works only while the agent's sprite x scale is exactly 1. The object
					// must be pickUppable, not on fire, not being destroyed, and not blocked from
					// interaction.
					if (component2.pickUppable && component2.fire == null && !component2.destroying && !component2.tempNoInteractions && this.agent.agentSpriteTransform.localScale.x == 1f)
					{
						float objectDistance = Vector2.Distance(this.agent.tr.position, component2.tr.position);
						// The interact LOS check runs only for candidates that are closer than the
						// current best.
						if (objectDistance < closestObjectDistance && this.agent.movement.HasLOSObjectInteract(component2.objectSprite.go))
						{
							closestObject = component2;
							closestObjectDistance = objectDistance;
						}
					}
				}
			}
			return closestObject;
		default:
			return null;
		}
	}

	/// <summary>
	/// True only when no interface is shown, the agent is alive and not operating, its per-player
	/// block counter is 0 and buttons are not globally blocked. Because it indexes with isPlayer -
	/// 1, it is meant for players.
	/// </summary>
	public bool CanShowSpecialAbilityIndicator()
	{
		return !this.agent.mainGUI.showingInterface && !this.agent.dead && !this.agent.isOperating && this.gc.playerControl.cantPressGameplayButtonsP[this.agent.isPlayer - 1] == 0 && !this.gc.playerControl.cantPressButtons;
	}

	public void SpecialAbilityInterfaceCheck()
	{
		// The flag allows only one polling loop per agent, and only players start it.
		if (!this.startedSpecialAbilityInterfaceCheck && this.agent.isPlayer > 0)
		{
			base.StartCoroutine(this.SpecialAbilityInterfaceCheck2());
		}
	}

	/// <summary>
	/// Polls about every 0.1 seconds and does nothing until the level has finished loading. Each
	/// ability branch either shows the indicator on a chosen target or reverts it. The loop ends
	/// only when startedSpecialAbilityInterfaceCheck is cleared, and that flag is checked after
	/// each wait.
	/// </summary>
	private IEnumerator SpecialAbilityInterfaceCheck2()
	{
		this.startedSpecialAbilityInterfaceCheck = true;
		if (this.startedSpecialAbilityInterfaceCheck)
		{
			for (;;)
			{
				if (this.gc.loadComplete)
				{
					if (this.agent.specialAbility == "Bite")
					{
						bool canBite = false;
						// At full health or above, no bite target is shown, which matches the
						// FullOfBlood refusal in PressedSpecialAbility.
						if (this.agent.health >= this.agent.healthMax)
						{
						}
						else if (this.agent.bitingAgent == null && this.CanShowSpecialAbilityIndicator())
						{
							Agent chosenAgent = (Agent)this.FindSpecialAbilityObject();
							if (chosenAgent != null)
							{
								this.agent.specialAbilityIndicator.ShowIndicator(chosenAgent, "Bite", string.Empty);
								canBite = true;
							}
						}
						if (!canBite)
						{
							this.agent.specialAbilityIndicator.Revert();
						}
					}
					else if (this.agent.specialAbility == "ChloroformHankie")
					{
						bool canChloroform = false;
						if (this.agent.inventory.equippedSpecialAbility.invItemCount == 0 && this.CanShowSpecialAbilityIndicator())
						{
							Agent chosenAgent = this.CanSpecialAttack(false);
							if (chosenAgent != null)
							{
								this.agent.specialAbilityIndicator.ShowIndicator(chosenAgent, "Chloroform", string.Empty);
								canChloroform = true;
							}
							// The slot becomes usable whenever the count is 0 and the indicator
							// may show, even if no target is in reach.
							this.agent.inventory.buffDisplay.specialAbilitySlot.MakeUsable();
						}
						if (!canChloroform)
						{
							this.agent.specialAbilityIndicator.Revert();
						}
					}
					else if (this.agent.specialAbility == "Handcuffs")
					{
						bool canArrest = false;
						if (this.agent.arrestingAgent == null && this.CanShowSpecialAbilityIndicator())
						{
							Agent chosenAgent = (Agent)this.FindSpecialAbilityObject();
							if (chosenAgent != null)
							{
								// IsInnocent on the target chooses between the "Innocent" and
								// "Guilty" indicator variants.
								if (chosenAgent.statusEffects.IsInnocent(this.agent))
								{
									this.agent.specialAbilityIndicator.ShowIndicator(chosenAgent, "Handcuffs", "Innocent");
								}
								else
								{
									this.agent.specialAbilityIndicator.ShowIndicator(chosenAgent, "Handcuffs", "Guilty");
								}
								canArrest = true;
							}
						}
						if (!canArrest)
						{
							this.agent.specialAbilityIndicator.Revert();
						}
					}
					else if (this.agent.specialAbility == "InvisibleLimitedItem")
					{
						// This branch only enables or greys out the slot and never reverts the
						// indicator. Being invisible already or having a nonzero count greys it
						// out.
						if (this.agent.invisible)
						{
							this.agent.inventory.buffDisplay.specialAbilitySlot.MakeNotUsable();
						}
						else if (this.agent.inventory.equippedSpecialAbility.invItemCount > 0)
						{
							this.agent.inventory.buffDisplay.specialAbilitySlot.MakeNotUsable();
						}
						else if (this.CanShowSpecialAbilityIndicator())
						{
							bool canGoInvisible = true;
							int i = 0;
							while (i < this.gc.agentList.Count)
							{
								Agent otherAgent = this.gc.agentList[i];
								if (!(otherAgent == this.agent) && !otherAgent.dead)
								{
									Relationship relationship = otherAgent.relationships.RelDic[this.agent.UID];
									// Any living agent, other than this one, that has LOS to it
									// blocks invisibility unless its relationship is Aligned or
									// LightAligned or it is employed by this agent.
									if (relationship.HasLOS(string.Empty) && relationship.relType != "Aligned" && relationship.relType != "LightAligned" && otherAgent.employer != this.agent)
									{
										this.agent.inventory.buffDisplay.specialAbilitySlot.MakeNotUsable();
										canGoInvisible = false;
										break;
									}
								}
								i++;
							}
							if (canGoInvisible)
							{
								int j = 0;
								while (j < this.gc.objectRealList.Count)
								{
									if (this.gc.objectRealList[j].objectName == "SecurityCam")
									{
										SecurityCam securityCam = (SecurityCam)this.gc.objectRealList[j];
										// Here a camera blocks invisibility only if it is not
										// destroyed and still functional.
										if (securityCam.agentsInView.Contains(this.agent) && !securityCam.destroyed && securityCam.functional)
										{
											this.agent.inventory.buffDisplay.specialAbilitySlot.MakeNotUsable();
											canGoInvisible = false;
											break;
										}
									}
									j++;
								}
							}
							if (canGoInvisible)
							{
								this.agent.inventory.buffDisplay.specialAbilitySlot.MakeUsable();
							}
						}
					}
					else if (this.agent.specialAbility == "Possess")
					{
						bool canPossess = false;
						if (!this.agent.possessing && this.CanShowSpecialAbilityIndicator())
						{
							Agent chosenAgent = (Agent)this.FindSpecialAbilityObject();
							if (chosenAgent != null)
							{
								canPossess = true;
								this.agent.specialAbilityIndicator.ShowIndicator(chosenAgent, "Possess", string.Empty);
							}
						}
						if (!canPossess)
						{
							this.agent.specialAbilityIndicator.Revert();
						}
					}
					else if (this.agent.specialAbility == "StealingGlove")
					{
						bool canSteal = false;
						if (this.agent.inventory.equippedSpecialAbility.invItemCount == 0 && this.CanShowSpecialAbilityIndicator())
						{
							// For StealingGlove, CanSpecialAttack returns the agent itself, so the
							// indicator points at the player whenever the count is 0.
							Agent chosenAgent = this.CanSpecialAttack(false);
							if (chosenAgent != null)
							{
								this.agent.specialAbilityIndicator.ShowIndicator(chosenAgent, "Steal", string.Empty);
								canSteal = true;
							}
							this.agent.inventory.buffDisplay.specialAbilitySlot.MakeUsable();
						}
						if (!canSteal)
						{
							this.agent.specialAbilityIndicator.Revert();
						}
					}
					else if (this.agent.specialAbility == "Toss")
					{
						bool canToss = false;
						// No toss indicator is shown while an object is already being held.
						if (this.agent.hoistingObject == null && this.CanShowSpecialAbilityIndicator())
						{
							ObjectReal objectReal = (ObjectReal)this.FindSpecialAbilityObject();
							if (objectReal != null)
							{
								canToss = true;
								this.agent.specialAbilityIndicator.ShowIndicator(objectReal, "Toss", string.Empty);
							}
						}
						if (!canToss)
						{
							this.agent.specialAbilityIndicator.Revert();
						}
					}
				}
				yield return new WaitForSeconds(0.1f);
				if (!this.startedSpecialAbilityInterfaceCheck)
				{
					break;
				}
			}
		}
		yield break;
	}

	/// <summary>
	/// Acts on the equipped ability when its button is pressed. Ghosts do nothing. Failed checks
	/// mostly play CantDo, and some also say a dialogue line.
	/// </summary>
	public void PressedSpecialAbility()
	{
		if (!this.agent.ghost)
		{
			switch (this.agent.specialAbility)
			{
			case "Bite":
				if (this.agent.bitingAgent == null)
				{
					Agent biteTarget = (Agent)this.FindSpecialAbilityObject();
					if (biteTarget != null)
					{
						// A full-health biter is refused even when a target is found.
						if (this.agent.health >= this.agent.healthMax)
						{
							this.agent.SayDialogue("FullOfBlood");
							this.gc.audioHandler.Play(this.agent, "CantDo");
						}
						else if (biteTarget.gettingArrestedByAgent == null && biteTarget.gettingBitByAgent == null)
						{
							this.ExitBox(false);
							this.RemoveInvisibleLimited();
							this.agent.movement.RotateToObject(biteTarget);
							biteTarget.relationships.SetRelHate(this.agent, 15);
							// Links are set both ways, so the Bite coroutine and the target can
							// each find the other.
							this.agent.bitingAgent = biteTarget;
							biteTarget.gettingBitByAgent = this.agent;
							this.gc.audioHandler.Play(this.agent, "Bite");
							base.StartCoroutine(this.Bite());
						}
						else
						{
							this.gc.audioHandler.Play(this.agent, "CantDo");
						}
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "CantDo");
					}
				}
				break;
			// Charge, Lunge and WerewolfLunge only set a melee charging flag and play a sound
			// here.
			case "Charge":
				this.agent.melee.chargingSpecialCharge = true;
				this.gc.audioHandler.Play(this.agent, "ChargePrepare");
				break;
			case "Handcuffs":
				if (this.agent.arrestingAgent == null)
				{
					Agent arrestTarget = (Agent)this.FindSpecialAbilityObject();
					if (arrestTarget != null)
					{
						// The target must be free of other arrests and bites, as with Bite.
						if (arrestTarget.gettingArrestedByAgent == null && arrestTarget.gettingBitByAgent == null)
						{
							this.ExitBox(false);
							arrestTarget.interactingAgent = this.agent;
							arrestTarget.NetworksomeoneInteracting = true;
							this.agent.interactionHelper.interactionObject = arrestTarget.go;
							this.agent.worldSpaceGUI.ShowObjectNameDisplay();
							this.agent.worldSpaceGUI.objectNameDisplayText.text = arrestTarget.agentRealName;
							// A 2-second "Arresting" operation on the target runs as a coroutine
							// on this agent.
							this.agent.StartCoroutine(arrestTarget.Operating(this.agent, null, 2f, true, "Arresting"));
							arrestTarget.relationships.SetRelHate(this.agent, 15);
							this.agent.arrestingAgent = arrestTarget;
							arrestTarget.gettingArrestedByAgent = this.agent;
							// Both agents stop pathing, and the target is woken and kept awake
							// while the arrest runs.
							this.agent.pathing = 0;
							this.agent.movement.PathStop();
							arrestTarget.pathing = 0;
							arrestTarget.movement.PathStop();
							arrestTarget.playerDir = "X";
							arrestTarget.Networksleeping = false;
							arrestTarget.cantSleep = true;
							arrestTarget.agentHitboxScript.UpdateAnim();
							base.StartCoroutine(this.Arrest());
						}
						else
						{
							this.gc.audioHandler.Play(this.agent, "CantDo");
						}
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "CantDo");
					}
				}
				break;
			case "InvisibleLimitedItem":
				if (this.agent.invisible)
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
				else if (this.agent.inventory.equippedSpecialAbility.invItemCount > 0)
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
				else
				{
					bool canGoInvisible = true;
					for (int i = 0; i < this.gc.agentList.Count; i++)
					{
						Agent otherAgent = this.gc.agentList[i];
						if (!(otherAgent == this.agent) && !otherAgent.dead)
						{
							Relationship relationship = otherAgent.relationships.RelDic[this.agent.UID];
							if (relationship.HasLOS(string.Empty) && relationship.relType != "Aligned" && relationship.relType != "LightAligned" && otherAgent.employer != this.agent)
							{
								canGoInvisible = false;
								this.gc.audioHandler.Play(this.agent, "CantDo");
								this.agent.SayDialogue("CantGoInvisible");
								break;
							}
						}
					}
					// This camera loop runs even when the agent check already failed. Unlike the
					// polling check, it does not look at whether a camera is destroyed or
					// functional.
					for (int j = 0; j < this.gc.objectRealList.Count; j++)
					{
						if (this.gc.objectRealList[j].objectName == "SecurityCam")
						{
							SecurityCam securityCam = (SecurityCam)this.gc.objectRealList[j];
							if (securityCam.agentsInView.Contains(this.agent))
							{
								canGoInvisible = false;
								this.gc.audioHandler.Play(this.agent, "CantDo");
								this.agent.SayDialogue("CantGoInvisible");
								break;
							}
						}
					}
					if (canGoInvisible)
					{
						this.AddStatusEffect("InvisibleLimited");
						// On success the count is set to 15, which keeps the slot greyed out while
						// the count stays above 0.
						this.agent.inventory.equippedSpecialAbility.invItemCount = 15;
						this.agent.inventory.buffDisplay.specialAbilitySlot.MakeNotUsable();
					}
				}
				break;
			case "Joke":
				if (!this.makingJoke)
				{
					base.StartCoroutine(this.Joke());
				}
				break;
			case "Laptop":
				// With a target item selected on a non-keyboard controller, a Laptop target starts
				// a combine. Otherwise, and always on keyboard, the laptop item is used.
				if (this.agent.mainGUI.targetItem != null && this.agent.controllerType != "Keyboard")
				{
					if (this.agent.mainGUI.targetItem.invItemName == "Laptop")
					{
						this.agent.mainGUI.invInterface.HideTarget();
						this.gc.audioHandler.Play(this.agent, "BeginCombine");
					}
					else
					{
						this.agent.inventory.equippedSpecialAbility.UseItem();
					}
				}
				else
				{
					this.agent.inventory.equippedSpecialAbility.UseItem();
				}
				break;
			case "Lunge":
				this.agent.melee.chargingSpecialLunge = true;
				this.gc.audioHandler.Play(this.agent, "LungePrepare");
				break;
			case "Possess":
				// Only players can possess. A quest-linked target or an agent that is already
				// possessing gets a refusal line instead.
				if (this.agent.isPlayer > 0)
				{
					Agent possessTarget = (Agent)this.FindSpecialAbilityObject();
					if (possessTarget != null)
					{
						if (possessTarget.killForQuest != null || possessTarget.rescueForQuest != null || possessTarget.questGiverQuest != null || possessTarget.questEnderQuest != null)
						{
							this.agent.SayDialogue("TooImportantToPossess");
						}
						else if (this.agent.possessing)
						{
							this.agent.SayDialogue("PossessionCeption");
						}
						else
						{
							this.Possess(possessTarget);
						}
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "CantDo");
					}
				}
				break;
			case "Toss":
				// The first press hoists an object. A press while holding one calls
				// gun.CheckAttack(false) instead.
				if (this.agent.hoistingObject == null)
				{
					ObjectReal objectReal = (ObjectReal)this.FindSpecialAbilityObject();
					if (objectReal != null)
					{
						this.ExitBox(false);
						this.agent.movement.RotateToObject(objectReal);
						this.agent.hoistingObject = objectReal;
						this.gc.audioHandler.Play(this.agent, "Hoist");
						// The held object becomes a one-count TossItem weapon that shows the
						// object's own sprite.
						InvItem invItem = new InvItem();
						invItem.invItemName = "TossItem";
						invItem.invItemCount = 1;
						invItem.SetupDetails(false);
						invItem.itemIcon = Resources.Load<Sprite>(objectReal.objectName);
						invItem.spriteName = objectReal.objectName;
						this.agent.agentHitboxScript.heldItem2Renderer.sharedMaterial = this.gc.spawnerMain.objectRealsMaterial;
						this.agent.agentHitboxScript.heldItem2.SetSprite(this.gc.spawnerMain.objectSprites, this.agent.melee.meleeSprite.GetSpriteIdByName(invItem.spriteName));
						this.agent.inventory.EquipWeapon(invItem, false);
						objectReal.notInOriginalLocation = true;
						objectReal.tossedBy = this.agent;
						this.gc.OwnCheck(this.agent, objectReal.go, "Normal", 1);
						if (objectReal.myParticleSystem != null)
						{
							// The particle system keeps its world offset from the object as its
							// local offset under the held item.
							Vector3 localPosition = objectReal.myParticleSystem.transform.position - objectReal.tr.position;
							objectReal.myParticleSystem.transform.SetParent(this.agent.agentHitboxScript.heldItem2TR);
							objectReal.myParticleSystem.transform.localPosition = localPosition;
							objectReal.myParticleSystem.transform.localEulerAngles = Vector3.zero;
							invItem.particleSystem = objectReal.myParticleSystem;
						}
						objectReal.RemoveMeLight();
						// Clears the trigger list once the object is picked up.
						this.agent.interactionHelper.TriggerList.Clear();
					}
					else
					{
						this.gc.audioHandler.Play(this.agent, "CantDo");
					}
				}
				else
				{
					this.agent.gun.CheckAttack(false);
				}
				break;
			case "WerewolfTransform":
				// A transform starts only when none is in progress and the ability count is 0.
				if (!this.agent.transforming && this.agent.inventory.equippedSpecialAbility.invItemCount == 0)
				{
					this.WerewolfTransform();
				}
				else
				{
					this.gc.audioHandler.Play(this.agent, "CantDo");
				}
				break;
			case "WerewolfLunge":
				this.agent.melee.chargingSpecialLunge = true;
				this.gc.audioHandler.Play(this.agent, "LungePrepare");
				break;
			}
		}
	}
}
