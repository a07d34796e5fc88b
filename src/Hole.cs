using System.Collections;
using UnityEngine;

/// <summary>
/// A pit (SpawnerMain.SpawnHole: a hole in the floor, an open trap door). An agent whose middle
/// gets over it, pushed or walking, falls in: it is drawn to the middle, shrinks away and dies
/// (fellInHole; a player is brought back at mostRecentLandPos2 if revived). agentsInHole counts
/// the ones still falling, so a trap door stays open until they are gone. A "Hole" danger (see
/// SpawnDanger) keeps other agents away, and the noWalkZone child tags the ground for pathfinding.
/// </summary>
public class Hole : PlayfieldObject
{
	public int agentsInHole;
	public BoxCollider2D noWalkZone;
	public BoxCollider2D holeCollider;
	public float fallTime = 1f;

	protected override void Awake()
	{
		base.Awake();
		playfieldObjectType = "Hole";
		objectName = "Hole";
		interactable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		holeCollider = GetComponent<BoxCollider2D>();
		if (holeCollider != null)
		{
			holeCollider.isTrigger = true;
		}
		if (noWalkZone == null)
		{
			Transform zone = transform.Find("NoWalkZone");
			if (zone != null)
			{
				noWalkZone = zone.GetComponent<BoxCollider2D>();
			}
		}
		if (noWalkZone != null)
		{
			noWalkZone.isTrigger = true;
		}
	}

	/// <summary>
	/// Half the size of the pit an agent's middle must be inside to fall; the rim of 0.16 is safe.
	/// </summary>
	Vector2 FallHalfSize()
	{
		Vector3 scale = tr.lossyScale;
		Vector2 size = holeCollider != null ? holeCollider.size : new Vector2(0.64f, 0.64f);
		return new Vector2(Mathf.Max(0.08f, size.x * Mathf.Abs(scale.x) / 2f - 0.16f), Mathf.Max(0.08f, size.y * Mathf.Abs(scale.y) / 2f - 0.16f));
	}

	Vector2 FallCenter()
	{
		Vector2 offset = holeCollider != null ? holeCollider.offset : Vector2.zero;
		Vector3 scale = tr.lossyScale;
		return new Vector2(tr.position.x + offset.x * scale.x, tr.position.y + offset.y * scale.y);
	}

	public bool IsOverHole(Vector3 pos)
	{
		Vector2 center = FallCenter();
		Vector2 half = FallHalfSize();
		return Mathf.Abs(pos.x - center.x) <= half.x && Mathf.Abs(pos.y - center.y) <= half.y;
	}

	void Update()
	{
		if (gc == null || !gc.loadComplete || !gc.serverPlayer)
		{
			return;
		}
		Vector2 center = FallCenter();
		Vector2 half = FallHalfSize();
		float nearDist = Mathf.Max(half.x, half.y) + 1.28f;
		for (int i = 0; i < gc.agentList.Count; i++)
		{
			Agent agent = gc.agentList[i];
			if (agent == null || agent.fellInHole || agent.dead || agent.ghost || agent.objectAgent || agent.disappeared || agent.teleporting || !agent.agentActive)
			{
				continue;
			}
			if (Vector2.Distance(agent.tr.position, center) > nearDist)
			{
				continue;
			}
			if (!IsOverHole(agent.tr.position))
			{
				// The last solid ground near a pit, where a revived player comes back.
				agent.mostRecentLandPos2 = agent.tr.position;
				continue;
			}
			if (agent.chargingForward)
			{
				continue;
			}
			StartCoroutine(Fall(agent));
		}
	}

	IEnumerator Fall(Agent agent)
	{
		agentsInHole++;
		agent.fellInHole = true;
		agent.overHole = true;
		if (agent.mostRecentLandPos2 == Vector3.zero)
		{
			agent.mostRecentLandPos2 = gc.tileInfo.FindLocationNearLocation(agent.tr.position, agent, 0.96f, 1.6f, false, false);
		}
		if (agent.rb != null)
		{
			agent.rb.velocity = Vector2.zero;
		}
		gc.audioHandler.Play(agent, "FallInHole");
		Transform body = null;
		if (agent.wholeBody != null)
		{
			body = agent.wholeBody.transform.Find("WholeBodyContainer");
		}
		Vector3 start = agent.tr.position;
		Vector2 center = FallCenter();
		float t = 0f;
		while (t < fallTime && agent != null)
		{
			t += Time.deltaTime;
			float f = Mathf.Clamp01(t / fallTime);
			agent.tr.position = new Vector3(Mathf.Lerp(start.x, center.x, f), Mathf.Lerp(start.y, center.y, f), agent.tr.position.z);
			if (agent.rb != null)
			{
				agent.rb.velocity = Vector2.zero;
			}
			if (body != null)
			{
				body.localScale = Vector3.one * (1f - f * 0.9f);
			}
			yield return null;
		}
		if (agent != null && !agent.dead)
		{
			agent.deathMethod = "FellInHole";
			agent.deathMethodItem = "FellInHole";
			agent.deathMethodObject = "Hole";
			if (agent.lastHitByAgent != null)
			{
				agent.deathKiller = agent.lastHitByAgent.agentName;
			}
			agent.statusEffects.ChangeHealth(-(Mathf.Max(agent.health, 0f) + 200f), this);
		}
		agentsInHole--;
	}
}
