/*
 * Marks the agent as turning and rotates it toward pos in one Process tick, then completes. The
 * turning flag stays set until Terminate clears it.
 */
using UnityEngine;

[System.Serializable]
public class GoalRotateToPosition : Goal
{
    public Vector3 pos;

    public GoalRotateToPosition()
    {
        goalName = "RotateToPosition";
    }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();

        agent.turning = true;
        agent.movement.RotateToPosition(pos);
        goalState = "Completed";
    }

    public override void Terminate()
    {
        base.Terminate();
        agent.turning = false;
    }
}
