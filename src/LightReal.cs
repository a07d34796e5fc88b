/*
 * A networked light that registers itself with the GameController on wake and unregisters on
 * destroy. Its tint and size are UNet SyncVars: setting them through the Network properties marks
 * a dirty bit, OnSerialize writes only the marked fields, and OnDeserialize reads them back in the
 * same order. Start applies any synced value that differs from its default.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class LightReal : NetworkBehaviour {
    public GameController gc;
    public Transform tr;
    public GameObject go;
    public Agent playerAgent;
    public Agent playerAgent2;
    public Light myLight;
    public MeshRenderer myMeshRenderer;
    public int lightRange;
    /// <summary>
    /// Taken from gc.lightRealCount before the increment, so the first light gets 0.
    /// </summary>
    public int lightRealID;
    public Light2D.LightSprite fancyLight;
    public int startingChunk;
    [SyncVar] public Color lightReal2Color;
    [SyncVar] public int lightSize;

	void Awake () {
        gc=GameController.gameController;
        go=gameObject;
        tr=transform;
        playerAgent=gc.playerAgent;
        playerAgent2=gc.playerAgent2;
        myLight=GetComponent<Light>();
        myMeshRenderer=GetComponent<MeshRenderer>();
        lightRealID=gc.lightRealCount++;
        gc.lightRealsList.Add(this);
        try {
            fancyLight = tr.GetComponentInChildren<Light2D.LightSprite>();
        }
        catch {

        }

        // Black and -1 mean unset; Start leaves the light's own colour and scale when it sees
        // them.
        NetworklightReal2Color=Color.black;
        NetworklightSize=-1;
	}

    void Start() {
        // Color and size are synced so other players see the effect
        if (lightReal2Color!=Color.black) {
            fancyLight.Color=lightReal2Color;
        }
        if (lightSize!=-1) {
            // A lightSize of 2 gives a scale of 12 on x and y.
            tr.localScale = new Vector3(lightSize*6,lightSize*6,1);
        }
    }

    void OnDestroy() {
       gc.lightRealsList.Remove(this);
    }

    /// <summary>
    /// Every .2 seconds the mesh is hidden beyond 15 units from playerAgent and shown within;
    /// playerAgent is checked only after each wait.
    /// </summary>
    IEnumerator LightUpWhenClose() {
        do {
            if (Vector2.Distance(tr.position, playerAgent.tr.position)>15) {
               myMeshRenderer.enabled=false;
            }
            else {
               myMeshRenderer.enabled=true;
            }
            yield return new WaitForSeconds(.2f);
        } while (playerAgent!=null);

        yield break;
    }

    void UNetVersion ()
    {
    }

    public Color NetworklightReal2Color
    {
        get {
            return lightReal2Color;
        }
        [param: In]
        set {
            // Dirty bit 1 stands for the colour; the size uses bit 2.
            SetSyncVar<Color>(value, ref lightReal2Color, 1u);
        }
    }

    public int NetworklightSize
    {
        get {
            return lightSize;
        }
        [param: In]
        set {
            SetSyncVar<int>(value, ref lightSize, 2u);
        }
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        if (forceAll)
        {
            writer.Write(lightReal2Color);
            writer.WritePackedUInt32((uint)lightSize);
            return true;
        }
        bool flag = false;
        if ((base.syncVarDirtyBits & 1u) != 0u)
        {
            if (!flag)
            {
                // The dirty mask is written once, before the first changed field; with nothing
                // dirty it is still written and false is returned.
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.Write(lightReal2Color);
        }
        if ((base.syncVarDirtyBits & 2u) != 0u)
        {
            if (!flag)
            {
                writer.WritePackedUInt32(base.syncVarDirtyBits);
                flag = true;
            }
            writer.WritePackedUInt32((uint)lightSize);
        }
        if (!flag)
        {
            writer.WritePackedUInt32(base.syncVarDirtyBits);
        }
        return flag;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        if (initialState)
        {
            // Reads must follow the write order: colour, then size.
            lightReal2Color = reader.ReadColor();
            lightSize = (int)reader.ReadPackedUInt32();
            return;
        }
        // The mask written by OnSerialize selects which fields follow.
        int num = (int)reader.ReadPackedUInt32();
        if ((num & 1) != 0)
        {
            lightReal2Color = reader.ReadColor();
        }
        if ((num & 2) != 0)
        {
            lightSize = (int)reader.ReadPackedUInt32();
        }
    }
}
