/*
 * Shapes counter pieces by their neighbours and lets agents be reached across them. Start picks a
 * sprite and collider from which of the four adjacent tiles, 0.64 units away, hold counters, then
 * binds the first owned agent standing within 0.74 units. Interact never completes on the counter
 * itself; instead it forwards to that bound agent if it is still within 0.84 units. Hits at or
 * above the damage threshold destroy the counter, and DestroyMe3 then has each adjacent counter
 * recompute its own shape.
 */
using System.Collections;
using UnityEngine;

public class Counter : ObjectReal
{
	protected override void Awake()
	{
		base.Awake();
		this.noLight = true;
		this.mouseable = false;
		this.bulletsCanPass = true;
		this.noInterest = true;
		// Networked setter for the threshold that DamagedObject compares each hit against.
		this.NetworkdamageThreshold = 30;
		this.customShadow = true;
	}

	protected override void Start()
	{
		base.Start();
		this.SetCounterSprite();
		// Cleared first so that a counter with no qualifying agent ends up with none bound, which
		// Interact treats as nothing to forward to.
		this.counterAgent = null;
		for (int i = 0; i < this.gc.agentList.Count; i++)
		{
			Agent agent = this.gc.agentList[i];
			// Only agents with a positive ownerID qualify, and the loop breaks at the first match
			// in agentList order, so with two owned agents in range the earlier one in the list is
			// bound.
			if (Vector2.Distance(this.tr.position, agent.tr.position) < 0.74f && agent.ownerID > 0)
			{
				this.counterAgent = agent;
				// Office drones and cops bound to a counter get Guard as their default goal; other
				// agent types keep theirs.
				if (agent.agentName == "OfficeDrone" || agent.agentName == "Cop")
				{
					if (agent.ownerID > 0)
					{
						agent.defaultGoal = "Guard";
					}
				}
				break;
			}
		}
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
		// Every branch stops the counter's own interaction; the only difference is whether the
		// agent behind it is engaged instead.
		if (this.counterAgent != null)
		{
			// The reach check of 0.84 is looser than the 0.74 binding radius, so an agent bound
			// near the edge still counts after moving a little farther away.
			if (Vector2.Distance(this.tr.position, this.counterAgent.tr.position) < 0.84f)
			{
				this.StopInteraction();
				Agent agent2 = this.counterAgent;
				// If the bound agent cannot be interacted with, the counter interaction is still
				// stopped and nothing else happens.
				if (agent.interactionHelper.CanInteractWithAgent(agent2))
				{
					// Points the interaction at the agent's sprite and marks it as a far,
					// across-counter interaction before handing control to the agent's own
					// Interact.
					agent.interactionHelper.interactionObject = agent2.objectSprite.gameObject;
					agent.interactionHelper.interactingFar = true;
					agent.interactionHelper.interactingCounter = true;
					agent2.Interact(agent);
				}
			}
			else
			{
				this.StopInteraction();
			}
		}
		else
		{
			this.StopInteraction();
		}
	}

	/// <summary>
	/// Re-runs SetCounterSprite after skipping one frame and then waiting one second of scaled
	/// time.
	/// </summary>
	private IEnumerator SetCounterDelay()
	{
		yield return null;
		yield return new WaitForSeconds(1f);
		this.SetCounterSprite();
		yield break;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		// The comparison is inclusive: with the threshold at 30, a 30-damage hit destroys the
		// counter while 29 does not.
		if (damageAmount >= this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
			// In the tutorial level, breaking a counter is also reported to the tutorial as
			// breaking an owned object.
			if (this.gc.levelType == "Tutorial")
			{
				this.gc.tutorial.BreakOwned();
			}
		}
	}

