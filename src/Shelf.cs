/*
 * Sets up a tall shelf prop that blocks view and can be picked up, and fits its collider to the
 * shelves next to it. On Start, SetShelfSprite picks a sprite from the facing. For east or west
 * facing it probes one 0.64 step above and below for other shelves, resizes the collider to join
 * them, and schedules ReverseDirection to mirror the sprite against a wall tile. DestroyMe3 reruns
 * SetShelfSprite on the shelves above and below so they recompute their colliders.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class Shelf : ObjectReal
{


    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        this.colliderSize = "Wide";
        this.faceAwayFromWalls = true;
        this.shiftTowardWallsExclusive = true;
        this.Networkinteractable = false;
        this.blocksView = true;
        this.observeDistance = .8f;
        this.noLight = true;
        // North gets the largest shift (0.48) and south the smallest (0.12); east and west share
        // 0.32.
        this.shiftAmountEW = .32f;
        this.shiftAmountN = .48f;
        this.shiftAmountS = .12f;
        // A single hit of 15 or more destroys the shelf through DamagedObject.
        this.NetworkdamageThreshold = 15;
        this.pickUppable = true;
        this.customShadow = true;
    }

    protected override void Start()
    {
        base.Start();
        SetShelfSprite();
    }

    public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
    {
        base.DamagedObject(damagerObject, damageAmount);
        // Only the current hit is compared, so two hits of 10 each never pass this check.
        if (damageAmount >= this.damageThreshold)
        {
            DestroyMe(damagerObject);
        }
    }

    public void SetShelfSprite()
    {
        // East or west facing shelves use the NS sprite, whose collider is stretched along the y
        // axis to meet stacked neighbours.
        if (direction == "E" || direction == "W")
        {
            spr.SetSprite(spr.GetSpriteIdByName("ShelfNS"));

            // Looks for another shelf one 0.64 step above; the inner and else-if checks look
            // below, giving four cases for the collider height.
            if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + .64f)
                                                , "ObjectReal", "Shelf"))
            {
                if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - .64f)
                                                    , "ObjectReal", "Shelf"))
                {
                    // Shelves on both sides: the full 0.64 collider is centred, so the run of
                    // shelves has no gaps.
                    this.objectCollider.offset = new Vector2(0, 0);
                    this.objectCollider.size = new Vector2(.24f, .64f);
                    this.objectSprite.objectHitbox.size = new Vector2(.24f, .64f);
                }
                else
                {
                    // Only a shelf above: a 0.4 tall collider moved up 0.12 spans -0.08 to 0.32,
                    // reaching the upper neighbour.
                    this.objectCollider.offset = new Vector2(0, .12f);
                    this.objectCollider.size = new Vector2(.24f, .4f);
                    this.objectSprite.objectHitbox.size = new Vector2(.24f, .64f);
                }
            }
            else if (gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - .64f)
                                                , "ObjectReal", "Shelf"))
            {
                // Only a shelf below: a 0.38 tall collider moved down 0.13 spans -0.32 to 0.06,
                // reaching the lower neighbour.
                this.objectCollider.offset = new Vector2(0, -.13f);
                this.objectCollider.size = new Vector2(.24f, .38f);
                this.objectSprite.objectHitbox.size = new Vector2(.24f, .64f);
            }
            else
            {
                // Isolated shelf: a 0.16 strip from -0.04 to 0.12; the hitbox stays 0.24 by 0.64
                // in all four cases.
                this.objectCollider.offset = new Vector2(0, .04f);
                this.objectCollider.size = new Vector2(.24f, .16f);
                this.objectSprite.objectHitbox.size = new Vector2(.24f, .64f);
            }

            // Mirroring runs as a coroutine, so the wall check happens 0.1 s later rather than
            // during this call.
            StartCoroutine(ReverseDirection());

        }
        else
        {
            spr.SetSprite(spr.GetSpriteIdByName("ShelfEW"));
        }
        // Applies the newly chosen sprite to the renderer.
        objectSprite.RefreshRenderer();
    }

    IEnumerator ReverseDirection()
    {
        yield return new WaitForSeconds(.1f);
        int xPosition;
        int yPosition;
        // Converts the world position to wall tilemap indices, which then index tileArray.
        gc.tileInfo.tilemapWalls.GetTileAtPosition(new Vector2(transform.position.x, transform.position.y), out xPosition, out yPosition);
        // If this tile has a wall material set, the sprite is flipped horizontally; each shadow
        // that exists is flipped too and nudged by -0.04, 0.04.
        if (gc.tileInfo.tileArray[xPosition, yPosition].wallMaterial != "")
        {
            this.objectSprite.tr.localScale = new Vector3(-1f, 1f, 1f);
            if (objectShadow != null)
            {
                objectShadow.transform.localScale = new Vector3(-1f, 1f, 1f);
                objectShadow.transform.localPosition = new Vector3(-.04f, .04f, 0f);
            }
            if (objectShadowCustom != null)
            {
                objectShadowCustom.transform.localScale = new Vector3(-1f, 1f, 1f);
                objectShadowCustom.transform.localPosition = new Vector3(-.04f, .04f, 0f);
            }
        }
    }

    /// <summary>
    /// Asks the shelf directly above and the one directly below, if found, to rerun SetShelfSprite
    /// so their collider joins are re-evaluated.
    /// </summary>
    public override void DestroyMe3()
    { GameObject testObject = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y + .64f)
                                                                                   , "ObjectReal", "Shelf");
        // Unity's bool conversion on GameObject is false for null, so a missing neighbour is
        // skipped.
        if (testObject)
        {
            testObject.GetComponent<Shelf>().SetShelfSprite();
        }

        testObject = gc.tileInfo.IsOverlappingObject(new Vector2(tr.position.x, tr.position.y - .64f)
                                                    , "ObjectReal", "Shelf");
        if (testObject)
        {
            testObject.GetComponent<Shelf>().SetShelfSprite();
        }
    }

    void UNetVersion()
    {
    }


    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        // Shelf has no sync vars of its own, so this reports only whether the base wrote anything.
        bool flag = default(bool);
        bool flag2 = base.OnSerialize(writer, forceAll);
        return flag | flag2;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
        base.OnDeserialize(reader, initialState);
    }
}
