using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A sound made somewhere on the floor (SpawnerMain.SpawnNoise makes it and lists it in
/// gc.noiseList/noiseDic). After a short initial pause the server asks every non-player agent in
/// hearing whether it can walk to the noise (its NoiseSeeker child); those that can are listed in
/// agentsHeard, and when the last path is in (state 0) they react: they turn to the noise, and unless
/// it is a quiet one, in combat or dontAttract, go to look at it. Relationships read the noise's
/// distance and record crimes on it while it lasts; it ends when timeLeft runs out.
/// Volume 0 is heard within 1.92, 1 within 7.4, 2 within 10.8, 3 and more within 24 units.
/// </summary>
public class Noise : MonoBehaviour
{
	public GameController gc;
	public Transform tr;
	public float volume;
	public string type = string.Empty;
	public string type2 = string.Empty;
	public PlayfieldObject playfieldObject;
	public Agent searchAgentSource;
	public Agent targetAgent;
	public bool dontAttract;
	public bool distraction;
	public bool bulletMadeNoise;
	public float noiseDistance = Consts.hearingDistanceMed;
	public float initialPause = 0.1f;
	public float timeLeft = 0.5f;
	public float timeTotal;
	public int state = 1;
	public int numAgentsHeard;
	public int numPathsMade;
	public List<Agent> agentsHeard = new List<Agent>();
	public List<NoiseCrime> noiseCrimes = new List<NoiseCrime>();
	bool startedHearing;
	bool reacted;
	bool destroyed;

	void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
	}

	void Start()
	{
		// Until Start the distance is that of an ordinary noise, so checks made the frame it is
		// spawned find it.
		if (noiseDistance == Consts.hearingDistanceMed)
		{
			noiseDistance = FindNoiseDistance(volume);
		}
	}

	public static float FindNoiseDistance(float myVolume)
	{
		if (myVolume <= 0f)
		{
			return Consts.hearingDistanceSoftish;
		}
		if (myVolume <= 1f)
		{
			return Consts.hearingDistanceMed;
		}
		if (myVolume <= 2f)
		{
			return Consts.hearingDistanceLoud;
		}
		return Consts.hearingDistanceLoudest;
	}

	void Update()
	{
		if (destroyed || gc == null)
		{
			return;
		}
		timeTotal += Time.deltaTime;
		if (initialPause > 0f)
		{
			initialPause -= Time.deltaTime;
			return;
		}
		if (!startedHearing)
		{
			startedHearing = true;
			FindHearers();
		}
		// A seeker that never answers must not keep the noise alive.
		if (state != 0 && timeTotal > 3f)
		{
			state = 0;
		}
		if (state == 0 && !reacted)
		{
			reacted = true;
			React();
		}
		if (state == 0)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0f)
			{
				DestroyMe();
			}
		}
	}

	/// <summary>
	/// Every agent within hearing that can react starts a path search to the noise through its
	/// NoiseSeeker; agents without one count as hearing it at once. Only the server does this.
	/// </summary>
	void FindHearers()
	{
		List<NoiseSeeker> seekers = new List<NoiseSeeker>();
		if (gc.serverPlayer)
		{
			for (int i = 0; i < gc.agentList.Count; i++)
			{
				Agent agent = gc.agentList[i];
				if (!CanHear(agent))
				{
					continue;
				}
				NoiseSeeker seeker = agent.GetComponentInChildren<NoiseSeeker>();
				numAgentsHeard++;
				if (seeker != null && seeker.GetComponent<Pathfinding.Seeker>() != null)
				{
					seekers.Add(seeker);
				}
				else
				{
					numPathsMade++;
					agentsHeard.Add(agent);
				}
			}
		}
		if (seekers.Count == 0 && numPathsMade >= numAgentsHeard)
		{
			state = 0;
			return;
		}
		foreach (NoiseSeeker seeker in seekers)
		{
			seeker.Seek(this);
		}
	}

	public bool CanHear(Agent agent)
	{
		if (agent == null || agent.isPlayer != 0 || agent.dead || agent.ghost || agent.objectAgent || !agent.agentActive)
		{
			return false;
		}
		if (agent == playfieldObject || agent == searchAgentSource)
		{
			return false;
		}
		if (agent.statusEffects.hasStatusEffect("HearingBlocked"))
		{
			return false;
		}
		// Sleepers only wake to loud noises.
		if ((agent.sleeping || agent.knockedOut) && volume < 2f)
		{
			return false;
		}
		float reach = noiseDistance * Mathf.Clamp(agent.hearingRange / Consts.hearingRange, 0f, 2f);
		return Vector2.Distance(agent.tr.position, tr.position) <= reach;
	}

	/// <summary>
	/// Hearers turn to the noise. Attracting noises (all but the quietest, unless dontAttract) send
	/// idle hearers to look: a path to the noise and a short pause there, put in front of their
	/// current goal. Sleepers woken by a loud noise get up first.
	/// </summary>
	void React()
	{
		if (!gc.serverPlayer)
		{
			return;
		}
		for (int i = 0; i < agentsHeard.Count; i++)
		{
			Agent agent = agentsHeard[i];
			if (agent == null || agent.dead || agent.knockedOut)
			{
				continue;
			}
			if (agent.sleeping)
			{
				agent.Networksleeping = false;
				gc.spawnerMain.SpawnStateIndicator(agent, "NoAnim");
			}
			if (agent.inCombat || agent.inFleeCombat || agent.arrestingAgent != null)
			{
				continue;
			}
			agent.movement.RotateToPosition(tr.position);
			bool attracted = !dontAttract && (volume >= 1f || distraction || type == "Attract" || type == "Alarm");
			if (!attracted || agent.job != string.Empty || agent.following != null || agent.dontLeavePost && !distraction)
			{
				continue;
			}
			GoToNoise(agent);
		}
	}

	void GoToNoise(Agent agent)
	{
		if (agent.brain == null || agent.brain.Goals.Count == 0)
		{
			return;
		}
		Goal main = agent.brain.Goals[0];
		if (main.agent == null)
		{
			return;
		}
		if (agent.mostRecentGoal == "NoiseReact")
		{
			// Already reacting: the trip to the last noise and its look end (terminated and
			// removed, as finished goals are), so a newer noise does not stack another look.
			foreach (Goal old in main.SubGoals.FindAll(g => g.goalName == "PathTo" || g.goalName == "Pause"))
			{
				agent.brain.TerminateSubgoal(old);
				main.SubGoals.Remove(old);
			}
		}
		if (main.SubGoals.Count > 0)
		{
			Goal current = main.SubGoals[0];
			agent.brain.TerminateSubgoal(current);
			current.goalState = "Inactive";
		}
		GoalPause look = new GoalPause();
		look.pauseTime = 2f;
		agent.brain.AddSubgoal(main, look);
		main.SubGoals.Remove(look);
		main.SubGoals.Insert(0, look);
		GoalPathTo path = new GoalPathTo();
		path.pathToPosition = tr.position;
		agent.brain.AddSubgoal(main, path);
		main.SubGoals.Remove(path);
		main.SubGoals.Insert(0, path);
		agent.NetworkmostRecentGoal = "NoiseReact";
		if (agent.statusEffects != null && !agent.statusEffects.hasStatusEffect("Invisible"))
		{
			gc.spawnerMain.SpawnStateIndicator(agent, "Search");
		}
	}

	public void DestroyMe()
	{
		if (destroyed)
		{
			return;
		}
		destroyed = true;
		gc.noiseList.Remove(this);
		int key = -1;
		foreach (KeyValuePair<int, Noise> entry in gc.noiseDic)
		{
			if (entry.Value == this)
			{
				key = entry.Key;
				break;
			}
		}
		if (key != -1)
		{
			gc.noiseDic.Remove(key);
		}
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		if (!destroyed && gc != null)
		{
			destroyed = true;
			gc.noiseList.Remove(this);
		}
	}
}
