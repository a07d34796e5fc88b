/*
 * Furniture that bullets pass through and that can be picked up but not interacted with. A single
 * hit of at least 30 destroys it, or at least 5 for objects whose name contains "Chair2".
 */
using UnityEngine;
using UnityEngine.Networking;

public class Chair : ObjectReal
{


    protected override void Awake()
    {
        base.Awake();

        noLight = true;
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        bulletsCanPass = true;
        interactable = false;
        damageThreshold = 30;
        pickUppable = true;
        customShadow = true;
    }

    protected override void Start()
    {
        base.Start();

        // Start runs after Awake, so this replaces the 30 set there.
        if (gameObject.name.Contains("Chair2"))
        {
            damageThreshold = 5;
        }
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
