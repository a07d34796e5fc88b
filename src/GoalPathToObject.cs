/*
 * Moves the agent toward a playfield object and refreshes both the target position and the object
 * on each Process, so the agent still reaches an object that has moved. It completes within 0.96
 * units, a wider radius than for agents, and fails once pathing reads 2. Terminate sets pathing to
 * 0 and stops the path.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathToObject : Goal
{
    public PlayfieldObject pathToObject;

    public GoalPathToObject()
    {
        goalName = "PathToObject";
    }

    public override void Activate()
    {
        base.Activate();

        //ask agent to path to position
        agent.finalDestPosition = pathToObject.tr.position;
        agent.finalDestObject = pathToObject;

        //tell agent to path
        agent.pathing = 1;
    }

    public override void Process()
    {
        base.Process();

        //update the agent's destination
        agent.finalDestPosition = pathToObject.tr.position;
        agent.finalDestObject = pathToObject;

        if (agent.pathing != 2)
        {
            agent.pathing = 1;
        }

        if(Vector2.Distance(agent.tr.position, pathToObject.tr.position) <= 0.96f)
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
