using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public partial class ObjectMult : NetworkBehaviour {

    /// <summary>
    /// Filled in Awake from the controller's static instance and from sibling components.
    /// GetComponent leaves a field null when the component is absent, and nearly every method below
    /// reads agent.
    /// </summary>
    GameController gc;
    PlayfieldObject playfieldObject;
    Agent agent;
    ObjectReal objectReal;
    Item item;

    /// <summary>
    /// SyncVars are written on the server and replicated to every client.
    /// </summary>
    [SyncVar] public string equippedWeapon;
    [SyncVar] public string equippedArmor;
    [SyncVar] public string equippedArmorHead;

    [SyncVar] public NetworkInstanceId opponentID;
    /// <summary>
    /// Not synced, so each peer keeps its own value.
    /// </summary>
    public NetworkInstanceId previousOpponentID;

    void Awake() {
        gc = GameController.gameController;
        playfieldObject = GetComponent<PlayfieldObject>();
        agent = GetComponent<Agent>();
        objectReal = GetComponent<ObjectReal>();
        item = GetComponent<Item>();
    }

    /// <summary>
    /// Gives the agent's network ID only on a non-host peer in multiplayer that controls this agent
    /// locally, and NetworkInstanceId.Invalid otherwise. Callers can therefore tell
    /// client-originated actions apart by comparing with Invalid.
    /// </summary>
    public NetworkInstanceId IsFromClient() {
        bool fromClient = false;
        if (gc.multiplayerMode && !gc.serverPlayer && agent.localPlayer) {
            fromClient = true;
        }
        if (fromClient) {
            return agent.objectNetID;
        } else {
            return NetworkInstanceId.Invalid;
        }
    }

    public void TempDisableNetworkTransform(PlayfieldObject myObject) {
    }

    /// <summary>
    /// Waits 0.2 seconds and then turns the NetworkTransform back on. myObject must carry a
    /// NetworkTransform or the lookup yields null.
    /// </summary>
    IEnumerator TempDisableNetworkTransform2(PlayfieldObject myObject) {
        yield return new WaitForSeconds(0.2f);
        myObject.GetComponent<NetworkTransform>().enabled = true;
    }

    /// <summary>
    /// Edge-triggered: a command goes out only when walking differs from previousWalking, so a held
    /// walk costs one message per transition rather than one per frame. The host never sends,
    /// because the server owns the value.
    /// </summary>
    void ProvideWalkingToServer() {
        if (!gc.serverPlayer && agent.localPlayer) {
            if (agent.walking && !agent.previousWalking) {
                CallCmdProvideWalkingToServer(true);
                agent.previousWalking = true;
            } else if (!agent.walking && agent.previousWalking) {
                CallCmdProvideWalkingToServer(false);
                agent.previousWalking = false;
            }
        }
    }

    /// <summary>
    /// Runs on the server with the flag sent by the owning client.
    /// </summary>
    [Command]
    void CmdProvideWalkingToServer(bool isWalking) {
        agent.Networkwalking = isWalking;
    }

    /// <summary>
    /// Both the exact-inequality check and the angle threshold must pass. previousRotation is
    /// updated only when a value is sent or written, so small turns add up until they exceed
    /// rotationThreshold measured from the last synced rotation.
    /// </summary>
    void ProvideRotationToServer() {
        if (agent.previousRotation != agent.tr.rotation && Quaternion.Angle(agent.tr.rotation, agent.previousRotation) > agent.rotationThreshold) {
            if (!gc.serverPlayer && agent.localPlayer) {
                agent.previousRotation = agent.tr.rotation;
                // Only the z Euler angle is sent, cut to an int; for example, 45.9 degrees becomes
                // 45.
                CallCmdProvideRotationToServer((int)agent.tr.eulerAngles.z);
            } else if (gc.serverPlayer) {
                // On the host, only its own agent and agents with isPlayer == 0 are written
                // directly; other clients' agents get their rotation through
                // CmdProvideRotationToServer.
                if (agent.localPlayer || agent.isPlayer == 0) {
                    agent.NetworksyncRotation = (int)agent.tr.eulerAngles.z;
                    agent.previousRotation = agent.tr.rotation;
                }
            }
        }

        // The influence angle is a byte and is sent on any change at all, with no threshold, and
        // only by a non-host local player.
        if (agent.previousInfluenceAngle != agent.influenceAngle && !gc.serverPlayer && agent.localPlayer) {
            agent.previousInfluenceAngle = agent.influenceAngle;
            CallCmdProvideInfluenceAngleToServer(agent.influenceAngle);
        }
    }

    [Command]
    void CmdProvideRotationToServer(int myRotation) {
        agent.NetworksyncRotation = myRotation;
    }

    [Command]
    void CmdProvideInfluenceAngleToServer(byte myInfluence) {
        agent.NetworkinfluenceAngle = myInfluence;
    }

    /// <summary>
    /// Does nothing outside multiplayer. An object target is sent by network ID, and otherwise a
    /// world point is derived.
    /// </summary>
    public void MultAttackMelee(PlayfieldObject aimObject, bool specialAbility) {
        if (gc.multiplayerMode) {
            if (aimObject != null) {
                if (gc.serverPlayer) {
                    CallRpcAttackMeleeObject(aimObject.objectNetID, specialAbility);
                } else {
                    CallCmdAttackMeleeObject(aimObject.objectNetID, specialAbility);
                }
            } else {
                // Moves the melee container 10 units along its parent-space x axis, reads the
                // world position, then restores it within the same frame. For example, if the
                // parent has no rotation or scale, a container at local (2,3) gives a world point
                // 10 units to the right of its world position.
                Vector2 attackPosition = Vector2.zero;
                Vector3 oldLocalPosition = agent.melee.meleeContainer2Tr.localPosition;
                agent.melee.meleeContainer2Tr.localPosition = new Vector3(oldLocalPosition.x + 10f, oldLocalPosition.y, oldLocalPosition.z);
                attackPosition = agent.melee.meleeContainer2Tr.position;
                agent.melee.meleeContainer2Tr.localPosition = oldLocalPosition;
                if (gc.serverPlayer) {
                    CallRpcAttackMeleePos(attackPosition, specialAbility);
                } else {
                    CallCmdAttackMeleePos(attackPosition, specialAbility);
                }
            }
        }
    }

    /// <summary>
    /// FindLocalObject must resolve the ID on this peer, otherwise GetComponent is called on null.
    /// If an attack animation is already playing, the attack is queued through didAttackAgain and
    /// didAttackAgainSpecial rather than started at once.
    /// </summary>
    public void AttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility) {
        PlayfieldObject attackObject = ClientScene.FindLocalObject(attackObjectID).GetComponent<PlayfieldObject>();
        agent.melee.attackObject = attackObject;
        if (agent.melee.attackAnimPlaying) {
            agent.melee.didAttackAgain = true;
            agent.melee.didAttackAgainSpecial = specialAbility;
        } else {
            agent.melee.Attack(specialAbility);
        }
    }

    /// <summary>
    /// Server side of a client's attack: apply it here first, then fan it out to the clients.
    /// </summary>
    [Command]
    public void CmdAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility) {
        AttackMeleeObject(attackObjectID, specialAbility);
        CallRpcAttackMeleeObject(attackObjectID, specialAbility);
    }

    [ClientRpc]
    public void RpcAttackMeleeObject(NetworkInstanceId attackObjectID, bool specialAbility) {
        // The local player already attacked when it called MultAttackMelee, and the host already
        // ran it in the Command or started it itself, so only other non-host clients replay it.
        if (!isLocalPlayer) {
            if (!gc.serverPlayer) {
                AttackMeleeObject(attackObjectID, specialAbility);
            }
        }
    }

    /// <summary>
    /// Clearing attackObject makes the melee code aim at attackPosition rather than at a leftover
    /// target.
    /// </summary>
    public void AttackMeleePos(Vector2 aimPosition, bool specialAbility) {
        agent.melee.attackObject = null;
        agent.melee.attackPosition = aimPosition;
        if (agent.melee.attackAnimPlaying) {
            agent.melee.didAttackAgain = true;
            agent.melee.didAttackAgainSpecial = specialAbility;
        } else {
            agent.melee.Attack(specialAbility);
        }
    }

    [Command]
    public void CmdAttackMeleePos(Vector2 aimPosition, bool specialAbility) {
        AttackMeleePos(aimPosition, specialAbility);
        CallRpcAttackMeleePos(aimPosition, specialAbility);
    }

    [ClientRpc]
    public void RpcAttackMeleePos(Vector2 aimPosition, bool specialAbility) {
        if (!isLocalPlayer) {
            if (!gc.serverPlayer) {
                AttackMeleePos(aimPosition, specialAbility);
            }
        }
    }

    /// <summary>
    /// Does nothing outside multiplayer. The same bulletNetID travels with every path below, so
    /// replica bullets on other peers share the shooter's ID.
    /// </summary>
    public void MultAttackProjectile(PlayfieldObject aimObject, Bullet bullet, bool specialAbility) {
        if (gc.multiplayerMode) {
            // Need to make a custom bullet net ID so we can associate bullets with objects that they hit
            bullet.bulletNetID = UnityEngine.Random.Range(0, 10000);

            if (aimObject != null) {
                if (gc.serverPlayer) {
                    CallRpcAttackProjectileObject(aimObject.objectNetID, specialAbility, bullet.bulletNetID);
                } else {
                    CallCmdAttackProjectileObject(aimObject.objectNetID, specialAbility, bullet.bulletNetID);
                }
            } else {
                // Same nudge-and-restore trick as melee, but along dirHelper's local y axis, so
                // the point lies 10 units ahead of the bullet's direction helper.
                Vector2 attackPosition = Vector2.zero;
                Vector3 oldLocalPosition = bullet.dirHelper.localPosition;
                bullet.dirHelper.localPosition = new Vector3(oldLocalPosition.x, oldLocalPosition.y + 10f, oldLocalPosition.z);
                attackPosition = bullet.dirHelper.position;
                bullet.dirHelper.localPosition = oldLocalPosition;
                Debug.Log("MultAttackProjectile");
                if (gc.serverPlayer) {
                    CallRpcAttackProjectilePos(attackPosition, specialAbility, bullet.bulletNetID);
                } else {
                    CallCmdAttackProjectilePos(attackPosition, specialAbility, bullet.bulletNetID);
                }
            }
        }
    }

    /// <summary>
    /// Handles exactly three bullets, so bulletList must hold at least three entries. Both arrays
    /// are parallel by index: entry i of the ID array belongs to entry i of the position array.
    /// </summary>
    public void MultAttackProjectileMore(PlayfieldObject aimObject, List<Bullet> bulletList, bool specialAbility) {
        if (gc.multiplayerMode) {
            int bulletCount = 3;
            int[] bulletNetIDArray = new int[bulletCount];
            Vector2[] attackPositionArray = new Vector2[bulletCount];

            // IDs are assigned to the local bullets before they are sent, so later hit commands
            // can find the same bullets in gc.bulletList.
            for (int i = 0; i < bulletCount; i++) {
                bulletList[i].bulletNetID = UnityEngine.Random.Range(0, 10000);
                bulletNetIDArray[i] = bulletList[i].bulletNetID;
            }

            for (int i2 = 0; i2 < bulletCount; i2++) {
                Vector3 oldLocalPosition = bulletList[i2].dirHelper.localPosition;
                bulletList[i2].dirHelper.localPosition = new Vector3(oldLocalPosition.x, oldLocalPosition.y + 10f, oldLocalPosition.z);
                attackPositionArray[i2] = bulletList[i2].dirHelper.position;
                bulletList[i2].dirHelper.localPosition = oldLocalPosition;
            }

            if (gc.serverPlayer) {
                CallRpcAttackProjectilePosMore(attackPositionArray, specialAbility, bulletNetIDArray);
            } else {
                CallCmdAttackProjectilePosMore(attackPositionArray, specialAbility, bulletNetIDArray);
            }
        }
    }

    /// <summary>
    /// The target is stored on melee.attackObject even for guns, so Shoot reads its aim from the
    /// melee component. The ID must resolve locally, as in AttackMeleeObject.
    /// </summary>
    public void AttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, int bulletNetID) {
        PlayfieldObject attackObject = ClientScene.FindLocalObject(attackObjectID).GetComponent<PlayfieldObject>();
        agent.melee.attackObject = attackObject;
        agent.gun.Shoot(specialAbility, bulletNetID);
    }

    [Command]
    public void CmdAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, int bulletNetID) {
        Debug.Log("CmdAttackProjectileObject " + bulletNetID);
        AttackProjectileObject(attackObjectID, specialAbility, bulletNetID);
        CallRpcAttackProjectileObject(attackObjectID, specialAbility, bulletNetID);
    }

    [ClientRpc]
    public void RpcAttackProjectileObject(NetworkInstanceId attackObjectID, bool specialAbility, int bulletNetID) {
        if (!isLocalPlayer) {
            if (!gc.serverPlayer) {
                AttackProjectileObject(attackObjectID, specialAbility, bulletNetID);
            }
        }
    }

    /// <summary>
    /// Shoots at a point: attackObject is cleared so only attackPosition is used.
    /// </summary>
    public void AttackProjectilePos(Vector2 aimPosition, bool specialAbility, int bulletNetID) {
        Debug.Log("AimPosition: " + aimPosition);
        agent.melee.attackObject = null;
        agent.melee.attackPosition = aimPosition;
        agent.gun.Shoot(specialAbility, bulletNetID);
    }

    [Command]
    public void CmdAttackProjectilePos(Vector2 aimPosition, bool specialAbility, int bulletNetID) {
        Debug.Log("CmdAttackProjectilePos "+ bulletNetID);
        AttackProjectilePos(aimPosition, specialAbility, bulletNetID);
        CallRpcAttackProjectilePos(aimPosition, specialAbility, bulletNetID);
    }

    [ClientRpc]
    public void RpcAttackProjectilePos(Vector2 aimPosition, bool specialAbility, int bulletNetID) {
        if (!isLocalPlayer) {
            if (!gc.serverPlayer) {
                AttackProjectilePos(aimPosition, specialAbility, bulletNetID);
            }
        }
    }

    /// <summary>
    /// aimPosition must be non-empty, because its first element is logged, and bulletNetID must be
    /// at least as long. Shoot is called without an ID and reads the filled lists instead.
    /// </summary>
    public void AttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, int[] bulletNetID) {
        Debug.Log("AimPosition: " + aimPosition[0]);
        agent.melee.attackObject = null;

        for (int i = 0; i < aimPosition.Length; i++) {
            agent.melee.attackPositionList.Add(aimPosition[i]);
            agent.gun.bulletNetIDList.Add(bulletNetID[i]);
        }

        agent.gun.Shoot(specialAbility);
        // Clearing both lists right after the shot keeps these entries out of the next spread shot
        // or single shot.
        agent.gun.bulletNetIDList.Clear();
        agent.melee.attackPositionList.Clear();
    }

    [Command]
    public void CmdAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, int[] bulletNetID) {
        Debug.Log("CmdAttackProjectilePosMore " + bulletNetID[0]);
        AttackProjectilePosMore(aimPosition, specialAbility, bulletNetID);
        CallRpcAttackProjectilePosMore(aimPosition, specialAbility, bulletNetID);
    }

    [ClientRpc]
    public void RpcAttackProjectilePosMore(Vector2[] aimPosition, bool specialAbility, int[] bulletNetID) {
        if (!isLocalPlayer) {
            if (!gc.serverPlayer) {
                AttackProjectilePosMore(aimPosition, specialAbility, bulletNetID);
            }
        }
    }

    /// <summary>
    /// Host and client send different data. The host broadcasts only the target, while a client
    /// sends the item name, aim point, item ID, whether the stack is used up, and a throw distance
    /// so the server can perform the throw itself.
    /// </summary>
    public void ThrowItem(PlayfieldObject aimObject, bool noMoreLeft, InvItem myItem) {
        if (gc.multiplayerMode) {
            if (aimObject != null) {
                if (gc.serverPlayer) {
                    CallRpcThrowItemAtObject(aimObject.objectNetID);
                } else {
                    // For an object target, the throw distance is the straight distance from this
                    // agent to the target.
                    CallCmdThrowItem(myItem.invItemName, aimObject.tr.position, myItem.itemNetID, noMoreLeft, Vector2.Distance(agent.tr.position, aimObject.tr.position));
                }
            } else {
                Vector2 attackPosition = Vector2.zero;
                Vector3 oldLocalPosition = agent.melee.meleeContainer2Tr.localPosition;
                agent.melee.meleeContainer2Tr.localPosition = new Vector3(oldLocalPosition.x + 10f, oldLocalPosition.y, oldLocalPosition.z);
                attackPosition = agent.melee.meleeContainer2Tr.position;
                agent.melee.meleeContainer2Tr.localPosition = oldLocalPosition;
                // Distance source by priority: keyboard users use the mouse distance, other
                // controllers use the distance to the target image when attacking toward a target,
                // and otherwise the item's own throwDistance.
                float throwDist = 0f;
                if (agent.controllerType == "Keyboard") {
                    throwDist = agent.movement.GetDistanceMouse(agent.go, agent.agentCamera.actualCamera);
                } else if (agent.target.AttackTowardTarget()) {
                    throwDist = Vector2.Distance(agent.tr.position, agent.targetImage.transform.position);
                } else {
                    throwDist = myItem.throwDistance;
                }
                
                if (gc.serverPlayer) {
                    CallRpcThrowItemAtPos(attackPosition);
                } else {
                    CallCmdThrowItem(myItem.invItemName, attackPosition, myItem.itemNetID, noMoreLeft, throwDist);
                }
            }
        }
    }

    [ClientRpc]
    public void RpcThrowItemAtObject(NetworkInstanceId attackObjectID) {
        if (!isLocalPlayer) {
            // Unlike the attack Rpcs, this also runs on the host when the agent's isPlayer is
            // nonzero, as long as the agent is not the local player there.
            if (!gc.serverPlayer || agent.isPlayer != 0) {
                PlayfieldObject attackObject = ClientScene.FindLocalObject(attackObjectID).GetComponent<PlayfieldObject>();
                agent.melee.attackObject = attackObject;
                agent.melee.Throw();
            }
        }
    }

    [ClientRpc]
    public void RpcThrowItemAtPos(Vector2 aimPosition) {
        if (!isLocalPlayer) {
            if (!gc.serverPlayer || agent.isPlayer != 0) {
                agent.melee.attackObject = null;
                agent.melee.attackPosition = aimPosition;
                agent.melee.Throw();
            }
        }
    }

    /// <summary>
    /// Server-side throw: the aim point is stored first because ThrowWeapon is called right after
    /// and runs with it set. When noMoreLeft is true, the item with itemNetID is also destroyed.
    /// </summary>
    [Command]
    public void CmdThrowItem(string itemName, Vector2 aimPosition, int itemNetID, bool noMoreLeft, float throwDist) {
        agent.melee.attackPosition = aimPosition;
        Item newItem = agent.inventory.ThrowWeapon(true, false, throwDist, itemName);
        if (noMoreLeft) {
            DestroyItem(itemNetID);
        }
    }

    /// <summary>
    /// Melee hit reports from a client: the server resolves the ID with
    /// NetworkServer.FindLocalObject and replays HitObject against the matching collider object.
    /// Here that is the other agent's sprite, and in the next command it is the other agent's melee
    /// hitbox.
    /// </summary>
    [Command] public void CmdMeleeHitAgent(NetworkInstanceId otherAgentNetID) {
        Agent otherAgent = NetworkServer.FindLocalObject(otherAgentNetID).GetComponent<Agent>();
        Debug.Log(agent + " - " + otherAgent + " - ");
        agent.melee.meleeHitbox.HitObject(otherAgent.agentSprite.gameObject, true);
    }
    [Command] public void CmdMeleeHitMelee(NetworkInstanceId otherAgentNetID) {
        Agent otherAgent = NetworkServer.FindLocalObject(otherAgentNetID).GetComponent<Agent>();
        Debug.Log(agent + " - " + otherAgent + " - ");
        agent.melee.meleeHitbox.HitObject(otherAgent.melee.meleeHitbox.gameObject, true);
    }
    /// <summary>
    /// The same pattern for scenery and items, which hit through their objectSprite.go.
    /// </summary>
    [Command] public void CmdMeleeHitObjectReal(NetworkInstanceId otherObjectNetID) {
        ObjectReal otherObject = NetworkServer.FindLocalObject(otherObjectNetID).GetComponent<ObjectReal>();
        agent.melee.meleeHitbox.HitObject(otherObject.objectSprite.go, true);
    }
    [Command] public void CmdMeleeHitItem(NetworkInstanceId itemNetID) {
        Item otherItem = NetworkServer.FindLocalObject(itemNetID).GetComponent<Item>();
        agent.melee.meleeHitbox.HitObject(otherItem.objectSprite.go, true);
    }
    /// <summary>
    /// Walls are passed as their whole GameObject, with no component lookup.
    /// </summary>
    [Command] public void CmdMeleeHitWall(NetworkInstanceId wallNetID) {
        GameObject otherWall = NetworkServer.FindLocalObject(wallNetID).gameObject;
        agent.melee.meleeHitbox.HitObject(otherWall, true);
    }
    [ClientRpc] public void RpcMeleeHitObjectFake(NetworkInstanceId objectID) {
        // Only non-host clients that do not control this agent play the fake hit on the target's
        // sprite.
        if (!gc.serverPlayer && !agent.localPlayer) {
            PlayfieldObject otherObject = ClientScene.FindLocalObject(objectID).GetComponent<PlayfieldObject>();
            Debug.Log("RpcMeleeHitObjectFake - " + objectID + " - " + otherObject);
            agent.melee.meleeHitbox.FakeHit(otherObject.objectSprite.go);
        }
    }

    // Bullets

    [Command] public void CmdBulletHitAgent(NetworkInstanceId otherAgentNetID, int bulletNetID) {
        // The bullet is found by a linear search of gc.bulletList for the first entry with a
        // matching bulletNetID. If none matches, the hit is dropped, and for agents that is
        // logged.
        Agent otherAgent = NetworkServer.FindLocalObject(otherAgentNetID).GetComponent<Agent>();
        Bullet currentBullet = null;
        for (int i = 0; i < gc.bulletList.Count; i++) {
            if (gc.bulletList[i].bulletNetID == bulletNetID) {
                currentBullet = gc.bulletList[i];
                break;
            }
        }
        Debug.Log("CmdBulletHitAgent " + bulletNetID + " - " + currentBullet);
        if (currentBullet != null) {
            currentBullet.bulletHitboxScript.HitObject(otherAgent.agentSprite.gameObject, true);
        } else {
            Debug.Log("Couldn't find bullet");
        }
    }
    /// <summary>
    /// Same lookup as CmdBulletHitAgent, but a missing bullet is ignored without logging.
    /// </summary>
    [Command] public void CmdBulletHitObjectReal(NetworkInstanceId otherObjectNetID, int bulletNetID) {
        ObjectReal otherObject = NetworkServer.FindLocalObject(otherObjectNetID).GetComponent<ObjectReal>();
        Bullet currentBullet = null;
        for (int i = 0; i < gc.bulletList.Count; i++) {
            if (gc.bulletList[i].bulletNetID == bulletNetID) {
                currentBullet = gc.bulletList[i];
                break;
            }
        }
        Debug.Log("CmdBulletHitObjectReal " + bulletNetID + " - " + currentBullet);
        if (currentBullet != null) {
            currentBullet.bulletHitboxScript.HitObject(otherObject.objectSprite.go, true);
        }
    }
    /// <summary>
    /// Items are hit through their sprite object, after the same bullet lookup.
    /// </summary>
    [Command] public void CmdBulletHitItem(NetworkInstanceId itemNetID, int bulletNetID) {
        Item otherItem = NetworkServer.FindLocalObject(itemNetID).GetComponent<Item>();
        Bullet currentBullet = null;
        for (int i = 0; i < gc.bulletList.Count; i++) {
            if (gc.bulletList[i].bulletNetID == bulletNetID) {
                currentBullet = gc.bulletList[i];
                break;
            }
        }
        if (currentBullet != null) {
            currentBullet.bulletHitboxScript.HitObject(otherItem.objectSprite.go, true);
        }
    }
    /// <summary>
    /// Walls are hit as the whole GameObject after the same bullet lookup.
    /// </summary>
    [Command] public void CmdBulletHitWall(NetworkInstanceId wallNetID, int bulletNetID) {
        GameObject otherWall = NetworkServer.FindLocalObject(wallNetID).gameObject;
        Bullet currentBullet = null;
        for (int i = 0; i < gc.bulletList.Count; i++) {
            if (gc.bulletList[i].bulletNetID == bulletNetID) {
                currentBullet = gc.bulletList[i];
                break;
            }
        }
        if (currentBullet != null) {
            currentBullet.bulletHitboxScript.HitObject(otherWall, true);
        }
    }

    /// <summary>
    /// Server replays agent-to-agent contact through this agent's own hitbox script.
    /// </summary>
    [Command] public void CmdAgentTouchAgent(NetworkInstanceId otherAgentID) {
        GameObject otherAgent = NetworkServer.FindLocalObject(otherAgentID).gameObject;
        agent.agentHitboxScript.HitAgent(otherAgent, true);
    }

    /// <summary>
    /// Knockback is applied on the server to the other agent, with this agent passed as its source
    /// along with the angle and damage.
    /// </summary>
    [Command] public void CmdKnockBack(NetworkInstanceId otherAgentNetID, Quaternion myAngle, int damageAmount) {
        Agent otherAgent = NetworkServer.FindLocalObject(otherAgentNetID).GetComponent<Agent>();
        Debug.Log(agent + " - " + otherAgent + " - " + damageAmount + " - " + myAngle);
        otherAgent.movement.KnockBackBullet(myAngle, damageAmount, true, agent);
    }

    /// <summary>
    /// Server runs the client's interaction through this agent's interactionHelper with the
    /// resolved object.
    /// </summary>
    [Command] public void CmdInteract(NetworkInstanceId myNetID) {
        Debug.Log("CmdInteract");
        Debug.Log(NetworkServer.FindLocalObject(myNetID));
        PlayfieldObject otherObject = NetworkServer.FindLocalObject(myNetID).GetComponent<PlayfieldObject>();
        agent.interactionHelper.ClientInteract(otherObject);
    }

    /// <summary>
    /// A far interaction only marks the target as being interacted with and does nothing else here.
    /// </summary>
    [Command] public void CmdInteractFar(NetworkInstanceId myNetID) {
        PlayfieldObject otherObject = NetworkServer.FindLocalObject(myNetID).GetComponent<PlayfieldObject>();
        Debug.Log("CmdInteractFar - " + otherObject);
        otherObject.NetworksomeoneInteracting = true;
    }
}
