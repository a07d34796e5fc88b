/*
 * Sends the agent to where it last saw another agent, read from the relationship entry keyed by
 * that agent's UID. It completes within 0.48 units of the remembered point and fails when pathing
 * reads 2.
 */
using UnityEngine;

[System.Serializable]
public class GoalPathToLastSawAgent : Goal
{
    public Agent pathToAgent;
    Relationship rel;

    public GoalPathToLastSawAgent()
    {
        goalName = "PathToLastSawAgent";
    }

    public override void Activate()
    {
        base.Activate();

        //ask agent to path to position
        rel = agent.relationships.RelDic[pathToAgent.UID];
        agent.finalDestPosition = rel.lastSawPosition;

        //tell agent to path
        agent.pathing = 1;
    }

    public override void Process()
    {
        base.Process();

        //Update final destination.
        try
        {
            agent.finalDestPosition = rel.lastSawPosition;
        }
        catch
        {
            rel.lastSawPosition = pathToAgent.tr.position;
            agent.finalDestPosition = rel.lastSawPosition;
        }
        if (agent.pathing != 2)
        {
            agent.pathing = 1;
        }
        if(Vector2.Distance(agent.tr.position, rel.lastSawPosition) <= 0.48f)
        {
            goalState = "Completed";
        }
        else if(agent.pathing == 2)
        {
            goalState = "Failed";
        }

        // If the agent is still pathing and can see the target again, it removes every subgoal
        // with this goal's name from the parent, which ends the search.
        if(agent.pathing == 1 && rel.HasLOS(string.Empty))
        {
            brain.TerminateSubgoalType(parentGoal, goalName);
            brain.RemoveSubgoalType(parentGoal, goalName);
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        agent.pathing = 0;
        agent.movement.PathStop();
    }
}
