/*
 * Lets the server choose a non-player agent to close an open door behind it. When a qualifying
 * agent leaves this helper's trigger, it is stored on the door's DoorHelper2, which does the
 * closing. Start keeps the helper out of play as a real object.
 */
using UnityEngine;
using UnityEngine.Networking;

public class DoorHelper : ObjectReal
{
	public Door door;

	public DoorHelper()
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

	private void OnTriggerExit2D(Collider2D other)
	{
		if (other.CompareTag("Agent"))
		{
			Agent component = other.GetComponent<Agent>();
			// Every test must pass: server only, a pathing non-player with no job, warning or
			// Battle goal, and an open door off cooldown that the agent can no longer see. The
			// agent must also own the door in its own starting chunk, or have Flee as its goal.
			if (this.gc.serverPlayer && component.isPlayer == 0 && component.pathing == 1 && component.job == string.Empty && component.canWarn == null && component.mostRecentGoal != "Battle" && this.door != null && this.door.doorCooldown <= 0f && this.door.open && !component.movement.HasLOSPositionNormal(this.door.tr.position) && ((this.door.owner == component.ownerID && this.door.startingChunk == component.startingChunk) || component.mostRecentGoal == "Flee"))
			{
				DoorHelper2 component2 = this.door.doorHelper2.GetComponent<DoorHelper2>();
				// The first agent stored is kept until DoorHelper2 clears it.
				if (component2.tryToCloseDoorAgent == null)
				{
					component2.tryToCloseDoorAgent = component;
				}
			}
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
