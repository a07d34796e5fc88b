/*
 * Resolves contacts for an item through a trigger on a child of that item. OnTriggerStay2D lets a
 * slow item touch an agent, and OnTriggerEnter2D lets a moving item strike another item or a solid
 * object, applying TouchMe, damage, noise, knockback and kill credit. The agent and item paths
 * share objectList, which records colliders already handled so each of those contacts fires once;
 * nothing here clears it. SetRandomWreckage picks a wreckage sprite and removes the item if it
 * lies over a hole.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemHitbox : MonoBehaviour {

    /// <summary>
    /// Found on the parent in Awake, so the hitbox object must be a direct child of an Item.
    /// </summary>
    public Item item;
    /// <summary>
    /// Colliders already resolved by this hitbox, agents and items alike; other hitboxes also
    /// append to it after an item-on-item hit.
    /// </summary>
    public List<GameObject> objectList=new List<GameObject>();

	// Use this for initialization
	void Awake () {
        item = gameObject.transform.parent.GetComponent<Item>();
    }

    void OnTriggerStay2D(Collider2D other) {
        if (item.CompareTag("Item")) {
            // item vs agent
            if (other.CompareTag("AgentSprite")) {
                // Items moving at speed 4 or more pass over agents without touching them.
                if (item.rb.velocity.magnitude<4) {
                    Agent objectHit = other.transform.parent.GetComponent<Agent>();

                    // Checks if the item was just thrown by the agent.
                    if (item.owner!=objectHit || (item.owner==objectHit && item.rb.velocity.magnitude<=1)) {
                        // The agent must also be within .4 of the hitbox centre, not merely
                        // overlapping the trigger.
                        if (!objectHit.dead && !objectHit.ghost && Vector2.Distance(objectHit.tr.position, transform.position)<.4f) {
                            if (!objectList.Contains(other.gameObject)) {
                                objectList.Add(other.gameObject);
                                // The agent is still recorded in objectList, so an agent with this
                                // trait is skipped for good rather than retried.
                                if (!objectHit.statusEffects.hasTrait("DontTriggerFloorHazards")) {
                                    item.TouchMe(objectHit);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (item.CompareTag("Item")) {
            // item(thrown) vs item
            if (other.CompareTag("ItemImage")) {
                // Recording happens before the speed check, so a contact made while this item is
                // at rest is never resolved later.
                if (!objectList.Contains(other.gameObject) && item.invItem.itemType!="NonItem") {
                    objectList.Add(other.gameObject);
                    // Connect the Colliders so the other item won't know trigger with one another again
                    if (item.rb.velocity.magnitude>.001f) {
                        Item objectHit = other.transform.parent.GetComponent<Item>();

                        // Skips the pair if the other item's hitbox already holds this collider.
                        if (!objectHit.itemHitbox.objectList.Contains(other.gameObject)) {
                            // Items from the same non-null source ignore each other; if either
                            // source is null they interact.
                            if ((item.source==objectHit.source && item.source!=null && objectHit.source!=null)==false){
                                // item hit an item
                                if (objectHit.CompareTag("Item")) {
                                    item.TouchMe(objectHit);
                                    objectHit.TouchMe(item);

                                    // Deal damage if either item is on layer 19
                                    if (item.go.layer==19 || objectHit.go.layer==19) {
                                        // Both items damage each other, then one noise spawns at
                                        // volume 1 near the struck item.
                                        objectHit.Damage(item);
                                        item.Damage(objectHit);

                                        item.gc.audioHandler.Play(item, "ItemHitItem");
                                        item.gc.spawnerMain.SpawnNoise(objectHit.FindDamageNoisePos(transform.position), 1, null, null, item.thrower);

                                        // Set thrower for kill credit
                                        if (item.thrower!=null && item.go.layer==19) {
                                            // OwnCheck runs only when startingOwner is nonzero,
                                            // but the thrower is passed on either way, so the
                                            // struck item carries the same thrower afterwards.
                                            if (item.startingOwner!=0) {
                                                item.gc.OwnCheck(item.thrower, objectHit.gameObject, "Normal", 1);
                                            }
                                            objectHit.thrower=item.thrower;
                                        }
                                        else
                                        if (objectHit.thrower!=null && objectHit.go.layer==19) {
                                            if (objectHit.startingOwner!=0) {
                                                objectHit.gc.OwnCheck(objectHit.thrower, item.gameObject, "Normal", 1);
                                            }
                                            item.thrower=objectHit.thrower;
                                        }
                                    }
                                    else {
                                        // With neither item on layer 19 there is no damage, and
                                        // the noise spawns at volume 0.
                                        item.gc.spawnerMain.SpawnNoise(objectHit.FindDamageNoisePos(transform.position), 0, null, null, item.thrower);
                                    }

                                    // Each hitbox is added to the other's list so the pair is not
                                    // resolved again. A struck item on layer 19 knocks this item
                                    // back with its own speed, otherwise this item knocks it back;
                                    // force is speed/4*100, so speed 8 gives 200.
                                    if (objectHit.go.layer==19) {
                                        item.itemHitbox.objectList.Add(objectHit.itemHitbox.gameObject);
                                        objectHit.itemHitbox.objectList.Add(item.itemHitbox.gameObject);
                                        item.movement.KnockBack(objectHit.gameObject, (objectHit.rb.velocity.magnitude/4)*100, objectHit);
                                    }
                                    else {
                                        objectHit.itemHitbox.objectList.Add(item.itemHitbox.gameObject);
                                        item.itemHitbox.objectList.Add(objectHit.itemHitbox.gameObject);
                                        objectHit.movement.KnockBack(item.gameObject, (item.rb.velocity.magnitude/4)*100, item);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // item(thrown) hits object
            else
            if (other.CompareTag("ObjectRealSprite")) {
                ObjectReal objectHit = other.transform.parent.GetComponent<ObjectReal>();

                // The object must be visible, on layer 30 and real; windows are hit even if they
                // let bullets pass. This path does not use objectList, so each new trigger entry
                // counts.
                if (objectHit.spr.GetComponent<MeshRenderer>().enabled && objectHit.gameObject.layer==30 && !objectHit.notRealObject) {
                    if (!objectHit.bulletsCanPass || objectHit.objectName=="Window") {
                        item.TouchMe(objectHit);

                        // Allow item to damage objects
                        if (item.go.layer==19) {
                            objectHit.Damage(item);
                            // The impact sound needs speed above 4, but the noise always spawns at
                            // the object's own hit volume.
                            if (item.rb.velocity.magnitude>4) {
                                item.gc.audioHandler.Play(item, "ItemHitItem");
                            }

                            item.gc.spawnerMain.SpawnNoise(objectHit.FindDamageNoisePos(transform.position), objectHit.noiseHitVol, null, null, item.thrower);

                            // A destroyed or just-damaged object spawns debris turned to the
                            // item's z angle; screen shake and one freeze frame go only to a local
                            // human thrower.
                            if (objectHit.destroying || objectHit.justDamaged) {
                                item.gc.spawnerMain.SpawnParticleEffect("ObjectDestroyed", objectHit.tr.position, item.tr.eulerAngles.z);

                                // Shake the screen for significant damage
                                if (item.thrower!=null && item.thrower.isPlayer>0 && item.thrower.localPlayer) {
                                    item.gc.ScreenShake(.2f,80f,Vector2.zero,item.thrower);
                                    item.gc.FreezeFrames(1);
                                }
                            }

                            // Check to see if object stops item
                            if (!objectHit.bulletsCanPass) {
                                // Damaging the item with no source is how a blocking object stops
                                // it; a window that lets bullets pass leaves it flying.
                                item.Damage(null);
                            }

                            // Kill credit goes to the thrower only when the hit left the object
                            // destroying.
                            if (item.thrower!=null && objectHit.destroying) {
                                item.gc.OwnCheck(item.thrower, other.gameObject, "Normal", 1);
                            }
                        }
                    }
                }
            }
        }
    }

    public void SetRandomWreckage() {
        // Random.Range(0,5) on ints gives 0 to 4, so the sprite name ends in Wreckage1 to
        // Wreckage5 after wallType.
        item.itemImageReal.SetSprite(item.itemImageReal.GetSpriteIdByName(item.wallType+"Wreckage"+(Random.Range(0,5)+1)));

        // The centre and the four points .32 away on each axis are checked in turn; the first that
        // overlaps a hole destroys the item and the rest are skipped.
        Transform newTr = transform;

        // Destroy any wreckage that is over a hole
        if (item.gc.tileInfo.IsOverlapping(newTr.position, "Hole")) {
            DestroyMe();
        }
        else
        if (item.gc.tileInfo.IsOverlapping(new Vector2(newTr.position.x+.32f, newTr.position.y), "Hole")) {
            DestroyMe();
        }
        else
        if (item.gc.tileInfo.IsOverlapping(new Vector2(newTr.position.x-.32f, newTr.position.y), "Hole")) {
            DestroyMe();
        }
        else
        if (item.gc.tileInfo.IsOverlapping(new Vector2(newTr.position.x, newTr.position.y+.32f), "Hole")) {
            DestroyMe();
        }
        else
        if (item.gc.tileInfo.IsOverlapping(new Vector2(newTr.position.x, newTr.position.y-.32f), "Hole")) {
            DestroyMe();
        }
    }

    /// <summary>
    /// Forwards to the parent Item so the whole item, not only this hitbox, is removed.
    /// </summary>
    public void DestroyMe() {
        item.DestroyMe();
    }
}
