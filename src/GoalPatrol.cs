/*
 * Walks the agent to one patrol point and pauses there. It queues a path subgoal and then a
 * 0.5-second pause, which the brain runs and restarts on failure. Reaching the point within 0.6
 * units ends any go-back or run-back and restores the Normal mask. On Terminate at the point, the
 * patrol index steps forward, or back when reversed, wrapping within 1..totalPatrolPoints.
 */
using UnityEngine;

[System.Serializable]
public class GoalPatrol : Goal
{
    public PatrolPointInterest patrolPointInterest;
    public PatrolPoint patrolPoint;

    public GoalPatrol()
    {
        goalName = "Patrol";
    }

    public override void Activate()
    {
        base.Activate();

        //Add subgoal
        GoalPathTo patrol = new GoalPathTo();
        patrol.pathToPosition = patrolPoint.tr.position;
        brain.AddSubgoal(this, patrol);
        GoalPause pause = new GoalPause();
        pause.pauseTime = 0.5f;
        brain.AddSubgoal(this, pause);
        agent.patrolPointInterest = patrolPointInterest;

        //If this is a goBack or runBack then ignore fire spewers
        if(agent.runBackToPosition || agent.goBackToPosition)
        {
            agent.SetTraversable("IgnoreFireSpewer");
        }
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        //If we are within a tile, then set back to Normal mask
        if(agent.movement.GetDistance(agent.go, patrolPoint.go) <= 0.6f)
        {
            if(agent.runBackToPosition || agent.goBackToPosition)
            {
                agent.SetTraversable("Normal");
            }
            agent.runBackToPosition = false;
            agent.goBackToPosition = false;
        }
    }

    public override void Terminate()
    {
        base.Terminate();

        brain.RemoveAllSubgoals(this);
        // The index moves only when the point was reached, so an interrupted patrol retries the
        // same point. With 4 points, index 4 moves to 1 going forward, and 1 moves to 4 in
        // reverse.
        if(agent.movement.GetDistance(agent.go, patrolPoint.go) <= 0.6f)
        {
            if(!agent.reversePatrol)
            {
                agent.curPatrolPoint++;
                if(agent.curPatrolPoint > agent.totalPatrolPoints)
                {
                    agent.curPatrolPoint = 1;
                }
            }
            else
            {
                agent.curPatrolPoint--;
                if(agent.curPatrolPoint < 1)
                {
                    agent.curPatrolPoint = agent.totalPatrolPoints;
                }
            }
        }
    }
}
