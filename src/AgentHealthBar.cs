/*
 * Shows a health bar above an agent and fades it in or out through the canvas group alpha.
 * ChangeHealth sets the inner bar's x scale to the health fraction and restarts a visibility
 * timer. Update decides visibility each frame from the agent's state, goal, highlight and that
 * timer. LateUpdate keeps the bar above the object and counts the timer down. Awake must find the
 * children named HealthBarStatic and HealthBarDynamic.
 */
using UnityEngine;

public class AgentHealthBar : MonoBehaviour
{
	public GameController gc;
	
	public Transform tr;
	public PlayfieldObject playfieldObject;
	public Agent agent;
	public CanvasGroup canvasGroup;
	public Canvas canvas;
	public GameObject healthBarDynamic;
	public GameObject healthBarStatic;
	public Transform dTr; //transform for the colored inside part of the health bar
	public bool isActive;
	public float curPosY;
	public float curScale;
	public RectTransform rectTransform;
	public float activeTime;
	public float defaultActiveTime;
	
	void Awake()
	{
	gc = GameController.gameController;
	tr = transform;
	healthBarStatic = transform.FindChild("HealthBarStatic").gameObject;
	healthBarDynamic = transform.FindChild("HealthBarDynamic").gameObject;
	dTr = healthBarDynamic.transform;
	
	canvasGroup = GetComponent<CanvasGroup>();
	canvas = GetComponent<Canvas>();
	rectTransform = GetComponent<RectTransform>();
	defaultActiveTime = 5;
	curScale = 0.72f;
	}

    // Use this for initialization
    void Start()
    {
	canvas.overrideSorting = true;
	canvas.sortingOrder = 2;
	
		// Agents from a previous level, or formerly possessed, get their bar set at once so it
		// shows health lost earlier.
		if(agent.npcFromPreviousLevel > 0 || agent.formerPossessor != null)
		{
		ChangeHealth();
		}
    }

	public void ChangeHealth()
	{
		if(agent.dead == false && agent.ghost == false)
		{
		isActive = true;
		activeTime = defaultActiveTime;
		// Example: health 30 of max 60 gives a scale of 0.5; the clamp keeps the scale from going
		// negative.
		float healthScale = Mathf.Clamp(agent.health / agent.healthMax, 0, 1000f);
		dTr.localScale = new Vector3(healthScale, dTr.localScale.y, dTr.localScale.z);
		}
	}
	
    // Update is called once per frame
    void Update()
    {
		// These states hide the bar even while the timer is still running.
		if(agent.brain.active == false || agent.dead == true || agent.ghost == true || (agent.invisible == true && agent.isPlayer == 0))
		{
		isActive = false;
		}
		else
		{
			if(activeTime > 0 || agent.mostRecentGoal == "Battle" || agent.mostRecentGoal == "Flee")
			{
			isActive = true;
			}
			else
			{
				// When neither the timer nor a Battle or Flee goal applies, a damaged agent stays
				// visible only if one of its first two highlight slots reads "Normal".
				if(agent.objectSprite.curHighlight[0] == "Normal" && agent.health != agent.healthMax)
				{
				isActive = true;
				}
				else if(agent.objectSprite.curHighlight[1] == "Normal" && agent.health != agent.healthMax)
				{
				isActive = true;
				}
				else
				{
				isActive = false;
				}
			}
		}
		
		if(isActive)
		{
		canvasGroup.alpha = 1;
		}
		else
		{
		canvasGroup.alpha = 0;
		}
    }
	
	void LateUpdate()
	{
		// At sprite x scale 1, the smaller divisor 1.6 gives an extra offset of zero, so the bar
		// sits 0.56 plus curPosY above the object.
		if(playfieldObject.objectSprite.tr.localScale.x > 1)
		{
		tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y + 0.56f + curPosY + (playfieldObject.objectSprite.tr.localScale.x / 1.4f - 0.625f), -8f);
		}
		else
		{
		tr.position = new Vector3(playfieldObject.tr.position.x, playfieldObject.tr.position.y + 0.56f + curPosY + (playfieldObject.objectSprite.tr.localScale.x / 1.6f - 0.625f), -8f);
		}
	tr.localScale = new Vector3(curScale, curScale, curScale);
	
		// The timer is reduced after Update has already read it for this frame.
		if(activeTime > 0)
		{
		activeTime-=Time.deltaTime;
		}
	}
}
