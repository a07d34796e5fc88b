/*
 * A breakable trash can that works as a chest at money tier 1. It shifts toward walls, is marked
 * to be destroyed if it sits between walls, and can be picked up. Start launches the
 * RemoveIfNextToObject coroutine, interacting opens its chest contents, and a single hit of 5 or
 * more destroys it.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;

public class TrashCan : ObjectReal
{
    private GameObject astar;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        shiftTowardWalls = true;
        destroyIfBetweenWalls = true;
        chestMoneyTier = 1;
        chestReal = true;
        NetworkdamageThreshold = 5;
        pickUppable = true;
        customShadow = true;

    }

    protected override void Start()
    {
        base.Start();

        StartCoroutine(RemoveIfNextToObject());
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        // Opens the chest contents instead of a button menu.
        ShowChest();

    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Only this hit's amount counts, so 4 damage never destroys it here while 5 does.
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
