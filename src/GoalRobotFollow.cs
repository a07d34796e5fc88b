/*
 * Makes the agent follow and attack the nearest living, non-ghost player, or a closer hologram. It
 * paths through a PathToAgent subgoal under the TraverseAll mask and picks its target again every
 * tick, setting both followingAgent and opponent. It fires a projectile weapon within 13.44 units
 * and uses melee within 0.8. It drops its path subgoals when close and in sight, or when every
 * player has finished the level.
 */
using UnityEngine;

[System.Serializable]
public class GoalRobotFollow : Goal
{
    public Agent followingAgent;
    public float followDistance;

    public GoalRobotFollow()
    {
        goalName = "RobotFollow";
    }

    public override void Activate()
    {
        base.Activate();
        agent.SetTraversable("TraverseAll");
        GoalPathToAgent path = new GoalPathToAgent();
        path.pathToAgent = followingAgent;
        brain.AddSubgoal(this, path);
        // Reset to 7 on every activation, overriding any serialized value, and used only in the
        // projectile branch.
        followDistance = 7;
    }

    public override void Process()
    {
        base.Process();
        brain.ProcessSubgoals(this);
        brain.ReactivateIfFailed(this);

        //Switch to agent closest to robot
        float dist = 1000000;
        Agent followableAgent = gc.playerAgent;
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if(Vector2.Distance(gc.playerAgentList[i].tr.position, agent.tr.position) < dist && !gc.playerAgentList[i].dead && !gc.playerAgentList[i].ghost)
            {
                followableAgent = gc.playerAgentList[i];
                dist = Vector2.Distance(followableAgent.tr.position, agent.tr.position);
                followingAgent = followableAgent;
                agent.opponent = followableAgent;
            }
        }

        //Check for holograms.  Prefer to follow those.
        for (int i = 0; i < gc.agentList.Count; i++)
        {
            if (gc.agentList[i].hologram && !gc.agentList[i].disappeared)
            {
                //If hologram is closer than the agent, pick the hologram
                if (Vector2.Distance(gc.agentList[i].tr.position, agent.tr.position) <
                    Vector2.Distance(followingAgent.tr.position, agent.tr.position))
                {
                    followingAgent = gc.agentList[i];
                    agent.opponent = gc.agentList[i];
                }
                break;
            }
        }

        //Rotate to following agent, but only if not pathing
        if(agent.pathing == 0)
        {
            agent.movement.RotateToObject(followingAgent.gameObject);
        }

        //Shoot follow agent if equipped with a projectile
        if(agent.inventory.equippedWeapon.itemType == "WeaponProjectile")
        {
            // Range is measured to opponent, while sight and death are checked on followingAgent.
            // Both loops set these together, so they are normally the same agent.
            if (Vector2.Distance(agent.opponent.tr.position, agent.tr.position) < 13.44f
                && agent.relationships.RelDic[followingAgent.UID].HasLOS("360") && !followingAgent.dead)
            {
                agent.gun.StartCoroutine(agent.gun.CheckAttackDelay());
            }

            //stop pathing if we are within follow distance
            if (Vector2.Distance(agent.tr.position, followingAgent.tr.position) <= followDistance
                && agent.relationships.RelDic[followingAgent.UID].HasLOS(string.Empty))
            {
                agent.movement.PathStop();
                brain.RemoveAllSubgoals(this);
            }
        }

        //Stab opponent if we are equipped with a melee
        else
        {
            if (Vector2.Distance(agent.opponent.tr.position, agent.tr.position) < 0.8f
                && agent.relationships.RelDic[followingAgent.UID].HasLOS("360") && !followingAgent.dead)
            {
                agent.melee.Attack(followingAgent);
            }

            //stop pathing if we are close enough
            if (Vector2.Distance(agent.tr.position, followingAgent.tr.position) <= 0.64f
                && agent.relationships.RelDic[followingAgent.UID].HasLOS(string.Empty))
            {
                agent.movement.PathStop();
                brain.RemoveAllSubgoals(this);
            }
        }

        //If all player agents have finished level, then stop following
        bool levelEnded = true;
        for (int i = 0; i < gc.playerAgentList.Count; i++)
        {
            if (!gc.playerAgentList[i].finishedLevel)
            {
                levelEnded = false;
            }
        }
        if (levelEnded)
        {
            agent.movement.PathStop();
            brain.RemoveAllSubgoals(this);
        }
    }

    public override void Terminate()
    {
        base.Terminate();

        brain.RemoveAllSubgoals(this);
        followingAgent = null;
    }

}
