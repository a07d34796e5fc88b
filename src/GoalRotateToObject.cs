/*
 * Faces the agent toward a playfield object once and completes. Any exception from the rotation
 * call is swallowed, so the goal completes either way.
 */
using UnityEngine;

[System.Serializable]
public class GoalRotateToObject : Goal
{
    public PlayfieldObject playfieldObject;

    public GoalRotateToObject()
    {
        goalName = "RotateToObject";
    }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();
        try
        {
            agent.movement.RotateToObject(playfieldObject.gameObject);
        }
        catch
        {
        }
        goalState = "Completed";
    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