	/// <summary>
	/// Checks run in a fixed priority order and the first match returns: both east and west, then
	/// both north and south, then the four corners, then single-neighbour ends. With counters to
	/// the east, west and north, the result is CounterEW, since the first check already matches.
	/// With no adjacent counter at all, nothing matches and the sprite, collider and position stay
	/// unchanged.
	/// </summary>
	public void SetCounterSprite()
	{
		if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
			{
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterEW"));
				this.objectCollider.offset = new Vector2(0f, 0.02f);
				this.objectCollider.size = new Vector2(0.64f, 0.12f);
				return;
			}
		}
		if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter"))
		{
			if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter"))
			{
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterNS"));
				this.objectCollider.offset = new Vector2(0f, 0f);
				this.objectCollider.size = new Vector2(0.36f, 0.64f);
				return;
			}
		}
		// Reached only when east and west are not both counters and north and south are not both
		// counters; an east plus south neighbour gives CounterNW.
		if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter"))
			{
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterNW"));
				this.objectCollider.offset = new Vector2(0f, -0.1f);
				this.objectCollider.size = new Vector2(0.36f, 0.36f);
				return;
			}
		}
		if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter"))
			{
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterNE"));
				this.objectCollider.offset = new Vector2(0f, -0.1f);
				this.objectCollider.size = new Vector2(0.36f, 0.36f);
				return;
			}
		}
		if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter"))
			{
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterSW"));
				this.objectCollider.offset = new Vector2(0f, 0.12f);
				this.objectCollider.size = new Vector2(0.36f, 0.32f);
				return;
			}
		}
		if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter"))
			{
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterSE"));
				this.objectCollider.offset = new Vector2(0f, 0.12f);
				this.objectCollider.size = new Vector2(0.36f, 0.32f);
				return;
			}
		}
		// By this point at most one neighbour exists, since any pair would have matched above, so
		// each branch below handles a counter with exactly one neighbour.
		if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterEWEndW"));
			this.objectCollider.offset = new Vector2(0f, 0.02f);
			this.objectCollider.size = new Vector2(0.64f, 0.12f);
			// An east-only counter probes 0.48 units west for a wall; if one is there it is nudged
			// 0.06 units toward it and uses the wall variant. The nudge is applied each time a
			// call reaches this branch.
			if (this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x - 0.48f, this.tr.position.y), "Wall"))
			{
				this.tr.position = new Vector3(this.tr.position.x - 0.06f, this.tr.position.y, this.tr.position.z);
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterEWEndWWall"));
				this.objectCollider.offset = new Vector2(0f, 0.02f);
				this.objectCollider.size = new Vector2(0.64f, 0.12f);
				return;
			}
		}
		else if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter"))
		{
			this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterEWEndE"));
			this.objectCollider.offset = new Vector2(0f, 0.02f);
			this.objectCollider.size = new Vector2(0.64f, 0.12f);
			// Mirror of the east-only case: the wall probe and the 0.06 nudge go east.
			if (this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x + 0.48f, this.tr.position.y), "Wall"))
			{
				this.tr.position = new Vector3(this.tr.position.x + 0.06f, this.tr.position.y, this.tr.position.z);
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterEWEndEWall"));
				this.objectCollider.offset = new Vector2(0f, 0.02f);
				this.objectCollider.size = new Vector2(0.64f, 0.12f);
				return;
			}
		}
		else if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter"))
		{
			this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterNSEndS"));
			this.objectCollider.offset = new Vector2(0f, 0.12f);
			this.objectCollider.size = new Vector2(0.36f, 0.32f);
			// Unlike the horizontal ends, this south-side wall probe is a full tile away and the
			// counter is not moved, only given the wall sprite and a taller collider.
			if (this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "Wall"))
			{
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterNSEndSWall"));
				this.objectCollider.offset = new Vector2(0f, 0f);
				this.objectCollider.size = new Vector2(0.36f, 0.64f);
				return;
			}
		}
		else if (this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter"))
		{
			this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterNSEndN"));
			this.objectCollider.offset = new Vector2(0f, -0.1f);
			this.objectCollider.size = new Vector2(0.36f, 0.36f);
			// North-side wall probe, a full tile away; a hit moves the counter 0.06 units up.
			if (this.gc.tileInfo.IsOverlapping(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "Wall"))
			{
				this.tr.position = new Vector3(this.tr.position.x, this.tr.position.y + 0.06f, this.tr.position.z);
				this.spr.SetSprite(this.spr.GetSpriteIdByName("CounterNSEndNWall"));
				this.objectCollider.offset = new Vector2(0f, 0f);
				this.objectCollider.size = new Vector2(0.36f, 0.64f);
			}
		}
	}

	/// <summary>
	/// Runs during destruction: each adjacent counter found one tile away in the four directions
	/// recomputes its sprite and collider to account for this one's removal.
	/// </summary>
	public override void DestroyMe3()
	{
		GameObject gameObject = this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x + 0.64f, this.tr.position.y), "ObjectReal", "Counter");
		if (gameObject)
		{
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		gameObject = this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x - 0.64f, this.tr.position.y), "ObjectReal", "Counter");
		if (gameObject)
		{
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		gameObject = this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y + 0.64f), "ObjectReal", "Counter");
		if (gameObject)
		{
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
		gameObject = this.gc.tileInfo.IsOverlappingObject(new Vector2(this.tr.position.x, this.tr.position.y - 0.64f), "ObjectReal", "Counter");
		if (gameObject)
		{
			gameObject.GetComponent<Counter>().SetCounterSprite();
		}
	}

	private void UNetVersion()
	{
	}

	public override bool OnSerialize(global::UnityEngine.Networking.NetworkWriter writer, bool forceAll)
	{
		// Adds no state of its own to the stream; the result is just whether the base class wrote
		// anything.
		bool result = default(bool);
		bool result2 = base.OnSerialize(writer, forceAll);
		return result || result2;
	}

	public override void OnDeserialize(global::UnityEngine.Networking.NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}
}
