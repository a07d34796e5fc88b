/*
 * A goal node with a state string, a parent link and ordered subgoals; by default Process only
 * asks its brain to activate it while it is Inactive.
 */
using System.Collections.Generic;

public class Goal
{
	public GameController gc;

	public Agent agent;

	public Brain brain;

	public string goalState = "Inactive";

	public string goalName;

	public bool baseGoal;

	public Goal parentGoal;

	public List<Goal> SubGoals = new List<Goal>();

	public virtual void Activate()
	{
		goalState = "Active";
	}

	public virtual void Process()
	{
		brain.ActivateIfInactive(this);
	}

	public virtual void Terminate()
	{
	}
}
