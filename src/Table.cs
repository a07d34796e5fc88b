/*
 * A breakable table that can be picked up, lets bullets through, casts a custom shadow and gives
 * no light; DamagedObject destroys it on any single hit of at least 30.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;

public class Table : ObjectReal {

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        noLight = true;

        bulletsCanPass = true;
        Networkinteractable = false;
        pickUppable = true;
        NetworkdamageThreshold = 30;
        customShadow = true;



    }


    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Compares only this hit's damageAmount, so 29 damage never destroys it here while 30
        // does.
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
