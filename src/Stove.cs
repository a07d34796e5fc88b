/*
 * A four-direction stove prop that shifts toward walls and faces away from them. It has no light
 * and cannot be interacted with, but it can be picked up. DamagedObject destroys it when a single
 * hit reaches the threshold of 30.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Stove : ObjectReal
{
    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        // The north shift of 0.4 is twice the east-west shift of 0.2.
        shiftAmountN = .4f;
        shiftAmountEW = .2f;
        noLight = true;
        this.Networkinteractable = false;
        this.pickUppable = true;
        NetworkdamageThreshold = 30;
        customShadow = true;
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Only the current hit is compared, so hits below 30 never trigger destruction here.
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
