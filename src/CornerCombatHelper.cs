/*
 * Sets up a helper object flagged as not real, non-interactive and passable to bullets and melee,
 * then registers it with the game controller.
 */
using UnityEngine;

public class CornerCombatHelper : ObjectReal
{
	protected override void Start()
	{
		base.Start();
		notRealObject = true;
		this.Networkinteractable = false;
		this.mouseable = false;
		this.bulletsCanPass = true;
		this.meleeCanPass = true;
		this.noInterest = true;
		this.NetworkobjectName = "CornerCombatHelper";
		// Post-increment: takes the current shared count as its ID, then advances the count so the
		// next object gets a new key.
		this.objectRealID = this.gc.objectRealCount++;
		this.gc.objectRealDic.Add(this.objectRealID, this);
		this.gc.objectRealList.Add(this);
		this.tr.parent = this.gc.objectRealsNest.transform;
	}

	private void UNetVersion()
	{
	}

	public override bool OnSerialize(global::UnityEngine.Networking.NetworkWriter writer, bool forceAll)
	{
		bool result = default(bool);
		bool result2 = base.OnSerialize(writer, forceAll);
		return result || result2;
	}

	public override void OnDeserialize(global::UnityEngine.Networking.NetworkReader reader, bool initialState)
	{
		base.OnDeserialize(reader, initialState);
	}
}
