/*
 * Goal that paths the agent to a point just below an object and, once within reach, completes and
 * takes the agent out of play; a path failure fails the goal instead.
 */
using UnityEngine;

[System.Serializable]
public class GoalWalkToExit : Goal
{
    public PlayfieldObject myObject;
    public Vector3 myFinalDestPosition;

    public GoalWalkToExit()
    {
        goalName = "WalkToExit";
    }
    public override void Activate()
    {
        base.Activate();

        // The target sits 0.32 units below the object; for example, an object at y 5.0 gives a
        // target at y 4.68.
        myFinalDestPosition = new Vector3(myObject.tr.position.x, myObject.tr.position.y - 0.32f, myObject.tr.position.z);
        agent.finalDestPosition = myFinalDestPosition;
        agent.finalDestObject = myObject;
        agent.pathing = 1;
    }
    public override void Process()
    {
        base.Process();

        agent.finalDestPosition = myFinalDestPosition;
        agent.finalDestObject = myObject;
        // Each tick re-requests pathing unless pathing holds the failure value 2, which is left in
        // place for the check below to see.
        if(agent.pathing != 2){
            agent.pathing = 1;
        }

        // Arrival within 0.48 units is checked first, so it wins over a path failure on the same
        // tick.
        if(Vector2.Distance(agent.tr.position, myFinalDestPosition) <= 0.48f){
            goalState = "Completed";
            agent.reachedExit = true;
            gc.spawnerMain.SpawnParticleEffect("Spawn", agent.tr.position, 0);
            gc.audioHandler.Play(agent, "Spawn");
            agent.GetComponent<CircleCollider2D>().enabled = false;
            agent.statusEffects.Disappear();
            agent.fakeDead = true;

        } else if(agent.pathing == 2){
            goalState = "Failed";
        }
    }
    public override void Terminate()
    {
        base.Terminate();
        
        agent.pathing = 0;
        agent.movement.PathStop();
    }
}
