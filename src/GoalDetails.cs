using UnityEngine;

/// <summary>
/// Per-agent state for goals that need more than the goal objects hold: goalTimer and the ruckus a
/// hired agent causes (GoalRuckusReal calls RuckusReal every tick), and the orders a leader gives a
/// follower (AgentInteractions: go here, stand guard, cause a ruckus, attack). While an order
/// stands, the follower's job names it instead of "Follow", and the order's goal is kept at the front
/// of the brain's first goal, so the agent carries it out between fights; when it is done the
/// follower follows again.
/// </summary>
public class GoalDetails : MonoBehaviour
{
	public GameController gc;
	public Agent agent;
	public float goalTimer;
	public float noiseTimer;
	public string order = string.Empty;
	public Vector3 orderPos;
	public Agent orderGiver;
	public Agent orderTarget;
	public Goal orderGoal;
	float repathTimer;

	void Awake()
	{
		gc = GameController.gameController;
		agent = GetComponentInParent<Agent>();
	}

	/// <summary>
	/// One tick of a ruckus: the timer runs down and every second the agent makes a loud,
	/// attracting noise and turns about, with the loud sign over its head.
	/// </summary>
	public void RuckusReal()
	{
		goalTimer -= Time.deltaTime;
		noiseTimer -= Time.deltaTime;
		if (noiseTimer <= 0f && goalTimer > 0f)
		{
			noiseTimer = 1f;
			Noise noise = gc.spawnerMain.SpawnNoise(agent.tr.position, 2f, agent, "Attract", agent);
			noise.distraction = true;
			gc.spawnerMain.SpawnStateIndicator(agent, "HighVolume");
			agent.movement.RotateToAngleTransform(agent.tr.eulerAngles.z + 90f);
		}
		if (goalTimer <= 0f)
		{
			noiseTimer = 0f;
			gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
		}
	}

	/// <summary>
	/// Gives the agent an order: "GoHere" and "StandGuard" (go to pos and stay), "Ruckus" (go to pos
	/// and make noise for a while), "Attack" (go for target until it is down).
	/// </summary>
	public void GiveOrder(string myOrder, Agent giver, Vector3 pos, Agent target)
	{
		ClearOrderGoal();
		order = myOrder;
		orderGiver = giver;
		orderPos = pos;
		orderTarget = target;
		agent.assignedPos = pos;
		agent.Networkjob = myOrder;
		agent.following = null;
		repathTimer = 0f;
	}

	/// <summary>
	/// Ends the order; a follower goes back to following its employer.
	/// </summary>
	public void CancelOrder()
	{
		ClearOrderGoal();
		bool hadOrder = order != string.Empty;
		order = string.Empty;
		orderTarget = null;
		orderGiver = null;
		if (hadOrder)
		{
			if (agent.employer != null && !agent.employer.dead)
			{
				agent.Networkjob = "Follow";
				agent.following = agent.employer;
			}
			else
			{
				agent.Networkjob = string.Empty;
			}
		}
	}

	void ClearOrderGoal()
	{
		if (orderGoal != null && agent != null && agent.brain != null && agent.brain.Goals.Count > 0)
		{
			Goal main = agent.brain.Goals[0];
			if (main.SubGoals.Contains(orderGoal))
			{
				agent.brain.TerminateSubgoal(orderGoal);
				main.SubGoals.Remove(orderGoal);
			}
		}
		orderGoal = null;
	}

	void Update()
	{
		if (order == string.Empty || agent == null || gc == null || !gc.serverPlayer)
		{
			return;
		}
		if (agent.dead || agent.employer == null || agent.employer.dead || agent.job != order)
		{
			CancelOrder();
			return;
		}
		if (agent.brain == null || agent.brain.Goals.Count == 0 || agent.inCombat || agent.inFleeCombat)
		{
			return;
		}
		Goal main = agent.brain.Goals[0];
		if (main.agent == null)
		{
			return;
		}
		switch (order)
		{
		case "Attack":
			if (orderTarget == null || orderTarget.dead || orderTarget.knockedOut)
			{
				CancelOrder();
				return;
			}
			agent.opponent = orderTarget;
			repathTimer -= Time.deltaTime;
			if (orderGoal == null || !main.SubGoals.Contains(orderGoal) || repathTimer <= 0f)
			{
				repathTimer = 0.5f;
				GoalPathTo chase = orderGoal as GoalPathTo;
				if (chase == null || !main.SubGoals.Contains(chase))
				{
					chase = new GoalPathTo();
					PutInFront(main, chase);
				}
				chase.pathToPosition = orderTarget.tr.position;
			}
			break;
		case "Ruckus":
			if (orderGoal == null)
			{
				PutInFront(main, new GoalRuckus());
			}
			else if (!main.SubGoals.Contains(orderGoal))
			{
				if (orderGoal.goalState == "Completed")
				{
					orderGoal = null;
					CancelOrder();
					return;
				}
				Goal again = orderGoal;
				again.goalState = "Inactive";
				again.SubGoals.Clear();
				PutInFront(main, again);
			}
			break;
		default:
			// GoHere and StandGuard: walk there, then wait there.
			if (orderGoal == null || !main.SubGoals.Contains(orderGoal) || orderGoal.goalState == "Completed" || orderGoal.goalState == "Failed")
			{
				if (Vector2.Distance(agent.tr.position, orderPos) > 0.48f && (orderGoal == null || orderGoal.goalName != "PathTo" || orderGoal.goalState != "Failed"))
				{
					GoalPathTo path = new GoalPathTo();
					path.pathToPosition = orderPos;
					PutInFront(main, path);
				}
				else
				{
					GoalPause wait = new GoalPause();
					wait.pauseTime = 2f;
					PutInFront(main, wait);
				}
			}
			break;
		}
	}

	void PutInFront(Goal main, Goal goal)
	{
		if (main.SubGoals.Count > 0 && main.SubGoals[0] != goal)
		{
			agent.brain.TerminateSubgoal(main.SubGoals[0]);
			main.SubGoals[0].goalState = "Inactive";
		}
		if (main.SubGoals.Contains(goal))
		{
			main.SubGoals.Remove(goal);
		}
		agent.brain.AddSubgoal(main, goal);
		main.SubGoals.Remove(goal);
		main.SubGoals.Insert(0, goal);
		orderGoal = goal;
	}
}
