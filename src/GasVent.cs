/*
 * A floor vent that releases gas when trapped. Once started, RemoveIfNoAirConditioner waits for
 * loading to finish and removes the vent if its chunk has no air conditioner or computer. Trap
 * adds "Poisoned" to contents and calls Operate, which spawns a Gas carrying those contents and
 * the syringe.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class GasVent : ObjectReal
{
	public bool releasedGas;

	public InvItem syringe;

	/// <summary>
	/// Passed to every SpawnGas call. Trap appends "Poisoned" each time it runs, so repeated traps
	/// add repeated entries.
	/// </summary>
	public List<string> contents = new List<string>();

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
		syringe = null;
	}

	/// <summary>
	/// One AirConditioner or Computer anywhere in the same startingChunk is enough to keep the
	/// vent. Otherwise the vent is removed from the playfield dictionary, the object dictionary and
	/// the object list before its GameObject is destroyed.
	/// </summary>
	protected IEnumerator RemoveIfNoAirConditioner()
	{
		//Wait for everything to load
		do
		{
			yield return null;
		}
		while (!gc.loadComplete);

		bool mustRemove = true;

		for(int i = 0; i < gc.objectRealList.Count; i++)
		{
			if (gc.objectRealList[i].startingChunk == startingChunk)
			{
				//Don't destroy, if there is an air conditioning unit here
				if (gc.objectRealList[i].objectName == "AirConditioner" || gc.objectRealList[i].objectName == "Computer")
				{
					mustRemove = false;
				}
			}
		}

		if (mustRemove)
		{
			RemoveAgentInterests();

			gc.playfieldObjectDic.Remove(UID);
			gc.objectRealDic.Remove(objectRealID);
			gc.objectRealList.Remove(this);

			Destroy(gameObject);
		}
	}

	public override void Trap(Agent myAgent)
	{
		base.Trap(myAgent);

		contents.Add("Poisoned");

		releasedGas = true;
		Operate(myAgent);
	}

	public override void Interact (Agent agent)
	{
		base.Interact (agent);
	}

	public void Operate(Agent myAgent)
	{
		// Each call spawns a new Gas at the vent, using the current contents and the agent that
		// triggered it.
		Gas gas = gc.spawnerMain.SpawnGas(this, tr.position, contents, myAgent);

		//Grab the infection from the syringe
		gas.syringe = syringe;

		gc.audioHandler.Play(this, "GasSpawn");
	}

    private void UNetVersion()
    {
    }
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = base.OnSerialize(writer, forceAll);
        return flag;
    }
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
