using UnityEngine;

/// <summary>
/// The box on an agent that the mouse cursor points at; AgentHitbox resizes its collider to fit
/// the agent's pose.
/// </summary>
public class AgentMouseBox : MonoBehaviour
{
	public BoxCollider2D mouseBoxCollider;

	void Awake()
	{
		mouseBoxCollider = GetComponent<BoxCollider2D>();
	}
}
