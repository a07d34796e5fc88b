/*
 * Goal that picks a wander spot and paths to it as a subgoal. Agents named Cop use a separate
 * search. After a return trip to position, it restores normal traversal once the agent arrives.
 */
using UnityEngine;

[System.Serializable]
public class GoalWander : Goal
{
    private Vector3 myPos;

    public GoalWander()
    {
        goalName = "Wander";
    }
    public override void Activate()
    {
        base.Activate();

        // The IgnoreFireSpewer traversal is set only for return trips, and Process resets it to
        // Normal within 0.6 units of the target.
        if(agent.runBackToPosition || agent.goBackToPosition){
            agent.SetTraversable("IgnoreFireSpewer");
        }

        GoalPathTo p = new GoalPathTo();
        if(agent.agentName == "Cop"){
            p.pathToPosition = gc.tileInfo.FindWanderLocationCop(agent, false);
        } else {
            p.pathToPosition = gc.tileInfo.FindWanderLocation(agent);
        }
        // The destination is cached so that Process can test arrival against it directly.
        myPos = p.pathToPosition;
        brain.AddSubgoal(this, p);
    }
    public override void Process()
    {
        base.Process();

        brain.ProcessSubgoals(this);
        
        //If subgoals failed, then try to reactivate them
        brain.ReactivateIfFailed(this);

        if(Vector2.Distance(agent.tr.position, myPos) <= 0.6f){
            if(agent.runBackToPosition || agent.goBackToPosition){
                agent.SetTraversable("Normal");
            }
            // Both return flags are cleared on arrival, so the traversal reset happens only once
            // per return trip.
            agent.runBackToPosition = false;
            agent.goBackToPosition = false;
        }

        if(agent.pathing == 2)
        {
            //If we failed to go anywhere, then stop thinking about subgoals and finish this goal
            brain.RemoveAllSubgoals(this);
        }
    }
    public override void Terminate()
    {
        base.Terminate();
        
        brain.RemoveAllSubgoals(this);
    }
}
