using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists a player's status effects (with the seconds left) or, on the TraitDisplay object, the
/// traits, as a text on the NonClickableGUI. The agent comes from the parent NonClickableGUI.
/// </summary>
public class StatusEffectDisplay : MonoBehaviour
{
	GameController gc;
	public Agent agent;
	public Text displayText;
	public bool traitDisplay;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void RealStart()
	{
		agent = transform.GetComponentInParent<NonClickableGUI>().agent;
		displayText = GetComponentInChildren<Text>();
		traitDisplay = name == "TraitDisplay";
		RefreshStatusEffectText();
	}

	public void RefreshStatusEffectText()
	{
		string text = string.Empty;

		if (traitDisplay)
		{
			foreach (Trait trait in agent.statusEffects.TraitList)
				text += gc.nameDB.GetName(trait.traitName, "StatusEffect") + "\n";
		}
		else
		{
			foreach (StatusEffect statusEffect in agent.statusEffects.StatusEffectList)
			{
				if (!statusEffect.onDisplay)
					continue;

				text += gc.nameDB.GetName(statusEffect.statusEffectName, "StatusEffect");

				if (!statusEffect.infiniteTime)
					text += " " + statusEffect.curTime;

				text += "\n";
			}
		}

		displayText.text = text;
	}

	/// <summary>
	/// Takes the status effect (or trait) off the display.
	/// </summary>
	public void RemoveDisplayPiece(StatusEffect statusEffect, Trait trait)
	{
		if (statusEffect != null)
			statusEffect.onDisplay = false;

		RefreshStatusEffectText();
	}
}
