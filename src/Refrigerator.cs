/*
 * A refrigerator chest that can be looted up close or, after a remote hack, set running so it
 * slides in its facing direction and smashes what it hits. Far interaction runs a "Hacking"
 * operation, FinishedOperating then shows the buttons, and the "RefrigeratorRun" button calls
 * RefrigeratorRun. On a client that call only forwards the action, and the server's ObjectAction
 * runs it again through the server branch, which sets the synced running flag. Update then moves
 * the object each frame while it runs, and the collision callbacks route through MyCollision once
 * movingObject is set.
 */
using UnityEngine;
using UnityEngine.Networking;

[NetworkSettings (channel = 0, sendInterval = 0.09f)]
public class Refrigerator : ObjectReal {
    /// <summary>
    /// Synced from the server; Update moves the object only while this is true and the object is
    /// not destroyed.
    /// </summary>
    [SyncVar] bool running = false;
    /// <summary>
    /// Seconds spent moving, added in Update; MyCollision ignores walls and other real objects
    /// until this passes 0.1, so contact at the starting spot does not end the run.
    /// </summary>
    float timeRunning;
    /// <summary>
    /// Set on the server when the run starts and passed as the destroyer when the refrigerator
    /// wrecks itself.
    /// </summary>
    Agent causerAgent;

    protected override void Awake () {
        base.Awake ();
        shiftTowardWalls = true;
        faceAwayFromWalls = true;
        fourDirection = true;
        chestMoneyTier = 1;
        chestReal = true;
        noLight = true;
        shiftAmountN = 0.36f;
        shiftAmountEW = 0.2f;
        damageThreshold = 30;
        chestType = "Steal";
        hackable = true;
        pickUppable = true;
        customShadow = true;
        electronic = true;
    }

    public override void Interact (Agent agent) {
        base.Interact (agent);
        ShowChest ();
    }

    public override void InteractFar (Agent agent) {
        base.InteractFar (agent);
        // Only an unbroken refrigerator can be hacked; FinishedOperating picks up when the
        // operation ends.
        if (!isBroken ())
            StartCoroutine (Operating (interactingAgent, interactingAgent.interactingUsingItem, 2, false, "Hacking"));
    }

    public override void MakeNonFunctional (PlayfieldObject damagerObject) {
        base.MakeNonFunctional (damagerObject);
        if (functional)
            functional = false;
    }

    public override void FinishedOperating () {
        // Only a remote interaction goes on to the button list; a close one has already opened the
        // chest in Interact.
        if (interactingAgent.interactionHelper.interactingFar)
            ShowObjectButtons ();
    }

    public override void DetermineButtons () {
        base.DetermineButtons ();
        buttons.Add ("RefrigeratorRun");
    }

    public override void PressedButton (string buttonText) {
        base.PressedButton (buttonText);
        switch (buttonText) {
            case "RefrigeratorRun":
                RefrigeratorRun ();
                StopInteraction ();
                break;
            default:
                StopInteraction ();
                break;
        }
    }

    public override void ObjectAction (string myAction, string extraString, float extraFloat, Agent causerAgent) {
        base.ObjectAction (myAction, extraString, extraFloat, causerAgent);
        // Applies run requests that clients forward from RefrigeratorRun; noMoreObjectActions is
        // cleared after every call, so it can only suppress the action for the current one.
        if (!noMoreObjectActions) {
            switch (myAction) {
                case "RefrigeratorRun":
                    RefrigeratorRun ();
                    break;
            }
        }
        noMoreObjectActions = false;
    }

    public void RefrigeratorRun () {
        // The server turns the object into a moving trigger with hazardDamage 5 and no broken
        // sprite, while a client only blocks interaction locally and asks the server to do the
        // rest.
        if (gc.serverPlayer) {
            causerAgent = interactingAgent;
            interactable = false;
            hackable = false;
            hazardDamage = 5;
            damageThreshold = 30;
            movingObject = true;
            go.isStatic = false;
            // A trigger collider lets it pass into things, so the collision callbacks decide the
            // outcome instead of physics stopping it.
            objectCollider.isTrigger = true;
            go.layer = 23;
            noBrokenSprite = true;
            running = true;
        } else {
            interactable = false;
            hackable = false;
            interactingAgent.objectMult.ObjectAction (objectNetID, "RefrigeratorRun");
        }
    }

