using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

/// <summary>
/// One row of the quest sheet: the quest it shows (slots 0 to 2 hold the player's quests, slot 3
/// the quest on offer), its text, its colour, and the lines drawn from its colour indicator to the
/// quest's markers. Children: QuestBackground, QuestText, QuestColorIndicator, FakeSlot,
/// QuestActionButton.
/// </summary>
public class QuestSlot : MonoBehaviour
{
	GameController gc;
	public QuestSheet questSheet;
	public int slotNum;
	public Quest quest;
	public Quest myQuest;
	public string slotColor;
	public Image questBackground;
	public Text questText;
	public Transform questColorIndicatorTr;
	public GameObject fakeSlot;
	public GameObject questActionButtonGo;
	public Material lineMaterial;
	public Texture2D lineTexture;
	public List<VectorLine> questLines = new List<VectorLine>();

	void Awake()
	{
		gc = GameController.gameController;
		questSheet = transform.parent.GetComponent<QuestSheet>();
		slotNum = int.Parse(name.Substring("QuestSlot".Length)) - 1;
		slotColor = new string[] { "Red", "Blue", "Magenta", "Yellow" }[slotNum];
		questBackground = transform.FindChild("QuestBackground").GetComponent<Image>();
		questText = transform.FindChild("QuestText").GetComponent<Text>();
		questColorIndicatorTr = transform.FindChild("QuestColorIndicator");
		fakeSlot = transform.FindChild("FakeSlot").gameObject;
		questActionButtonGo = transform.FindChild("QuestActionButton").gameObject;
	}

	/// <summary>
	/// Shows the slot's quest: the player's n-th quest, or the one on offer in the last slot.
	/// </summary>
	public void UpdateQuest()
	{
		if (slotNum < 3)
			quest = slotNum < gc.quests.mainQuestList.Count ? gc.quests.mainQuestList[slotNum] : null;
		else
			quest = questSheet.otherAgent != null ? questSheet.quest : null;

		myQuest = quest;

		if (quest != null)
			quest.questSlot = this;

		questBackground.enabled = quest != null;
		questText.text = quest == null ? string.Empty : quest.questText + "\n" + quest.questStatus;
		questActionButtonGo.SetActive(quest != null && slotNum == 3 && (quest.questStatus == "NotAccepted" || quest.questStatus == "Completed"));
	}

	public void HideSlotAgent()
	{
		foreach (VectorLine questLine in questLines)
			questLine.points2.Clear();

		questLines.Clear();
	}

	/// <summary>
	/// The action button of the offered quest: accept it, or hand it in when completed.
	/// </summary>
	public void PushedButton()
	{
		if (quest == null)
			return;

		MainGUI myMainGUI = questSheet.lastOpenedByPlayer.mainGUI;

		if (quest.questStatus == "NotAccepted")
		{
			gc.quests.AddQuest(questSheet.lastOpenedByPlayer, quest);
			myMainGUI.HideQuestSheet();
		}
		else if (quest.questStatus == "Completed")
		{
			gc.quests.CompleteQuest(quest.player, quest);
			myMainGUI.HideQuestSheet();
		}
	}
}
