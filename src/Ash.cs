/*
 * Inert residue object: not interactable or mouseable, passable by bullets and melee, fireproof,
 * shadowless, and damage never accumulates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Ash : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        Networkinteractable = false;
        mouseable = false;
        bulletsCanPass = true;
        meleeCanPass = true;
        noLight = true;
        damageAccumulates = false;
        fireProof = true;
        noShadow = true;
    }
}
