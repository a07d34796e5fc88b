/*
 * A readable sign whose text depends on the level and on the shape of the chunk it started in.
 * Awake marks it not to spawn after level 2, and on level 2 Start begins removing the sign in a
 * shape 11 chunk. Interact builds the text from name database entries and shows it as a big image.
 * A single hit of 15 or more destroys it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Sign : ObjectReal
{
    protected override void Awake()
    {
        base.Awake();
        this.NetworkdamageThreshold = 15;
        if (gc.sessionDataBig.curLevel > 2)
        {
            dontSpawn = true;
        }
        pickUppable = true;
        customShadow = true;
    }

    protected override void Start()
    {
        base.Start();        
        if (gc.sessionDataBig.curLevel == 2 && this.startingChunkReal.shape == 11)
        {
            StartCoroutine(RemoveAtStartOfLevel());
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);
        // Stays empty for other chunk shapes, and for shape 10 on levels other than 1 and 2;
        // ShowBigImage is still called with it.
        string description = "";
        if (this.startingChunkReal.shape == 10)
        {
            if (gc.sessionDataBig.curLevel == 1)
            {
                // Solo play with the minimap always on adds the second text; coop or any other
                // minimap setting adds the third.
                if (!gc.coopMode && gc.sessionDataBig.minimapSetting == "AlwaysOn")
                {
                    description = gc.nameDB.GetName("Sign_StartGame", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_StartGame2", "Dialogue");
                }
                else
                {
                    description = gc.nameDB.GetName("Sign_StartGame", "Dialogue") + "\n\n" + gc.nameDB.GetName("Sign_StartGame3", "Dialogue");
                }
            }
            else if (gc.sessionDataBig.curLevel == 2)
            {
                // Joins cop rule entries 1 to 7 and entry 9, one per line.
                description = gc.nameDB.GetName("Sign_CopRules", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules2", "Dialogue") +
                    "\n" + gc.nameDB.GetName("Sign_CopRules3", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules4", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules5", "Dialogue") 
                    + "\n" + gc.nameDB.GetName("Sign_CopRules6", "Dialogue") + "\n" + gc.nameDB.GetName("Sign_CopRules7", "Dialogue")
                    + "\n" + gc.nameDB.GetName("Sign_CopRules9", "Dialogue");
            }
        }
        else if (this.startingChunkReal.shape == 11)
        {
            description = gc.nameDB.GetName("Sign_FirstElevator", "Dialogue");
        }
        ShowBigImage(description, "", null);
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Only the current hit is compared against the threshold of 15.
        if (damageAmount >= this.damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    void UNetVersion()
    {
    }


    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = default(bool);
        bool flag2 = base.OnSerialize(writer, forceAll);
        return flag | flag2;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
