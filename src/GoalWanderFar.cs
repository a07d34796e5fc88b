using UnityEngine;

/// <summary>
/// Walks far away; gang members share one destination so the group travels together.
/// </summary>
[System.Serializable]
public class GoalWanderFar : Goal {

    public GoalWanderFar()
    {
        goalName = "WanderFar";
    }
    public override void Activate()
    {
        base.Activate();

        GoalPathTo p = new GoalPathTo();
        Vector3 targetWanderLocation = Vector3.zero;
        // Despite the name, true means clear to go; it turns false when a gang member is out of
        // range.
        bool dontGoYet = true;

        // A zero vector means no destination yet, so an actual target at the origin would be
        // picked anew.
        if(agent.wanderFarDest == Vector3.zero){
            //If we don't have a gang, we don't care
            if(agent.gang != 0){

                //Go through all of our agents..
                for(int i = 0; i < gc.agentList.Count; i++){

                    Agent thisAgent = gc.agentList[i];

                    //If this agent is one of my gang members, is alive, isn't me..
                    if(thisAgent.gang == agent.gang && !thisAgent.dead && thisAgent != agent){

                        //..and if they're too far away from me..
                        if(Vector2.Distance(thisAgent.tr.position, agent.tr.position) > 1.2f * 1.6f){

                            //Then DO NOT MOVE YET, REUNITE WITH THEM FIRST
                            dontGoYet = false;
                            break;
                        }
                    }
                }
            }

            //Find a new wander location, and apply it to all gang members, only if we're good to move away
            if(dontGoYet){
                if(agent.enraged){
                    targetWanderLocation = gc.tileInfo.FindRandLocation(agent, true);
                } else {
                    targetWanderLocation = gc.tileInfo.FindRandLocation(agent, false);
                }

                // Written to every living gang mate as well, so their own activations take the
                // shared destination.
                agent.wanderFarDest = targetWanderLocation;

                //Apply this far-away destination to all agents in my gang
                if(agent.gang != 0){
                    for(int i = 0; i < gc.agentList.Count; i++){
                        Agent thisAgent = gc.agentList[i];
                        if(thisAgent.gang == agent.gang && !thisAgent.dead && thisAgent != agent){
                            thisAgent.wanderFarDest = targetWanderLocation;
                        }
                    }
                }
            }
        }
        //Otherwise, apply it to the current path request
        else {
            // An existing destination is reused without checking gang distance.
            targetWanderLocation = agent.wanderFarDest;
        }

        //Only walk there if we're good to go
        if(dontGoYet){

            p.pathToPosition = targetWanderLocation;
            brain.AddSubgoal(this, p);
        }
    }
    public override void Process()
    {
        base.Process();
        
        brain.ProcessSubgoals(this);
        
        //If subgoals failed, then try to reactivate them
        brain.ReactivateIfFailed(this);
        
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
