/*
 * Wall-mounted object shown on the minimap whose interaction opens the "Challenges" scrolling
 * menu. A single hit of 15 or more destroys it, and smaller hits leave it standing.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ChallengeSetter : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();

        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = .2f;
        shiftAmountN = .36f;
        damageThreshold = 15;
    }

    protected override void Start()
    {
        base.Start();

        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        ShowScrollingMenu("Challenges");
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
