/*
 * Picks and runs a special level condition, held as a string in gc.levelFeeling.
 * StartLevelFeelings chooses a feeling on levels 3, 6, 9 and 12 when none is set, then prepares
 * the level for whichever feeling is active: removing outdoor agents, spawning rioters, zombies, a
 * robot or mines, locking doors, or setting a quest. Timed effects wait in a coroutine until
 * startFeeling turns true, then start the clock or repeat bomb drops. HarmAtInterval, DropBomb and
 * FindBombsExplode apply the recurring or final effects, all through the shared GameController.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class LevelFeelings : MonoBehaviour {
    GameController gc;
    /// <summary>
    /// Set from outside to release StartAfterNotification, which polls it once per frame until
    /// then.
    /// </summary>
    public bool startFeeling;

    void Awake() {
        gc=GameController.gameController;
        StartCoroutine(StartAfterNotification());
    }

    IEnumerator StartAfterNotification() {
        while (!startFeeling) {
            yield return null;
        }

        // Only these feelings need a delayed start: two start the clock countdown, and DropBombs
        // drops the first bomb after 2 seconds and then one every 5.
        if (gc.levelFeeling=="HarmAtIntervals") {
            gc.clock.countingDown=true;
        }
        else if (gc.levelFeeling=="DropBombs") {
            InvokeRepeating("DropBomb", 2f, 5f);
        }
        else if (gc.levelFeeling=="FindBombs") {
            gc.clock.countingDown=true;
        }
        yield break;
    }

    public string GetLevelFeeling() {
        string levelFeeling=string.Empty;
        bool keepLooking=false;

        // The draw repeats while keepLooking is false, which happens only when FindBombs comes up
        // on level 3, so that level never gets it.
        while (!keepLooking) {
            levelFeeling = gc.rnd.RandomSelect("LevelFeelings","Scenarios");
            keepLooking=true;
            if (gc.sessionDataBig.curLevel==3 && levelFeeling=="FindBombs") {
                keepLooking=false;
            }
        }

        return levelFeeling;
    }

    public bool DoesNextLevelHaveFeeling() {
        // These levels are one before 3, 6, 9 and 12, the levels where StartLevelFeelings sets a
        // feeling.
        if (gc.sessionDataBig.curLevel==2 || 
            gc.sessionDataBig.curLevel==5 || 
            gc.sessionDataBig.curLevel==8 || 
            gc.sessionDataBig.curLevel==11
            ) {
            return true;
        }

        return false;
    }

    public void StartLevelFeelings() {
        // Set the level feeling
        if ((gc.sessionDataBig.curLevel==3 ||
            gc.sessionDataBig.curLevel==6 ||
            gc.sessionDataBig.curLevel==9 ||
            gc.sessionDataBig.curLevel==12)
            ){
            // A feeling already set is kept; otherwise a queued nextLevelFeeling is used once and
            // cleared, or a random one is drawn.
            if (gc.levelFeeling==string.Empty || gc.levelFeeling==null) {
                if (gc.sessionData.nextLevelFeeling!=string.Empty && gc.sessionData.nextLevelFeeling!=null) {
                    gc.levelFeeling=gc.sessionData.nextLevelFeeling;
                    gc.sessionData.nextLevelFeeling=string.Empty;
                }
                else {
                    gc.levelFeeling = GetLevelFeeling();
                }
            }
        }

        // The branches below run for whatever feeling is set, even on levels where none was chosen
        // above.
        if (gc.levelFeeling=="Lockdown") {
            RemoveOutdoorAgents();

            for (int i=0; i<gc.agentList.Count; i++) {
                Agent myAgent=gc.agentList[i];

                // Only setup indoor cops
                if (myAgent.ownerID>0) {
                    // Only the default values are raised, modProtectsProperty 0 and modVigilant 1
                    // both becoming 2; other values stay.
                    if (myAgent.modProtectsProperty==0) {
                        myAgent.modProtectsProperty=2;
                    }

                    if (myAgent.modVigilant==1) {
                        myAgent.modVigilant=2;
                    }

                    // Cops are more friendly towards indoor agents
                    for (int i2=0; i2<gc.agentList.Count; i2++) {
                        Agent otherAgent=gc.agentList[i2];
                        string relMain=myAgent.relationships.GetRel(otherAgent);

                        // Friendship is granted only toward unowned agents that started in the
                        // same chunk and are indoors, and only from Neutral or Annoyed.
                        if (myAgent.startingChunk==otherAgent.startingChunk && gc.tileInfo.IsIndoors(otherAgent.tr.position) && otherAgent.ownerID==0) {
                            if (relMain=="Neutral" || relMain=="Annoyed") {
                                myAgent.relationships.SetRel(otherAgent, "Friendly");
                            }
                        }
                    }
                }
            }

            // Lock all outside doors
            foreach (KeyValuePair<int,ObjectReal> kvp in gc.objectRealDic) {
                ObjectReal objectReal=kvp.Value;

                if (objectReal.objectName=="Door") {
                    // The cast relies on every object named Door being a Door.
                    Door myDoor=(Door)objectReal;

                    if (myDoor.outsideDoor) {
                        myDoor.Lock();
                    }
                }
            }
        }
        else
        if (gc.levelFeeling=="Riot") {
            // 35 rioters spawn at random spots at least 20 units from the player; Vector2.zero
            // from FindRandLocationGeneral counts as no location and is redrawn, with no retry
            // limit.
            for (int i=0; i<35; i++) {
                Vector2 spawnLoc=Vector2.zero;
                do {
                    spawnLoc = gc.tileInfo.FindRandLocationGeneral();
                } while (spawnLoc==Vector2.zero || Vector2.Distance(spawnLoc, gc.playerAgent.tr.position)<20);

                string agentType = gc.rnd.RandomSelect("SlumsAgent", "Agents");

                Agent rioter = gc.spawnerMain.SpawnAgent(spawnLoc,null,agentType);
                rioter.movement.RotateToAngleTransform(Random.Range(0,360));
                rioter.lowerItemChance=true;
                rioter.rioter=true;

                Destroy(rioter.nonQuestObjectMarker);
            }

            // Riot runs .1 seconds later and turns every qualifying outdoor agent, not only those
            // spawned here.
            Invoke("Riot",.1f);
        }
        else
        if (gc.levelFeeling=="Zombies") {
            for (int i=0; i<35; i++) {
                Vector2 spawnLoc=Vector2.zero;
                do {
                    spawnLoc = gc.tileInfo.FindRandLocationGeneral();
                } while (spawnLoc==Vector2.zero || Vector2.Distance(spawnLoc, gc.playerAgent.tr.position)<20);

                string agentType = "Zombie";

                Agent zombie = gc.spawnerMain.SpawnAgent(spawnLoc,null,agentType);
                zombie.movement.RotateToAngleTransform(Random.Range(0,360));
                zombie.lowerItemChance=true;

                Destroy(zombie.nonQuestObjectMarker);
            }
        }
        else
        if (gc.levelFeeling=="Killer") {
            Vector2 spawnLoc=Vector2.zero;
            do {
                spawnLoc = gc.tileInfo.FindRandLocationGeneral();
            } while (spawnLoc==Vector2.zero || Vector2.Distance(spawnLoc, gc.playerAgent.tr.position)<40);

            // A single Robot spawns at least 40 units from the player.
            Agent killer = gc.spawnerMain.SpawnAgent(spawnLoc,null,"Robot");
        }
        else
        if (gc.levelFeeling=="HarmAtIntervals") {
            RemoveOutdoorAgents();  // Without this all the agents would die
        }
        else
        if (gc.levelFeeling=="DropBombs") {
        }
        else
        if (gc.levelFeeling=="FindBombs") {
            gc.quests.oneQuest="FindBombs";
        }
        else
        if (gc.levelFeeling=="Mines") {
            // Random.Range on ints gives 50 to 59, scaled by levelSizeModifier and truncated: a
            // modifier of 1.5 gives 75 to 88 mines.
            int randomMines = (int)(Random.Range(50,60)*gc.loadLevel.levelSizeModifier);

            for (int i=0; i<randomMines; i++) {
                Vector2 spawnLoc = Vector2.zero;
                int tries = 0;
                do {
                    // Up to 100 draws with the 1f argument, stopping at the first nonzero spot at
                    // least 5 units from the player.
                    spawnLoc=gc.tileInfo.FindRandLocationGeneral(1f);
                    tries++;

                    if (spawnLoc!=Vector2.zero && Vector2.Distance(spawnLoc, gc.playerAgent.tr.position)>=5) {
                        break;
                    }
                } while (tries<100);

                tries=0;
                // The fallback makes up to 50 draws without the argument, and only when the last
                // draw returned Vector2.zero.
                if (spawnLoc==Vector2.zero) {
                    do {
                        spawnLoc=gc.tileInfo.FindRandLocationGeneral();
                        tries++;

                        if (spawnLoc!=Vector2.zero && Vector2.Distance(spawnLoc, gc.playerAgent.tr.position)>=5) {
                            break;
                        }
                    } while (tries<50);
                }

                ObjectReal mine = gc.spawnerMain.spawnObjectReal(spawnLoc, null, "Mine");
            }
        }
    }

    public void RemoveOutdoorAgents() {
        // Outdoor non-player agents are gathered in a separate list and destroyed only after the
        // scan over agentList ends.
        List<Agent> tempAgent=new List<Agent>();

        for (int i=0; i<gc.agentList.Count; i++) {
            Agent myAgent=gc.agentList[i];

            if (myAgent.isPlayer==0) {
                if (!gc.tileInfo.IsIndoors(myAgent.tr.position)) {
                    tempAgent.Add(myAgent);
                }
                else {
                    // Indoor agents keep only indoor interests; the scan restarts after each
                    // removal, so enumeration never continues over a changed collection.
                    bool keepLooking=false;
                    while (!keepLooking) {
                        keepLooking=true;

                        foreach (Interest myInterest in myAgent.interests) {
                            if (!gc.tileInfo.IsIndoors(myInterest.playfieldObject.tr.position)) {
                                myAgent.interests.Remove(myInterest);
                                keepLooking=false;
                                break;
                            }
                        }
                    }
                }
            }
        }

        do {
            // Each pass removes and destroys the first agent and breaks before the enumerator
            // moves on, until the list is empty; an empty list passes once and exits.
            foreach (Agent myAgent in tempAgent) {
                tempAgent.Remove(myAgent);
                myAgent.DestroyMe();
                break;
            }
        } while(tempAgent.Count>0);
    }

    public void Riot() {
        for (int i=0; i<gc.agentList.Count; i++) {
            Agent rioter=gc.agentList[i];
            // Only unowned, non-player, outdoor agents other than Cops are turned.
            if (rioter.ownerID==0 && rioter.isPlayer==0 && !gc.tileInfo.IsIndoors(rioter.tr.position) && rioter.agentName!="Cop") {
                for (int i2=0; i2<gc.agentList.Count; i2++) {
                	Agent otherAgent=gc.agentList[i2];
                    string relMain=rioter.relationships.GetRel(otherAgent);

                    if (otherAgent!=rioter) {
                        // Only Neutral, Annoyed or Friendly relations change; Slaves never turn,
                        // and Hobos do not turn on agents with GenericAgentsAligned.
                        if (relMain=="Neutral" || relMain=="Annoyed" || relMain=="Friendly") {
                            // Certain Agents don't want to fight so they won't turn against main character at the riot
                            if (rioter.agentName!="Slave" &&
                                !(otherAgent.statusEffects.hasStatusEffect("GenericAgentsAligned") && rioter.agentName=="Hobo")
                                ) 
                            {
                                rioter.relationships.SetRel(otherAgent,"Hateful");
                                rioter.relationships.SetRelHate(otherAgent, 5);
                            }
                        }
                    }
                }

                rioter.rioter=true;
                Destroy(rioter.nonQuestObjectMarker);
            }

            // This check sits outside the filter above, so every outdoor agent, players and Cops
            // included, is set to always run.
            if (!gc.tileInfo.IsIndoors(rioter.tr.position)) {
                rioter.alwaysRun=true;
            }
        }
    }

    public void SetupHarmAtInterval() {
        RenderSettings.ambientSkyColor = new Color32(255,255,255,255);
    }

    public void HarmAtInterval() {
        StartCoroutine(HarmAtIntervalEffect());
    }

    public IEnumerator HarmAtIntervalEffect() {
        // The fade advances once per fixed update: alpha climbs by 40 and reaches 255 on the
        // seventh step, then falls by 6 for about 43 steps back to 0, which ends the loop.
        tk2dSprite floorCover = GameObject.Find("FloorCover").GetComponent<tk2dSprite>();
        float myAlpha=0;
        byte myAlpha2, myAlpha3;

        gc.audioHandler.Play(gc.playerAgent, "RadiationBlast");

        // Fade effect
        byte part = 0;
        do {
            if (part==0) {
                myAlpha+=40;
                if (myAlpha>=255) {
                    myAlpha=255;
                    part=1;

                    for (int i=0; i<gc.agentList.Count; i++) {
                        Agent myAgent=gc.agentList[i];

                        // Damage lands once, at the peak: 20 health off each outdoor agent that
                        // has not finished the level and is not a ghost. The inner test skips an
                        // agent only when the game is over, it has disappeared and it is not an
                        // object agent.
                        if (!gc.tileInfo.IsIndoors(myAgent.tr.position) && !myAgent.finishedLevel && !myAgent.ghost) {
                            if (!gc.mainGUI.questNotification.gameIsOver || !myAgent.disappeared || myAgent.objectAgent) {
                                myAgent.deathMethod="RadiationBlast";
                                myAgent.deathKiller="Nature";
                                myAgent.statusEffects.ChangeHealth(-20);
                            }
                        }
                    }
                }
            }
            else
            if (part==1) {
                myAlpha-=6;
                if (myAlpha<0) {
                    myAlpha=0;
                    part=2;
                }
            }

            // The floor cover alpha peaks at 255/1.5, which is 170; at alpha 255 the ambient sky
            // is pure green and ambientIntensity reaches 3.55.
            myAlpha2=(byte)(myAlpha/1.5f);
            myAlpha3=(byte)(myAlpha);

            floorCover.color= new Color32(9,255,33,myAlpha2);
            RenderSettings.ambientSkyColor = new Color32((byte)(255-myAlpha3),255,(byte)(255-myAlpha3),255);
            RenderSettings.ambientIntensity=1+(myAlpha/100);

            yield return new WaitForFixedUpdate();
        } while(myAlpha!=0);

        yield break;
    }

    public void DropBomb() {
        Agent thisAgent=null;
        bool noAgents=true;

        // Choose target
        List<Agent> tempAgent=new List<Agent>();
        for (int i=0; i<gc.playerAgentList.Count; i++) {
            // Living player agents count, and so do dead ones marked fakeDead; ghosts and those
            // who finished the level do not.
            if (!gc.playerAgentList[i].dead || gc.playerAgentList[i].fakeDead) {
                if (!gc.playerAgentList[i].ghost && !gc.playerAgentList[i].finishedLevel) {
                    tempAgent.Add(gc.playerAgentList[i]);
                }
            }
        }

        if (tempAgent.Count>0) {
            int myRand=Random.Range(0,tempAgent.Count);
            thisAgent=tempAgent[myRand];
            noAgents=false;
        }

        // Drop the bomb
        if (!noAgents) {
            // The bomb falls at a spot .32 to 3.84 from the randomly chosen player, and its own
            // DropBomb coroutine runs on this component.
            BombFalling myBombFalling = gc.spawnerMain.SpawnBombFalling(gc.tileInfo.FindLocationNearLocation(thisAgent.tr.position,thisAgent,.32f,3.84f, false, false), "Normal");
            StartCoroutine(myBombFalling.DropBomb());
        }
    }

    public void FindBombsExplode() {
        // Each of the first quest's three targets explodes only if it is set and holds a BigBomb;
        // the fade animation plays either way.
        if (gc.playerAgent.myQuests[0].questTarget1!=null && gc.playerAgent.myQuests[0].questTarget1.objectInvDatabase.HasItem("BigBomb")) {
            gc.spawnerMain.SpawnExplosion(gc.playerAgent.myQuests[0].questTarget1, gc.playerAgent.myQuests[0].questTarget1.tr.position,"Ridiculous");
        }
        if (gc.playerAgent.myQuests[0].questTarget2!=null && gc.playerAgent.myQuests[0].questTarget2.objectInvDatabase.HasItem("BigBomb")) {
            gc.spawnerMain.SpawnExplosion(gc.playerAgent.myQuests[0].questTarget2, gc.playerAgent.myQuests[0].questTarget2.tr.position,"Ridiculous");
        }
        if (gc.playerAgent.myQuests[0].questTarget3!=null && gc.playerAgent.myQuests[0].questTarget3.objectInvDatabase.HasItem("BigBomb")) {
            gc.spawnerMain.SpawnExplosion(gc.playerAgent.myQuests[0].questTarget3, gc.playerAgent.myQuests[0].questTarget3.tr.position,"Ridiculous");
        }

        PlayGiantBombAnimation();
    }

    public void PlayGiantBombAnimation() {
        gc.mainGUI.fader2.GetComponent<Animator>().Play("GiantExplosionFade");
        gc.audioHandler.stopThreeDSounds=true;
    }
}
