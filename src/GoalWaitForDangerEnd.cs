/*
 * Goal that keeps turning the agent toward a danger each tick while it processes any held
 * subgoals, retries failed ones, and removes them on termination.
 */
using UnityEngine;

[System.Serializable]
public class GoalWaitForDangerEnd : Goal
{
    /// <summary>
    /// Must be assigned before Process runs, because every tick reads its transform.
    /// </summary>
    public Danger danger;

    public GoalWaitForDangerEnd()
    {
        goalName = "WaitForDangerEnd";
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

        agent.movement.RotateToPosition(danger.transform.position);
    }
    public override void Terminate()
    {
        base.Terminate();
        
        brain.RemoveAllSubgoals(this);
    }
}
