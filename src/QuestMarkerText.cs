/*
 * Shows a floating label above a quest's target object, naming the action the quest needs. Start
 * picks the localised text from nameDB once: a home-base marker type takes priority, and otherwise
 * the quest type decides the key. LateUpdate keeps the label above playfieldObject every frame.
 * questMarker, myText and playfieldObject must already be assigned before Start runs, and quest
 * must be too unless a home-base type is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestMarkerText : MonoBehaviour
{
    public GameController gc;

    public Text myText;

    public CanvasGroup canvasGroup;

    public Canvas canvas;

    public PlayfieldObject playfieldObject;

    public Transform tr;

    public GameObject go;

    public Quest quest;

    public QuestMarker questMarker;

    private void Start()
    {
        gc = GameController.gameController;
        tr = base.transform;
        go = base.gameObject;
        canvas = GetComponent<Canvas>();
        // Overriding sorting with order -1 draws this canvas behind canvases at the default order
        // 0.
        canvas.overrideSorting = true;
        canvas.sortingOrder = -1;
        // A non-empty home-base marker type is used directly as the name key, and the quest type
        // is ignored.
        if (questMarker.homeBaseMarkerType != string.Empty)
        {
            myText.text = gc.nameDB.GetName(questMarker.homeBaseMarkerType, "Interface");
        }
        else
        {
            switch (quest.questType)
            {
                case "Kill":
                    myText.text = gc.nameDB.GetName("KillMarker", "Interface");
                    break;
                case "KillAll":
                    myText.text = gc.nameDB.GetName("KillAllMarker", "Interface");
                    break;
                case "KillAndRetrieve":
                    if (quest.triggerPoint == 0)
                    {
                        myText.text = gc.nameDB.GetName("KillAndRetrieveMarker", "Interface");
                    }
                    else
                    {
                        myText.text = gc.nameDB.GetName("KillAndRetrieveMarker", "Interface");
                    }
                    break;
                case "Destroy":
                    myText.text = gc.nameDB.GetName("DestroyMarker", "Interface");
                    break;
                case "DestroyAll":
                    myText.text = gc.nameDB.GetName("DestroyMarker", "Interface");
                    break;
                case "DestroyAndRetrieve":
                    // Before the trigger point is reached (value 0), the full destroy-and-retrieve
                    // text is shown; after that, only the retrieve text.
                    if (quest.triggerPoint == 0)
                    {
                        myText.text = gc.nameDB.GetName("DestroyAndRetrieveMarker", "Interface");
                    }
                    else
                    {
                        myText.text = gc.nameDB.GetName("RetrieveMarker", "Interface");
                    }
                    break;
                case "FreeSlave":
                    myText.text = gc.nameDB.GetName("FreeSlaveMarker", "Interface");
                    break;
                case "GiveStatusEffect":
                    myText.text = gc.nameDB.GetName("GiveStatusEffectMarker", "Interface");
                    break;
                case "PrisonBreak":
                    myText.text = gc.nameDB.GetName("PrisonBreakMarker", "Interface");
                    break;
                case "PlantItem":
                    myText.text = gc.nameDB.GetName("PlantItemMarker", "Interface");
                    break;
                case "Rescue":
                    // In rescue quests only the first quest target is labelled; other rescue
                    // markers get empty text.
                    if (questMarker.myObject == quest.questTarget1)
                    {
                        myText.text = gc.nameDB.GetName("RescueMarker", "Interface");
                    }
                    else
                    {
                        myText.text = string.Empty;
                    }
                    break;
                case "Retrieve":
                    myText.text = gc.nameDB.GetName("RetrieveMarker", "Interface");
                    break;
                case "UseObject":
                    myText.text = gc.nameDB.GetName("UseObjectMarker", "Interface");
                    break;
                case "UseAll":
                    myText.text = gc.nameDB.GetName("UseAllMarker", "Interface");
                    break;
                case "FindBombs":
                    myText.text = gc.nameDB.GetName("FindBombsMarker", "Interface");
                    // Quest types not listed here leave myText unchanged.
                    break;
            }
        }
    }

    private void LateUpdate()
    {
        // The label sits 1.2 units above the object, plus an offset from the sprite's x scale. At
        // scale 1 the offset is 1 / 1.6 - 0.625 = 0; at scale 2 it adds 0.625, giving 1.825. z is
        // fixed at -8.
        tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y + 1.2f + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f), -8f);
        // Local scale is reset every frame so the label keeps a scale of 1.
        tr.localScale = new Vector3(1f, 1f, 1f);
    }
}
