/*
 * A lamp that can be picked up and is not interactable. Under full lighting it spawns its own
 * light, and a single hit of 30 or more destroys it. Spilling starts disabled and is enabled at
 * destruction only when the last agent to hit it carries a CubeOfLampey.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class Lamp : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        noLight = true;
        Networkinteractable = false;
        chestMoneyTier = 1;
        NetworkdamageThreshold = 30;
        canSpill = false;
        colliderSize = "Long";
        pickUppable = true;
        customShadow = true;
    }
    protected override void Start()
    {
        base.Start ();
        // The light is created only when the lighting type is "Full", and is raised 0.24 units
        // above the lamp's position.
        if (gc.lightingType == "Full")
        {
            LightTemp lightTemp = gc.spawnerMain.SpawnLightTemp(transform.position, this, "Lamp");
            lightTemp.transform.position = new Vector3(lightTemp.transform.position.x, lightTemp.transform.position.y + 0.24f, lightTemp.transform.position.z);
        }
    }
    public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        if (damageAmount >= damageThreshold)
            DestroyMe(damagerObject);
    }
    public override void DestroyMe (PlayfieldObject damagerObject)
    {
        // The flag is set before the base DestroyMe runs so that the destruction sees it. Without
        // a last hitter, or without the item, spilling stays disabled as set in Awake.
        if (lastHitByAgent != null && lastHitByAgent.inventory.HasItem("CubeOfLampey"))
            canSpill = true;
        base.DestroyMe(damagerObject);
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
