/*
 * A wall-hugging electronic jukebox that can be picked up but not interacted with. Disabling it
 * clears its functional flag and removes its light. A single hit reaching 15 damage destroys it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class Jukebox : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        Networkinteractable = false;
        shiftTowardWalls = true;
        NetworkdamageThreshold = 15;
        pickUppable = true;
        customShadow = true;
        electronic = true;
    }
    public override void MakeNonFunctional(PlayfieldObject damagerObject)
    {
        base.MakeNonFunctional(damagerObject);
        // The functional flag is checked after the base call, so the light is removed only if it
        // is still functional at this point, and only once.
        if (functional)
        {
            Networkfunctional = false;
            DestroyLightReal();
        }
    }
    public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // With the threshold set to 15 at Awake, a 15-damage hit destroys the jukebox while a
        // 14-damage hit does not.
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
