/*
 * Turns the agent around in one Process tick by rotating to its current z angle minus 180 degrees,
 * so 90 becomes -90, then completes.
 */
using UnityEngine;

[System.Serializable]
public class GoalRotate180 : Goal
{
    public GoalRotate180()
    {
        goalName = "Rotate180";
    }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();

        agent.movement.RotateToAngleTransform(agent.tr.eulerAngles.z - 180f);
        goalState = "Completed";
    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
