/*
 * A static gravestone that can be picked up. It is not interactable, casts a custom shadow and is
 * fire-proof. It breaks once a single hit reaches its damage threshold, which is set to 30 at
 * Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class Gravestone : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        noLight = true;
        Networkinteractable = false;
        NetworkdamageThreshold = 30;
        fireProof = true;
        pickUppable = true;
        customShadow = true;
    }
    public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Each hit is checked on its own, so a 20-damage hit leaves it intact while a 30-damage
        // hit destroys it.
        if (damageAmount >= damageThreshold)
            DestroyMe(damagerObject);
    }
    void UNetVersion()
    {
    }
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = false;
        bool result = base.OnSerialize(writer, forceAll) || flag;
        return result;
    }
    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
