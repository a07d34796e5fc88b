/*
 * Decides whether a bullet's trigger collider has struck something that should end the bullet.
 * Awake links to the parent Bullet and reuses its game controller. Every enter or stay contact
 * runs CollideWithWall, which ignores fake-destroyed bullets, lets GhostBlaster pass walls, and
 * tests objects only for LeafBlower. A confirmed hit plays the bullet's hit effect, spawns fire
 * for Fire bullets, then destroys the bullet.
 */
using UnityEngine;
using System;

public class BulletCollider : MonoBehaviour {
    [NonSerialized] public GameController gc;

    [NonSerialized] public Bullet myBullet;

    void Awake() {
        // The collider must sit directly under a Bullet, since the next line reads gc through
        // myBullet.
        myBullet = transform.parent.GetComponent<Bullet>();
        gc = myBullet.gc;
    }

    void OnTriggerEnter2D(Collider2D other) {
        CollideWithWall(other);
    }

    /// <summary>
    /// Stay contacts repeat the check on every physics step while the overlap lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D other) {
        CollideWithWall(other);
    }

    public void CollideWithWall(Collider2D other) {
        if (!myBullet.fakeDestroyed) {
            if ((other.CompareTag("Wall") && myBullet.bulletType != "GhostBlaster") || (other.CompareTag("ObjectRealSprite") && myBullet.bulletType == "LeafBlower")) {
                bool hitObject = true;

                //hitting walls
                if (other.transform.position.y > myBullet.tr.position.y && other.name.Contains("Front")) {
                    hitObject = false;
                }

                // For LeafBlower, view-blocking objects stop it, but open doors and broken windows
                // let it pass.
                if (myBullet.bulletType == "LeafBlower" && other.CompareTag("ObjectRealSprite")) {
                    ObjectReal myObj = other.GetComponent<ObjectSprite>().objectReal;

                    //hmm does hitting a window pass? no?
                    if (myObj.blocksView) {
                        hitObject = true;
                    } else {
                        hitObject = false;
                    }

                    //hitting an open door lolol
                    if (myObj.objectName == "Door") {
                        Door myDoor = (Door)myObj;
                        if (myDoor.open) {
                            hitObject = false;
                        } else {
                            hitObject = true;
                        }
                        //hitting a broken window lol
                    } else if (myObj.objectName == "Window") {
                        Window myWindow = (Window)myObj;
                        if (myWindow.broken) {
                            hitObject = false;
                        } else {
                            hitObject = true;
                        }
                    }
                }

                if (hitObject) {

                    myBullet.BulletHitEffect(other.gameObject);

                    if (myBullet.bulletType == "Fire") {
                        gc.spawnerMain.SpawnFire(myBullet, other.gameObject);
                        TileData myTileData = gc.tileInfo.GetTileData(other.transform.position);
                    }

                    // DestroyMe runs last, after the hit effect has used the bullet's position and
                    // rotation.
                    myBullet.DestroyMe();

                }
            }
        }
    }
}
