using UnityEngine;

/// <summary>
/// Shows a player which object its special ability would act on now (the victim of a bite,
/// chloroform, handcuffs or theft, the body to possess, the object to toss). StatusEffects checks
/// ten times a second and calls ShowIndicator or Revert. Sits on the agent (or a child
/// "SpecialAbilityIndicator" with a sprite renderer that is placed over the target).
/// </summary>
public class SpecialAbilityIndicator : MonoBehaviour
{
	public GameController gc;
	public Agent agent;
	public PlayfieldObject indicatorObject;
	public string indicatorType = string.Empty;
	public string indicatorExtra = string.Empty;
	public bool showing;
	public Renderer indicatorRenderer;
	public tk2dSprite indicatorSprite;
	Transform indicatorTr;

	void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponentInParent<Agent>();
		// Only a child of its own draws the sign; on the agent itself it just keeps track.
		if (agent == null || gameObject != agent.gameObject)
		{
			indicatorRenderer = GetComponent<Renderer>();
			indicatorSprite = GetComponent<tk2dSprite>();
			indicatorTr = transform;
		}
	}

	/// <summary>
	/// Points at myObject with the sign of the ability (extra: "Innocent" or "Guilty" for arrests).
	/// </summary>
	public void ShowIndicator(PlayfieldObject myObject, string myType, string extra)
	{
		indicatorObject = myObject;
		indicatorType = myType;
		indicatorExtra = extra == null ? string.Empty : extra;
		showing = myObject != null;
		if (indicatorSprite != null && showing)
		{
			string spriteName = "SpecialAbilityIndicator" + myType + indicatorExtra;
			indicatorSprite.SetSprite(indicatorSprite.GetSpriteIdByName(spriteName));
		}
		if (indicatorRenderer != null)
		{
			indicatorRenderer.enabled = showing;
		}
		Place();
	}

	public void Revert()
	{
		indicatorObject = null;
		indicatorType = string.Empty;
		indicatorExtra = string.Empty;
		showing = false;
		if (indicatorRenderer != null)
		{
			indicatorRenderer.enabled = false;
		}
	}

	void LateUpdate()
	{
		if (showing)
		{
			if (indicatorObject == null || (indicatorObject is Agent && ((Agent)indicatorObject).dead && indicatorType != "Possess"))
			{
				Revert();
				return;
			}
			Place();
		}
	}

	void Place()
	{
		if (indicatorTr != null && indicatorObject != null)
		{
			Vector3 pos = indicatorObject.transform.position;
			indicatorTr.position = new Vector3(pos.x, pos.y + 0.64f, indicatorTr.position.z);
		}
	}
}
