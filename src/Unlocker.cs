/*
 * Wall-mounted object that opens an "Items" scrolling menu on interaction and shows itself on the
 * minimap at Start. A single hit of 15 or more destroys it. It adds no synced fields, so its
 * serialization simply defers to the base class.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Unlocker : ObjectReal
{

    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        NetworkdamageThreshold = 15;
    }

    protected override void Start()
    {
        base.Start();

        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        ShowScrollingMenu("Items");
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }
    // ----- low level serialization. auto-generated -----
    private void UNetVersion()
    {
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = false;
        bool flag2 = base.OnSerialize(writer, forceAll);
        return flag || flag2;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
