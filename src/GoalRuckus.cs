/*
 * Sends the agent to its assigned position and makes a ruckus there by queuing a PathTo subgoal
 * followed by RuckusReal. The brain processes these and restarts them on failure, and Terminate
 * removes both.
 */
using UnityEngine;

[System.Serializable]
public class GoalRuckus : Goal
{
    public Agent workingForAgent;

    public GoalRuckus()
    {
        goalName = "Ruckus";
    }

    public override void Activate()
    {
        base.Activate();

        //Add subgoal
        GoalPathTo path = new GoalPathTo();
        path.pathToPosition = agent.assignedPos;
        brain.AddSubgoal(this, path);
        GoalRuckusReal ruck = new GoalRuckusReal();
        brain.AddSubgoal(this, ruck);
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);
    }

    public override void Terminate()
    {
        base.Terminate();

        brain.RemoveAllSubgoals(this);
    }
}
