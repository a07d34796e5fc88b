/*
 * Shows a large quest slot's title and description, looked up by the agent that opened the parent
 * quest sheet.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestSlotBig : MonoBehaviour {

	private GameController gc;
	public GameObject go;
	public Agent agent;
	public QuestSheet questSheet;
	public Image questBackground;
	public Text questTitle, questDescription;

	// Use this for initialization
	void Start () {
		gc = GameController.gameController;
		go = gameObject;
		questSheet = transform.parent.GetComponent<QuestSheet>();
		// Child objects must be named QuestBackground, QuestTitle and QuestDescription.
		questBackground = transform.FindChild("QuestBackground").GetComponent<Image>();
		questTitle = transform.FindChild("QuestTitle").GetComponent<Text>();
		questDescription = transform.FindChild("QuestDescription").GetComponent<Text>();
	}

	/// <summary>
	/// Needs Start to have run and questSheet.openedByPlayer to be set.
	/// </summary>
	public void GetQuestInfo() {
		agent 		= questSheet.openedByPlayer; 
		// Keys come from the agent name: "Guard" gives "Guard_Q" for the title and "D_Guard_Q" for
		// the description.
		questTitle.text = gc.nameDB.GetName(agent.agentName + "_Q", "Unlock");
		questDescription.text = 
			  gc.nameDB.GetName("D_" + agent.agentName + "_Q", "Unlock");
		
		questTitle.text = "Big Quest\n(Coming Soon)";
		questDescription.text = string.Empty;
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
