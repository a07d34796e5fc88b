/*
 * A large breakable table with a Huge collider that lets bullets through and is not interactable;
 * unlike Table, it is not marked pickUppable. A single hit of 30 or more destroys it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class TableBig : ObjectReal {

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        colliderSize = "Huge";
        noLight = true;

        bulletsCanPass = true;
        Networkinteractable = false;
        NetworkdamageThreshold = 30;
        customShadow = true;


    }


    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Uses only this hit's amount, so two hits of 20 each do not trigger it here.
        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    private void UNetVersion()
    {
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool result = base.OnSerialize(writer, forceAll);
        return result;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
