/*
 * Caches references to its child text, its own image and button, and the Quests component on the
 * game controller; Start and PressedChoose have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseQuestButton : MonoBehaviour
{
    public GameController gc;

    public GameObject go;

    public Quests quests;

    public Quest quest;

    public Image myImage;

    public Text myText;

    public QuestSheet questSheet;

    public Button button;
	
	void Awake()
	{
		// Expects the first child to carry the label Text component.
		myText = this.transform.GetChild(0).GetComponent<Text>();
		gc = GameController.gameController;
		go = this.gameObject;
		quests = gc.GetComponent<Quests>();
		myImage = GetComponent<Image>();
		button = GetComponent<Button>();
	}
    
    void Start()
    {
    }

    public void PressedChoose()
    {
    }
}
