/*
 * Calls the item's Interact with the agent in a single Process tick and then completes, whatever
 * the outcome.
 */
using UnityEngine;

[System.Serializable]
public class GoalPickUp : Goal
{
    public Item item;

    public GoalPickUp()
    {
        goalName = "PickUp";
    }

    public override void Activate()
    {
        base.Activate();
    }

    public override void Process()
    {
        base.Process();
        item.Interact(agent);
        goalState = "Completed";
    }

    public override void Terminate()
    {
        base.Terminate();
    }
}
