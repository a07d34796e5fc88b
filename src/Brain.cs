/*
 * Drives a tree of goals in which each goal keeps an ordered list of subgoals and only the front
 * one is processed. ProcessSubgoals drops a finished front subgoal, processes the next one, and
 * marks the parent Completed once none remain, unless it is a base goal. AddSubgoal passes the
 * parent's controller, agent and brain to each new child. The methods ending in 2 work on bare
 * goal lists instead of a parent goal.
 */
using System.Collections.Generic;
using UnityEngine;

public class Brain : MonoBehaviour
{
	private GameController gc;

	private Agent agent;

	public List<Goal> Goals = new List<Goal>();

	public bool active;

	private void Start()
	{
		// Start seeds the list with a single goal named InitialGoal.
		Goal goal = new Goal();
		goal.goalName = "InitialGoal";
		Goals.Add(goal);
	}

	public void ProcessSubgoals(Goal goal)
	{
		if (goal.SubGoals.Count != 0)
		{
			// A front subgoal that has Failed or Completed is terminated and removed first, so the
			// next subgoal becomes the front.
			if (goal.SubGoals[0].goalState == "Failed" || goal.SubGoals[0].goalState == "Completed")
			{
				goal.SubGoals[0].Terminate();
				RemoveSubgoal(goal, goal.SubGoals[0]);
			}
			// Checked again because the removal above may have emptied the list.
			if (goal.SubGoals.Count > 0)
			{
				goal.SubGoals[0].Process();
			}
		}
		// Base goals stay Active even with no subgoals, so this method never completes them.
		if (goal.SubGoals.Count == 0 && !goal.baseGoal)
		{
			goal.goalState = "Completed";
		}
		else
		{
			goal.goalState = "Active";
		}
	}

	public void AddSubgoal(Goal goal, Goal subGoal)
	{
		goal.SubGoals.Add(subGoal);
		subGoal.goalState = "Inactive";
		// Children inherit the parent's references so that their own Process can call back into
		// this brain.
		subGoal.parentGoal = goal;
		subGoal.gc = goal.gc;
		subGoal.agent = goal.agent;
		subGoal.brain = goal.brain;
	}

	public void RemoveSubgoal(Goal goal, Goal subGoal)
	{
		goal.SubGoals.Remove(subGoal);
	}

	public void RemoveSubgoalType(Goal goal, string type)
	{
		foreach (Goal item in goal.SubGoals)
		{
			if (item.goalName == type)
			{
				// Only the first match is removed, and breaking right away stops the foreach from
				// running on over the changed list.
				goal.SubGoals.Remove(item);
				break;
			}
		}
	}

	public void RemoveAllSubgoals(Goal goal)
	{
		if (goal.SubGoals.Count > 0)
		{
			if (goal.SubGoals[0] != null)
			{
				// Only the front subgoal gets Terminate; the rest are cleared without it.
				TerminateSubgoal(goal.SubGoals[0]);
			}
			goal.SubGoals.Clear();
		}
	}

	public void TerminateSubgoal(Goal subGoal)
	{
		subGoal.Terminate();
	}

	public void TerminateSubgoalType(Goal goal, string type)
	{
		foreach (Goal item in goal.SubGoals)
		{
			if (item.goalName == type)
			{
				item.Terminate();
			}
		}
	}

	public void ReactivateIfFailed(Goal goal)
	{
		if (goal.SubGoals.Count > 0 && goal.SubGoals[0].goalState == "Failed")
		{
			goal.Activate();
		}
	}

	public void ActivateIfInactive(Goal goal)
	{
		if (goal.goalState == "Inactive")
		{
			goal.Activate();
		}
	}

	public bool HasGoal(Goal goal, string goalName)
	{
		if (goal.goalName == goalName)
		{
			return true;
		}
		// Follows only the chain of front subgoals: for A with children [B, C], searching for C
		// returns false, while HasGoalDeep finds it.
		if (goal.SubGoals.Count > 0)
		{
			if (goal.SubGoals[0].goalName == goalName)
			{
				return true;
			}
			return HasGoal(goal.SubGoals[0], goalName);
		}
		return false;
	}

	public bool HasGoalDeep(Goal goal, string goalName)
	{
		if (goal.goalName == goalName)
		{
			return true;
		}
		if (goal.SubGoals.Count > 0)
		{
			List<Goal> subGoals = goal.SubGoals;
			foreach (Goal goal2 in subGoals)
			{
				if (HasGoalDeep(goal2, goalName))
				{
					return true;
				}
			}
			return false;
		}
		return false;
	}

	public string ProcessSubgoals2(List<Goal> myGoals)
	{
		if (myGoals.Count == 0)
		{
			return "Completed";
		}
		return "Active";
	}

	public void AddSubgoal2(List<Goal> myGoals, string goalName)
	{
		Goal goal = new Goal();
		myGoals.Add(goal);
		goal.goalName = goalName;
		goal.goalState = "Inactive";
	}

	public void RemoveSubgoal2(List<Goal> myGoals, string goalName)
	{
		foreach (Goal myGoal in myGoals)
		{
			if (myGoal.goalName == goalName)
			{
				myGoals.Remove(myGoal);
				break;
			}
		}
	}

	public void RemoveAllSubgoals2(List<Goal> myGoals)
	{
		// Reads index 0, so an empty list throws; the first goal's children are passed on before
		// the list is cleared.
		TerminateSubgoal2(myGoals[0].SubGoals);
		myGoals.Clear();
	}

	public void TerminateSubgoal2(List<Goal> myGoals)
	{
	}

	public void ReactivateIfFailed2(List<Goal> myGoals)
	{
		if (myGoals[0].goalState == "Failed")
		{
		}
	}

	public void ActivateIfInactive2(List<Goal> myGoals)
	{
		if (myGoals[0].goalState == "Inactive")
		{
		}
	}

	public void CreateSubgoalArray2(List<Goal> myGoals)
	{
	}

	public void DestroySubgoalArray2(List<Goal> myGoals)
	{
	}

	public string GetSubgoal2(List<Goal> myGoals)
	{
		return myGoals[0].goalName;
	}

	/// <summary>
	/// Checks index 0 before the count, so an empty list throws. A non-empty list that doesn't
	/// match follows the chain of front subgoals.
	/// </summary>
	public bool HasGoal2(List<Goal> myGoals, string goalName)
	{
		if (myGoals[0].goalName == goalName)
		{
			return true;
		}
		if (myGoals[0].SubGoals.Count != 0)
		{
			return HasGoal2(myGoals[0].SubGoals, goalName);
		}
		return false;
	}
}
