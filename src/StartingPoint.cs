/*
 * Marks the level's start location. Awake registers it as gc.startingPoint, so if several exist,
 * the last one to wake is kept. It is not interactable, is flagged notRealObject, has a chest
 * money tier of 3, and its damage does not accumulate across hits.
 */
using UnityEngine;
using UnityEngine.Networking;

public class StartingPoint : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;        
        chestMoneyTier = 3;
        this.Networkinteractable = false;
        gc.startingPoint = this;
        notRealObject = true;
        this.damageAccumulates = false;
        this.NetworkdamageThreshold = 30;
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
