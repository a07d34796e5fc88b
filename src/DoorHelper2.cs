/*
 * Handles agents inside a door's second trigger and carries out the closes that DoorHelper
 * requests. Entering an open door makes a noise in some cases. Staying while the door's cooldown
 * is zero passes walking agents to the door's collision handling and cancels a pending close for
 * that agent. LateUpdate starts CloseDoorNextFrame while a close is pending, and that coroutine
 * closes the door for the stored agent after 0.05 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class DoorHelper2 : ObjectReal
{
	public Door door;

	public Agent tryToCloseDoorAgent;

	public DoorHelper2()
	{
	}

	protected override void Start()
	{
		base.Start();
		this.notRealObject = true;
		this.Networkinteractable = false;
		this.mouseable = false;
		this.bulletsCanPass = true;
		this.meleeCanPass = true;
		this.noInterest = true;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Agent") && this.door.open)
		{
			Agent component = other.GetComponent<Agent>();
			if (!component.invisible && !component.ghost)
			{
				// Offsets depend on the door's direction. For "S" the agent's point moves up by
				// 0.26 and the noise point sits 0.26 below the helper. An unknown direction leaves
				// all three offsets at zero.
				float num = 0f;
				float num2 = 0f;
				float num3 = 0f;
				if (this.door.direction == "N")
				{
					num2 = 0f;
					num3 = -0.26f;
				}
				else if (this.door.direction == "S")
				{
					num2 = -0.26f;
					num3 = 0.26f;
				}
				else if (this.door.direction == "E")
				{
					num = -0.14f;
				}
				else if (this.door.direction == "W")
				{
					num = 0.14f;
				}
				Vector3 position = new Vector3(component.tr.position.x + num, component.tr.position.y + num3, component.tr.position.z);
				Vector3 position2 = new Vector3(this.tr.position.x + num, this.tr.position.y + num2, this.tr.position.z);
				TileData tileData = this.gc.tileInfo.GetTileData(position);
				// Noise spawns only if the tile at the offset agent point has a different owner
				// from this helper, or the door was locked.
				if (tileData.owner != this.owner || this.door.wasLocked)
				{
					this.gc.spawnerMain.SpawnNoise(position2, 0.2f, null, null, component);
				}
			}
		}
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		if (other.CompareTag("Agent") && this.door.doorCooldown <= 0f)
		{
			Agent component = other.GetComponent<Agent>();
			if (component.walking)
			{
				this.door.ObjectCollide(component, false);
			}
			// If the stored agent is still standing here, the close is cancelled, so the door is
			// not closed while it stays.
			if (this.tryToCloseDoorAgent != null && this.tryToCloseDoorAgent == component)
			{
				this.tryToCloseDoorAgent = null;
			}
		}
	}

	private void Update()
	{
	}

	private IEnumerator CloseDoorNextFrame()
	{
		yield return new WaitForSeconds(0.05f);
		if (this.tryToCloseDoorAgent != null)
		{
			// The cooldown set here also blocks OnTriggerStay and DoorHelper's nomination while it
			// is above zero.
			this.door.doorCooldown = 0.25f;
			this.door.CloseDoor(this.tryToCloseDoorAgent);
			this.tryToCloseDoorAgent = null;
		}
		yield break;
	}

	protected override void LateUpdate()
	{
		// Each LateUpdate while an agent is set starts another coroutine. The first one to finish
		// clears the field, so later ones skip the close unless a new agent was set.
		if (this.tryToCloseDoorAgent != null)
		{
			base.StartCoroutine(this.CloseDoorNextFrame());
		}
		else
		{
			this.tryToCloseDoorAgent = null;
		}
	}

	private void UNetVersion()
	{
	}

	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		bool result = false;
		bool result2 = base.OnSerialize(writer, forceAll);
		return result || result2;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}
}
