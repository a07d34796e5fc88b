/*
 * Searches for a target by queuing up to three PathTo subgoals. The first goes to a search
 * location found for the target, unless searchType is Whodunit. Two random wander points follow,
 * each kept apart from earlier points where possible. While pathing, the goal removes every Search
 * subgoal under its parent once the target is visible.
 */
using UnityEngine;

[System.Serializable]
public class GoalSearch : Goal
{
    public PlayfieldObject searchObject;
    public string searchType;

    public GoalSearch()
    {
        goalName = "Search";
    }

    public override void Activate()
    {
        base.Activate();

        //Get first location to search
        GoalPathTo path = new GoalPathTo();
        if(searchType != "Whodunit")
        {
            path.pathToPosition = gc.tileInfo.FindSearchLocation(agent, (Agent)searchObject);
            //Add subgoal
            brain.AddSubgoal(this, path);
        }

        //Random Wander
        GoalPathTo wander1 = new GoalPathTo();
        int count = 0;
        // Tries up to 10 random points to find one at least 6 units from the search location, and
        // keeps the last one if none qualifies.
        do
        {
            wander1.pathToPosition = gc.tileInfo.FindWanderLocation(agent);
            count++;
        }
        while (Vector2.Distance(wander1.pathToPosition, path.pathToPosition) < 6f && count < 10);
        //Add subgoal
        brain.AddSubgoal(this, wander1);

        //Random Wander
        GoalPathTo wander2 = new GoalPathTo();
        count = 0;
        do
        {
            wander2.pathToPosition = gc.tileInfo.FindWanderLocation(agent);
            count++;
        }
        while (Vector2.Distance(wander2.pathToPosition, path.pathToPosition) < 6f && Vector2.Distance(wander2.pathToPosition, wander1.pathToPosition) < 6f && count < 10);
        //Add subgoal
        brain.AddSubgoal(this, wander2);
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        if(agent.pathing == 1)
        {
            if (searchObject.CompareTag("Agent"))
            {
                if (agent.relationships.RelDic[searchObject.UID].HasLOS(string.Empty))
                {
                    brain.TerminateSubgoalType(parentGoal, goalName);
                    brain.RemoveSubgoalType(parentGoal, goalName);
                }
            }

            else if (agent.movement.HasLOSObjectNormal(searchObject))
            {
                brain.TerminateSubgoalType(parentGoal, goalName);
                brain.RemoveSubgoalType(parentGoal, goalName);
            }
        }
    }

    public override void Terminate()
    {
        base.Terminate();
        brain.RemoveAllSubgoals(this);
    }
}
