/*
 * Relays the end of the message animation to the SkillBar two levels up, which then shows the next
 * queued message.
 */
using UnityEngine;

public class SkillBarDynamicText : MonoBehaviour
{
    SkillBar skillBar;
    // Use this for initialization
    public void Awake()
    {
        skillBar = transform.parent.transform.parent.GetComponent<SkillBar>();
    }

    public void EndText()
    {
        skillBar.TextAnimationEnded();
    }
}
