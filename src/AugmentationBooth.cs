/*
 * Offers up to three random traits, drawn from a fixed list of seven that no player agent already
 * has, each bought with one AugmentationCanister. Start builds the offer through
 * FindAugmentations. Interact shows one button per offered trait if the agent holds a canister,
 * and hovering a button fills the tooltip with the trait's name and description. Pressing a trait
 * button consumes a canister, adds the trait and drops it from the offer. An empty offer, either
 * at start or after the last purchase, makes the booth non-functional.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.Networking;

public class AugmentationBooth : ObjectReal
{
    /// <summary>
    /// Candidates still available for drawing; drawn traits are removed from it.
    /// </summary>
    public List<string> potentialTraitList = new List<string>();
    /// <summary>
    /// The traits this booth currently offers, one button each.
    /// </summary>
    public List<string> finalTraitList = new List<string>();

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        NetworkdamageThreshold = 15;
        buttonsHaveTooltips = true;
        pickUppable = true;
        customShadow = true;
    }

    protected override void Start()
    {
        base.Start();

        MinimapDisplay();

        FindAugmentations();
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        if (functional)
        {
            Networkfunctional = false;
            DestroyLightReal();
        }
    }

    public void FindAugmentations()
    {
        potentialTraitList.Add("Likeable");
        potentialTraitList.Add("MoreFollowers");
        potentialTraitList.Add("GoodTrader");
        potentialTraitList.Add("KnockbackLess");
        potentialTraitList.Add("MedicalProfessional");
        potentialTraitList.Add("IdentifyScience");
        potentialTraitList.Add("RegenerateHealthWhenLow");

        // Any trait that any player agent already has is struck from the candidates; the Contains
        // check skips names already removed.
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            foreach (Trait entry in gc.playerAgentList[i].statusEffects.TraitList)
            {
                if (potentialTraitList.Contains(entry.traitName))
                {
                    potentialTraitList.Remove(entry.traitName);
                }
            }
        }

        // Three identical draws without replacement. For example, if players already hold five of
        // the seven traits, both remaining ones are offered and the third draw is skipped.
        if (potentialTraitList.Count > 0)
        {
            string trait = potentialTraitList[Random.Range(0, potentialTraitList.Count)];
            finalTraitList.Add(trait);
            potentialTraitList.Remove(trait);
        }
        if (potentialTraitList.Count > 0)
        {
            string trait = potentialTraitList[Random.Range(0, potentialTraitList.Count)];
            finalTraitList.Add(trait);
            potentialTraitList.Remove(trait);
        }
        if (potentialTraitList.Count > 0)
        {
            string trait = potentialTraitList[Random.Range(0, potentialTraitList.Count)];
            finalTraitList.Add(trait);
            potentialTraitList.Remove(trait);
        }

        // With nothing to offer, the booth starts out non-functional.
        if (finalTraitList.Count == 0)
        {
            Networkfunctional = false;
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        if (!isBroken())
        {
            if (interactingAgent.inventory.HasItem("AugmentationCanister"))
            {
                ShowObjectButtons();
            }
            else
            {
                interactingAgent.SayDialogue("AugmentationBoothNoCanister");
                StopInteraction();
            }
        }
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();
        foreach (string trait in finalTraitList)
        {
            buttons.Add(trait);
        }
    }

    public override void EnteredButton(string buttonText)
    {
        base.EnteredButton(buttonText);

        Text ttName;
        Text ttDesc;
        Text ttPrice;
        // Keyboard players get the screen tooltip and other controllers get the world-space one;
        // in both, children 0, 1 and 2 hold name, description and price.
        if (interactingAgent.controllerType == "Keyboard")
        {
            ttName = interactingAgent.mainGUI.invInterface.tooltip.transform.GetChild(0).GetComponent<Text>();
            ttDesc = interactingAgent.mainGUI.invInterface.tooltip.transform.GetChild(1).GetComponent<Text>();
            ttPrice = interactingAgent.mainGUI.invInterface.tooltip.transform.GetChild(2).GetComponent<Text>();
        }
        else
        {
            ttName = interactingAgent.mainGUI.invInterface.tooltipWorldSpace.transform.GetChild(0).GetComponent<Text>();
            ttDesc = interactingAgent.mainGUI.invInterface.tooltipWorldSpace.transform.GetChild(1).GetComponent<Text>();
            ttPrice = interactingAgent.mainGUI.invInterface.tooltipWorldSpace.transform.GetChild(2).GetComponent<Text>();
        }

        // The price text stays empty for trait buttons because they cost a canister, not money.
        if (buttonText == "Done")
        {
            ttName.text = string.Empty;
            ttDesc.text = string.Empty;
            ttPrice.text = string.Empty;
        }
        else
        {
            ttName.text = gc.nameDB.GetName(buttonText, "StatusEffect");
            ttDesc.text = gc.nameDB.GetName(buttonText, "Description");
            ttPrice.text = string.Empty;
        }
    }

    public override void PressedButton(string buttonText, int buttonPrice)
    {
        base.PressedButton(buttonText, buttonPrice);

        if (buttonText == "Done")
        {
            StopInteraction();
        }
        else
        {
            // The canister is checked again at press time; without one, no trait is given and the
            // offer stays unchanged.
            if (interactingAgent.inventory.HasItem("AugmentationCanister"))
            {
                interactingAgent.inventory.SubtractFromItemCount(interactingAgent.inventory.FindItem("AugmentationCanister"), 1);
                interactingAgent.statusEffects.AddTrait(buttonText);
                interactingAgent.SayDialogue("AugmentationBoothSuccess");
                // Each trait can be bought only once per booth, and buying the last one shuts the
                // booth down.
                finalTraitList.Remove(buttonText);
                if (finalTraitList.Count == 0)
                {
                    Networkfunctional = false;
                }
            }
            else
            {
                interactingAgent.SayDialogue("AugmentationBoothNoCanister");
            }
            StopInteraction();
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
}
