/*
 * Treasure chest with money tier 2. Interacting shows its contents and gives the treasure bonus to
 * the interacting agent. A single hit of 30 or more destroys it and gives the bonus to the agent
 * that last hit it instead.
 */
using UnityEngine;
using UnityEngine.Networking;

public class ChestBasic : ObjectReal
{


    protected override void Awake()
    {
        base.Awake();

        shiftTowardWalls = true;
        chestMoneyTier = 2;
        chestReal = true;
        damageThreshold = 30;
        chestType = "Treasure";
        customShadow = true;
         
    }

    protected override void Start()
    {
        base.Start();

        MinimapDisplay();
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        ShowChest();
        TreasureBonus(interactingAgent);
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        if (damageAmount >= damageThreshold)
        {
            DestroyMe(damagerObject);
            // The bonus goes to lastHitByAgent because a destroying hit has no interacting agent.
            TreasureBonus(lastHitByAgent);
        }
    }
}
