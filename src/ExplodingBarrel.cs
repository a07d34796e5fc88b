/*
 * A barrel that explodes when destroyed. A single hit of at least 5 damage calls DestroyMe, which
 * keeps the damager so that DestroyMe3 can credit the explosion to it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ExplodingBarrel : ObjectReal
{
	/// <summary>
	/// Set in DestroyMe and read in DestroyMe3; it is null until the barrel is destroyed.
	/// </summary>
	private PlayfieldObject savedDamagerObject;

	public ExplodingBarrel()
	{
	}

	protected override void Awake()
	{
		base.Awake();
		this.shiftTowardWalls = true;
		this.Networkinteractable = false;
		this.NetworkdamageThreshold = 5;
		this.noDestroySound = true;
		this.pickUppable = true;
		this.customShadow = true;
	}

	public override void Interact(Agent agent)
	{
		base.Interact(agent);
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);
		if (damageAmount >= this.damageThreshold)
		{
			this.DestroyMe(damagerObject);
		}
	}

	public override void DestroyMe(PlayfieldObject damagerObject)
	{
		this.savedDamagerObject = damagerObject;
		base.DestroyMe(damagerObject);
	}

	public override void DestroyMe3()
	{
		// Only the server spawns the Normal explosion, at the barrel's position.
		if (this.gc.serverPlayer)
		{
			this.gc.spawnerMain.SpawnExplosion(this.savedDamagerObject, this.tr.position, "Normal");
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
