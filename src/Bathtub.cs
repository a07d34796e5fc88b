/*
 * Wall-shifted bathtub with a custom shadow that cannot be interacted with but can be picked up;
 * any single hit of 30 damage or more destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Bathtub : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        noLight = true;
        shiftTowardWalls = true;
        Networkinteractable = false;
        NetworkdamageThreshold = 30;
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
}
