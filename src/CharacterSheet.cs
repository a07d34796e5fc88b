/*
 * Builds and scrolls a rich-text character panel for one agent. It shows stat levels, status
 * effects, the equipped special ability, traits gained in play and starting traits. RealStart has
 * to run first, since it finds the child UI objects, takes the agent from the parent MainGUI, and
 * creates a StatsScreen as a child. After that, Update rebuilds the text every 30th frame.
 * OnScroll passes mouse-wheel input to DoScroll, which moves the text's RectTransform directly and
 * clamps it between a fixed minimum and a maximum worked out from the text height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharacterSheet : MonoBehaviour, IScrollHandler
{
	public StatsScreen statsScreen;

	public GameObject statsScreenGO;

	public Scrollbar scrollBar;

	private RectTransform TransRef;

	private ScrollRect ScrollRef;

	private RectTransform ContentRef;

	private float ScrollSpeed;

	private float MaxScroll;

	/// <summary>
	/// Lowest anchored y the text may reach; DoScroll clamps to it first, so when the computed
	/// MaxScroll is below 395 the text stays pinned at 395.
	/// </summary>
	private float MinScroll = 395f;

	private GameController gc;

	private Agent agent;

	private Text charText;

	private StatusEffects statusEffects;
	
	private GameObject instructionText;
	
	private Text instructionText1;
	
	private Image instructionTextImage1;
    
    void Start()
    {
        gc = GameController.gameController;
    }

	/// <summary>
	/// Uses hard-coded child names ("ScrollView/Text", "Scrollbar", "InstructionText/..."), so
	/// renaming them in the prefab breaks the lookups here.
	/// </summary>
	public void RealStart()
	{
		gc = GameController.gameController;
		charText = base.gameObject.transform.FindChild("ScrollView").transform.FindChild("Text").GetComponent<Text>();
		agent = base.transform.GetComponentInParent<MainGUI>().agent;
		statusEffects = agent.GetComponent<StatusEffects>();
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(statsScreenGO, base.transform.position, base.transform.rotation);
		gameObject.transform.SetParent(base.gameObject.transform);
		statsScreen = gameObject.GetComponent<StatsScreen>();
		statsScreen.agent = agent;
		statsScreen.transform.localScale = Vector3.one;
		// Reset the scale after parenting so the instantiated screen is not left scaled by the
		// parent, then place it 407 local units to the right of the sheet.
		statsScreen.transform.localPosition = new Vector3(407f, 0f, 0f);
		scrollBar = base.transform.FindChild("Scrollbar").GetComponent<Scrollbar>();
		TransRef = scrollBar.GetComponent<RectTransform>();
		ContentRef = charText.GetComponent<RectTransform>();
		instructionText = base.transform.FindChild("InstructionText").gameObject;
		instructionText1 = base.transform.FindChild("InstructionText").transform.FindChild("InstructionText1").GetComponent<Text>();
		instructionTextImage1 = base.transform.FindChild("InstructionText").transform.FindChild("InstructionTextImage1").GetComponent<Image>();
		// Any controller type other than "Keyboard" shows the hint line with the left analog
		// button sprite; keyboard players get the hint objects hidden.
		if (agent.controllerTypeSpecific != "Keyboard")
		{
			instructionText.SetActive(true);
			instructionText1.gameObject.SetActive(true);
			instructionTextImage1.gameObject.SetActive(true);
			instructionText1.text = gc.nameDB.GetName("CharacterSheetInstr", "Interface");
			instructionTextImage1.sprite = gc.playerControl.buttonAnalogL;
		}
		else
		{
			instructionText.SetActive(false);
			instructionText1.gameObject.SetActive(false);
			instructionTextImage1.gameObject.SetActive(false);
		}
		// One wheel notch (delta 1) moves the text 100 units in DoScroll.
		ScrollSpeed = 100f;
	}

	public void UpdateStats()
	{
		// Until game events have started nothing is written and the previous text stays.
		if (!gc.gameEventsStarted)
		{
			return;
		}
		// Assigns rather than appends, so each call rebuilds the whole text; a stat mod of 0 shows
		// as "1/4", and a mod of 3 shows as "4/4".
		charText.text = "<color=yellow>- " + gc.nameDB.GetName("Stats", "Interface") + " - </color>\n" + gc.nameDB.GetName("Endurance", "Interface") + ": " + (agent.enduranceStatMod + 1) + "/4\n" + gc.nameDB.GetName("Strength", "Interface") + ": " + (agent.strengthStatMod + 1) + "/4\n" + gc.nameDB.GetName("Accuracy", "Interface") + ": " + (agent.accuracyStatMod + 1) + "/4\n" + gc.nameDB.GetName("Speed", "Interface") + ": " + (agent.speedStatMod + 1) + "/4\n";
		// With no traits and no equipped ability, output stops after the stats, so status effects
		// are not listed in that case either.
		if (statusEffects.TraitList.Count == 0 && agent.inventory.equippedSpecialAbility == null)
		{
			return;
		}
		if (statusEffects.StatusEffectList.Count != 0)
		{
			Text text = charText;
			text.text = text.text + "\n<color=yellow>- " + gc.nameDB.GetName("StatusEffects", "Interface") + " - </color>\n";
			foreach (StatusEffect statusEffect in statusEffects.StatusEffectList)
			{
				Text text2 = charText;
				text2.text = text2.text + "<color=cyan>" + gc.nameDB.GetName(statusEffect.statusEffectName, "StatusEffect") + "</color>\n<color=white>" + gc.nameDB.GetName(statusEffect.statusEffectName, "Description") + "</color>\n";
			}
		}
		if (agent.inventory.equippedSpecialAbility != null)
		{
			Text text3 = charText;
			text3.text = text3.text + "\n<color=yellow>- " + gc.nameDB.GetName("SpecialAbility", "Interface") + " - </color>\n";
			Text text4 = charText;
			text4.text = text4.text + "<color=cyan>" + gc.nameDB.GetName(agent.inventory.equippedSpecialAbility.invItemName, "Item") + "</color>\n<color=white>" + gc.nameDB.GetName(agent.inventory.equippedSpecialAbility.invItemName, "Description") + "</color>\n";
		}
		// Set when at least one trait was added during play and is not also an active status
		// effect; only then is the "extra traits" heading written.
		bool flag = false;
		using (List<Trait>.Enumerator enumerator2 = statusEffects.TraitList.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				Trait current2 = enumerator2.Current;
				if (current2.addedInGame && !statusEffects.hasStatusEffect(current2.traitName))
				{
					flag = true;
					break;
				}
			}
		}
		if (flag)
		{
			Text text5 = charText;
			text5.text = text5.text + "\n<color=yellow>- " + gc.nameDB.GetName("ExtraTraits", "Interface") + " - </color>\n";
			foreach (Trait trait in statusEffects.TraitList)
			{
				bool flag2 = false;
				// Skip starting traits and traits mirrored by a status effect, since those appear
				// elsewhere.
				if (!trait.addedInGame)
				{
					flag2 = true;
				}
				if (statusEffects.hasStatusEffect(trait.traitName))
				{
					flag2 = true;
				}
				if (!flag2)
				{
					Text text6 = charText;
					text6.text = text6.text + "<color=cyan>" + gc.nameDB.GetName(trait.traitName, "StatusEffect") + "</color>\n<color=white>" + gc.nameDB.GetName(trait.traitName, "Description") + "</color>\n";
				}
			}
		}
		// While possessing or transforming, the starting-traits section is left out.
		if (agent.possessing || agent.transforming)
		{
			return;
		}
		Text text7 = charText;
		text7.text = text7.text + "\n<color=yellow>- " + gc.nameDB.GetName("StartingTraits", "Interface") + " - </color>\n";
		foreach (Trait trait2 in statusEffects.TraitList)
		{
			bool flag3 = false;
			// Traits added in play were listed above, so only starting traits that are not also
			// status effects are printed here.
			if (trait2.addedInGame)
			{
				flag3 = true;
				flag = true;
			}
			if (statusEffects.hasStatusEffect(trait2.traitName))
			{
				flag3 = true;
			}
			if (!flag3)
			{
				Text text8 = charText;
				text8.text = text8.text + "<color=cyan>" + gc.nameDB.GetName(trait2.traitName, "StatusEffect") + "</color>\n<color=white>" + gc.nameDB.GetName(trait2.traitName, "Description") + "</color>\n";
			}
		}
	}

	public void OnScroll(PointerEventData eventData)
	{
		Vector2 scrollDelta = eventData.scrollDelta;
		DoScroll(scrollDelta.y);
	}

	public void DoScroll(float scrollDelta)
	{
		// Recomputed on every call so that text grown by UpdateStats extends the range; for
		// example, text 900 high in a 300-high bar gives MaxScroll 600.
		MaxScroll = ContentRef.rect.height - TransRef.rect.height;
		// Ignores a downward wheel turn when the scrollbar already reads 0.
		if (scrollBar.value <= 0f && scrollDelta < 0f)
		{
			return;
		}
		// The delta is negated, so a delta of -1 raises anchored y by 100; for example, 395
		// becomes 495, and a result above MaxScroll is clamped back to it.
		ContentRef.anchoredPosition += new Vector2(0f, (0f - scrollDelta) * ScrollSpeed);
		if (ContentRef.anchoredPosition.y < MinScroll)
		{
			ContentRef.anchoredPosition = new Vector2(0f, MinScroll);
		}
		else if (ContentRef.anchoredPosition.y > MaxScroll)
		{
			ContentRef.anchoredPosition = new Vector2(0f, MaxScroll);
		}
	}

	private void Update()
	{
		// Refreshes every 30th frame rather than every frame; at 60 fps that is twice a second.
		if (Time.frameCount % 30 == 0)
		{
			UpdateStats();
		}
	}
}
