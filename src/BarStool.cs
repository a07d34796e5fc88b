/*
 * Plain stool: not interactable, bullets pass through it, it can be picked up, and any single hit
 * of 5 damage or more destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class BarStool : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        noLight = true;
        bulletsCanPass = true;
        Networkinteractable = false;
        NetworkdamageThreshold = 5;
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
