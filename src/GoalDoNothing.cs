/*
 * Goal that adds no subgoals of its own: each tick it processes whatever subgoals it already
 * holds, reactivates failed ones, and clears them all on termination.
 */
using UnityEngine;

[System.Serializable]
public class GoalDoNothing : Goal
{
    public GoalDoNothing()
    {
        goalName = "DoNothing";
    }
    public override void Activate()
    {
        base.Activate();
    }
    public override void Process()
    {
        base.Process();

        brain.ProcessSubgoals(this);
        
        //If subgoals failed, then try to reactivate them
        brain.ReactivateIfFailed(this);
    }
    public override void Terminate()
    {
        base.Terminate();
        
        brain.RemoveAllSubgoals(this);
    }
}
