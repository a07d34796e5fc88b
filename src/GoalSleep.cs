using UnityEngine;

/// <summary>
/// Sleep goal: optionally walks back to the starting position, then runs the real sleep subgoal;
/// sight is restored only when that subgoal terminates.
/// </summary>
[System.Serializable]
public class GoalSleep : Goal
{
    public GoalSleep()
    {
        goalName = "Sleep";
    }
    public override void Activate ()
    {
        base.Activate ();
        //If the agent is too far from their starting position..
        if(Vector2.Distance(agent.tr.position, agent.startingPosition) > 0.2f){
            //..walk back toward it, and start sleeping there
            GoalPathTo p = new GoalPathTo();
            p.pathToPosition = agent.startingPosition;
            // Added before the sleep subgoal so the walk back runs first and sleeping starts at
            // the post.
            brain.AddSubgoal (this, p);
        }
        GoalSleepReal g = new GoalSleepReal();
        brain.AddSubgoal (this, g);
    }
    public override void Process ()
    {
        base.Process ();

        brain.ProcessSubgoals(this);

        //If subgoals failed, then try to reactivate them
        brain.ReactivateIfFailed(this);
    }
    public override void Terminate ()
    {
        base.Terminate ();

        // Subgoals are removed first so the sleep subgoal's Terminate restores sight before the
        // indicator is cleared.
        brain.RemoveAllSubgoals(this);

        //If this agent has a "sleep" state indicator..
        if (agent.stateIndicator != null && agent.stateIndicator.curAnim == "Sleep") {
            //..get rid of it (in case we're interrupting a subgoal from inside the sleep goal)
            gc.spawnerMain.SpawnStateIndicator (agent, "NoAnim");
        }

    }
}
