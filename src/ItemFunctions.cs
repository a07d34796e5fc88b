/// <summary>
/// What items do to the agent that holds them: the stat changes of worn armour and the health a
/// food or medicine item gives.
/// </summary>
public class ItemFunctions
{
	/// <summary>
	/// Putting armour on applies its stat changes (speed, strength, endurance, accuracy).
	/// </summary>
	public void EquipArmor(InvItem item, Agent agent)
	{
		ApplyStatMods(item, agent, 1);
	}

	/// <summary>
	/// Taking armour off undoes what EquipArmor applied.
	/// </summary>
	public void UnequipArmor(InvItem item, Agent agent)
	{
		ApplyStatMods(item, agent, -1);
	}

	void ApplyStatMods(InvItem item, Agent agent, int sign)
	{
		if (item == null || agent == null)
		{
			return;
		}
		if (item.speedMod != 0)
		{
			agent.SetSpeed(agent.speedStatMod + sign * item.speedMod);
		}
		if (item.strengthMod != 0)
		{
			agent.SetStrength(agent.strengthStatMod + sign * item.strengthMod);
		}
		if (item.enduranceMod != 0)
		{
			agent.SetEndurance(agent.enduranceStatMod + sign * item.enduranceMod);
		}
		if (item.accuracyMod != 0)
		{
			agent.SetAccuracy(agent.accuracyStatMod + sign * item.accuracyMod);
		}
	}

	/// <summary>
	/// The health the item would give the agent now. Agents whose health comes from blood get
	/// nothing from food; the cure never exceeds what the agent is missing unless the item has
	/// an effect of its own.
	/// </summary>
	public int DetermineHealthChange(InvItem item, Agent agent)
	{
		int change = item.healthChange;
		if (change <= 0 || agent == null)
		{
			return change;
		}
		if (item.itemType == "Food" && agent.statusEffects != null && agent.statusEffects.hasTrait("BloodRestoresHealth"))
		{
			return 0;
		}
		int missing = (int)System.Math.Ceiling((double)((float)agent.healthMax - (float)agent.health));
		if (missing < change && string.IsNullOrEmpty(item.statusEffect))
		{
			change = System.Math.Max(missing, 0);
		}
		return change;
	}
}
