/*
 * An input module that, before the standard processing it runs each frame, sends select events to
 * m_TargetObject while WhileDown is set. When OnRelease is set instead, it sends one deselect and
 * then clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MyInputModule : StandaloneInputModule
{
	public GameObject m_TargetObject;
	public bool WhileDown;
	public bool OnRelease;

	void Update()
	{
	}

	public override void Process()
	{
		if (m_TargetObject != null)
		{
			if (WhileDown == true)
			{
				ExecuteEvents.Execute(m_TargetObject, new BaseEventData(eventSystem), ExecuteEvents.selectHandler);
			}
			else if (OnRelease == true)
			{
				ExecuteEvents.Execute(m_TargetObject, new BaseEventData(eventSystem), ExecuteEvents.deselectHandler);
				OnRelease = false;
			}
		}

		base.Process();
	}
}
