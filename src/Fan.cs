/*
 * A fixed fan hazard. Start registers a Major danger for it. Any agent it collides with is damaged
 * by the fan and knocked back with force 50. A single hit of 30 or more destroys it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Fan : ObjectReal
{
	public Fan()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.shiftTowardWalls = true;
		this.Networkinteractable = false;
		this.hazardType = "NoFlee";
		this.NetworkhazardDamage = 5;
		this.NetworkdamageThreshold = 30;
	}

	protected override void Start()
	{
		base.Start();
		this.gc.spawnerMain.SpawnDanger(this, "Major", "Normal");
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	public override void ObjectCollide(PlayfieldObject collidingObject, bool isTrigger)
	{
		base.ObjectCollide(collidingObject, isTrigger);
		if (collidingObject.CompareTag("Agent"))
		{
			Agent component = (Agent)collidingObject;
			// Unlike FanMoving, this damages every colliding agent, including object agents.
			component.Damage(this);
			component.movement.KnockBack(base.gameObject, 50f, this);
		}
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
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
