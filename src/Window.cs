/*
 * Breakable window set into a wall tile. After level load it tags its tile's wallSide as "Window".
 * A hit below the damage threshold (30) breaks the glass once, and a hit at or above it destroys
 * the window, wall tile included, through SpecialWindowDestroy. Agents can rap on it, making a
 * noise at the companion WindowHelper, or cut it with a WindowCutter in a 2-second operation.
 * Client-side actions are forwarded as object actions for the server to perform.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System;
using System.Collections.Generic;

public class Window : ObjectReal
{
    /// <summary>
    /// On clients, Start finds this in the "WindowHelper" child. Button setup, rapping, breaking
    /// and destruction all dereference it.
    /// </summary>
    public WindowHelper windowHelper;
    /// <summary>
    /// Set by the first sub-threshold hit; later sub-threshold hits change nothing here.
    /// </summary>
    public bool broken;
    /// <summary>
    /// Chooses the broken sprite and which side the break noise is placed on.
    /// </summary>
    public string windowHelperDir;
    public string windowType;
    public bool hitWindowOnce;
    /// <summary>
    /// Any value other than "Wood" makes the window fireproof in Start.
    /// </summary>
    public string wallMaterial;

    protected override void Awake()
    {
        base.Awake();

        bulletsCanPass = true;
        noInterest = true;
        damageAccumulates = false;
        NetworkdamageThreshold = 30;
        windowType = "Normal";
        // Lowered to 1 one frame after the glass breaks (see lowerHitVol).
        noiseHitVol = 2;
        strikeOnHit = true;
        noShadow = true;
        collidersDontDisappear = true;

    }

    protected override void Start()
    {
        base.Start();

        if (!gc.serverPlayer && tr.FindChild("WindowHelper") != null)
        {
            windowHelper = tr.FindChild("WindowHelper").GetComponent<WindowHelper>();
            windowHelper.window = this;
        }

        StartCoroutine(SetWindowAsWall());

        if (wallMaterial != "Wood")
        {
            fireProof = true;
        }

        // East- and west-facing windows get a tall, narrow collider and hitbox; north and south
        // keep their preset sizes.
        if (direction == "E" || direction == "W")
        {
            objectCollider.size = new Vector2(0.32f, 0.84f);
            objectSprite.objectHitbox.size = new Vector2(0.4f, 1.04f);
        }
    }

    public override void Interact(Agent agent)
    {
        base.Interact(agent);

        ShowObjectButtons();
    }

    public override void DetermineButtons()
    {
        base.DetermineButtons();

        // Rapping is offered only when the helper's ObjectSprite is not in the agent's trigger
        // list. buttonsExtra gets an empty entry to stay parallel with buttons.
        if (!interactingAgent.interactionHelper.TriggerList.Contains(windowHelper.tr.FindChild("ObjectSprite").gameObject))
        {
            buttons.Add("RapOnWindow");
            buttonsExtra.Add(string.Empty);
        }

        if (interactingAgent.inventory.HasItem("WindowCutter"))
        {
            buttons.Add("UseWindowCutter");
            // Shows the agent's cutter count, for example " (3)".
            buttonsExtra.Add(" (" + interactingAgent.inventory.FindItem("WindowCutter").invItemCount + ")");
        }
    }

    public override void PressedButton(string buttonText)
    {
        base.PressedButton(buttonText);

        switch (buttonText)
        {
            case "UseItem":
                ShowUseOn("UseItem");
                break;
            case "RapOnWindow":
                RapOnWindow();
                StopInteraction();
                break;
            case "UseWindowCutter":
                // Uses the agent's own cutter; FinishedOperating calls FinishWindowCutter when the
                // 2 seconds complete.
                StartCoroutine(Operating(interactingAgent, interactingAgent.inventory.FindItem("WindowCutter"), 2f, true, "Cutting"));
                break;
            default:
                StopInteraction();
                break;
        }

    }


    public override void ObjectAction(string myAction, string extraString, float extraFloat, Agent causerAgent)
    {
        base.ObjectAction(myAction, extraString, extraFloat, causerAgent);

        if (!noMoreObjectActions)
        {
            switch (myAction)
            {
                case "RapOnWindow":
                    RapOnWindow();
                    break;
                case "FinishWindowCutter":
                    FinishWindowCutter();
                    break;
            }
        }

        noMoreObjectActions = false;
    }

    /// <summary>
    /// On the server, spawns a noise of 2 at the helper tagged "RapOnWindow" and plays the sound at
    /// the interacting agent. A client only forwards the action.
    /// </summary>
    public void RapOnWindow()
    {
        if (gc.serverPlayer)
        {
            Noise noise = gc.spawnerMain.SpawnNoise(windowHelper.tr.position, 2f, windowHelper, "WindowHelper");
            noise.type2 = "RapOnWindow";
            gc.audioHandler.Play(interactingAgent, "RapOnWindow");
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "RapOnWindow");
        }
    }

    public void FinishWindowCutter()
    {
        if (gc.serverPlayer)
        {
            // Set first because SpecialWindowDestroy hands lastHitByAgent to Door.freerAgent and
            // the wall-tile removal.
            lastHitByAgent = operatingAgent;
            // Consumes one cutter, then removes the window with only a quiet 0.5 noise and awards
            // the operating agent skill points.
            operatingAgent.inventory.SubtractFromItemCount(operatingItem, 1);
            SpecialWindowDestroy(operatingAgent);
            gc.spawnerMain.SpawnNoise(tr.position, 0.5f, null, null, operatingAgent);
            gc.OwnCheck(operatingAgent, go, "Normal", 0);
            operatingAgent.skillPoints.AddPoints("RemoveWindowPoints");
        }
        else
        {
            interactingAgent.objectMult.ObjectAction(objectNetID, "FinishWindowCutter");
        }
    }

    /// <summary>
    /// Returns true for a WindowCutter whatever the combine type, but starts cutting only for
    /// "Combine". Other items are refused.
    /// </summary>
    public override bool UseItemOnObject(InvItem item, int slotNum, string combineType, string useOnType)
    {
        if (item.invItemName == "WindowCutter")
        {
            if (combineType == "Combine")
            {
                StartCoroutine(Operating(interactingAgent, item, 2f, true, "Cutting"));
            }

            return true;

        }
        return false;
    }

    public override bool playerHasUsableItem(InvItem myItem)
    {
        if (myItem.invItemName == "WindowCutter")
        {
            return true;
        }
        return false;
    }

    public override void FinishedOperating()
    {

        // Only the cutter has a completion step; other operating items fall through with no
        // effect.
        switch (operatingItem.invItemName)
        {
            case "WindowCutter":
                FinishWindowCutter();
                StopInteraction();
                break;

        }

    }

    /// <summary>
    /// Polls once per frame until gc.loadComplete, then tags the tile once so later code treats the
    /// spot as a window wall.
    /// </summary>
    public IEnumerator SetWindowAsWall()
    {
        while (!gc.loadComplete)
        {
            yield return null;
        }

        TileData tileData = gc.tileInfo.GetTileData(tr.position);
        tileData.wallSide = "Window";
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);

        // A 40-point hit on an intact window spawns shards and then destroys it. On an already
        // broken window it skips the second shard burst, since breaking already spawned one.
        if (damageAmount >= damageThreshold)
        {
            if (!broken)
            {
                SpawnShards(damagerObject);
            }

            SpecialWindowDestroy(damagerObject);
        }
        else
        {
            // A 10-point hit on an intact window breaks it: melee may now pass, and the object
            // agent is removed. A 10-point hit on a broken window does nothing here.
            if (!broken)
            {
                broken = true;
                meleeCanPass = true;
                hitWindowOnce = true;

                RemoveObjectAgent();
                StartCoroutine(JustDamaged());
                
                // The break noise at the helper is spawned only when prisonObject is 0.
                if (prisonObject == 0)
                {
                    gc.spawnerMain.SpawnNoise(windowHelper.tr.position, 2f, windowHelper, "WindowHelper");
                }

                Vector2 position = Vector2.zero;

                // The north and south cases use "WindowBroken" and put a second noise 0.64 below
                // or above. East and west use "WindowBrokenNS" and offset it horizontally.
                switch (windowHelperDir)
                {
                    case "N":
                        spr.SetSprite(spr.GetSpriteIdByName("WindowBroken"));
                        position = new Vector2(tr.position.x, tr.position.y - 0.64f);
                        break;
                    case "S":
                        spr.SetSprite(spr.GetSpriteIdByName("WindowBroken"));
                        position = new Vector2(tr.position.x, tr.position.y + 0.64f);
                        break;
                    case "E":
                        spr.SetSprite(spr.GetSpriteIdByName("WindowBrokenNS"));
                        position = new Vector2(tr.position.x - 0.64f, tr.position.y);
                        break;
                    case "W":
                        spr.SetSprite(spr.GetSpriteIdByName("WindowBrokenNS"));
                        position = new Vector2(tr.position.x + 0.64f, tr.position.y);
                        break;

                    default:
                        break;
                }

                objectSprite.RefreshRenderer();

                gc.spawnerMain.SpawnNoise(position, 1f, null, null);
                gc.audioHandler.Play(this, "WindowDamage");
                SpawnShards(damagerObject);

                // destroying stays true for one frame; lowerHitVol clears it and drops noiseHitVol
                // to 1.
                destroying = true;
                StartCoroutine(lowerHitVol());
            }
        }
    }

    public void SpecialWindowDestroy(PlayfieldObject damagerObject)
    {
        // Publishes the agent credited with the break on Door before the wall tile is removed.
        Door.freerAgent = lastHitByAgent;

        gc.audioHandler.Play(this, "WindowDamage");
        gc.tileInfo.DestroyWallTileAtPosition(tr.position.x, tr.position.y, true, lastHitByAgent);
        gc.tileInfo.ToggleDoorAtPosition(tr.position.x, tr.position.y, true);

        TileData tileData = gc.tileInfo.GetTileData(tr.position);
        // Undoes the "Window" tag from SetWindowAsWall, since the tile is no longer a wall.
        tileData.wallSide = string.Empty;

        // The helper is destroyed before the window itself.
        windowHelper.DestroyMe();
        DestroyMe(damagerObject);
    }

    public IEnumerator lowerHitVol()
    {
        yield return null;
        noiseHitVol = 1;
        destroying = false;
    }

    public void SpawnShards(PlayfieldObject damagerObject)
    {
        // One InvItem is reused for all nine pieces, and its sprite is reloaded before each spawn:
        // pieces 1 to 5, then 2 to 5 again, named from objectName plus "WreckageN".
        InvItem wreckedItem = new InvItem();
        wreckedItem.invItemName = "Wreckage";
        wreckedItem.SetupDetails(false);

        wreckedItem.LoadItemSprite(objectName + "Wreckage1");
        gc.spawnerMain.SpawnWreckage(tr.position, wreckedItem, this, damagerObject, false);

        wreckedItem.LoadItemSprite(objectName + "Wreckage2");
        gc.spawnerMain.SpawnWreckage(tr.position, wreckedItem, this, damagerObject, false);

        wreckedItem.LoadItemSprite(objectName + "Wreckage3");
        gc.spawnerMain.SpawnWreckage(tr.position, wreckedItem, this, damagerObject, false);

        wreckedItem.LoadItemSprite(objectName + "Wreckage4");
        gc.spawnerMain.SpawnWreckage(tr.position, wreckedItem, this, damagerObject, false);

        wreckedItem.LoadItemSprite(objectName + "Wreckage5");
        gc.spawnerMain.SpawnWreckage(tr.position, wreckedItem, this, damagerObject, false);

        wreckedItem.LoadItemSprite(objectName + "Wreckage2");
        gc.spawnerMain.SpawnWreckage(tr.position, wreckedItem, this, damagerObject, false);

        wreckedItem.LoadItemSprite(objectName + "Wreckage3");
        gc.spawnerMain.SpawnWreckage(tr.position, wreckedItem, this, damagerObject, false);

        wreckedItem.LoadItemSprite(objectName + "Wreckage4");
        gc.spawnerMain.SpawnWreckage(tr.position, wreckedItem, this, damagerObject, false);

        wreckedItem.LoadItemSprite(objectName + "Wreckage5");
        gc.spawnerMain.SpawnWreckage(tr.position, wreckedItem, this, damagerObject, false);

    }

    // ----- low level serialization. auto-generated -----
    private void UNetVersion()
    {
    }

    /// <summary>
    /// Window has no synced fields of its own; only the base state is written and read.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = false;
        bool flag2 = base.OnSerialize(writer, forceAll);
        return flag || flag2;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
