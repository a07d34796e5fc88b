/*
 * Turns the agent to the fixed rotateAngle through the movement component in one Process tick,
 * then completes at once. Activate and Terminate only call the base.
 */
using UnityEngine;

[System.Serializable]
public class GoalRotate : Goal
{
    public float rotateAngle;

    public GoalRotate()
    {
        goalName = "Rotate";
    }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();
        agent.movement.RotateToAngleTransform(rotateAngle);
        goalState = "Completed";
    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
