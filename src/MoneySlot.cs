/*
 * Shows the agent's money count in the slot's text, and shows 0 with the icon hidden when the
 * agent holds no money item. RealStart has to run by the time game events start, because from then
 * on Update reads the database that RealStart sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneySlot : MonoBehaviour
{
    GameController gc;
    public InvItem item;
    Agent agent;
    public InvDatabase database;
    public InvInterface invInterface;
    Image itemImage;
    Text moneyText;

    void Awake()
    {
        gc = GameController.gameController;
        //set internal variables
        itemImage = gameObject.transform.GetChild(0).GetComponent<Image>();
        moneyText = gameObject.transform.GetChild(1).GetComponent<Text>();
    }

    private void Start()
    {

    }
    public void RealStart()
    {
        agent = GetComponentInParent<NonClickableGUI>().agent;
        database = agent.GetComponent<InvDatabase>();
        invInterface = agent.mainGUI.invInterface;
    }
    private void Update()
    {
        if (!gc.gameEventsStarted)
        {
            return;
        }
        if (database.money != null)
        {
            item = database.money;
            //update money
            moneyText.text = "" + item.invItemCount;
        }
        else
        {
            item = null;
            itemImage.enabled = false;
            moneyText.text = "0";
        }
    }
}
