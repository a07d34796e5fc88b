using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A cloud of gas (SpawnerMain.SpawnGas: from a gas vent, a poisoned air conditioner...). It carries
/// contents, the status effects it gives (a syringe's effect, "Poisoned"...), spreads from a small
/// puff to its full size, hangs about and thins out. Every agent inside gets its effects, again
/// every few seconds while it stays in; ResistGas keeps an agent safe. Listed as an object named
/// "Gas" in the vent's chunk, so a second gassing there waits for it to clear.
/// </summary>
public class Gas : PlayfieldObject
{
	public Agent agent;
	public PlayfieldObject playfieldObject;
	public InvItem syringe;
	public List<string> contents = new List<string>();
	public float radius = 0.64f;
	public float maxRadius = 2.88f;
	public float spreadTime = 3f;
	public float lifeTime = 12f;
	public float timeAlive;
	public float tickTime;
	public CircleCollider2D gasCollider;
	Dictionary<Agent, float> affectedAgents = new Dictionary<Agent, float>();
	bool destroying;

	protected override void Awake()
	{
		base.Awake();
		playfieldObjectType = "Gas";
		objectName = "Gas";
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		gasCollider = GetComponent<CircleCollider2D>();
		if (gasCollider != null)
		{
			gasCollider.isTrigger = true;
		}
	}

	void Start()
	{
		NetworkobjectName = "Gas";
		if (playfieldObject != null)
		{
			NetworkstartingChunk = playfieldObject.startingChunk;
			startingSector = playfieldObject.startingSector;
		}
		else
		{
			NetworkstartingChunk = gc.tileInfo.GetTileData(tr.position).chunkID;
		}
		if (contents.Count == 0 && syringe != null && syringe.contents != null)
		{
			contents.AddRange(syringe.contents);
		}
		SetRadius(radius);
	}

	void SetRadius(float newRadius)
	{
		radius = newRadius;
		if (gasCollider != null)
		{
			gasCollider.radius = newRadius;
		}
	}

	void Update()
	{
		if (destroying || Time.timeScale == 0f)
		{
			return;
		}
		timeAlive += Time.deltaTime;
		if (timeAlive < spreadTime)
		{
			SetRadius(Mathf.Lerp(0.64f, maxRadius, timeAlive / spreadTime));
		}
		else if (timeAlive > lifeTime - 2f)
		{
			SetRadius(Mathf.Lerp(maxRadius, 0.32f, (timeAlive - (lifeTime - 2f)) / 2f));
		}
		else if (radius != maxRadius)
		{
			SetRadius(maxRadius);
		}
		tickTime -= Time.deltaTime;
		if (tickTime <= 0f)
		{
			tickTime = 0.25f;
			AffectAgents();
		}
		if (timeAlive >= lifeTime)
		{
			destroying = true;
			DestroyMe();
		}
	}

	/// <summary>
	/// The server gives the gas's effects to everyone inside: at once on entering, then every 3
	/// seconds while they stay.
	/// </summary>
	void AffectAgents()
	{
		if (!gc.serverPlayer || contents.Count == 0)
		{
			return;
		}
		List<Agent> gone = new List<Agent>(affectedAgents.Keys);
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent myAgent = gc.agentList[i];
			if (myAgent == null || myAgent.dead || myAgent.ghost || myAgent.objectAgent || myAgent.disappeared)
			{
				continue;
			}
			if (Vector2.Distance(myAgent.tr.position, tr.position) > radius)
			{
				continue;
			}
			gone.Remove(myAgent);
			if (affectedAgents.ContainsKey(myAgent))
			{
				affectedAgents[myAgent] -= 0.25f;
				if (affectedAgents[myAgent] > 0f)
				{
					continue;
				}
			}
			affectedAgents[myAgent] = 3f;
			if (myAgent.statusEffects.hasTrait("ResistGas") || myAgent.inhuman)
			{
				continue;
			}
			foreach (string effect in contents)
			{
				if (agent != null && agent != myAgent)
				{
					myAgent.statusEffects.AddStatusEffect(effect, agent, agent);
				}
				else
				{
					myAgent.statusEffects.AddStatusEffect(effect);
				}
			}
		}
		foreach (Agent leftAgent in gone)
		{
			affectedAgents.Remove(leftAgent);
		}
	}
}