    public override void ObjectCollide (PlayfieldObject collidingObject, bool isTrigger) {
        base.ObjectCollide (collidingObject, isTrigger);
        if (movingObject)
            MyCollision (collidingObject);
    }

    public override void ObjectCollideWall (GameObject collidingObject, bool isTrigger) {
        base.ObjectCollideWall (collidingObject, isTrigger);
        if (movingObject)
            MyCollision (null);
    }


    /// <summary>
    /// A null collider means a wall, and after the first 0.1 seconds the refrigerator stops and
    /// destroys itself. Floor objects get the collision passed on to them. Other real objects are
    /// smashed unless they cannot be destroyed or are sturdy, in which case the refrigerator breaks
    /// instead. Items and agents that are not object agents are damaged and knocked back with force
    /// 200 at any time, even in the first 0.1 seconds.
    /// </summary>
    public void MyCollision (PlayfieldObject collidingObject) {
        if (collidingObject == null) {
            if (timeRunning > 0.1f) {
                running = false;
                DestroyMeGeneric (this, causerAgent);
            }
        } else if (collidingObject.CompareTag ("ObjectReal")) {
            bool crankDestroy = true;
            ObjectReal dObject = (ObjectReal)collidingObject;
            if (!dObject.notRealObject && timeRunning > 0.1f) {
                if (dObject.OnFloor) {
                    dObject.ObjectCollide (this, false);
                } else {
                    if (dObject.cantBeDestroyed)
                        crankDestroy = false;
                    else if (dObject.damageThreshold >= 30 && !dObject.damageAccumulates && collidingObject.objectName != "Window")
                        crankDestroy = false;
                    if (crankDestroy) {
                        dObject.DestroyMeGeneric (this, null);
                    } else {
                        running = false;
                        DestroyMeGeneric (this, causerAgent);
                    }
                }
            }
        } else if (collidingObject.CompareTag ("Item")) {
            Item item = (Item)collidingObject;
            item.Damage (this);
            item.movement.KnockBack (gameObject, 200, this);
            gc.audioHandler.Play (item, "BulletHitWall");
        } else if (collidingObject.CompareTag ("Agent")) {
            Agent agent = (Agent)collidingObject;
            if (!agent.objectAgent) {
                agent.Damage (this);
                agent.movement.KnockBack (gameObject, 200, this);
                gc.audioHandler.Play (agent, "Punch");
            }
        }
    }

    public override void DamagedObject (PlayfieldObject damagerObject, float damageAmount) {
        base.DamagedObject (damagerObject, damageAmount);
        // A single hit of at least damageThreshold (30, set both in Awake and in RefrigeratorRun)
        // destroys it; a hit of 29 does not.
        if (damageAmount >= damageThreshold)
            DestroyMe (damagerObject);
    }

    void Update () {
        if (running && !destroyed) {
            // An unrecognised direction leaves the vector at zero, so the object stays put while
            // timeRunning still grows.
            Vector2 direction2 = new Vector2 (0, 0);
            switch (direction) {
                case "N":
                    direction2 += Vector2.up;
                    break;
                case "S":
                    direction2 -= Vector2.up;
                    break;
                case "E":
                    direction2 += Vector2.right;
                    break;
                case "W":
                    direction2 -= Vector2.right;
                    break;
                default:
                    break;
            }
            // The speed is 6 units per second whatever the frame rate.
            tr.Translate (direction2 * Time.deltaTime * 6);
            // Depth follows height as z = -2 + y / 1000, so at y = 10 the z is -1.99.
            tr.position = new Vector3 (tr.position.x, tr.position.y, -2 + tr.position.y * 100 / 100000f);
            timeRunning += Time.deltaTime;
        }
    }
}
