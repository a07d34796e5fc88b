/*
 * A burning barrel that can be picked up, carries a fire particle effect and light from the moment
 * it wakes, and leaves a fire where it is destroyed.
 */
using UnityEngine;
using UnityEngine.Networking;

public class FlamingBarrel : ObjectReal
{
    private PlayfieldObject savedDamagerObject;

	protected override void Awake()
	{
		base.Awake ();

		// Set through the synced setter. With a threshold of 5, any single hit of 5 or more
		// destroys the barrel.
		NetworkdamageThreshold = 5;
		Networkinteractable = false;

		//Spawn Particle effect
		Vector3 effectPosition = new Vector3(tr.position.x, tr.position.y + 0.24f, tr.position.z);
		attachedParticleEffect = gc.spawnerMain.SpawnParticleEffect("FireBarrel", effectPosition, 0).GetComponent<ParticleEffect>();
		attachedParticleEffect.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		myParticleSystem = attachedParticleEffect.GetComponent<ParticleSystem>();

		gc.spawnerMain.SpawnLightTemp(tr.position, this, "Fire");
		noLight = true;

		fireProof = true;
		pickUppable = true;
		customShadow = true;
	}

	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (damageAmount >= damageThreshold)
		{
            DestroyMe(damagerObject);
		}
	}

    public override void DestroyMe(PlayfieldObject damagerObject)
    {
        savedDamagerObject = damagerObject;
        base.DestroyMe(damagerObject);
    }

	/// <summary>
	/// The fire is credited to tossedBy, not to the object that did the damage.
	/// </summary>
	public override void DestroyMe3()
	{
        //Just spawn the fire always
		gc.spawnerMain.SpawnFire(tossedBy, tr.position);
    }


    private void UNetVersion()
    {
    }
    /// <summary>
    /// Adds no synced fields, so serialization passes straight to the base.
    /// </summary>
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
