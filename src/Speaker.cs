/*
 * A speaker prop with no light that players cannot interact with but can pick up. Being
 * electronic, it can be made non-functional, which clears the synced functional flag and destroys
 * its light. A single hit of 15 or more destroys it outright.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Speaker : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        noLight = true;
        shiftTowardWalls = true;
        this.Networkinteractable = false;
        pickUppable = true;
        NetworkdamageThreshold = 15;
        customShadow = true;
        electronic = true;
    }

    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // Acts only while still functional, so a repeat call does nothing more here.
        if (functional)
        {
            this.Networkfunctional = false;
            DestroyLightReal();
        }
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= this.damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    void UNetVersion()
    {
    }


    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = default(bool);
        bool flag2 = base.OnSerialize(writer, forceAll);
        return flag | flag2;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
