/*
 * Holds four agent actions: a bite that drains another agent's health in repeated ticks, a joke
 * told to listeners that shifts their relationships, possession of another agent's body, and a
 * werewolf transformation. Possess and WerewolfTransform add traits that are not also status
 * effects to tempTraitList. For players 1 and 2 they copy stats and relationships into
 * gc.backupAgent1 or gc.backupAgent2. Depossess reads both of these back, so it relies on an
 * earlier Possess. Each transformation first records nearby witnesses who see the agent and are
 * hateful or annoyed toward it, runs TransformAgent, and then reapplies those grudges to the new
 * form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public partial class StatusEffects : MonoBehaviour
{
	/// <summary>
	/// Coroutine that drains the victim held in agent.bitingAgent. The victim is captured in a
	/// local variable, so the loop stops as soon as agent.bitingAgent points anywhere else. Both
	/// agents are turned to direction "X" and have their pathing stopped before the loop starts.
	/// </summary>
	public IEnumerator Bite()
	{
		Agent myBitingAgent = this.agent.bitingAgent;
		Vector3 agentPosition = Vector3.zero;
		Vector3 myBitingAgentPosition = Vector3.zero;
		this.agent.playerDir = "X";
		this.agent.agentHitboxScript.UpdateAnim();
		myBitingAgent.playerDir = "X";
		myBitingAgent.agentHitboxScript.UpdateAnim();
		this.agent.pathing = 0;
		this.agent.movement.PathStop();
		myBitingAgent.pathing = 0;
		myBitingAgent.movement.PathStop();
		// For a player victim, gameplay buttons are blocked through the slot isPlayer - 1, so
		// player 1 uses slot 0 and player 2 uses slot 1. The same slot is reset at the end of the
		// coroutine.
		if (myBitingAgent.isPlayer > 0)
		{
			if (this.agent.localPlayer)
			{
				myBitingAgent.mainGUI.HideEverything();
				myBitingAgent.worldSpaceGUI.HideEverything();
				myBitingAgent.mainGUI.invInterface.HideTarget();
			}
			this.gc.playerControl.cantPressGameplayButtonsP[myBitingAgent.isPlayer - 1] = 1;
		}
		// myTime schedules the ticks. A tick runs at 0 and sets myTime to 3, and each pass
		// decrements it, giving 2, 1, 0. With a 0.1 s wait per pass, a tick lands about every 0.3
		// s and gives +2 health to the biter and -4 to the victim.
		int myTime = 0;
		// foundPositions is false on the first pass, so the distance checks are bypassed until the
		// start positions are recorded after that first wait. Both positions start at
		// Vector3.zero.
		bool foundPositions = false;
		// If either agent ends up 0.64 units or more from its recorded position, the distance
		// checks fail and the loop ends.
		float maxDist = 0.64f;
		do
		{
			if (myTime == 0 && this.agent.bitingAgent == myBitingAgent)
			{
				if ((Vector2.Distance(this.agent.tr.position, agentPosition) < maxDist && Vector2.Distance(myBitingAgent.tr.position, myBitingAgentPosition) < maxDist) || !foundPositions)
				{
					this.ChangeHealth(2f);
					this.gc.audioHandler.Play(this.agent, "BloodSuck");
					myBitingAgent.lastHitByAgent = this.agent;
					myBitingAgent.justHitByAgent2 = this.agent;
					myBitingAgent.deathMethod = "Bite";
					myBitingAgent.deathKiller = this.agent.agentName;
					myBitingAgent.statusEffects.ChangeHealth(-4f);
					this.gc.spawnerMain.SpawnParticleEffect("BloodHit", myBitingAgent.tr.position, this.agent.tr.eulerAngles.z + 90f);
					this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 1f, myBitingAgent, "Normal", myBitingAgent);
					this.gc.EnforcerAlertAttack(this.agent, myBitingAgent, 7.4f);
					myTime = 3;
					// Witnesses are agents within their LOSRange divided by the biter's
					// hardToSeeFromDistance, excluding both participants. A witness who is Neutral
					// or Friendly and has line of sight gets its strikes set to 2.
					for (int i = 0; i < this.gc.agentList.Count; i++)
					{
						Agent curAgent = this.gc.agentList[i];
						if (Vector2.Distance(curAgent.tr.position, this.agent.tr.position) < curAgent.LOSRange / this.agent.hardToSeeFromDistance && curAgent != this.agent && curAgent != myBitingAgent)
						{
							string myRel = curAgent.relationships.GetRel(this.agent);
							if (myRel == "Neutral" || myRel == "Friendly")
							{
								if (curAgent.relationships.RelDic[this.agent.UID].hasLOS)
								{
									curAgent.relationships.SetStrikes(this.agent, 2);
								}
							}
						}
					}
				}
			}
			// The wait happens only while the loop is still valid. Otherwise this condition fails
			// and the while test below fails with it, so the loop ends in the same frame with no
			// delay.
			if (myBitingAgent.health > 0f && this.agent.bitingAgent == myBitingAgent && this.agent.health < this.agent.healthMax)
			{
				if ((Vector2.Distance(this.agent.tr.position, agentPosition) < maxDist && Vector2.Distance(myBitingAgent.tr.position, myBitingAgentPosition) < maxDist) || !foundPositions)
				{
					yield return new WaitForSeconds(0.1f);
				}
			}
			// The start positions are taken after the first wait, so any movement during that
			// first 0.1 s is not counted.
			if (!foundPositions)
			{
				agentPosition = this.agent.tr.position;
				myBitingAgentPosition = myBitingAgent.tr.position;
				foundPositions = true;
			}
			myTime--;
		}
		while (myBitingAgent.health > 0f && this.agent.bitingAgent == myBitingAgent && this.agent.health < this.agent.healthMax && Vector2.Distance(this.agent.tr.position, agentPosition) < maxDist && Vector2.Distance(myBitingAgent.tr.position, myBitingAgentPosition) < maxDist);
		// Clears both links between biter and victim, unless something else already cleared
		// bitingAgent.
		if (this.agent.bitingAgent != null)
		{
			this.agent.bitingAgent.gettingBitByAgent = null;
			this.agent.bitingAgent = null;
		}
		if (!myBitingAgent.dead)
		{
			myBitingAgent.justHitByAgent = this.agent;
		}
		// Healing to full health is one way the loop can end. In that case the biter comments on
		// it.
		if (this.agent.health >= this.agent.healthMax)
		{
			this.agent.SayDialogue("FullOfBlood");
		}
		if (!myBitingAgent.dead)
		{
			myBitingAgent.statusEffects.AddStatusEffect("Dizzy");
		}
		this.agent.playerDir = "X";
		this.agent.agentHitboxScript.UpdateAnim();
		myBitingAgent.playerDir = "X";
		myBitingAgent.agentHitboxScript.UpdateAnim();
		// Restores the button slot that was blocked at the start.
		if (myBitingAgent.isPlayer > 0)
		{
			this.gc.playerControl.cantPressGameplayButtonsP[myBitingAgent.isPlayer - 1] = 0;
		}
	}

	/// <summary>
	/// Coroutine that tells a joke. makingJoke stays true for its whole duration. Every agent in
	/// agentList with canWarn becomes a listener and is added to jokeAgents.
	/// </summary>
	public IEnumerator Joke()
	{
		this.makingJoke = true;
		this.jokeAgents.Clear();
		// The noise is flagged as a distraction.
		Noise myNoise = this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 1f, this.agent, "Joke", this.agent);
		myNoise.distraction = true;
		this.gc.audioHandler.Play(this.agent, "AgentJoke");
		// The dialogue key becomes "Joke_" followed by one of the values 1 to 5 picked by
		// gc.Choose.
		int myJokeNum = this.gc.Choose<int>(1, 2, new int[]
		{
			3,
			4,
			5
		});
		this.agent.SayDialogue("Joke_" + myJokeNum);
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent otherAgent = this.gc.agentList[i];
			if (otherAgent.canWarn)
			{
				this.jokeAgents.Add(otherAgent);
				otherAgent.listeningToAgentsJoke = this.agent;
				otherAgent.Say(string.Empty);
			}
		}
		// Listeners react 2.5 s after the setup.
		yield return new WaitForSeconds(2.5f);
		this.agent.Say(string.Empty, true);
		bool jokeLanded = false;
		bool someoneLaughed = false;
		bool someoneGotAnnoyed = false;
		bool someoneFollowing = false;
		// A single 50% roll is shared by all listeners. It only matters for listeners hearing
		// their first joke from this teller.
		if (this.gc.percentChance(50))
		{
			jokeLanded = true;
		}
		for (int j = 0; j < this.gc.agentList.Count; j++)
		{
			Agent otherAgent = this.gc.agentList[j];
			// An agent reacts if it is a listener that is still reacting to noise, still canWarn,
			// or still listening to this teller. The teller's employees also react, even if they
			// were not listening.
			if ((this.jokeAgents.Contains(otherAgent) && (otherAgent.mostRecentGoal == "NoiseReact" || otherAgent.canWarn || otherAgent.listeningToAgentsJoke == this.agent)) || otherAgent.employer == this.agent)
			{
				bool canContinue = true;
				// If the agent has CantSpeakEnglish and CanUnderstandEachOther returns true, it
				// only shows question marks and its relationship is left alone.
				if (otherAgent.statusEffects.hasTrait("CantSpeakEnglish") && otherAgent.CanUnderstandEachOther(this.agent, true))
				{
					otherAgent.SayDialogue("QuestionMarks");
					canContinue = false;
				}
				if (canContinue)
				{
					Relationship myRel = otherAgent.relationships.RelDic[this.agent.UID];
					// toldJoke records the first reaction to this teller: 0 means none yet, 1
					// means it laughed, 2 means it was annoyed. Later jokes repeat that outcome
					// instead of rolling again.
					if (myRel.toldJoke == 0)
					{
						// A first joke succeeds if the shared roll landed, if the listener is
						// already Aligned, LightAligned or Submissive, or if it is employed by the
						// teller.
						if (jokeLanded || myRel.relType == "Aligned" || myRel.relType == "LightAligned" || myRel.relType == "Submissive" || otherAgent.employer == this.agent)
						{
							myRel.toldJoke = 1;
							int myLaughNum = this.gc.Choose<int>(1, 2, new int[]
							{
								3,
								4
							});
							otherAgent.SayDialogue("Laugh_" + myLaughNum);
							someoneLaughed = true;
							// A laughing listener may join the teller's party, with an 80% chance
							// and at most one follower per joke. It must be free of quests,
							// employers and owners, be neither ghost nor inhuman, be Neutral or
							// Friendly, and share the teller's prisoner value.
							if (!someoneFollowing && this.agent.prisoner == otherAgent.prisoner && !otherAgent.ghost && otherAgent.questGiverQuest == null && otherAgent.questEnderQuest == null && otherAgent.rescueForQuest == null && otherAgent.employer == null && otherAgent.slaveOwners.Count == 0 && !otherAgent.inhuman && (myRel.relType == "Neutral" || myRel.relType == "Friendly") && this.gc.percentChance(80) && this.agent.CanHaveMoreFollowers(false))
							{
								otherAgent.relationships.StartCoroutine(otherAgent.relationships.joinPartyDelay(this.agent));
								someoneFollowing = true;
							}
							// Annoyed becomes LightAligned and its strikes are cleared. Neutral or
							// Friendly also becomes LightAligned.
							if (myRel.relType == "Annoyed")
							{
								otherAgent.relationships.SetRel(this.agent, "LightAligned");
								otherAgent.relationships.SetStrikes(this.agent, 0);
							}
							else if (myRel.relType == "Neutral")
							{
								otherAgent.relationships.SetRel(this.agent, "LightAligned");
							}
							else if (myRel.relType == "Friendly")
							{
								otherAgent.relationships.SetRel(this.agent, "LightAligned");
							}
						}
						else
						{
							// On a first failure, an Annoyed listener gets hate set to 5. A
							// Neutral one gets hate 5 with a 20% chance and strikes set to 2
							// otherwise. A Friendly one gets strikes set to 2.
							myRel.toldJoke = 2;
							int myJokeFailNum = this.gc.Choose<int>(1, 2, new int[]
							{
								3,
								4
							});
							// Agents whose ownerID is not 0 use the JokeFailOwner lines.
							if (otherAgent.ownerID == 0)
							{
								otherAgent.SayDialogue("JokeFail_" + myJokeFailNum, true);
							}
							else
							{
								otherAgent.SayDialogue("JokeFailOwner_" + myJokeFailNum, true);
							}
							someoneGotAnnoyed = true;
							if (myRel.relType == "Annoyed")
							{
								otherAgent.relationships.SetRelHate(this.agent, 5);
							}
							else if (myRel.relType == "Neutral")
							{
								if (this.gc.percentChance(20))
								{
									otherAgent.relationships.SetRelHate(this.agent, 5);
								}
								else
								{
									otherAgent.relationships.SetStrikes(this.agent, 2);
								}
							}
							else if (myRel.relType == "Friendly")
							{
								otherAgent.relationships.SetStrikes(this.agent, 2);
							}
						}
					}
					else if (myRel.toldJoke == 1 || myRel.relType == "Aligned" || myRel.relType == "LightAligned" || myRel.relType == "Submissive" || otherAgent.employer == this.agent)
					{
						int myLaughNum2 = this.gc.Choose<int>(1, 2, new int[]
						{
							3,
							4
						});
						otherAgent.SayDialogue("Laugh_" + myLaughNum2);
						someoneLaughed = true;
					}
					else
					{
						int myJokeFailNum2 = this.gc.Choose<int>(1, 2, new int[]
						{
							3,
							4
						});
						if (otherAgent.ownerID == 0)
						{
							otherAgent.SayDialogue("JokeFail_" + myJokeFailNum2, true);
						}
						else
						{
							otherAgent.SayDialogue("JokeFailOwner_" + myJokeFailNum2, true);
						}
						someoneGotAnnoyed = true;
					}
				}
			}
			// Every listener's link to the teller is cleared, whether or not it reacted.
			if (this.jokeAgents.Contains(otherAgent))
			{
				otherAgent.listeningToAgentsJoke = null;
			}
		}
		// If anyone laughed, the laugh sound plays and the annoyed sound is skipped.
		if (someoneLaughed)
		{
			this.gc.audioHandler.Play(this.agent, "AgentLaugh");
		}
		else if (someoneGotAnnoyed)
		{
			this.gc.audioHandler.Play(this.agent, "AgentAnnoyed");
		}
		this.makingJoke = false;
		yield break;
	}

	/// <summary>
	/// Moves this agent into chosenAgent's body. It goes to that position and rotation, is
	/// transformed into chosenAgent's agentName, and copies its relationships, stats and inventory.
	/// chosenAgent is destroyed afterwards.
	/// </summary>
	public void Possess(Agent chosenAgent)
	{
		this.ExitBox(false);
		this.RemoveInvisibleLimited();
		this.RemoveTrait("Diminutive");
		this.RemoveTrait("Naked");
		this.agent.shirtless = false;
		this.agent.pantsless = false;
		this.agent.agentHitboxScript.eyesColor = Color.white;
		this.agent.specialAbilityIndicator.Revert();
		if (chosenAgent.interactingAgent != null)
		{
			chosenAgent.StopInteraction();
		}
		List<Agent> hatefulAgents = new List<Agent>();
		List<Agent> annoyedAgents = new List<Agent>();
		// Traits that are not also active status effects are stored in tempTraitList so that
		// Depossess can reapply them.
		for (int i = 0; i < this.agent.statusEffects.TraitList.Count; i++)
		{
			if (!this.agent.statusEffects.hasStatusEffect(this.agent.statusEffects.TraitList[i].traitName))
			{
				this.tempTraitList.Add(this.agent.statusEffects.TraitList[i]);
			}
		}
		// Witnesses are collected before the transform, while relationships still refer to the old
		// form. Those already hateful or annoyed are included, and so are allies of the victim who
		// are not equally allied with the possessor; these allies are later made hateful. Each
		// counts only if it sees the possessor.
		for (int j = 0; j < this.gc.agentList.Count; j++)
		{
			Agent otherAgent = this.gc.agentList[j];
			if (Vector2.Distance(otherAgent.tr.position, this.agent.tr.position) < otherAgent.LOSRange / this.agent.hardToSeeFromDistance)
			{
				string relToChosen = otherAgent.relationships.GetRel(chosenAgent);
				string relToAgent = otherAgent.relationships.GetRel(this.agent);
				if (relToAgent == "Hateful" && otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
				{
					hatefulAgents.Add(otherAgent);
				}
				if (relToAgent == "Annoyed" && otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
				{
					annoyedAgents.Add(otherAgent);
				}
				if (relToChosen == "Aligned" && otherAgent != this.agent)
				{
					string alignedRel = otherAgent.relationships.GetRel(this.agent);
					if (alignedRel != "Aligned" && otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
					{
						hatefulAgents.Add(otherAgent);
					}
				}
				if (relToChosen == "LightAligned" && otherAgent != this.agent)
				{
					string lightAlignedRel = otherAgent.relationships.GetRel(this.agent);
					if (lightAlignedRel != "Aligned" && lightAlignedRel != "LightAligned" && otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
					{
						hatefulAgents.Add(otherAgent);
					}
				}
			}
			// Any agent owned by the victim is handed over to the possessor and joins its party.
			if (otherAgent.slaveOwners.Contains(chosenAgent))
			{
				otherAgent.slaveOwners.Remove(chosenAgent);
				otherAgent.slaveOwners.Add(this.agent);
				base.StartCoroutine(otherAgent.relationships.joinPartyDelay(this.agent));
			}
		}
		// The possessor inherits the victim's own owners. This is what drives the slave helmet
		// check at the end.
		for (int k = 0; k < chosenAgent.slaveOwners.Count; k++)
		{
			this.agent.slaveOwners.Add(chosenAgent.slaveOwners[k]);
		}
		if (chosenAgent.inventory.equippedArmor != null)
		{
			chosenAgent.inventory.equippedArmor.equipped = false;
		}
		if (chosenAgent.inventory.equippedArmorHead != null)
		{
			chosenAgent.inventory.equippedArmorHead.equipped = false;
		}
		// hadWeapon is recorded before the inventory copy. If the copy leaves the possessor on
		// fists even though the victim held a weapon, a weapon is chosen again.
		bool hadWeapon = false;
		if (chosenAgent.inventory.equippedWeapon.invItemName != "Fist")
		{
			hadWeapon = true;
		}
		this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
		this.gc.spawnerMain.SpawnParticleEffect("Hack2", chosenAgent.tr.position, 0f);
		this.agent.tr.position = chosenAgent.tr.position;
		this.agent.tr.eulerAngles = chosenAgent.tr.eulerAngles;
		this.gc.audioHandler.Play(this.agent, "Possess");
		this.agent.inventory.buffDisplay.RemoveSpecialAbility();
		this.agent.inventory.equippedSpecialAbility = null;
		this.agent.specialAbility = string.Empty;
		this.agent.possessing = true;
		// The backups keep the pre-possession stats and relationships of player 1 or 2. Depossess
		// copies them back.
		if (this.agent.isPlayer == 1)
		{
			this.gc.backupAgent1.relationships.CopyImportantStats(this.agent);
			this.gc.backupAgent1.relationships.CopyRelationships(this.agent);
		}
		else if (this.agent.isPlayer == 2)
		{
			this.gc.backupAgent2.relationships.CopyImportantStats(this.agent);
			this.gc.backupAgent2.relationships.CopyRelationships(this.agent);
		}
		// The invisible flag is saved before TransformAgent and set again afterwards if it was on.
		bool isInvisible = false;
		if (this.agent.invisible)
		{
			isInvisible = true;
		}
		if (this.hasStatusEffect("Giant"))
		{
			this.RemoveStatusEffect("Giant");
		}
		if (this.hasStatusEffect("Shrunk"))
		{
			this.RemoveStatusEffect("Shrunk");
		}
		this.gc.spawnerMain.TransformAgent(this.agent, chosenAgent.agentName, "Possessing");
		if (isInvisible)
		{
			this.agent.invisible = true;
		}
		this.agent.relationships.CopyRelationships(chosenAgent);
		this.agent.relationships.CopyImportantStats(chosenAgent);
		this.agent.inventory.CopyAllFromOtherAgent(chosenAgent);
		// A weapon is chosen again if the fist check above applies, or if traits such as
		// CantUseGuns or CantUseWeapons forbid the type of weapon that was copied.
		if ((this.agent.inventory.equippedWeapon.invItemName == "Fist" && hadWeapon) || (this.agent.statusEffects.hasTrait("CantUseGuns") && this.agent.inventory.equippedWeapon.itemType == "WeaponProjectile") || (this.agent.statusEffects.hasTrait("CantUseWeapons") && (this.agent.inventory.equippedWeapon.itemType == "WeaponProjectile" || this.agent.inventory.equippedWeapon.itemType == "WeaponMelee")) || (this.agent.statusEffects.hasTrait("CantUseWeapons2") && this.agent.inventory.equippedWeapon.isWeapon))
		{
			this.agent.inventory.ChooseWeapon();
		}
		// The victim is destroyed only after everything has been copied from it.
		chosenAgent.DestroyMe();
		this.agent.mainGUI.invInterface.justPressedAttackOnInterface = true;
		this.agent.SetEndurance(this.agent.enduranceStatMod);
		// Hateful witnesses and the possessor are set to Hateful toward each other with 5 hate
		// added on both sides. Annoyed witnesses become Annoyed with strikes set to 2.
		for (int l = 0; l < hatefulAgents.Count; l++)
		{
			hatefulAgents[l].relationships.SetRel(this.agent, "Hateful");
			hatefulAgents[l].relationships.AddRelHate(this.agent, 5);
			this.agent.relationships.SetRel(hatefulAgents[l], "Hateful");
			this.agent.relationships.AddRelHate(hatefulAgents[l], 5);
		}
		for (int m = 0; m < annoyedAgents.Count; m++)
		{
			annoyedAgents[m].relationships.SetRel(this.agent, "Annoyed");
			annoyedAgents[m].relationships.SetStrikes(this.agent, 2);
		}
		// When the new body has owners, its slave helmet is equipped again.
		if (this.agent.slaveOwners.Count > 0)
		{
			InvItem slaveHelmet = this.agent.inventory.FindItem("SlaveHelmet");
			if (slaveHelmet != null)
			{
				slaveHelmet.equipped = false;
				this.agent.inventory.EquipArmorHead(slaveHelmet, false);
			}
		}
	}

	/// <summary>
	/// Reverses Possess. Unless the agent fell in a hole, a new agent named after the possessed
	/// form is spawned as formerBody. The possessor is then moved aside and turned back into
	/// "ShapeShifter". If isDead is true, formerBody is made a corpse.
	/// </summary>
	public void Depossess(InvItem item, bool isDead)
	{
		this.agent.shirtless = true;
		this.agent.pantsless = true;
		this.agent.usesNewHead = false;
		this.agent.enforcer = false;
		this.agent.agentHitboxScript.eyesColor = Color.red;
		this.agent.specialAbilityIndicator.Revert();
		// The helmet is looked up before the transform and handed to ExchangeSlaveHelmet later.
		InvItem slaveHelmet = null;
		if (this.agent.slaveOwners.Count > 0)
		{
			slaveHelmet = this.agent.inventory.FindItem("SlaveHelmet");
		}
		List<Agent> hatefulAgents = new List<Agent>();
		List<Agent> annoyedAgents = new List<Agent>();
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent otherAgent = this.gc.agentList[i];
			if (Vector2.Distance(otherAgent.tr.position, this.agent.tr.position) < otherAgent.LOSRange / this.agent.hardToSeeFromDistance && otherAgent != this.agent)
			{
				string relToAgent = otherAgent.relationships.GetRel(this.agent);
				if (relToAgent == "Hateful" && otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
				{
					hatefulAgents.Add(otherAgent);
				}
				if (relToAgent == "Annoyed" && otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
				{
					annoyedAgents.Add(otherAgent);
				}
			}
			// Runs over every agent, not just nearby ones. Agents owned by the possessor that were
			// not gotSlaveLegit leave its party, and their job, employer and kill count are
			// cleared.
			if (otherAgent.slaveOwners.Contains(this.agent) && !otherAgent.gotSlaveLegit)
			{
				otherAgent.relationships.LeaveParty(this.agent);
				otherAgent.Networkjob = string.Empty;
				otherAgent.jobBig = string.Empty;
				otherAgent.following = null;
				otherAgent.employer = null;
				otherAgent.SetTraversable(string.Empty);
				otherAgent.killsForEmployer = 0;
			}
		}
		Agent formerBody = null;
		// formerBody receives the possessor's stats and a link back through formerPossessor.
		if (!this.agent.fellInHole)
		{
			formerBody = this.gc.spawnerMain.SpawnAgent(this.agent.tr.position, this.agent, this.agent.agentName);
			formerBody.relationships.CopyImportantStats(this.agent);
			formerBody.formerPossessor = this.agent;
		}
		if (!this.agent.fellInHole)
		{
			// The possessor is placed at a location that tileInfo finds near the body.
			this.agent.tr.position = this.gc.tileInfo.FindLocationNearLocation(this.agent.tr.position, this.agent, 0.32f, 0.96f, true, false);
			this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
		}
		if (formerBody != null)
		{
			this.gc.spawnerMain.SpawnParticleEffect("Hack2", formerBody.tr.position, 0f);
		}
		this.gc.audioHandler.Play(this.agent, "Depossess");
		this.agent.inventory.buffDisplay.RemoveSpecialAbility();
		this.agent.inventory.equippedSpecialAbility = null;
		this.agent.specialAbility = string.Empty;
		this.agent.possessing = false;
		// wasPossessing is true only across TransformAgent and is reset just after it.
		this.agent.wasPossessing = true;
		bool isInvisible = false;
		if (this.agent.invisible)
		{
			isInvisible = true;
		}
		if (this.hasStatusEffect("Giant"))
		{
			this.RemoveStatusEffect("Giant");
		}
		if (this.hasStatusEffect("Shrunk"))
		{
			this.RemoveStatusEffect("Shrunk");
		}
		this.gc.spawnerMain.TransformAgent(this.agent, "ShapeShifter", "Possessing");
		if (isInvisible)
		{
			this.agent.invisible = true;
		}
		this.agent.wasPossessing = false;
		// formerBody inherits the relationships the possessor held while in that body. The
		// possessor's own relationships are restored from its backup, and the player stats come
		// from backupAgent1 or backupAgent2.
		if (formerBody != null)
		{
			formerBody.relationships.CopyRelationships(this.agent);
		}
		this.agent.relationships.RestoreBackupRelationships(formerBody);
		if (this.agent.isPlayer == 1)
		{
			this.agent.relationships.CopyImportantStats(this.gc.backupAgent1);
		}
		else if (this.agent.isPlayer == 2)
		{
			this.agent.relationships.CopyImportantStats(this.gc.backupAgent2);
		}
		this.agent.mainGUI.HideInventory();
		// Turns formerBody into a corpse. It faces 180 degrees when the whole-body scale x is -1
		// and 0 degrees otherwise, and its light is lowered by 0.2.
		if (isDead && formerBody != null)
		{
			formerBody.Networkhealth = 0f;
			if (this.agent.agentHitboxScript.wholeBodyAnim.transform.localScale.x == -1f)
			{
				formerBody.tr.eulerAngles = new Vector3(0f, 0f, 180f);
			}
			else
			{
				formerBody.tr.eulerAngles = new Vector3(0f, 0f, 0f);
			}
			formerBody.statusEffects.SetupDeath(null);
			formerBody.agentHitboxScript.UpdateAnim();
			if (formerBody.lightReal != null)
			{
				formerBody.lightReal.tr.position = new Vector3(formerBody.lightReal.tr.position.x, formerBody.lightReal.tr.position.y - 0.2f, formerBody.lightReal.tr.position.z);
			}
		}
		// formerBody gets Dizzy whether or not it was made a corpse.
		if (formerBody != null)
		{
			formerBody.statusEffects.AddStatusEffect("Dizzy");
		}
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
		// Traits are reset to Diminutive and Naked, plus every trait saved in tempTraitList.
		this.RemoveAllTraits();
		this.AddTrait("Diminutive", true);
		this.AddTrait("Naked", true);
		for (int l = 0; l < this.tempTraitList.Count; l++)
		{
			this.AddTrait(this.tempTraitList[l].traitName);
		}
		// Remaining owned agents that were not gotSlaveLegit now belong to formerBody instead of
		// the possessor.
		if (formerBody != null)
		{
			for (int m = 0; m < this.gc.agentList.Count; m++)
			{
				Agent curAgent = this.gc.agentList[m];
				if (curAgent.slaveOwners.Contains(this.agent) && !curAgent.gotSlaveLegit)
				{
					curAgent.slaveOwners.Remove(this.agent);
					curAgent.slaveOwners.Add(formerBody);
				}
			}
		}
		if (slaveHelmet != null)
		{
			base.StartCoroutine(this.ExchangeSlaveHelmet(formerBody, slaveHelmet));
		}
		// formerBody inherits the possessor's owners, and then the possessor's owner list is
		// cleared.
		for (int n = 0; formerBody != null && n < this.agent.slaveOwners.Count; n++)
		{
			formerBody.slaveOwners.Add(this.agent.slaveOwners[n]);
		}
		this.agent.slaveOwners.Clear();
		// In co-op or multiplayer, every player and formerBody are set to Hateful toward each
		// other by writing relType directly, and 5 hate is added on both sides.
		if (this.gc.coopMode || this.gc.multiplayerMode)
		{
			if (formerBody != null)
			{
				for (int num = 0; num < this.gc.playerAgentList.Count; num++)
				{
					this.gc.playerAgentList[num].relationships.RelDic[formerBody.UID].relType = "Hateful";
					this.gc.playerAgentList[num].relationships.AddRelHate(formerBody, 5);
					formerBody.relationships.RelDic[this.gc.playerAgentList[num].UID].relType = "Hateful";
					formerBody.relationships.AddRelHate(this.gc.playerAgentList[num], 5);
				}
			}
		}
	}

	/// <summary>
	/// Turns this agent into "WerewolfB". Health is kept by storing it before TransformAgent and
	/// writing it back afterwards. Grudges, saved traits and player backups are handled the same
	/// way as in Possess.
	/// </summary>
	public void WerewolfTransform()
	{
		this.ExitBox(false);
		this.RemoveTrait("KnockbackMore");
		// The facing angle is saved here and applied again by WerewolfTransform2.
		float startAngle = this.agent.tr.eulerAngles.z;
		this.storedTransformHealth = this.agent.health;
		this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
		this.gc.audioHandler.Play(this.agent, "Possess");
		this.agent.inventory.buffDisplay.RemoveSpecialAbility();
		this.agent.inventory.equippedSpecialAbility = null;
		this.agent.specialAbility = string.Empty;
		List<Agent> hatefulAgents = new List<Agent>();
		List<Agent> annoyedAgents = new List<Agent>();
		for (int i = 0; i < this.agent.statusEffects.TraitList.Count; i++)
		{
			if (!this.agent.statusEffects.hasStatusEffect(this.agent.statusEffects.TraitList[i].traitName))
			{
				this.tempTraitList.Add(this.agent.statusEffects.TraitList[i]);
			}
		}
		for (int j = 0; j < this.gc.agentList.Count; j++)
		{
			Agent otherAgent = this.gc.agentList[j];
			if (Vector2.Distance(otherAgent.tr.position, this.agent.tr.position) < otherAgent.LOSRange / this.agent.hardToSeeFromDistance)
			{
				string relToAgent = otherAgent.relationships.GetRel(this.agent);
				if (relToAgent == "Hateful")
				{
					if (otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
					{
						hatefulAgents.Add(otherAgent);
					}
				}
				else if (relToAgent == "Annoyed" && otherAgent.relationships.RelDic[this.agent.UID].hasLOS)
				{
					annoyedAgents.Add(otherAgent);
				}
			}
		}
		// transforming is set before the transform, and nothing in this method clears it.
		this.agent.transforming = true;
		if (this.agent.isPlayer == 1)
		{
			this.gc.backupAgent1.relationships.CopyImportantStats(this.agent);
			this.gc.backupAgent1.relationships.CopyRelationships(this.agent);
		}
		else if (this.agent.isPlayer == 2)
		{
			this.gc.backupAgent2.relationships.CopyImportantStats(this.agent);
			this.gc.backupAgent2.relationships.CopyRelationships(this.agent);
		}
		bool isInvisible = false;
		if (this.agent.invisible)
		{
			isInvisible = true;
		}
		this.gc.spawnerMain.TransformAgent(this.agent, "WerewolfB", "Transforming");
		// The hitbox setup is run again after the transform: hasSetup is cleared, and prevDir is
		// emptied before SetupFeatures runs.
		this.agent.agentHitboxScript.hasSetup = false;
		this.agent.agentHitboxScript.StartSetup();
		this.agent.agentHitboxScript.prevDir = string.Empty;
		this.agent.agentHitboxScript.SetupFeatures();
		if (isInvisible)
		{
			this.agent.invisible = true;
		}
		this.agent.mainGUI.invInterface.justPressedAttackOnInterface = true;
		this.agent.SetEndurance(this.agent.enduranceStatMod);
		for (int k = 0; k < hatefulAgents.Count; k++)
		{
			hatefulAgents[k].relationships.SetRel(this.agent, "Hateful");
			hatefulAgents[k].relationships.AddRelHate(this.agent, 5);
			this.agent.relationships.SetRel(hatefulAgents[k], "Hateful");
			this.agent.relationships.AddRelHate(hatefulAgents[k], 5);
		}
		for (int l = 0; l < annoyedAgents.Count; l++)
		{
			annoyedAgents[l].relationships.SetRel(this.agent, "Annoyed");
			annoyedAgents[l].relationships.SetStrikes(this.agent, 2);
		}
		this.AddStatusEffect("WerewolfEffect");
		// If the equipped weapon is not the fist, ChooseWeapon is called.
		if (this.agent.inventory.equippedWeapon.invItemName != "Fist")
		{
			this.agent.inventory.ChooseWeapon();
		}
		this.agent.Networkhealth = this.storedTransformHealth;
		// A local player's health bar starts a change. A remote player's agent health bar is
		// updated instead.
		if (this.agent.isPlayer > 0 && this.agent.localPlayer)
		{
			this.agent.healthBar.StartChange();
		}
		else if (this.agent.isPlayer > 0 && !this.agent.localPlayer)
		{
			this.agent.agentHealthBar.ChangeHealth();
		}
		// Fist hits use the werewolf slash sound, the lighting turns red, and a "Huge" danger is
		// spawned around the agent.
		this.agent.inventory.fist.hitSoundType = "WerewolfSlash";
		this.gc.loadLevel.SetNewLightingRenderer(1f, 0f, 0f, 1f, 0.1f);
		this.gc.loadLevel.SetNewLightingAmbient(66, 0, 0, 255);
		this.gc.spawnerMain.SpawnDanger(this.agent, "MajorMinor", "Huge");
		base.StartCoroutine(this.WerewolfTransform2(startAngle));
	}

	/// <summary>
	/// Applies the saved angle, and the 8-direction facing derived from it, on each of the next two
	/// frames.
	/// </summary>
	private IEnumerator WerewolfTransform2(float myAngle)
	{
		yield return null;
		this.agent.tr.eulerAngles = new Vector3(0f, 0f, myAngle);
		this.agent.playerDir = this.agent.movement.FindAngle8Dir(myAngle);
		this.agent.agentHitboxScript.UpdateAnim();
		yield return null;
		this.agent.tr.eulerAngles = new Vector3(0f, 0f, myAngle);
		this.agent.playerDir = this.agent.movement.FindAngle8Dir(myAngle);
		this.agent.agentHitboxScript.UpdateAnim();
		yield break;
	}
}
