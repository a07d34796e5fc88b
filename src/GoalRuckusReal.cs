/*
 * Sets a 10-second goal timer and plays the AgentRuckus sound once on activation. It then calls
 * the agent's RuckusReal behaviour on every Process and completes when the timer reads zero or
 * below.
 */
using UnityEngine;

[System.Serializable]
public class GoalRuckusReal : Goal
{
    public GoalRuckusReal()
    {
        goalName = "RuckusReal";
    }

    public override void Activate()
    {
        base.Activate();
        agent.goalDetails.goalTimer = 10f;
        agent.gc.audioHandler.Play(agent, "AgentRuckus");
    }

    public override void Process()
    {
        base.Process();
        agent.goalDetails.RuckusReal();

        if(agent.goalDetails.goalTimer <= 0f)
        {
            goalState = "Completed";
        }
    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
