/*
 * A floor grate that, on the server, alternates 3 s of fire with 3 s off while it stays
 * functional, syncing the phase through state. TurnOn starts the FireCycle coroutine and spawns a
 * standing danger, and TurnOff stops both. Operate spawns a Fire and keeps it in myFire so that
 * StopFire can destroy it.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class FlameGrate : ObjectReal
{
	[SyncVar] public int state;

	/// <summary>
	/// The fire from the most recent Operate. StopFire destroys it.
	/// </summary>
	public Fire myFire;

	protected override void Awake()
	{
		base.Awake ();

		OnFloor = true;
		Networkinteractable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		damageAccumulates = false;
		noInterest = true;
		noLight = true;
		fireProof = true;
		damageAccumulates = false;
		noShadow = true;
	}

	protected override void Start()
	{
		base.Start();

		TurnOn();
	}

	/// <summary>
	/// Restarts the cycle from its firing phase and replaces the danger.
	/// </summary>
	public override void Trap (Agent myAgent)
	{
		base.Trap (myAgent);

		TurnOff();
		TurnOn();
	}

	public override void Interact (Agent agent)
	{
		base.Interact (agent);
	}

	/// <summary>
	/// While inactive, it yields every frame without firing. functional is checked only between
	/// rounds, so a round already under way runs its waits to the end.
	/// </summary>
	IEnumerator FireCycle()
	{
		while(functional)
		{
			if (activeObject)
			{
				Networkstate = 1;
				Operate(null);

				yield return new WaitForSeconds(3);

				Networkstate = 0;
				StopFire();

				yield return new WaitForSeconds(3);
			}
			else
			{
				yield return null;
			}
		}
	}

	public void TurnOn()
	{
		if (gc.serverPlayer)
		{
			// The coroutine is started by name so that StopCoroutine with the same name in TurnOff
			// can stop it.
			StartCoroutine("FireCycle");

			Danger danger = gc.spawnerMain.SpawnDanger(this, "Major", "Normal");
			danger.noFlee = true;
		}
	}

	public void TurnOff()
	{
		if (gc.serverPlayer)
		{
			StopCoroutine("FireCycle");

			danger.DestroyMe(false);
		}
	}

	public void Operate(Agent myAgent)
	{
		myFire = gc.spawnerMain.SpawnFire(this, tr.position);
	}

	public void StopFire()
	{
		if (myFire != null)
		{
			myFire.mustDestroy = true;
			myFire.DestroyMe();
		}
	}

    private void UNetVersion()
    {
    }
    /// <summary>
    /// Uses the same dirty bit, 1024, as the serialize methods below check.
    /// </summary>
    public int Networkstate
    {
        get
        {
            return this.state;
        }
        [param: In]
        set
        {
            base.SetSyncVar<int>(value, ref this.state, 1024u);
        }
    }
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = base.OnSerialize(writer, forceAll);
        if (forceAll)
        {
            writer.WritePackedUInt32((uint)this.state);
            return true;
        }
        bool flag2 = false;
        if ((base.syncVarDirtyBits & 1024u) != 0u)
        {
            if (!flag2)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag2 = true;
            }
            writer.WritePackedUInt32((uint)this.state);
        }
        if (!flag2)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        return flag2 || flag;
    }
    /// <summary>
    /// The reads must match OnSerialize's write order: the mask first, then state when bit 1024 is
    /// set.
    /// </summary>
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
        if (initialState)
        {
            this.state = (int)reader.ReadPackedUInt32();
            return;
        }
        int num = (int)reader.ReadPackedUInt32();
        if ((num & 1024) != 0)
        {
            this.state = (int)reader.ReadPackedUInt32();
        }
    }
}
