/*
 * Chases another agent by copying that agent's current position into the destination on every
 * Process, so the route follows a moving target. It completes within 0.32 units and fails once
 * pathing reads 2. Terminate resets pathing to 0 and stops movement.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathToAgent : Goal
{
    public Agent pathToAgent;

    public GoalPathToAgent()
    {
        goalName = "PathToAgent";
    }

    public override void Activate()
    {
        base.Activate();

        //ask agent to path to position
        agent.finalDestPosition = pathToAgent.tr.position;
        agent.finalDestObject = pathToAgent;

        //tell agent to path
        agent.pathing = 1;
    }

    public override void Process()
    {
        base.Process();

        //update the agent's destination
        agent.finalDestPosition = pathToAgent.tr.position;
        agent.finalDestObject = pathToAgent;

        if(agent.pathing != 2)
        {
            agent.pathing = 1;
        }

        // This radius is tighter than the 0.48 used for fixed positions, so the agent closes in on
        // the target.
        if(Vector2.Distance(agent.tr.position, pathToAgent.tr.position) <= 0.32f)
        {
            goalState = "Completed";
        }

        else if(agent.pathing == 2)
        {
            goalState = "Failed";
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        agent.pathing = 0;
        agent.movement.PathStop();
    }
}
