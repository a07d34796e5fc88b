/*
 * Manages an agent's traits, size changes and cardboard-box state by changing fields on the owning
 * agent and on shared game objects reached through gc. RemoveTrait takes a trait out of TraitList
 * first and then undoes that trait's side effects, so any recalculation it triggers sees the list
 * without the trait. Scale changes run as coroutines that tween the sprite over 0.3 seconds and
 * re-check hasStatusEffect every frame, so a newer Giant or Shrunk effect stops an older tween
 * before it snaps to its final size. Box entry, exit and the short temporary exit share the
 * justExitedBox and justTempExitedBox flags, so the order of these calls matters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public partial class StatusEffects : MonoBehaviour
{
	/// <summary>
	/// Removes the first trait whose name matches exactly, updates the trait display only for a
	/// local player, then runs the per-trait teardown; many trait names have no teardown and simply
	/// break.
	/// </summary>
	public void RemoveTrait(string traitName)
	{
		bool flag = true;
		// Removing inside the foreach is only valid because the loop breaks right after the
		// removal, before the enumerator advances again.
		foreach (Trait current in this.TraitList)
		{
			if (current.traitName == traitName)
			{
				flag = true;
				this.TraitList.Remove(current);
				if (this.agent.isPlayer > 0 && this.agent.localPlayer)
				{
					this.myTraitDisplay.RemoveDisplayPiece(null, current);
					this.myTraitDisplay.RefreshStatusEffectText();
				}
				break;
			}
		}
		if (flag)
		{
			switch (traitName)
			{
			case "AboveTheLaw":
				this.agent.aboveTheLaw = false;
				break;
			case "Accurate":
				break;
			case "AlwaysCrit":
				// Takes back the 100 points of crit chance that this trait grants, so other crit
				// bonuses stay as they are.
				this.agent.critChance -= 100;
				break;
			case "Attractive":
				break;
			case "BadHearing":
				// Sets fixed hearing and sight ranges rather than restoring saved values.
				this.agent.hearingRange = 100f;
				break;
			case "BadVision":
				this.agent.LOSRange = 13.44f;
				break;
			case "Backstabber":
				break;
			case "BananaLover":
				break;
			case "BigBullets":
				break;
			case "BigMelee":
				break;
			case "Bloodlust":
				break;
			case "BloodRestoresHealth":
				break;
			case "BloodyMess":
				break;
			case "BulletForceField":
				break;
			case "CanBorrowMoney":
				break;
			case "CanSpeakAllLanguages":
				break;
			case "CantSpeakEnglish":
				break;
			case "CantInteract":
				break;
			case "CantUseGuns":
				break;
			case "CantUseWeapons":
				break;
			case "CantUseWeapons2":
				break;
			case "Confused":
				this.agent.confused = false;
				break;
			// Ends dizziness by releasing the player's button lock (isPlayer is 1-based, so player
			// 1 uses slot 0), clearing the state indicator with an empty string and refreshing
			// walls. A former possessor still in 360-degree line of sight becomes the agent's
			// latest attacker with a 2-second attack cooldown, and the reference is cleared either
			// way.
			case "Dizzy":
				this.agent.dizzy = false;
				if (this.agent.isPlayer > 0)
				{
					this.gc.playerControl.cantPressGameplayButtonsP[this.agent.isPlayer - 1] = 0;
				}
				this.gc.spawnerMain.SpawnStateIndicator(this.agent, string.Empty);
				this.gc.tileInfo.DirtyWalls();
				this.agent.runBackToPosition = true;
				if (this.agent.formerPossessor != null)
				{
					if (this.agent.movement.HasLOSObject360(this.agent.formerPossessor))
					{
						this.agent.justHitByAgent = this.agent.formerPossessor;
						this.agent.attackCooldown = 2f;
					}
					this.agent.formerPossessor = null;
				}
				break;
			// Runs the same teardown as Dizzy.
			case "DizzyB":
				this.agent.dizzy = false;
				if (this.agent.isPlayer > 0)
				{
					this.gc.playerControl.cantPressGameplayButtonsP[this.agent.isPlayer - 1] = 0;
				}
				this.gc.spawnerMain.SpawnStateIndicator(this.agent, string.Empty);
				this.gc.tileInfo.DirtyWalls();
				this.agent.runBackToPosition = true;
				if (this.agent.formerPossessor != null)
				{
					if (this.agent.movement.HasLOSObject360(this.agent.formerPossessor))
					{
						this.agent.justHitByAgent = this.agent.formerPossessor;
						this.agent.attackCooldown = 2f;
					}
					this.agent.formerPossessor = null;
				}
				break;
			case "DontHitAligned":
				break;
			case "DontTriggerFloorHazards":
				break;
			case "Drunk":
				break;
			case "ElectroTouch":
				break;
			// For a player, gives control back and resets the brain to a single InitialGoal with
			// combat flags cleared. For every other agent whose relationship can be set back, both
			// directions are restored from the values saved when the rage started, along with this
			// agent's hate value.
			case "Enraged":
				this.agent.enraged = false;
				if (this.agent.isPlayer > 0)
				{
					this.agent.outOfControl = false;
					this.gc.playerControl.cantPressGameplayButtonsP[this.agent.isPlayer - 1] = 0;
					this.agent.pathing = 0;
					this.agent.movement.PathStop();
					this.agent.brain.active = false;
					if (this.agent.brain.Goals.Count > 0)
					{
						this.agent.brain.RemoveAllSubgoals(this.agent.brain.Goals[0]);
					}
					this.agent.brain.Goals.Clear();
					this.agent.NetworkmostRecentGoal = string.Empty;
					Goal item2 = new Goal();
					item2.goalName = "InitialGoal";
					this.agent.brain.Goals.Add(item2);
					this.agent.inCombat = false;
					this.agent.inFleeCombat = false;
				}
				for (int j = 0; j < this.gc.agentList.Count; j++)
				{
					Agent agent = this.gc.agentList[j];
					if (agent != this.agent)
					{
						// Both lookups index RelDic by UID, so each agent in agentList needs an
						// entry in both relationship tables.
						Relationship relationship = this.agent.relationships.RelDic[agent.UID];
						Relationship relationship2 = agent.relationships.RelDic[this.agent.UID];
						if (relationship2.canBeSetBack)
						{
							this.agent.relationships.SetRel(agent, relationship.relBeforeRage);
							this.agent.relationships.SetRelHate(agent, (int)relationship.relHateBeforeRage);
							agent.relationships.SetRel(this.agent, relationship2.relBeforeRageOtherAgent);
						}
					}
				}
				break;
			// FindSpeed runs after the trait has left TraitList, so the recomputed speed no longer
			// counts it; Paralyzed and Slow below rely on the same order.
			case "Fast":
				this.agent.FindSpeed();
				break;
			case "FastLunge":
				break;
			case "FastMelee":
				break;
			case "Frozen":
				// A dead agent keeps its frozen flag, while the sprite's frozen look and the
				// player's button lock are cleared regardless.
				if (!this.agent.dead)
				{
					this.agent.frozen = false;
				}
				if (this.agent.isPlayer > 0)
				{
					this.gc.playerControl.cantPressGameplayButtonsP[this.agent.isPlayer - 1] = 0;
				}
				this.agent.objectSprite.frozen = false;
				this.agent.objectSprite.SetRenderer("Off");
				this.gc.tileInfo.DirtyWalls();
				break;
			case "Giant":
				// Starts a tween back to normal size instead of snapping, so the giant scale
				// shrinks over 0.3 seconds.
				base.StartCoroutine(this.BecomeNormal());
				break;
			case "GoodThrower":
				break;
			case "GoodTrader":
				break;
			case "BadTrader":
				break;
			case "GunKnockback":
				break;
			case "IdentifyScience":
				break;
			case "IncreasedCritChance":
				// Reverses the 2-point crit bonus of this trait.
				this.agent.critChance -= 2;
				break;
			case "IncreaseStatEvery2Levels":
				break;
			// Each stat modifier drops by one to undo the +1 the trait gave; for example,
			// strengthStatMod 3 becomes SetStrength(2). The Decrease cases add one back the same
			// way.
			case "IncreaseAllStats":
				this.agent.SetStrength(this.agent.strengthStatMod - 1);
				this.agent.SetEndurance(this.agent.enduranceStatMod - 1);
				this.agent.SetAccuracy(this.agent.accuracyStatMod - 1);
				this.agent.SetSpeed(this.agent.speedStatMod - 1);
				break;
			case "DecreaseAllStats":
				this.agent.SetStrength(this.agent.strengthStatMod + 1);
				this.agent.SetEndurance(this.agent.enduranceStatMod + 1);
				this.agent.SetAccuracy(this.agent.accuracyStatMod + 1);
				this.agent.SetSpeed(this.agent.speedStatMod + 1);
				break;
			case "IncreaseStrength":
				this.agent.SetStrength(this.agent.strengthStatMod - 1);
				break;
			case "IncreaseEndurance":
				this.agent.SetEndurance(this.agent.enduranceStatMod - 1);
				break;
			case "IncreaseAccuracy":
				this.agent.SetAccuracy(this.agent.accuracyStatMod - 1);
				break;
			case "IncreaseSpeed":
				this.agent.SetSpeed(this.agent.speedStatMod - 1);
				break;
			case "DecreaseStrength":
				this.agent.SetStrength(this.agent.strengthStatMod + 1);
				break;
			case "DecreaseEndurance":
				this.agent.SetEndurance(this.agent.enduranceStatMod + 1);
				break;
			case "DecreaseAccuracy":
				this.agent.SetAccuracy(this.agent.accuracyStatMod + 1);
				break;
			case "DecreaseSpeed":
				this.agent.SetSpeed(this.agent.speedStatMod + 1);
				break;
			case "InDebt":
				break;
			case "Diminutive":
				// Resets the sprite scale at once with no tween, unlike Giant and Shrunk.
				this.agent.agentSpriteTransform.localScale = Vector3.one;
				break;
			case "ExtraLife":
				break;
			case "GenericAgentsAligned":
				break;
			case "Ghost":
				break;
			case "HardToShoot":
				break;
			case "HearingBlocked":
				break;
			case "IgnoreLasers":
				break;
			case "Invincible":
				break;
			// Cuts any Spooked danger tied to this agent down to 0.01 seconds, clears the
			// invisible flag, and shows the visuals again. Non-players get their light, shadow and
			// quest markers re-enabled, while players only get the Shadow14 sprite set back.
			case "Invisible":
				this.agent.objectSprite.SetRenderer("Off");
				foreach (Danger current2 in this.gc.dangerList)
				{
					if (current2.playfieldObject == this.agent && current2.dangerSize == "Spooked")
					{
						current2.timer = 0.01f;
					}
				}
				this.agent.invisible = false;
				if (this.agent.isPlayer == 0)
				{
					if (this.agent.lightReal != null)
					{
						this.agent.lightReal.gameObject.SetActive(true);
					}
					this.agent.agentHitboxScript.shadowGO.SetActive(true);
					if (this.agent.questObjectMarker != null)
					{
						this.agent.questObjectMarker.mySprite.gameObject.SetActive(true);
						this.agent.questObjectMarker.questMarkerText.myText.gameObject.SetActive(true);
					}
					if (this.agent.nonQuestObjectMarker != null)
					{
						this.agent.nonQuestObjectMarker.mySprite.gameObject.SetActive(true);
						if (this.agent.nonQuestObjectMarker.questMarkerText != null)
						{
							this.agent.nonQuestObjectMarker.questMarkerText.myText.gameObject.SetActive(true);
						}
					}
				}
				else
				{
					this.agent.agentHitboxScript.shadow.SetSprite(this.agent.agentHitboxScript.shadow.GetSpriteIdByName("Shadow14"));
				}
				this.agent.objectSprite.RefreshRenderer();
				this.gc.tileInfo.DirtyWalls();
				break;
			// Same teardown as Invisible.
			case "InvisibleLimited":
				this.agent.objectSprite.SetRenderer("Off");
				foreach (Danger current3 in this.gc.dangerList)
				{
					if (current3.playfieldObject == this.agent && current3.dangerSize == "Spooked")
					{
						current3.timer = 0.01f;
					}
				}
				this.agent.invisible = false;
				if (this.agent.isPlayer == 0)
				{
					if (this.agent.lightReal != null)
					{
						this.agent.lightReal.gameObject.SetActive(true);
					}
					this.agent.agentHitboxScript.shadowGO.SetActive(true);
					if (this.agent.questObjectMarker != null)
					{
						this.agent.questObjectMarker.mySprite.gameObject.SetActive(true);
						this.agent.questObjectMarker.questMarkerText.myText.gameObject.SetActive(true);
					}
					if (this.agent.nonQuestObjectMarker != null)
					{
						this.agent.nonQuestObjectMarker.mySprite.gameObject.SetActive(true);
						if (this.agent.nonQuestObjectMarker.questMarkerText != null)
						{
							this.agent.nonQuestObjectMarker.questMarkerText.myText.gameObject.SetActive(true);
						}
					}
				}
				else
				{
					this.agent.agentHitboxScript.shadow.SetSprite(this.agent.agentHitboxScript.shadow.GetSpriteIdByName("Shadow14"));
				}
				this.agent.objectSprite.RefreshRenderer();
				this.gc.tileInfo.DirtyWalls();
				break;
			// Unlike the other invisibility cases, plays the GoInvisible sound and a Spawn
			// particle, and re-enables light, shadow and markers for players and non-players
			// alike.
			case "InvisiblePermanent":
				this.gc.audioHandler.Play(this.agent, "GoInvisible");
				this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
				this.agent.objectSprite.SetRenderer("Off");
				foreach (Danger current4 in this.gc.dangerList)
				{
					if (current4.playfieldObject == this.agent && current4.dangerSize == "Spooked")
					{
						current4.timer = 0.01f;
					}
				}
				this.agent.invisible = false;
				if (this.agent.lightReal != null)
				{
					this.agent.lightReal.gameObject.SetActive(true);
				}
				this.agent.agentHitboxScript.shadowGO.SetActive(true);
				if (this.agent.questObjectMarker != null)
				{
					this.agent.questObjectMarker.mySprite.gameObject.SetActive(true);
					this.agent.questObjectMarker.questMarkerText.myText.gameObject.SetActive(true);
				}
				if (this.agent.nonQuestObjectMarker != null)
				{
					this.agent.nonQuestObjectMarker.mySprite.gameObject.SetActive(true);
					if (this.agent.nonQuestObjectMarker.questMarkerText != null)
					{
						this.agent.nonQuestObjectMarker.questMarkerText.myText.gameObject.SetActive(true);
					}
				}
				this.agent.objectSprite.RefreshRenderer();
				this.gc.tileInfo.DirtyWalls();
				break;
			case "InvisibleToCameras":
				break;
			case "InvisibleToHumans":
				break;
			case "KillerThrower":
				break;
			case "KnockbackLess":
				break;
			case "KnockbackMore":
				break;
			case "LessDamageAligned":
				break;
			case "Likeable":
				break;
			case "Unlikeable":
				break;
			case "LongLunge":
				break;
			case "Loud":
				break;
			case "LowCostJobs":
				break;
			case "HighCostJobs":
				break;
			case "NoCostJobs":
				break;
			case "MapFilled":
				break;
			case "MedicalProfessional":
				break;
			case "MeleeLastLonger":
				break;
			case "MeleeMobility":
				break;
			case "MoreFollowers":
				break;
			case "NoFollowers":
				break;
			case "MoreKnockingThroughWalls":
				break;
			case "NiceSmelling":
				break;
			case "NoOwnCheckOnBreak":
				break;
			case "NumbToPain":
				break;
			case "OnFire":
				break;
			case "Paralyzed":
				this.agent.FindSpeed();
				break;
			case "Pickpocket":
				break;
			case "Poisoned":
				break;
			case "RegenerateHealth":
				break;
			case "RegenerateHealthWhenLow":
				break;
			case "ResistDamageSmall":
				break;
			case "ResistDamageMed":
				break;
			case "ResistDamageLarge":
				break;
			case "ResistBullets":
				break;
			case "ResistBulletsSmall":
				break;
			case "ResistFire":
				break;
			case "ResistGas":
				break;
			case "Resurrection":
				break;
			case "ScienceExpert":
				break;
			case "ServeDrinks":
				break;
			case "Shrunk":
				// The tween back to normal size starts here, and hasFled is cleared so fleeing
				// logic can run for this agent again.
				base.StartCoroutine(this.BecomeNormal());
				this.agent.hasFled = false;
				break;
			case "SleepKiller":
				break;
			case "Slow":
				this.agent.FindSpeed();
				break;
			case "StartWithFollowers":
				break;
			case "StatusEffectsLonger":
				break;
			case "StatusEffectsShorter":
				break;
			case "Strength":
				break;
			case "StrongFists":
				break;
			case "StrongLunge":
				break;
			case "SuperchargeHealth":
				break;
			case "Suspicious":
				break;
			case "TechExpert":
				break;
			case "NoTechSkill":
				break;
			case "TheLaw":
				break;
			case "TouchDamage":
				break;
			case "Tranquilized":
				break;
			case "Weak":
				break;
			case "OperateQuickly":
				break;
			case "MoreSkillPoints":
				break;
			case "MoreSkillPoints2":
				break;
			case "MoreTraitChoices":
				break;
			case "FastWhenHealthLow":
				break;
			case "MoreDamageWhenHealthLow":
				break;
			case "ScareEnemiesEasier":
				this.agent.scary = false;
				break;
			case "FollowersExtraHealth":
				break;
			case "ChanceToSlowEnemies":
				break;
			case "NoStealPenalty":
				break;
			case "HardToSeeFromDistance":
				// Sets a fixed factor of 1.
				this.agent.hardToSeeFromDistance = 1f;
				break;
			case "ChanceToKnockWeapons":
				break;
			case "Addict":
				break;
			// Removing Withdrawal adds FeelingGood and removing FeelingGood adds Withdrawal, so
			// each one ending starts the other.
			case "Withdrawal":
				this.AddStatusEffect("FeelingGood");
				break;
			case "FeelingGood":
				this.AddStatusEffect("Withdrawal");
				break;
			case "WerewolfEffect":
				// At exactly zero health, the agent is recorded as its own killer by burning
				// before the transform back runs with true; at any other health it transforms back
				// with false.
				if (this.agent.health == 0f)
				{
					this.agent.lastHitByAgent = this.agent;
					this.agent.justHitByAgent2 = this.agent;
					this.agent.deathMethod = "Burnt";
					this.agent.deathKiller = string.Empty;
					this.WerewolfTransformBack(true);
				}
				else
				{
					this.WerewolfTransformBack(false);
				}
				break;
			default:
				break;
			}
		}
	}
	/// <summary>
	/// Linear, case-sensitive scan by trait name; an empty list returns false.
	/// </summary>
	public bool hasTrait(string traitName)
	{
		for (int i = 0; i < this.TraitList.Count; i++)
		{
			if (this.TraitList[i].traitName == traitName)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Same scan over StatusEffectList; size tweens call this every frame to see whether they
	/// should continue.
	/// </summary>
	public bool hasStatusEffect(string statusEffectName)
	{
		for (int i = 0; i < this.StatusEffectList.Count; i++)
		{
			if (this.StatusEffectList[i].statusEffectName == statusEffectName)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Waits 5 seconds and then applies the effect with myAgent as both damager and cause, unless
	/// this agent died in the meantime. Only in that case is the name added to
	/// gc.syringesIdentified.
	/// </summary>
	public IEnumerator AddStatusEffectDelayed(string myStatusEffect, Agent myAgent)
	{
		yield return new WaitForSeconds(5f);
		if (!this.agent.dead)
		{
			this.AddStatusEffectSpecial(myStatusEffect, myAgent, myAgent);
			this.gc.syringesIdentified.Add(myStatusEffect);
		}
		yield break;
	}
	/// <summary>
	/// Applies an effect with special handling: Acid, Cyanide and Nicotine deal 20, 200 and 5
	/// damage when the effect is new, Antidote and Mystery hand off to their own routines, and
	/// everything else goes to the normal AddStatusEffect. A repeated Acid, Cyanide or Nicotine
	/// fails its own branch and falls through to that generic AddStatusEffect call. Dead agents are
	/// ignored.
	/// </summary>
	public void AddStatusEffectSpecial(string effect, Agent damagerAgent, Agent causingAgent)
	{
		if (!this.agent.dead)
		{
			if (effect == "Acid" && !this.hasStatusEffect("Acid"))
			{
				this.agent.statusEffects.AddStatusEffect("Acid");
				// Killer fields are set before ChangeHealth, so a killing blow, such as the 200
				// from Cyanide, is credited to causingAgent with the matching death method.
				this.agent.lastHitByAgent = causingAgent;
				this.agent.justHitByAgent2 = causingAgent;
				this.agent.deathMethod = "Acid";
				if (causingAgent != null)
				{
					this.agent.deathKiller = causingAgent.agentName;
				}
				this.agent.statusEffects.ChangeHealth(-20f);
				// Adds 5 hate toward the damager, except when the damager is this agent or is
				// null.
				if (damagerAgent != this.agent && damagerAgent != null)
				{
					this.agent.relationships.AddRelHate(damagerAgent, 5);
				}
			}
			else if (effect == "Cyanide" && !this.hasStatusEffect("Cyanide"))
			{
				this.agent.statusEffects.AddStatusEffect("Cyanide");
				this.agent.lastHitByAgent = causingAgent;
				this.agent.justHitByAgent2 = causingAgent;
				this.agent.deathMethod = "Cyanide";
				if (causingAgent != null)
				{
					this.agent.deathKiller = causingAgent.agentName;
				}
				this.agent.statusEffects.ChangeHealth(-200f);
				if (damagerAgent != this.agent && damagerAgent != null)
				{
					this.agent.relationships.AddRelHate(damagerAgent, 5);
				}
			}
			else if (effect == "Nicotine" && !this.hasStatusEffect("Nicotine"))
			{
				this.agent.statusEffects.AddStatusEffect("Nicotine");
				this.agent.lastHitByAgent = causingAgent;
				this.agent.justHitByAgent2 = causingAgent;
				this.agent.deathMethod = "Nicotine";
				if (causingAgent != null)
				{
					this.agent.deathKiller = causingAgent.agentName;
				}
				this.agent.statusEffects.ChangeHealth(-5f);
				if (damagerAgent != this.agent && damagerAgent != null)
				{
					this.agent.relationships.AddRelHate(damagerAgent, 5);
				}
			}
			else if (effect == "Antidote")
			{
				this.agent.statusEffects.TookAntidote();
			}
			else if (effect == "Mystery")
			{
				this.agent.statusEffects.GiveRandomStatusEffect(damagerAgent, causingAgent);
			}
			else
			{
				this.agent.statusEffects.AddStatusEffect(effect, damagerAgent, causingAgent);
			}
		}
	}
	/// <summary>
	/// Grows the sprite to 3x over 0.3 seconds, widening the body collider as it grows. A carried
	/// object is first dropped at the agent's position and destroyed, and the last weapon is
	/// re-equipped with one taken from its count.
	/// </summary>
	public IEnumerator BecomeGiant()
	{
		if (this.agent.hoistingObject != null)
		{
			this.agent.hoistingObject.tr.position = this.agent.tr.position;
			this.agent.hoistingObject.DestroyMe();
			this.agent.hoistingObject = null;
			this.agent.inventory.EquipWeapon(this.agent.inventory.lastEquippedWeapon, false);
			this.agent.inventory.SubtractFromItemCount(this.agent.inventory.equippedWeapon, 1);
		}
		this.agent.shrunk = false;
		this.agent.wallDestroyDetector.EnableIfPossible();
		this.gc.audioHandler.Play(this.agent, "AgentGiant");
		float growthMax = 3f;
		Transform spriteTr = this.agent.agentSpriteTransform;
		foreach (tk2dSprite mySprite in this.agent.objectSprite.agentHitbox.agentSpriteList)
		{
			// Moves body, arm, weapon and gun sprites to layer 5 and the melee hitbox to layer 23;
			// BecomeNormal sets them back to 25 when it shrinks from above 1.
			mySprite.gameObject.layer = 5;
		}
		this.agent.melee.arm1Sprite.gameObject.layer = 5;
		this.agent.melee.arm2Sprite.gameObject.layer = 5;
		this.agent.melee.meleeSprite.gameObject.layer = 5;
		this.agent.gun.arm1Sprite.gameObject.layer = 5;
		this.agent.gun.arm2Sprite.gameObject.layer = 5;
		this.agent.gun.gunSprite.gameObject.layer = 5;
		this.agent.melee.meleeHitbox.gameObject.layer = 23;
		Vector3 originalSize = spriteTr.localScale;
		Vector3 newSize = new Vector3(growthMax, growthMax, 1f);
		float elapsedTime = 0f;
		float totalTime = 0.3f;
		do
		{
			spriteTr.localScale = Vector3.Lerp(originalSize, newSize, elapsedTime / totalTime);
			// While the game is paused the elapsed time does not advance, so the tween holds its
			// current size.
			if (Time.timeScale != 0f)
			{
				elapsedTime += Time.deltaTime;
			}
			// The radius grows with the scale, from 0.24 at scale 1 to 0.24 + 2 * 0.12 = 0.48 at
			// scale 3, which matches the final snap below.
			this.agent.agentCollider.radius = 0.24f + Mathf.Abs(1f - spriteTr.localScale.x) * 0.12f;
			yield return null;
		}
		while (elapsedTime < totalTime && this.hasStatusEffect("Giant"));
		// Snaps to exact final values only if Giant is still active; if the effect ended during
		// the tween, the size is left where the tween stopped.
		if (this.hasStatusEffect("Giant"))
		{
			spriteTr.localScale = new Vector3(growthMax, growthMax, spriteTr.localScale.z);
			this.agent.agentCollider.radius = 0.48f;
			this.agent.wallDestroyDetector.circleCollider.radius = 0.64f;
		}
		yield break;
	}
	/// <summary>
	/// Shrinks the sprite to one third over 0.3 seconds after dropping any carried object. Unlike
	/// BecomeGiant, it leaves the collider radius and sprite layers untouched.
	/// </summary>
	public IEnumerator BecomeShrunk()
	{
		if (this.agent.hoistingObject != null)
		{
			this.agent.hoistingObject.tr.position = this.agent.tr.position;
			this.agent.hoistingObject.DestroyMe();
			this.agent.hoistingObject = null;
			this.agent.inventory.EquipWeapon(this.agent.inventory.lastEquippedWeapon, false);
			this.agent.inventory.SubtractFromItemCount(this.agent.inventory.equippedWeapon, 1);
		}
		this.gc.audioHandler.Play(this.agent, "AgentShrink");
		this.agent.shrunk = true;
		float growthMax = 0.333333f;
		Transform spriteTR = this.agent.agentSpriteTransform;
		Vector3 originalSize = spriteTR.localScale;
		Vector3 newSize = new Vector3(growthMax, growthMax, 1f);
		float elapsedTime = 0f;
		float totalTime = 0.3f;
		do
		{
			spriteTR.localScale = Vector3.Lerp(originalSize, newSize, elapsedTime / totalTime);
			if (Time.timeScale != 0f)
			{
				elapsedTime += Time.deltaTime;
			}
			yield return null;
		}
		while (elapsedTime < totalTime && this.hasStatusEffect("Shrunk"));
		if (this.hasStatusEffect("Shrunk"))
		{
			spriteTR.localScale = new Vector3(growthMax, growthMax, spriteTR.localScale.z);
		}
		yield break;
	}
	/// <summary>
	/// Tweens the sprite back to scale 1, or to 0.666666 for an agent with the Diminutive trait. It
	/// takes one of two branches depending on whether the agent is shrinking from giant size or
	/// growing from shrunk size, and each branch stops early if its opposite effect is re-applied.
	/// </summary>
	public IEnumerator BecomeNormal()
	{
		this.agent.shrunk = false;
		float growthMax = 1f;
		Transform spriteTr = this.agent.agentSpriteTransform;
		Vector3 originalSize = spriteTr.localScale;
		Vector3 newSize = Vector3.one;
		float elapsedTime = 0f;
		float totalTime = 0.3f;
		float radiusSize = 0.24f;
		float circleColliderRadiusSize = 0.96f;
		if (this.hasTrait("Diminutive"))
		{
			growthMax = 0.666666f;
			newSize = new Vector3(0.666666f, 0.666666f, 1f);
		}
		// A scale above 1 means the agent is coming back from giant size; this branch alone also
		// restores the sprite layers afterward.
		if (spriteTr.localScale.x > 1f)
		{
			do
			{
				spriteTr.localScale = Vector3.Lerp(originalSize, newSize, elapsedTime / totalTime);
				if (Time.timeScale != 0f)
				{
					elapsedTime += Time.deltaTime;
				}
				// The radius rises above 0.24 while the scale is above 1 and falls below it under
				// 1; for example, a scale of 0.666666 gives 0.24 - 0.333 * 0.12 = 0.2.
				if (spriteTr.localScale.x > 1f)
				{
					this.agent.agentCollider.radius = radiusSize + Mathf.Abs(1f - spriteTr.localScale.x) * 0.12f;
				}
				else
				{
					this.agent.agentCollider.radius = radiusSize - Mathf.Abs(1f - spriteTr.localScale.x) * 0.12f;
				}
				yield return null;
			}
			while (elapsedTime < totalTime && !this.hasStatusEffect("Giant"));
			// The final snap uses radius 0.24 even for Diminutive agents, so the formula's smaller
			// radius applies only during the tween.
			if (!this.hasStatusEffect("Giant"))
			{
				spriteTr.localScale = new Vector3(growthMax, growthMax, spriteTr.localScale.z);
				this.agent.agentCollider.radius = radiusSize;
				this.agent.wallDestroyDetector.circleCollider.radius = circleColliderRadiusSize;
				// A charging agent gets a 0.24 wall-destroy radius instead of the normal 0.96.
				if (this.agent.chargingForward)
				{
					this.agent.wallDestroyDetector.circleCollider.radius = 0.24f;
				}
			}
			foreach (tk2dSprite mySprite in this.agent.objectSprite.agentHitbox.agentSpriteList)
			{
				mySprite.gameObject.layer = 25;
			}
			this.agent.melee.arm1Sprite.gameObject.layer = 25;
			this.agent.melee.arm2Sprite.gameObject.layer = 25;
			this.agent.melee.meleeSprite.gameObject.layer = 25;
			this.agent.gun.arm1Sprite.gameObject.layer = 25;
			this.agent.gun.arm2Sprite.gameObject.layer = 25;
			this.agent.gun.gunSprite.gameObject.layer = 25;
			this.agent.melee.meleeHitbox.gameObject.layer = 23;
			yield break;
		}
		// Growing from shrunk size: for example, going from 0.333333 to 1, halfway through (0.15
		// s) the scale is 0.6667 and the radius is 0.24 - 0.3333 * 0.12 = 0.2.
		do
		{
			spriteTr.localScale = Vector3.Lerp(originalSize, newSize, elapsedTime / totalTime);
			if (Time.timeScale != 0f)
			{
				elapsedTime += Time.deltaTime;
			}
			if (spriteTr.localScale.x > 1f)
			{
				this.agent.agentCollider.radius = radiusSize + Mathf.Abs(1f - spriteTr.localScale.x) * 0.12f;
			}
			else
			{
				this.agent.agentCollider.radius = radiusSize - Mathf.Abs(1f - spriteTr.localScale.x) * 0.12f;
			}
			yield return null;
		}
		while (elapsedTime < totalTime && !this.hasStatusEffect("Shrunk"));
		if (!this.hasStatusEffect("Shrunk"))
		{
			spriteTr.localScale = new Vector3(growthMax, growthMax, spriteTr.localScale.z);
			this.agent.agentCollider.radius = radiusSize;
			this.agent.wallDestroyDetector.circleCollider.radius = circleColliderRadiusSize;
			if (this.agent.chargingForward)
			{
				this.agent.wallDestroyDetector.circleCollider.radius = 0.24f;
			}
		}

		yield break;
	}
	/// <summary>
	/// Has no effect if the agent is already under a box; otherwise it shows the cardboard box
	/// attachment, hides the gun, and marks which other agents saw the agent go under it.
	/// </summary>
	public void EnterBox()
	{
		if (!this.agent.underBox)
		{
			this.agent.objectMult.EnterBox();
			this.agent.underBox = true;
			this.agent.agentHitboxScript.attachmentImage.gameObject.SetActive(true);
			this.agent.agentHitboxScript.attachmentImage.SetSprite(this.agent.agentHitboxScript.attachmentImage.GetSpriteIdByName("CardboardBox"));
			this.agent.agentHitboxScript.attachmentImage.transform.localPosition = new Vector3(0f, -0.08f, 0f);
			// Diminutive agents get a 1.5x box image; all others use scale 1.
			if (this.hasTrait("Diminutive"))
			{
				this.agent.agentHitboxScript.attachmentImage.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
			}
			else
			{
				this.agent.agentHitboxScript.attachmentImage.transform.localScale = Vector3.one;
			}
			this.agent.gun.HideGun();
			for (int i = 0; i < this.gc.agentList.Count; i++)
			{
				Agent agent = this.gc.agentList[i];
				if (agent != this.agent)
				{
					Relationship relationship = agent.relationships.RelDic[this.agent.UID];
					// An agent that has line of sight counts as a witness only if it is Hateful,
					// or Annoyed while its latest goal is Follow.
					if (relationship.HasLOS(string.Empty) && (relationship.relType == "Hateful" || (relationship.relType == "Annoyed" && agent.mostRecentGoal == "Follow")))
					{
						relationship.sawUnderBox = true;
					}
				}
			}
		}
	}
	/// <summary>
	/// Also runs during a temporary exit, when underBox is briefly false but justTempExitedBox is
	/// set, so a real exit then still takes effect. With destroyBox, one CardboardBox is removed
	/// from the inventory.
	/// </summary>
	public void ExitBox(bool destroyBox)
	{
		if (this.agent.underBox || this.justTempExitedBox)
		{
			this.agent.objectMult.ExitBox();
			this.agent.underBox = false;
			this.agent.agentHitboxScript.attachmentImage.gameObject.SetActive(false);
			if (destroyBox)
			{
				this.agent.inventory.SubtractFromItemCount(this.agent.inventory.FindItem("CardboardBox"), 1);
			}
			base.StartCoroutine(this.ExitBox2());
		}
	}
	/// <summary>
	/// Only removes InvisibleLimited while the agent's invisible flag is set.
	/// </summary>
	public void RemoveInvisibleLimited()
	{
		if (this.agent.invisible)
		{
			this.RemoveStatusEffect("InvisibleLimited");
		}
	}
	/// <summary>
	/// Holds justExitedBox for 0.1 seconds so that a running TempExitBox2 can tell a real exit
	/// happened and does not put the box back.
	/// </summary>
	private IEnumerator ExitBox2()
	{
		this.justExitedBox = true;
		yield return new WaitForSeconds(0.1f);
		this.justExitedBox = false;
		yield break;
	}
	/// <summary>
	/// Starts a 0.1-second break in underBox only if the agent is currently under a box.
	/// </summary>
	public void TempExitBox()
	{
		if (this.agent.underBox)
		{
			base.StartCoroutine(this.TempExitBox2());
		}
	}
	/// <summary>
	/// Clears underBox for 0.1 seconds and then restores it, unless ExitBox ran in that window and
	/// set justExitedBox.
	/// </summary>
	private IEnumerator TempExitBox2()
	{
		this.agent.underBox = false;
		this.justTempExitedBox = true;
		yield return new WaitForSeconds(0.1f);
		if (!this.justExitedBox)
		{
			this.agent.underBox = true;
		}
		this.justTempExitedBox = false;
		yield break;
	}
	/// <summary>
	/// Locks the agent: stops any charge, hides the GUI for a local player, and sets the player's
	/// button lock to 1, which the Dizzy and Frozen teardowns set back to 0. A living non-player,
	/// or an out-of-control player, also has its pathing stopped, its brain deactivated and all
	/// goals cleared.
	/// </summary>
	public void CantDoAnything()
	{
		this.agent.movement.StopChargingForward();
		if (this.agent.isPlayer > 0)
		{
			if (this.agent.localPlayer)
			{
				this.agent.mainGUI.HideEverything();
				this.agent.worldSpaceGUI.HideEverything();
				this.agent.mainGUI.invInterface.HideTarget();
			}
			this.gc.playerControl.cantPressGameplayButtonsP[this.agent.isPlayer - 1] = 1;
		}
		if (!this.agent.dead && (this.agent.isPlayer == 0 || this.agent.outOfControl))
		{
			this.agent.pathing = 0;
			this.agent.movement.PathStop();
			this.agent.brain.active = false;
			if (this.agent.brain.Goals.Count > 0)
			{
				this.agent.brain.RemoveAllSubgoals(this.agent.brain.Goals[0]);
			}
			this.agent.brain.Goals.Clear();
			this.agent.inCombat = false;
			this.agent.inFleeCombat = false;
		}
		// Runs for every agent, including dead ones and remote players.
		this.agent.mainGUI.invInterface.PutDraggedItemBack();
		this.agent.gun.HideGun();
	}
	/// <summary>
	/// Loops while an arresting agent is set, waiting 0.1 seconds each pass and spawning a noise on
	/// the first pass and then every fifth. Trace: the counter goes 0 (noise, reset to 5, down to
	/// 4), then 3, 2, 1, 0, and the sixth pass makes noise again, so about one noise every 0.5
	/// seconds.
	/// </summary>
	public IEnumerator Arrest()
	{
		int myTime = 0;
		do
		{
			if (myTime == 0 && this.agent.arrestingAgent != null)
			{
				this.gc.spawnerMain.SpawnNoise(this.agent.tr.position, 1f, this.agent.arrestingAgent, "Normal", this.agent.arrestingAgent);
				myTime = 5;
			}
			myTime--;
			if (this.agent.arrestingAgent != null)
			{
				// The wait only happens while the arresting agent is still set; once it is null
				// the loop condition ends the coroutine without another wait.
				yield return new WaitForSeconds(0.1f);
			}
		}
		while (this.agent.arrestingAgent != null);
		yield break;
	}
}
