/*
 * Handles an agent's death, disappearance, ghost respawn and resurrection, along with helpers that
 * pick, time and announce status effects. SetupDeath is the central path. It flags the agent dead
 * and starts short coroutines that clear transient flags. It then strips or spills inventory
 * depending on game mode, releases followers and slaves, and in co-op or multiplayer decides
 * whether both players are out. If the agent carries the resurrect flag, ResurrectSequence calls
 * Resurrect two seconds later. Disappear hides the body and turns off its colliders, and Vanish
 * and GhostGib build on it, while RespawnAsGhost and Resurrect turn the same colliders, sprites,
 * shadow and light back on.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public partial class StatusEffects : MonoBehaviour
{
    /// <summary>
    /// Decides whether this agent counts as innocent toward playerGettingPoints. Rioters are never
    /// innocent and enforcers always are. Further checks run only for non-player agents with a
    /// non-null point receiver. They look up this agent's relationship by that player's UID and
    /// mark it guilty for attacking while unowned, starting Hateful, being a quest kill target, or
    /// belonging to the owner of its starting chunk's final quest. Being a quest rescue target
    /// overrides all of that.
    /// </summary>
    public bool IsInnocent(Agent playerGettingPoints)
    {
        // The default is innocent, so player agents and calls with a null playerGettingPoints
        // return true unless the agent is a rioter.
        bool result = true;
        if (this.agent.rioter)
        {
            result = false;
        }
        else if (this.agent.enforcer)
        {
            result = true;
        }
        else if ((this.agent.isPlayer == 0) && (playerGettingPoints != null))
        {
            Relationship relationship = this.agent.relationships.RelDic[playerGettingPoints.UID];
            // Guilty if it attacked while its ownerID is 0, if the relationship started as
            // "Hateful", or if any quest targets it for killing.
            if ((this.agent.hasAttacked && (this.agent.ownerID == 0)) || ((relationship.initialRelType == "Hateful") || (this.agent.killForQuest != null)))
            {
                result = false;
            }
            else if ((this.agent.startingChunkReal != null) && ((this.agent.startingChunkReal.finalQuest != null) && (this.agent.rescueForQuest == null)) && (this.agent.startingChunkReal.finalQuest.questType != string.Empty))
            {
                // Guilty if the agent is not named "Slave" and shares a non-zero ownerID with the
                // quest's owner, or if the quest ownerID is 9999 and the agent's ownerID is
                // positive.
                if (((this.agent.agentName != "Slave") && ((this.agent.startingChunkReal.finalQuest.ownerID == this.agent.ownerID) && (this.agent.startingChunkReal.finalQuest.ownerID != 0))) || ((this.agent.startingChunkReal.finalQuest.ownerID == 0x270f) && (this.agent.ownerID > 0)))
                {
                    result = false;
                }
            }
            // Checked after both guilt tests, so a rescue target is innocent even when Hateful, an
            // attacker or a quest owner's agent.
            if (this.agent.rescueForQuest != null)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Invisible agents skip the spawn particle and sound and simply disappear.
    /// </summary>
    public void Vanish()
    {
        if (!this.agent.invisible)
        {
            this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
            this.gc.audioHandler.Play(this.agent, "Spawn");
        }
        this.Disappear();
    }

    /// <summary>
    /// Removes the agent from play without destroying it. The body becomes kinematic, its sprite,
    /// item and mouse-box colliders are disabled, and the sprite, whole-body animation, shadow,
    /// co-op player marker and light are hidden. Players also leave all interaction ranges, any
    /// fire on the agent is destroyed, and the agent is marked dead. RespawnAsGhost and Resurrect
    /// re-enable these same pieces, so anything hidden here needs a matching restore there.
    /// </summary>
    public void Disappear()
    {
        this.agent.GetComponent<Rigidbody2D>().isKinematic = true;
        this.agent.spr.GetComponent<BoxCollider2D>().enabled = false;
        this.agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = false;
        this.agent.agentMouseBox.GetComponent<BoxCollider2D>().enabled = false;
        this.agent.Networkdisappeared = true;
        this.agent.agentSprite.gameObject.SetActive(false);
        this.agent.agentHitboxScript.wholeBodyAnim.gameObject.SetActive(false);
        this.agent.spr.transform.FindChild("Shadow").gameObject.SetActive(false);
        if (this.gc.coopMode && (this.agent.isPlayer > 0))
        {
            this.agent.spr.transform.FindChild("PlayerIdentifier").gameObject.SetActive(false);
        }
        if (this.agent.lightReal != null)
        {
            this.agent.lightReal.gameObject.SetActive(false);
        }
        if (this.agent.isPlayer > 0)
        {
            this.agent.interactionHelper.ExitRangeAll();
        }
        if (this.agent.fire != null)
        {
            this.agent.fire.DestroyMe();
        }
        // Setting dead last means an agent that only disappears is also treated as dead by the
        // rest of the game.
        this.agent.Networkdead = true;
    }

    /// <summary>
    /// Runs the bookkeeping for an agent that has just died. The agent's own resurrect flag decides
    /// throughout whether equipment, followers and inventory are kept for a later Resurrect. The
    /// damagerObject parameter is not read here.
    /// </summary>
    public void SetupDeath(PlayfieldObject damagerObject)
    {
        // Saying an empty string clears any speech the agent was showing.
        this.agent.Say(string.Empty, true);
        this.agent.Networkdead = true;
        // JustDiedChange clears justDied on the next frame and justDied2 0.1 seconds after that.
        // Other code can therefore see the death for exactly one frame through the first flag and
        // for a slightly longer window through the second.
        this.agent.justDied = true;
        this.agent.justDied2 = true;
        base.StartCoroutine(JustDiedChange());
        this.gc.audioHandler.StopSoundsOnDeath(this.agent);
        // EndJustHitByAgent clears justHitByAgent 0.1 seconds from now.
        base.StartCoroutine(EndJustHitByAgent());
        this.agent.bulletsCanPass = true;
        // The inner gun container is reset to its parent's origin before the gun is hidden.
        this.agent.gun.gunContainerTr.transform.FindChild("GunContainer2").transform.localPosition = Vector3.zero;
        this.agent.gun.HideGun();
        if (this.agent.gun.thrownItemTarget != null)
        {
            this.agent.gun.thrownItemTarget.SetActive(false);
        }
        
        
        // An agent about to resurrect keeps everything equipped. Otherwise NPCs always lose body
        // and head armor, players lose them only in co-op or multiplayer, and every
        // non-resurrecting agent has its weapon unequipped.
        if (!agent.resurrect)
        {
            if (this.gc.coopMode || this.gc.multiplayerMode || agent.isPlayer == 0)
            {
                agent.inventory.UnequipArmor();
                agent.inventory.UnequipArmorHead();
            }
            this.agent.inventory.UnequipWeapon(false);
        }
        this.agent.melee.meleeHitbox.SetDisabled();
        this.agent.agentItemColliderTr.gameObject.SetActive(false);
        this.agent.Networktripped = false;
        if (this.agent.isPlayer > 0)
        {
            // The per-player array is indexed from zero, so player 1 uses slot 0 and player 2 uses
            // slot 1.
            this.gc.playerControl.cantPressGameplayButtonsP[this.agent.isPlayer - 1] = 0;
        }
        this.RemoveAllStatusEffects();
        if (!agent.resurrect)
        {
            // Every agent employed by the dying agent is let go. In co-op or multiplayer, a quest
            // rescue target is instead handed to the other player as a party member and follower.
            for (int i = 0; i < this.gc.agentList.Count; i++)
            {
                if (this.gc.agentList[i].employer == this.agent)
                {
                    this.agent.agentInteractions.LetGo(this.gc.agentList[i], this.agent);
                    if (this.gc.coopMode || this.gc.multiplayerMode)
                    {
                        if (this.gc.agentList[i].rescueForQuest != null)
                        {
                            // The other player is playerAgent2 unless the dying agent is
                            // playerAgent2 itself, in which case it is playerAgent.
                            Agent npc = this.gc.playerAgent2;
                            if (this.agent == this.gc.playerAgent2)
                            {
                                npc = this.gc.playerAgent;
                            }
                            // The handover happens only if that player is not a ghost, or is a
                            // ghost with health at or below -40, and is either alive or only fake
                            // dead.
                            if ((!npc.ghost || !(npc.health > -40f)) && (!npc.dead || npc.fakeDead))
                            {
                                this.gc.agentList[i].relationships.JoinParty(npc);
                                this.gc.agentList[i].Networkjob = "Follow";
                                this.gc.agentList[i].employer = npc;
                                this.gc.agentList[i].SetTraversable(string.Empty);
                                this.gc.agentList[i].following = npc;
                            }
                        }
                    }
                }
            }
        }
        if (this.agent.isPlayer > 0)
        {
            this.agent.interactionHelper.ExitRangeAll();
        }
        // A hoisted object is dropped at the agent's position and destroyed, and the equipped
        // weapon reverts to the fist. An agent that fell into a hole keeps its hoistingObject
        // reference.
        if ((this.agent.hoistingObject != null) && !this.agent.fellInHole)
        {
            this.agent.hoistingObject.tr.position = this.agent.tr.position;
            this.agent.hoistingObject.DestroyMe();
            this.agent.inventory.equippedWeapon = this.agent.inventory.fist;
            this.agent.hoistingObject = null;
        }
        // num2 tracks the slot index while the list is enumerated, so a spilled slot is replaced
        // in place with an empty InvItem rather than removed, over a copy of the list.
        int num2 = 0;
        // NPCs that did not fall into a hole and will not resurrect drop loot. Players drop loot
        // only through the co-op or multiplayer branch below.
        if (((this.agent.isPlayer == 0) && !this.agent.fellInHole) && !this.agent.resurrect)
        {
            // In the tutorial, NPC inventories never spill. A fresh Laptop is spilled only while
            // the tutorial is on its PurchaseItem step.
            if (this.gc.levelType == "Tutorial")
            {
                if (this.gc.tutorial.tutorialPart == "PurchaseItem")
                {
                    InvItem item = new InvItem();
                    item.invItemName = "Laptop";
                    item.invItemCount = 1;
                    item.invInterface = this.gc.mainGUI.invInterface;
                    item.SetupDetails(false);
                    Item item2 = this.gc.spawnerMain.SpillItem(this.agent.tr.position, item);
                    item2.SetCantPickUp(false);
                    item2.source = this.agent;
                }
            }
            else
            {
                foreach (InvItem item3 in new System.Collections.Generic.List<InvItem>(this.agent.inventory.InvItemList))
                {
                    // Items with a null name or with doSpill off stay in their slot. A spilled
                    // item leaves an empty InvItem behind.
                    if ((item3.invItemName != null) && item3.doSpill)
                    {
                        Item item4 = this.gc.spawnerMain.SpillItem(this.agent.tr.position, item3);
                        item4.SetCantPickUp(false);
                        item4.source = this.agent;
                        this.agent.inventory.InvItemList[num2] = new InvItem();
                    }
                    num2++;
                }
            }
        }
        else if (this.gc.coopMode || this.gc.multiplayerMode)
        {
            // A player's items drop only if the game has not ended and the player is not
            // resurrecting, knocked out or suicided.
            if (((this.agent.isPlayer > 0) && !this.gc.mainGUI.menuGUI.endedGame) && ((!this.agent.resurrect && !this.agent.knockedOut) && !this.agent.suicided))
            {
                for (int j = 0; j < this.agent.inventory.InvItemList.Count; j++)
                {
                    Vector2 vector = (Vector2) this.agent.tr.position;
                    // After falling into a hole, drops are placed near the last position the agent
                    // stood on land rather than over the hole.
                    if (this.agent.fellInHole)
                    {
                        vector = this.gc.tileInfo.FindLocationNearLocation(this.agent.mostRecentLandPos2, null, 0.96f, 1.6f, false, false);
                    }
                    InvItem item6 = this.agent.inventory.InvItemList[j];
                    // Empty-named, null-named and cantDrop items are skipped. The list itself is
                    // not changed here; ClearInventory below empties it.
                    if (((item6.invItemName != string.Empty) && (item6.invItemName != null)) && !item6.cantDrop)
                    {
                        Item item7 = this.gc.spawnerMain.SpillItem((Vector3) vector, item6);
                        item7.SetCantPickUp(false);
                        item7.source = this.agent;
                    }
                }
                // The item currently dragged in the inventory interface is spilled as well, using
                // the same hole rule for its position.
                if (this.agent.mainGUI.invInterface.draggedInvItem != null)
                {
                    Vector2 vector2 = (Vector2) this.agent.tr.position;
                    if (this.agent.fellInHole)
                    {
                        vector2 = this.gc.tileInfo.FindLocationNearLocation(this.agent.mostRecentLandPos2, null, 0.96f, 1.6f, false, false);
                    }
                    Item item8 = this.gc.spawnerMain.SpillItem((Vector3) vector2, this.agent.mainGUI.invInterface.draggedInvItem);
                    item8.SetCantPickUp(false);
                    item8.source = this.agent;
                }
                // Money is reset to the inventory's moneyEmpty value.
                this.agent.inventory.money = this.agent.inventory.moneyEmpty;
            }
        }
        if ((this.agent.isPlayer > 0) && !this.agent.resurrect)
        {
            this.agent.mainGUI.HideEverything();
            this.agent.mainGUI.invInterface.HideTarget();
            this.agent.worldSpaceGUI.HideEverything();
            this.agent.mainGUI.invInterface.HideDraggedItem();
            // In single player, the death notice starts and time stops right away.
            if (!this.gc.coopMode && !this.gc.multiplayerMode)
            {
                base.StartCoroutine(this.gc.mainGUI.questNotification.Dead());
                this.agent.stopTime = true;
            }
            else if ((this.gc.coopMode || this.gc.multiplayerMode) && ((this.gc.playerAgent.dead || this.gc.playerAgent.ghost) && (this.gc.playerAgent2.dead || this.gc.playerAgent2.ghost)))
            {
                // Skipped while either player is resurrecting or teleporting, so a pending revive
                // or level change is not cut short.
                if ((!this.gc.playerAgent.resurrect && !this.gc.playerAgent2.resurrect) && (!this.gc.playerAgent.teleporting && !this.gc.playerAgent2.teleporting))
                {
                    // The second half of this test requires that neither player finished the level
                    // immediately and that both have health at or below zero. That case also
                    // satisfies the first half, so the game-over branch runs exactly then.
                    if ((((!this.gc.playerAgent.fakeDead && !this.gc.playerAgent2.fakeDead) || this.gc.playerAgent.suicided) || (this.gc.playerAgent2.suicided || (!this.gc.playerAgent.finishedLevelImmediate && !this.gc.playerAgent2.finishedLevelImmediate)) || ((this.gc.playerAgent.health <= 0f) && (this.gc.playerAgent2.health <= 0f)))
                        && ((!this.gc.playerAgent.finishedLevelImmediate && !this.gc.playerAgent2.finishedLevelImmediate) && ((this.gc.playerAgent.health <= 0f) && (this.gc.playerAgent2.health <= 0f))))
                    {
                        // A ghost player is gibbed with a screen shake unless it suicided. The
                        // second player is checked only in co-op.
                        if (this.gc.playerAgent.ghost && !this.gc.playerAgent.suicided)
                        {
                            this.gc.playerAgent.statusEffects.GhostGib();
                            this.gc.ScreenShake(0.5f, 40f, (Vector2) this.gc.playerAgent.tr.position, null);
                        }
                        if ((this.gc.coopMode && this.gc.playerAgent2.ghost) && !this.gc.playerAgent2.suicided)
                        {
                            this.gc.playerAgent2.statusEffects.GhostGib();
                            this.gc.ScreenShake(0.5f, 40f, (Vector2) this.gc.playerAgent2.tr.position, null);
                        }
                        base.StartCoroutine(this.gc.mainGUI.questNotification.Dead());
                        this.gc.playerAgent.stopTime = true;
                        this.gc.playerAgent2.stopTime = true;
                        // fakeDead is cleared for both players so neither is still counted as
                        // alive after the game ends.
                        this.gc.playerAgent.fakeDead = false;
                        this.gc.playerAgent2.fakeDead = false;
                    }
                    else if (this.gc.playerAgent.finishedLevelImmediate || this.gc.playerAgent2.finishedLevelImmediate)
                    {
                        this.agent.finishedLevel = true;
                        this.agent.finishedLevelImmediate = true;
                        this.agent.stopTime = true;
                        base.StartCoroutine(EndLevelDeadWait());
                        base.StartCoroutine(this.gc.playerAgent.mainGUI.ShowStatsScreenDelayed());
                        base.StartCoroutine(this.gc.playerAgent2.mainGUI.ShowStatsScreenDelayed());
                    }
                }
            }
            if ((this.gc.coopMode || this.gc.multiplayerMode) && (!this.agent.resurrect && !this.agent.knockedOut))
            {
                // Runs after the spill above, so dropped copies remain in the world while the
                // player's inventory is emptied. A suicided player reaches this line without
                // having spilled anything.
                this.agent.inventory.ClearInventory();
            }
        }
        if (this.agent.resurrect)
        {
            // Resurrect runs two seconds later through ResurrectSequence.
            base.StartCoroutine(ResurrectSequence());
        }
        // num4 counts slaves freed by this death. For example, two slaves owned only by this agent
        // give the last attacker AddPoints("FreedSlave", 2).
        int num4 = 0;
        int index = 0;
        for (index = 0; index < this.gc.agentList.Count; index++)
        {
            Agent slaveAgent = this.gc.agentList[index];
            if (slaveAgent.slaveOwners.Contains(this.agent) && !slaveAgent.dead)
            {
                // A slave with several owners only drops this owner. The last owner's death frees
                // the slave and destroys its SlaveHelmet items.
                if (slaveAgent.slaveOwners.Count > 1)
                {
                    slaveAgent.slaveOwners.Remove(this.agent);
                }
                else
                {
                    slaveAgent.agentInteractions.FreeSlave(slaveAgent);
                    foreach (InvItem item10 in slaveAgent.inventory.InvItemList)
                    {
                        if (item10.invItemName == "SlaveHelmet")
                        {
                            slaveAgent.inventory.DestroyItem(item10);
                        }
                    }
                    num4++;
                }
            }
        }
        if ((num4 > 0) && (this.agent.lastHitByAgent != null))
        {
            this.agent.lastHitByAgent.skillPoints.AddPoints("FreedSlave", num4);
        }
        // Deaths by fire, flamethrower or fire spewer set the body alight unless it is already
        // burnt or has disappeared. Co-op and multiplayer players and resurrecting agents are
        // excluded.
        if ((((this.agent.deathMethod == "Fire") || (this.agent.deathMethod == "Flamethrower")) || (this.agent.deathMethod == "FireSpewer")) && (!this.agent.burnt && !this.agent.disappeared))
        {
            if ((this.agent.isPlayer <= 0) || (!this.gc.coopMode && !this.gc.multiplayerMode))
            {
                if (!this.agent.resurrect)
                {
                    this.gc.spawnerMain.SpawnFire(this.agent, this.agent.go);
                }
            }
        }
    }

    /// <summary>
    /// Calls Disappear first, then produces the ghost gib effects. When blood is enabled and the
    /// agent is not over a hole, five ghost giblets and a floor decal are spawned. The particle
    /// burst, sound and screen shake always play.
    /// </summary>
    public void GhostGib()
    {
        this.Disappear();
        if (this.gc.bloodEnabled && !this.gc.tileInfo.IsOverlappingObject(this.agent.tr.position, "Hole", "Any"))
        {
            InvItem item = new InvItem();
            item.invItemName = "Giblet";
            item.SetupDetails(false);
            // One InvItem is reused for all five pieces, with its sprite reloaded before each
            // SpawnWreckage call.
            item.LoadItemSprite("GibletGhost1");
            this.gc.spawnerMain.SpawnWreckage(this.agent.tr.position, item, this.agent, null, false);
            item.LoadItemSprite("GibletGhost2");
            this.gc.spawnerMain.SpawnWreckage(this.agent.tr.position, item, this.agent, null, false);
            item.LoadItemSprite("GibletGhost3");
            this.gc.spawnerMain.SpawnWreckage(this.agent.tr.position, item, this.agent, null, false);
            item.LoadItemSprite("GibletGhost4");
            this.gc.spawnerMain.SpawnWreckage(this.agent.tr.position, item, this.agent, null, false);
            item.LoadItemSprite("GibletGhost5");
            this.gc.spawnerMain.SpawnWreckage(this.agent.tr.position, item, this.agent, null, false);
            this.gc.spawnerMain.SpawnFloorDecal(this.agent.tr.position, "BloodExplosionGhost");
        }
        this.gc.spawnerMain.SpawnParticleEffect("BloodExplosionGhost", this.agent.tr.position, 0f);
        this.gc.audioHandler.Play(this.agent, "AgentGib");
        this.gc.ScreenShake(0.25f, 250f, Vector2.zero, this.agent);
    }

    public IEnumerator EndJustHitByAgent()
    {
        yield return new WaitForSeconds(0.1f);
        this.agent.justHitByAgent = null;
    }

    public IEnumerator JustDiedChange()
    {
        // Yielding null waits exactly one frame, so justDied is visible for the frame of death
        // only.
        yield return null;
        this.agent.justDied = false;
        yield return new WaitForSeconds(0.1f);
        this.agent.justDied2 = false;
    }

    /// <summary>
    /// Respawns this agent as a ghost two seconds after being started.
    /// </summary>
    public IEnumerator WaitForGhostRespawn()
    {
        yield return new WaitForSeconds(2f);
        this.RespawnAsGhost();
    }

    public IEnumerator EndLevelDeadWait()
    {
        yield return null;
        this.agent.fakeDead = false;
    }

    /// <summary>
    /// Turns a dead player into a ghost that follows the surviving player. It succeeds only if
    /// another player is still playing and no other agent holds gc.ghostPlayer. Otherwise the agent
    /// stays dead.
    /// </summary>
    public void RespawnAsGhost()
    {
        // A player that is already a ghost first gives up the ghost slot so the check below can
        // hand it back.
        if (this.agent.ghost && (this.agent.isPlayer > 0))
        {
            this.agent.ghost = false;
            this.gc.ghostPlayer = null;
        }
        bool flag = false;
        // Another player qualifies if it is alive or only fake dead and has not finished the level
        // immediately.
        for (int i = 0; i < this.gc.playerAgentList.Count; i++)
        {
            if ((this.gc.playerAgentList[i] != this.agent) && ((!this.gc.playerAgentList[i].dead || this.gc.playerAgentList[i].fakeDead) && !this.gc.playerAgentList[i].finishedLevelImmediate))
            {
                flag = true;
            }
        }
        if ((this.gc.ghostPlayer == null) && flag)
        {
            this.agent.Networkdead = false;
            this.agent.bodyVanished = false;
            this.agent.bulletsCanPass = true;
            this.agent.meleeCanPass = true;
            this.agent.NetworkknockedOut = false;
            this.agent.gun.enabled = true;
            this.agent.melee.enabled = true;
            this.agent.fellInHole = false;
            this.agent.overHole = false;
            this.agent.agentHitboxScript.dontHitItems = true;
            this.agent.burnt = false;
            // Ghost status is added before health is set to 0 and before FindSpeed recomputes
            // movement.
            this.AddStatusEffect("Ghost", false);
            this.agent.ghost = true;
            this.agent.Networkhealth = 0f;
            this.agent.FindSpeed();
            this.agent.objectSprite.SetRenderer("Off");
            // The camera switches to the surviving player: player 1 hands it to playerAgent2, and
            // player 2 hands it to playerAgent.
            if (this.agent.isPlayer == 1)
            {
                this.gc.cameraScript.playerAgent = this.gc.playerAgent2;
            }
            else if (this.agent.isPlayer == 2)
            {
                this.gc.cameraScript.playerAgent = this.gc.playerAgent;
            }
            this.gc.ghostPlayer = this.agent;
            if (this.agent.fire != null)
            {
                this.agent.fire.DestroyMe();
            }
            if (this.agent.lightReal != null)
            {
                this.agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
            }
            // Ghosts use layer 17. ReturnFromGhost moves the agent to layer 20.
            this.agent.go.layer = 0x11;
            // The item collider object stays inactive while its BoxCollider is enabled below.
            // ReturnFromGhost reactivates the object.
            this.agent.agentItemColliderTr.gameObject.SetActive(false);
            this.agent.GetComponent<Rigidbody2D>().isKinematic = false;
            this.agent.GetComponent<CircleCollider2D>().enabled = true;
            this.agent.spr.GetComponent<BoxCollider2D>().enabled = true;
            this.agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
            this.agent.agentMouseBox.GetComponent<BoxCollider2D>().enabled = true;
            this.agent.Networkdisappeared = false;
            this.agent.agentSprite.gameObject.SetActive(true);
            this.agent.spr.transform.FindChild("Shadow").gameObject.SetActive(true);
            if (this.gc.coopMode && (this.agent.isPlayer > 0))
            {
                this.agent.spr.transform.FindChild("PlayerIdentifier").gameObject.SetActive(true);
            }
            if (this.agent.lightReal != null)
            {
                this.agent.lightReal.gameObject.SetActive(true);
            }
            // The ghost is placed at the other player after its visuals are restored, and then its
            // animation is refreshed.
            this.agent.TeleportToOtherPlayer();
            this.agent.agentHitboxScript.UpdateAnim();
        }
    }

    /// <summary>
    /// Reverses the ghost state. The agent becomes solid to bullets and melee again, gc.ghostPlayer
    /// is released, the layer goes back to 20, the item collider object is reactivated, the Ghost
    /// effect is removed and the camera returns to this agent. Health is not changed here.
    /// </summary>
    public void ReturnFromGhost()
    {
        this.agent.bulletsCanPass = false;
        this.agent.meleeCanPass = false;
        this.agent.ghost = false;
        this.gc.audioHandler.Play(this.agent, "AgentRevive");
        this.agent.objectSprite.SetRenderer("Off");
        this.gc.ghostPlayer = null;
        this.agent.go.layer = 20;
        this.agent.agentItemColliderTr.gameObject.SetActive(true);
        this.RemoveStatusEffect("Ghost", false);
        this.agent.agentCamera.RevertTarget(this.agent);
    }

    /// <summary>
    /// Flags both this agent and otherAgent as justRevived for a single frame.
    /// </summary>
    public IEnumerator ReturnFromGhost2(Agent otherAgent)
    {
        this.agent.statusEffects.justRevived = true;
        otherAgent.statusEffects.justRevived = true;
        yield return null;
        this.agent.statusEffects.justRevived = false;
        otherAgent.statusEffects.justRevived = false;
    }

    public IEnumerator ResurrectSequence()
    {
        yield return new WaitForSeconds(2f);
        this.Resurrect();
    }

    /// <summary>
    /// Brings the agent back from death. The flag local marks a revive while possessing: the agent
    /// is depossessed and loses health instead of consuming Resurrection or ExtraLife. Colliders,
    /// sprite, shadow, light and player marker undo Disappear. A queued InitialGoal restarts the
    /// AI, and PostResurrectionDetails logs the result half a second later.
    /// </summary>
    public void Resurrect()
    {
        this.agent.Networkdead = false;
        this.agent.bodyVanished = false;
        this.agent.resurrect = false;
        this.agent.knockedOutTime = 0f;
        this.agent.deadTime = 0f;
        this.agent.gun.enabled = true;
        this.agent.melee.enabled = true;
        this.agent.bulletsCanPass = false;
        this.agent.meleeCanPass = false;
        bool flag = false;
        this.agent.FindSpeed();
        if (this.agent.possessing)
        {
            this.Depossess(this.agent.inventory.FindItem("Depossessor"), true);
            flag = true;
        }
        // An agent that fell into a hole is moved back to its last land position, with its body
        // container scale reset. The spawn particle appears there only when it was possessing.
        if (this.agent.fellInHole)
        {
            this.agent.fellInHole = false;
            this.agent.overHole = false;
            this.agent.tr.position = this.agent.mostRecentLandPos2;
            this.agent.agentHitboxScript.wholeBodyAnim.Play("Dead");
            this.agent.wholeBody.transform.FindChild("WholeBodyContainer").transform.localScale = Vector3.one;
            if (flag)
            {
                this.gc.spawnerMain.SpawnParticleEffect("Spawn", this.agent.tr.position, 0f);
            }
        }
        this.gc.audioHandler.Play(this.agent, "AgentRevive");
        if (!flag)
        {
            // Resurrection restores a third of healthMax, truncated, so healthMax 100 gives 33.
            // ExtraLife restores full health. Without either, health is left as it was.
            if (this.hasStatusEffect("Resurrection"))
            {
                this.agent.Networkhealth = (int) (this.agent.healthMax / 3f);
            }
            else if (this.hasStatusEffect("ExtraLife"))
            {
                this.agent.Networkhealth = this.agent.healthMax;
            }
            // Local players refresh their HUD bar, while NPCs and remote players refresh their
            // overhead bar.
            if ((this.agent.isPlayer > 0) && this.agent.localPlayer)
            {
                this.healthBar.StartChange();
            }
            if ((this.agent.isPlayer == 0) || !this.agent.localPlayer)
            {
                this.agent.agentHealthBar.ChangeHealth();
            }
        }
        this.agent.objectSprite.SetRenderer("Off");
        this.gc.spawnerMain.SpawnStateIndicator(this.agent, "NoAnim");
        if (this.agent.lightReal != null)
        {
            this.agent.lightReal.tr.localPosition = new Vector3(0f, 0f, 1f);
        }
        this.agent.GetComponent<CircleCollider2D>().enabled = true;
        this.agent.spr.GetComponent<BoxCollider2D>().enabled = true;
        this.agent.agentItemColliderTr.GetComponent<BoxCollider2D>().enabled = true;
        this.agent.agentMouseBox.GetComponent<BoxCollider2D>().enabled = true;
        this.agent.Networkdisappeared = false;
        this.agent.agentSprite.gameObject.SetActive(true);
        this.agent.spr.transform.FindChild("Shadow").gameObject.SetActive(true);
        if (this.agent.lightReal != null)
        {
            this.agent.lightReal.gameObject.SetActive(true);
        }
        if (this.gc.coopMode && (this.agent.isPlayer > 0))
        {
            this.agent.spr.transform.FindChild("PlayerIdentifier").gameObject.SetActive(true);
        }
        // Clearing the recent goal and queuing InitialGoal makes the brain start over as it did at
        // spawn.
        this.agent.NetworkmostRecentGoal = string.Empty;
        Goal goal = new Goal();
        goal.goalName = "InitialGoal";
        this.agent.brain.Goals.Add(goal);
        if (this.agent.agentHealthBar != null)
        {
            this.agent.agentHealthBar.ChangeHealth();
        }
        if (this.agent.isPlayer > 0)
        {
            this.agent.interactionHelper.gameObject.SetActive(true);
        }
        this.agent.justHitByAgent = null;
        if ((this.agent.stateIndicator != null) && (this.agent.stateIndicator.curAnim == "Sleep"))
        {
            this.gc.spawnerMain.SpawnStateIndicator(this.agent, "NoAnim");
        }
        // One revive effect is used up, Resurrection before ExtraLife. A knocked-out revive or a
        // possession revive keeps both effects.
        if (!this.agent.knockedOut && !flag)
        {
            if (this.hasStatusEffect("Resurrection"))
            {
                this.RemoveStatusEffect("Resurrection");
            }
            else if (this.hasStatusEffect("ExtraLife"))
            {
                this.RemoveStatusEffect("ExtraLife");
            }
        }
        this.agent.NetworkknockedOut = false;
        // A possessing agent pays 15 health. At 15 or less the argument is minus health plus 1, so
        // health 10 gives -9 and leaves the agent at 1 instead of 0.
        if (flag)
        {
            if (this.agent.health > 15f)
            {
                this.ChangeHealth(-15f);
            }
            else
            {
                this.ChangeHealth(-this.agent.health + 1f);
            }
        }
        this.gc.tileInfo.DirtyWalls();
        base.StartCoroutine(this.PostResurrectionDetails());
    }



    /// <summary>
    /// Logs the agent's position, collider, visibility, layer and death flags half a second after
    /// Resurrect, once the revival has settled.
    /// </summary>
    private IEnumerator PostResurrectionDetails()
    {
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Post-Resurrection Log");
        Debug.Log("Position: " + agent.tr.position +
                  " - Circle Collider Enabled: " + this.agent.GetComponent<CircleCollider2D>().enabled +
                  " - Sprite Collider Enabled: " + this.agent.spr.GetComponent<BoxCollider2D>().enabled +
                  " - Disappeared: " + agent.disappeared +
                  " - Interaction Helper Active: " + agent.interactionHelper.gameObject.activeSelf +
                  " - Layer: " + this.agent.gameObject.layer +
                  " - Tag: " + this.agent.gameObject.tag +
                  " - Dead: " + agent.dead +
                  " - Possessing: " + agent.possessing +
                  " - AgentSprite Active: " + agent.agentSprite.gameObject.activeSelf +
                  " - Resurrect: " + agent.resurrect +
                  " - MeleeCanPass: " + agent.meleeCanPass +
                  " - BulletsCanPass: " + agent.bulletsCanPass);
    }

    /// <summary>
    /// Rewards the last attacker of an NPC that was killed rather than knocked out. The reward
    /// depends on which kill profiter items that attacker holds: 5 money, 5 health, or ammo for
    /// projectile weapons.
    /// </summary>
    public void ActivateKillProfiter()
    {
        if (!this.agent.knockedOut && (this.agent.isPlayer == 0))
        {
            if (this.agent.lastHitByAgent.inventory.HasItem("KillProfiter"))
            {
                InvItem item = new InvItem();
                item.invItemName = "Money";
                item.invItemCount = 5;
                item.SetupDetails(false);
                this.agent.lastHitByAgent.inventory.AddItem(item);
            }
            if (this.agent.lastHitByAgent.inventory.HasItem("KillProfiterAmmo"))
            {
                foreach (InvItem item2 in this.agent.lastHitByAgent.agentInvDatabase.InvItemList)
                {
                    if (item2.itemType == "WeaponProjectile")
                    {
                        // Each projectile weapon gains a tenth of its maxAmmo, truncated and
                        // capped at maxAmmo. maxAmmo 25 adds 2, and any maxAmmo below 10 adds
                        // nothing.
                        int num2 = (int) (item2.maxAmmo * 0.1f);
                        item2.invItemCount += num2;
                        if (item2.invItemCount > item2.maxAmmo)
                        {
                            item2.invItemCount = item2.maxAmmo;
                        }
                    }
                }
            }
            if (this.agent.lastHitByAgent.inventory.HasItem("KillProfiterHealth"))
            {
                this.agent.lastHitByAgent.statusEffects.ChangeHealth(5f);
            }
        }
    }

    /// <summary>
    /// Shows a floating buff label using the localized name of the effect from the "StatusEffect"
    /// category. It is suppressed once the agent has finished the level immediately.
    /// </summary>
    public void CreateBuffText(string buffText)
    {
        if (!this.agent.finishedLevelImmediate)
        {
            this.gc.spawnerMain.SpawnStatusText(this.agent, "Buff", this.gc.nameDB.GetName(buffText, "StatusEffect"));
        }
    }

    /// <summary>
    /// Same as CreateBuffText, but spawns the label with the "Debuff" style.
    /// </summary>
    public void CreateDebuffText(string debuffText)
    {
        if (!this.agent.finishedLevelImmediate)
        {
            this.gc.spawnerMain.SpawnStatusText(this.agent, "Debuff", this.gc.nameDB.GetName(debuffText, "StatusEffect"));
        }
    }

    /// <summary>
    /// Applies a random effect attributed to causingAgent and returns its name. If otherAgent is
    /// another agent, this agent's hate toward otherAgent rises by GetStatusEffectHate for that
    /// effect.
    /// </summary>
    public string GiveRandomStatusEffect(Agent otherAgent, Agent causingAgent)
    {
        string statusEffectName = this.ChooseRandomStatusEffect();
        if ((this.agent != otherAgent) && (otherAgent != null))
        {
            this.agent.relationships.AddRelHate(otherAgent, this.GetStatusEffectHate(statusEffectName));
        }
        this.AddStatusEffect(statusEffectName, true, causingAgent);
        return statusEffectName;
    }

    /// <summary>
    /// Applies a random effect from the same pool without attributing it to anyone.
    /// </summary>
    public string GiveRandomStatusEffect()
    {
        string choice = this.ChooseRandomStatusEffect();
        this.AddStatusEffect(choice);
        return choice;
    }

    /// <summary>
    /// The pool holds ten effects, mixing good and bad ones.
    /// </summary>
    private string ChooseRandomStatusEffect()
    {
        return this.gc.Choose<string>("Poisoned", "Slow", new string[] { "Fast", "Strength", "Weak", "Paralyzed", "Accurate", "RegenerateHealth", "DecreaseAllStats", "Confused" });
    }

    /// <summary>
    /// Draws from seven harmful effects only and applies the choice through AddStatusEffectSpecial
    /// with no source agents.
    /// </summary>
    public string GiveRandomBadStatusEffect()
    {
        string choice = this.gc.Choose<string>("Poisoned", "Slow", new string[] { "Paralyzed", "Acid", "Weak", "DecreaseAllStats", "Confused" });
        this.AddStatusEffectSpecial(choice, null, null);
        return choice;
    }

    /// <summary>
    /// Returns an effect's duration. Unknown names get 9999. StatusEffectsLonger multiplies other
    /// durations by 1.5 and StatusEffectsShorter halves them, each truncated. Poisoned's 15 becomes
    /// 22 or 7, and with both traits 30 becomes 45 and then 22. 9999 itself is never scaled, and a
    /// result of 0 is replaced by 9999.
    /// </summary>
    public int GetStatusEffectTime(string statusEffectName)
    {
        int num = 30;
        switch (statusEffectName)
        {
            case "AboveTheLaw":
                num = 0x270f;
                break;

            case "Accurate":
                num = 30;
                break;

            case "Acid":
                num = 2;
                break;

            case "AlwaysCrit":
                num = 30;
                break;

            case "BadVision":
                num = 30;
                break;

            case "Confused":
                num = 30;
                break;

            case "Cyanide":
                num = 2;
                break;

            case "DecreaseAllStats":
                num = 30;
                break;

            case "Dizzy":
                num = 7;
                break;

            case "DizzyB":
                num = 5;
                break;

            case "Drunk":
                num = 30;
                break;

            case "ElectroTouch":
                num = 30;
                break;

            case "Enraged":
                num = 30;
                break;

            case "ExtraLife":
                num = 0x270f;
                break;

            case "Fast":
                num = 30;
                break;

            case "Frozen":
                num = 10;
                break;

            case "Giant":
                num = 30;
                break;

            case "HearingBlocked":
                num = 30;
                break;

            case "InDebt":
                num = 0x270f;
                break;

            case "InDebt2":
                num = 0x270f;
                break;

            case "InDebt3":
                num = 0x270f;
                break;

            case "Invincible":
                num = 15;
                break;

            case "Invisible":
                num = 20;
                break;

            case "InvisibleLimited":
                num = 10;
                break;

            case "InvisiblePermanent":
                num = 0x270f;
                break;

            case "KillerThrower":
                num = 30;
                break;

            case "Loud":
                num = 30;
                break;

            case "NiceSmelling":
                num = 0x270f;
                break;

            case "Nicotine":
                num = 2;
                break;

            case "NumbToPain":
                num = 30;
                break;

            case "OnFire":
                num = 30;
                break;

            case "Paralyzed":
                num = 15;
                break;

            case "Poisoned":
                num = 15;
                break;

            case "RegenerateHealth":
                num = 15;
                break;

            case "Resurrection":
                num = 0x270f;
                break;

            case "Shrunk":
                num = 30;
                break;

            case "Slow":
                num = 30;
                break;

            case "Strength":
                num = 30;
                break;

            // This lookup has a side effect: re-tranquilizing adds 4 to tranqTime, clamped to 0
            // through 10, so 8 becomes 10.
            case "Tranquilized":
                if (this.hasStatusEffect("Tranquilized"))
                {
                    this.agent.tranqTime = Mathf.Clamp(this.agent.tranqTime + 4, 0, 10);
                }
                num = 0x270f;
                break;

            case "Weak":
                num = 20;
                break;

            case "Withdrawal":
                num = 0x270f;
                break;

            case "FeelingGood":
                num = 40;
                break;

            case "WerewolfEffect":
                num = 15;
                break;

            default:
                num = 0x270f;
                break;
        }
        if (this.hasTrait("StatusEffectsLonger") && (num != 0x270f))
        {
            num = (int) (num * 1.5f);
        }
        if (this.hasTrait("StatusEffectsShorter") && (num != 0x270f))
        {
            num = (int) (num * 0.5f);
        }
        if (num == 0)
        {
            num = 0x270f;
        }
        return num;
    }

    /// <summary>
    /// For agents with the Addict trait, an active FeelingGood is applied again. Otherwise an
    /// active Withdrawal is removed.
    /// </summary>
    public void AddictCheck()
    {
        if (this.hasTrait("Addict"))
        {
            if (this.hasStatusEffect("FeelingGood"))
            {
                this.AddStatusEffect("FeelingGood", false);
            }
            else if (this.hasStatusEffect("Withdrawal"))
            {
                this.RemoveStatusEffect("Withdrawal", false);
            }
        }
    }

    /// <summary>
    /// The source id comes from IsFromClient. The second argument is true only when otherAgent is
    /// non-null.
    /// </summary>
    public void AddStatusEffect(string statusEffectName, Agent otherAgent)
    {
        NetworkInstanceId id = this.agent.objectMult.IsFromClient();
        this.AddStatusEffect(statusEffectName, otherAgent != null, otherAgent, id);
    }

    /// <summary>
    /// Always passes true and causingAgent. Hate toward otherAgent is added only after the effect
    /// is applied, and only when otherAgent is another non-null agent.
    /// </summary>
    public void AddStatusEffect(string statusEffectName, Agent otherAgent, Agent causingAgent)
    {
        NetworkInstanceId id = this.agent.objectMult.IsFromClient();
        this.AddStatusEffect(statusEffectName, true, causingAgent, id);
        if ((this.agent != otherAgent) && (otherAgent != null))
        {
            this.agent.relationships.AddRelHate(otherAgent, this.GetStatusEffectHate(statusEffectName));
        }
    }
}
