/*
 * Holds the agent idle by loading pauseTime into the agent's pause value and completing once that
 * value is zero or below. Terminate zeroes the value, so an interrupted pause does not carry over.
 */
using UnityEngine;

[System.Serializable]
public class GoalPause : Goal
{
    public float pauseTime;

    public GoalPause()
    {
        goalName = "Pause";
    }

    public override void Activate()
    {
        base.Activate();
        agent.pause = pauseTime;
    }

    public override void Process()
    {
        base.Process();
        if(agent.pause <= 0)
        {
            goalState = "Completed";
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        agent.pause = 0;
    }
}
