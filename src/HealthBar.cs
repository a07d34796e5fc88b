using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One player's health bar on the NonClickableGUI: the fill (HealthBarDynamic, scaled to health /
/// healthMax) and the number (HealthBarText). The agent comes from the parent NonClickableGUI.
/// </summary>
public class HealthBar : MonoBehaviour
{
	GameController gc;
	public Agent agent;
	public Transform dTr;
	public Text healthText;

	void Awake()
	{
		gc = GameController.gameController;
	}

	public void RealAwake()
	{
		gc = GameController.gameController;
		agent = transform.GetComponentInParent<NonClickableGUI>().agent;
		dTr = transform.FindChild("HealthBarDynamic");
		healthText = transform.FindChild("HealthBarText").GetComponent<Text>();
		agent.healthBar = this;
	}

	public void RealStart()
	{
		StartChange();
	}

	// Follows the health the agent is given after the bar was set up (its stats, the floor's carry-over).
	void Update()
	{
		if (agent != null)
			StartChange();
	}

	/// <summary>
	/// Shows the agent's current health.
	/// </summary>
	public void StartChange()
	{
		float healthScale = Mathf.Clamp(agent.health / agent.healthMax, 0f, 1f);
		dTr.localScale = new Vector3(healthScale, dTr.localScale.y, dTr.localScale.z);
		healthText.text = Mathf.Round(agent.health) + " / " + Mathf.Round(agent.healthMax);
	}
}
