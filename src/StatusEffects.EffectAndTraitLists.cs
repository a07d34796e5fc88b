/*
 * Keeps an agent's timed status effects (StatusEffectList) and lasting traits (TraitList). The two
 * share names and one start-up switch, StartEffect. Adding an effect either refreshes an entry
 * already listed or creates one, applies it, starts its countdown coroutine, shows buff or debuff
 * text and hands the same call on to agent.objectMult with cameFromClient. Removal undoes the
 * change through RemoveTrait, unless a trait of the same name still holds it. AddTrait likewise
 * skips StartEffect when an effect of that name is already on, so a change is never applied twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class StatusEffects : MonoBehaviour
{
	/// <summary>
	/// These shorter overloads fill in showText true, no causing agent, and the id returned by
	/// agent.objectMult.IsFromClient().
	/// </summary>
	public void AddStatusEffect(string statusEffectName)
	{
		AddStatusEffect(statusEffectName, true, null, agent.objectMult.IsFromClient());
	}

	public void AddStatusEffect(string statusEffectName, bool showText)
	{
		AddStatusEffect(statusEffectName, showText, null, agent.objectMult.IsFromClient());
	}

	public void AddStatusEffect(string statusEffectName, bool showText, Agent causingAgent)
	{
		AddStatusEffect(statusEffectName, showText, causingAgent, agent.objectMult.IsFromClient());
	}

	/// <summary>
	/// A new effect is listed, takes hold and starts ticking down (MakeStatusEffectGoAway). Adding an
	/// effect that is already on restarts its time instead. Times of 9999 never run out.
	/// </summary>
	public void AddStatusEffect(string statusEffectName, bool showText, Agent causingAgent, NetworkInstanceId cameFromClient)
	{
		// The check comes before anything changes, so a blocked or empty name also skips the text,
		// the display and the objectMult call.
		if (agent.preventStatusEffects || string.IsNullOrEmpty(statusEffectName))
		{
			return;
		}
		int time = GetStatusEffectTime(statusEffectName);
		StatusEffect statusEffect = FindStatusEffect(statusEffectName);
		if (statusEffect != null)
		{
			// A refresh resets only the times. StartEffect is not run again and no second
			// countdown starts, so adding IncreaseStrength twice raises strengthStatMod by 1, not
			// 2.
			statusEffect.curTime = time;
			statusEffect.prevTime = time;
			statusEffect.startTime = time;
			// A refresh without a cause keeps the causing agent recorded earlier.
			if (causingAgent != null)
			{
				statusEffect.causingAgent = causingAgent;
			}
		}
		else
		{
			statusEffect = new StatusEffect();
			statusEffect.statusEffectName = statusEffectName;
			statusEffect.curTime = time;
			statusEffect.prevTime = time;
			statusEffect.startTime = time;
			statusEffect.infiniteTime = time == 9999;
			statusEffect.causingAgent = causingAgent;
			statusEffect.onDisplay = true;
			// These eight names get keepBetweenLevels false, so
			// RemoveAllStatusEffectsNotBetweenLevels drops them; every other effect survives a
			// level change.
			statusEffect.keepBetweenLevels = !(statusEffectName == "Dizzy" || statusEffectName == "DizzyB" || statusEffectName == "Frozen" || statusEffectName == "Tranquilized" || statusEffectName == "Enraged" || statusEffectName == "Ghost" || statusEffectName == "InvisibleLimited" || statusEffectName == "WerewolfEffect");
			// Any name beginning with "InDebt" matches, whatever follows the prefix.
			statusEffect.dontRemoveOnDeath = statusEffectName == "Resurrection" || statusEffectName == "ExtraLife" || statusEffectName.StartsWith("InDebt");
			StatusEffectList.Add(statusEffect);
			StartEffect(statusEffectName, causingAgent);
			StartCoroutine(MakeStatusEffectGoAway(statusEffect));
		}
		if (showText)
		{
			// The text follows GetStatusEffectHate: "Slow" gives 2 and so shows debuff text, while
			// "Fast" falls to the default 0 and shows buff text.
			if (GetStatusEffectHate(statusEffectName) > 0)
			{
				CreateDebuffText(statusEffectName);
			}
			else
			{
				CreateBuffText(statusEffectName);
			}
		}
		if (agent.isPlayer > 0 && agent.localPlayer && myStatusEffectDisplay != null)
		{
			myStatusEffectDisplay.RefreshStatusEffectText();
		}
		// This runs for refreshed effects as well as new ones, and whatever the value of showText.
		agent.objectMult.AddStatusEffect(statusEffectName, showText, causingAgent, cameFromClient);
	}

	public void RemoveStatusEffect(string statusEffectName)
	{
		RemoveStatusEffect(statusEffectName, true, agent.objectMult.IsFromClient());
	}

	public void RemoveStatusEffect(string statusEffectName, bool showText)
	{
		RemoveStatusEffect(statusEffectName, showText, agent.objectMult.IsFromClient());
	}

	/// <summary>
	/// Takes the effect off the list and the display, then undoes what it did through RemoveTrait's
	/// switch, unless a trait of the same name keeps it going.
	/// </summary>
	public void RemoveStatusEffect(string statusEffectName, bool showText, NetworkInstanceId cameFromClient)
	{
		// Removing an effect that is not listed does nothing at all, including the objectMult
		// call.
		StatusEffect statusEffect = FindStatusEffect(statusEffectName);
		if (statusEffect == null)
		{
			return;
		}
		StatusEffectList.Remove(statusEffect);
		// The MakeStatusEffectGoAway coroutine was handed this same object, so it sees curTime at
		// 0.
		statusEffect.curTime = 0;
		if (agent.isPlayer > 0 && agent.localPlayer && myStatusEffectDisplay != null)
		{
			myStatusEffectDisplay.RemoveDisplayPiece(statusEffect, null);
			myStatusEffectDisplay.RefreshStatusEffectText();
		}
		// When the agent also holds a trait of this name, the effect leaves the list but its
		// change, such as a lowered LOSRange, stays in force.
		if (!hasTrait(statusEffectName))
		{
			RemoveTrait(statusEffectName);
		}
		agent.objectMult.RemoveStatusEffect(statusEffectName, showText, cameFromClient);
	}

	/// <summary>
	/// Used on death: effects marked dontRemoveOnDeath stay. The Withdrawal and FeelingGood pair is
	/// dropped without handing over to each other.
	/// </summary>
	public void RemoveAllStatusEffects()
	{
		// The loop walks a copy because RemoveStatusEffect changes StatusEffectList; looping over
		// the live list would throw InvalidOperationException.
		foreach (StatusEffect statusEffect in new List<StatusEffect>(StatusEffectList))
		{
			if (statusEffect.dontRemoveOnDeath)
			{
				continue;
			}
			if (statusEffect.statusEffectName == "Withdrawal" || statusEffect.statusEffectName == "FeelingGood")
			{
				// Removed directly, so RemoveTrait and agent.objectMult are not called for these
				// two.
				StatusEffectList.Remove(statusEffect);
				if (agent.isPlayer > 0 && agent.localPlayer && myStatusEffectDisplay != null)
				{
					myStatusEffectDisplay.RemoveDisplayPiece(statusEffect, null);
				}
			}
			else
			{
				RemoveStatusEffect(statusEffect.statusEffectName, false);
			}
		}
		// The display is refreshed once at the end instead of once per removal.
		if (agent.isPlayer > 0 && agent.localPlayer && myStatusEffectDisplay != null)
		{
			myStatusEffectDisplay.RefreshStatusEffectText();
		}
	}

	public void RemoveAllStatusEffectsNotBetweenLevels()
	{
		foreach (StatusEffect statusEffect in new List<StatusEffect>(StatusEffectList))
		{
			// keepBetweenLevels was set when the effect was first added, so effects such as Frozen
			// or Dizzy are removed here.
			if (!statusEffect.keepBetweenLevels)
			{
				RemoveStatusEffect(statusEffect.statusEffectName, false);
			}
		}
	}

	public void AddTrait(string traitName)
	{
		AddTrait(traitName, false);
	}

	/// <summary>
	/// addedInGame marks a trait gained during the run rather than chosen with the character (the
	/// character sheet lists the two apart).
	/// </summary>
	public void AddTrait(string traitName, bool addedInGame)
	{
		// Duplicates are ignored, so AlwaysCrit's +100 cannot be added twice through this method.
		if (string.IsNullOrEmpty(traitName) || hasTrait(traitName))
		{
			return;
		}
		Trait trait = new Trait();
		trait.traitName = traitName;
		trait.addedInGame = addedInGame;
		TraitList.Add(trait);
		// When an effect of the same name is already on, its change has been applied; starting it
		// again would stack it, for example IncreaseStrength going from +1 to +2.
		if (!hasStatusEffect(traitName))
		{
			StartEffect(traitName, null);
		}
		if (agent.isPlayer > 0 && agent.localPlayer && myTraitDisplay != null)
		{
			myTraitDisplay.RefreshStatusEffectText();
		}
	}

	public void RemoveAllTraits()
	{
		// The loop walks a copy so that TraitList may change while the traits are removed.
		foreach (Trait trait in new List<Trait>(TraitList))
		{
			RemoveTrait(trait.traitName);
		}
	}

	/// <summary>
	/// Hate that the victim gains toward whoever gave it the effect: 0 for helpful effects.
	/// </summary>
	public int GetStatusEffectHate(string statusEffectName)
	{
		// There are three levels: 5 for the strongest harms, 2 for lesser ones, and 0 for every
		// other name.
		switch (statusEffectName)
		{
		case "Poisoned":
		case "OnFire":
		case "Frozen":
		case "Tranquilized":
		case "Acid":
		case "Cyanide":
		case "Paralyzed":
		case "Enraged":
		case "Shrunk":
			return 5;
		case "Slow":
		case "Weak":
		case "Confused":
		case "Dizzy":
		case "DizzyB":
		case "Drunk":
		case "Nicotine":
		case "BadVision":
		case "HearingBlocked":
		case "DecreaseAllStats":
		case "Withdrawal":
			return 2;
		default:
			return 0;
		}
	}

	/// <summary>
	/// An antidote cures every harmful effect.
	/// </summary>
	public void TookAntidote()
	{
		foreach (StatusEffect statusEffect in new List<StatusEffect>(StatusEffectList))
		{
			// Withdrawal has hate 2 but is spared. Each removal uses the default overload, so text
			// is shown, and a trait of the same name still keeps its change.
			if (GetStatusEffectHate(statusEffect.statusEffectName) > 0 && statusEffect.statusEffectName != "Withdrawal")
			{
				RemoveStatusEffect(statusEffect.statusEffectName);
			}
		}
	}

	/// <summary>
	/// Returns the first name match. Names stay unique because AddStatusEffect refreshes an
	/// existing entry instead of adding a second one.
	/// </summary>
	private StatusEffect FindStatusEffect(string statusEffectName)
	{
		foreach (StatusEffect statusEffect in StatusEffectList)
		{
			if (statusEffect.statusEffectName == statusEffectName)
			{
				return statusEffect;
			}
		}
		return null;
	}

	/// <summary>
	/// What gaining an effect or trait does to the agent: the counterpart of RemoveTrait's switch.
	/// Names that are only read while listed need nothing here.
	/// </summary>
	private void StartEffect(string effectName, Agent causingAgent)
	{
		// Names that are not listed here change nothing when added.
		switch (effectName)
		{
		case "AboveTheLaw":
			agent.aboveTheLaw = true;
			break;
		case "AlwaysCrit":
			// These are added to critChance rather than set, so both stack: a critChance of 5
			// becomes 5+100+2 = 107. The undo must subtract the same amounts.
			agent.critChance += 100;
			break;
		case "IncreasedCritChance":
			agent.critChance += 2;
			break;
		case "BadHearing":
			// These assign fixed values rather than adjusting the current ones, so a second source
			// cannot lower them further.
			agent.hearingRange = 50f;
			break;
		case "BadVision":
			agent.LOSRange = 6.72f;
			break;
		case "Confused":
			agent.confused = true;
			break;
		case "Dizzy":
		case "DizzyB":
			agent.dizzy = true;
			if (agent.isPlayer > 0)
			{
				// The slot is isPlayer - 1, so player 1 uses slot 0.
				gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] = 1;
			}
			// Any path in progress is dropped, so the agent does not keep walking while dizzy.
			agent.pathing = 0;
			agent.movement.PathStop();
			gc.spawnerMain.SpawnStateIndicator(agent, "DizzyStars");
			gc.tileInfo.DirtyWalls();
			break;
		case "Enraged":
			agent.enraged = true;
			if (agent.isPlayer > 0)
			{
				agent.outOfControl = true;
				gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] = 1;
				agent.brain.active = true;
			}
			// The loop only touches living agents that hold a relationship in both directions; any
			// other agent is skipped. For each one it saves the prior relationship types and hate
			// so they can be restored, then both sides become Hateful and the enraged agent's hate
			// is set to 5.
			foreach (Agent otherAgent in gc.agentList)
			{
				if (otherAgent == agent || otherAgent.dead || !agent.relationships.RelDic.ContainsKey(otherAgent.UID) || !otherAgent.relationships.RelDic.ContainsKey(agent.UID))
				{
					continue;
				}
				Relationship relationship = agent.relationships.RelDic[otherAgent.UID];
				Relationship relationship2 = otherAgent.relationships.RelDic[agent.UID];
				relationship.relBeforeRage = relationship.relType;
				relationship.relHateBeforeRage = relationship.relHate;
				relationship2.relBeforeRageOtherAgent = relationship2.relType;
				relationship2.canBeSetBack = true;
				agent.relationships.SetRel(otherAgent, "Hateful");
				agent.relationships.SetRelHate(otherAgent, 5);
				otherAgent.relationships.SetRel(agent, "Hateful");
			}
			break;
		case "Fast":
		case "Slow":
		case "Paralyzed":
			// These three change nothing directly; FindSpeed recomputes the speed instead.
			agent.FindSpeed();
			break;
		case "Frozen":
			agent.frozen = true;
			if (agent.isPlayer > 0)
			{
				gc.playerControl.cantPressGameplayButtonsP[agent.isPlayer - 1] = 1;
			}
			// Velocity is zeroed here so the frozen agent does not slide on from its last motion.
			agent.rb.velocity = Vector2.zero;
			agent.objectSprite.frozen = true;
			agent.objectSprite.SetRenderer("Frozen");
			gc.tileInfo.DirtyWalls();
			break;
		case "Giant":
			StartCoroutine(BecomeGiant());
			break;
		case "Shrunk":
			StartCoroutine(BecomeShrunk());
			break;
		case "IncreaseAllStats":
			// Each Set call takes the current mod plus or minus 1. For example, strengthStatMod 0
			// becomes 1 here, and DecreaseAllStats takes it back to 0.
			agent.SetStrength(agent.strengthStatMod + 1);
			agent.SetEndurance(agent.enduranceStatMod + 1);
			agent.SetAccuracy(agent.accuracyStatMod + 1);
			agent.SetSpeed(agent.speedStatMod + 1);
			break;
		case "DecreaseAllStats":
			agent.SetStrength(agent.strengthStatMod - 1);
			agent.SetEndurance(agent.enduranceStatMod - 1);
			agent.SetAccuracy(agent.accuracyStatMod - 1);
			agent.SetSpeed(agent.speedStatMod - 1);
			break;
		case "IncreaseStrength":
			agent.SetStrength(agent.strengthStatMod + 1);
			break;
		case "IncreaseEndurance":
			agent.SetEndurance(agent.enduranceStatMod + 1);
			break;
		case "IncreaseAccuracy":
			agent.SetAccuracy(agent.accuracyStatMod + 1);
			break;
		case "IncreaseSpeed":
			agent.SetSpeed(agent.speedStatMod + 1);
			break;
		case "DecreaseStrength":
			agent.SetStrength(agent.strengthStatMod - 1);
			break;
		case "DecreaseEndurance":
			agent.SetEndurance(agent.enduranceStatMod - 1);
			break;
		case "DecreaseAccuracy":
			agent.SetAccuracy(agent.accuracyStatMod - 1);
			break;
		case "DecreaseSpeed":
			agent.SetSpeed(agent.speedStatMod - 1);
			break;
		case "Diminutive":
			// Only x and y shrink to 0.75; z stays at 1.
			agent.agentSpriteTransform.localScale = new Vector3(0.75f, 0.75f, 1f);
			break;
		case "Invisible":
		case "InvisibleLimited":
		case "InvisiblePermanent":
			agent.invisible = true;
			// A non-player agent hides its light, shadow and markers for all three names, but a
			// player does so only for InvisiblePermanent. A player with plain Invisible keeps its
			// shadow.
			if (agent.isPlayer == 0 || effectName == "InvisiblePermanent")
			{
				if (agent.lightReal != null)
				{
					agent.lightReal.gameObject.SetActive(false);
				}
				agent.agentHitboxScript.shadowGO.SetActive(false);
				if (agent.questObjectMarker != null)
				{
					agent.questObjectMarker.mySprite.gameObject.SetActive(false);
				}
				if (agent.nonQuestObjectMarker != null)
				{
					agent.nonQuestObjectMarker.mySprite.gameObject.SetActive(false);
				}
			}
			agent.objectSprite.RefreshRenderer();
			gc.tileInfo.DirtyWalls();
			break;
		case "ScareEnemiesEasier":
			agent.scary = true;
			break;
		case "HardToSeeFromDistance":
			agent.hardToSeeFromDistance = 2f;
			break;
		case "Tranquilized":
			if (causingAgent != null)
			{
				// Without a causing agent, tranqer keeps whatever value it already had.
				agent.tranqer = causingAgent;
			}
			break;
		case "WerewolfEffect":
			WerewolfTransform();
			break;
		}
	}
}
