/*
 * Moves the agent to a fixed point. It writes the destination into the agent and sets the pathing
 * flag to 1, and each Process completes the goal within 0.48 units or fails it once pathing reads
 * 2. Distances use x and y only, since the Vector3 positions convert to Vector2. Terminate sets
 * pathing to 0, stops the path and clears the crime-investigation flag.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathTo : Goal
{
    public Vector3 pathToPosition;

    public GoalPathTo()
    {
        goalName = "PathTo";
    }

    public override void Activate()
    {
        base.Activate();

        //ask agent to path to a defined position
        agent.finalDestPosition = pathToPosition;
        // Clears any object target left by an earlier goal, so only the position is set.
        agent.finalDestObject = null;
        //tell agent to path
        agent.pathing = 1;
    }

    public override void Process()
    {
        base.Process();

        // Pathing is requested again every tick unless it already reads 2, so a reported failure
        // survives for the check below.
        if(agent.pathing != 2)
        {
            agent.pathing = 1;
        }

        if(Vector2.Distance(agent.tr.position, pathToPosition) <= 0.48f)
        {
            goalState = "Completed";

            //Turn off WanderFar if active
            if(agent.wanderFarDest != Vector3.zero && (Vector2.Distance(agent.tr.position, agent.wanderFarDest) <= 0.48f))
            {
                agent.wanderFarDest = Vector3.zero;
            }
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
        agent.investigatingCrime = false;
    }
}
