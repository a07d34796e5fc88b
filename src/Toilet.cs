/*
 * A wall-facing toilet that shifts toward walls, can be picked up and gives no light. Interacting
 * with it only makes the agent say the "ToiletWontGo" line and then ends the interaction. A single
 * hit of 15 or more destroys it.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Networking;

public class Toilet : ObjectReal
{
    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        noLight = true;
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        shiftAmountEW = 0.2f;
        shiftAmountN = 0.36f;
        NetworkdamageThreshold = 15;
        pickUppable = true;
        customShadow = true;
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        interactingAgent.SayDialogue("ToiletWontGo");
        // Ends the interaction straight away, so using the toilet never opens a menu.
        StopInteraction();
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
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
