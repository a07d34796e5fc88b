using UnityEngine;

[System.Serializable]
public class GoalSleepReal : Goal
{
    public GoalSleepReal()
    {
        goalName = "SleepReal";
    }
    public override void Activate ()
    {
        base.Activate ();
        // Zero range and cone mean the sleeper sees nothing until Terminate restores them.
        agent.LOSRange = 0.0f;
        agent.LOSCone = 0.0f;
        gc.spawnerMain.SpawnStateIndicator (agent, "Sleep");
    }
    public override void Process ()
    {
        base.Process ();

        //Face the agent back towards their starting angle, if we are not pathing back towards their starting position
        if (agent.pathing == 0) {
            if (agent.startingAngle != agent.tr.eulerAngles.z) {
                agent.movement.RotateToAngleTransform (agent.startingAngle);
                // Rotating back toward the starting angle also marks the agent inactive.
                agent.agentActive = false;
            }
        }

        //We are currently sleeping
        agent.Networksleeping = true;
    }
    public override void Terminate ()
    {
        base.Terminate ();

        // Restores sight to fixed values: 6 * 2 * 1.12 = 13.44 range and a 96 degree cone, not
        // whatever the agent had before sleeping.
        agent.LOSRange = 6.0f * 2f * 1.12f;
        agent.LOSCone = 180.0f - 84.0f;
        agent.Networksleeping = false;
    }
}
