/*
 * Awards skill points to a player agent for game events, levels the agent up when its cumulative
 * total reaches the next threshold, and drives that player's SkillBar. AddPoints ignores
 * non-player agents and calls made after the game is over; otherwise it starts AddPointsLate.
 * AddPointsLate waits briefly, maps the event name and count to a point value, applies trait
 * multipliers, and updates gc.sessionData.skillPoints and skillLevel for the player slot. A
 * level-up also adds diamonds in sessionDataBig, may raise a stat, passes healthMax to
 * ChangeHealth and flashes the bar; local players get the bar text refreshed after every award.
 * findLevelThreshold supplies the cumulative thresholds that SkillBar also uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillPoints : MonoBehaviour
{
    GameController gc;
    Agent agent;
    /// <summary>
    /// Counts the level-ups made through AddPointsLate; nothing here resets it.
    /// </summary>
    public int levelsGained;

    void Awake()
    {
        gc = GameController.gameController;
        agent = GetComponent<Agent>();
    }

    /// <summary>
    /// Single-event form, using a count of 1.
    /// </summary>
    public void AddPoints(string pointsType)
    {
        AddPoints(pointsType, 1);
    }

    public void AddPoints(string pointsType, int extraNum)
    {
        // The game-over check happens now, not after the delay, so a call made just before the
        // game ends still awards points.
        if (agent.isPlayer > 0 && !gc.mainGUI.questNotification.gameIsOver)
        {
            StartCoroutine(AddPointsLate(pointsType, extraNum));
        }
    }

    public IEnumerator AddPointsLate(string pointsType, int extraNum)
    {
        // Each award lands 0.3 seconds after the event, timed by CoroutineUtil.WaitForRealSeconds.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(.3f));
        int myPoints = 0;

        // An unrecognised name leaves myPoints at 0. That value still goes through the rest of the
        // method and shows as +0.
        switch (pointsType)
        {
            case "KillPoints":
                {
                    myPoints = 50;
                    break;
                }
            // The Innocent variants normally reward 20, or 15 for indirect kills, but cost points
            // for an agent with the TheLaw trait.
            case "KillPointsInnocent":
                {
                    if (agent.statusEffects.hasTrait("TheLaw"))
                    {
                        myPoints = -40;
                    }
                    else
                    {
                        myPoints = 20;
                    }
                    break;
                }
            case "KnockOutPoints":
                {
                    myPoints = 100;
                    break;
                }
            case "KnockOutPointsInnocent":
                {
                    if (agent.statusEffects.hasTrait("TheLaw"))
                    {
                        myPoints = -40;
                    }
                    else
                    {
                        myPoints = 20;
                    }
                    break;
                }
            case "ArrestedPoints":
                {
                    myPoints = 100;
                    break;
                }
            case "ArrestedPointsInnocent":
                {
                    if (agent.statusEffects.hasTrait("TheLaw"))
                    {
                        myPoints = -80;
                    }
                    else
                    {
                        myPoints = 20;
                    }
                    break;
                }
            case "IndirectlyKill":
                {
                    myPoints = 30;
                    break;
                }
            case "IndirectlyKillInnocent":
                {
                    if (agent.statusEffects.hasTrait("TheLaw"))
                    {
                        myPoints = -30;
                    }
                    else
                    {
                        myPoints = 15;
                    }
                    break;
                }
            case "FindTreasure":
                {
                    myPoints = 200;
                    // The find is also counted in gc.stats for this player.
                    gc.stats.treasuresFound[agent.isPlayer]++;
                    break;
                }
            case "FreedSlave":
                {
                    // Scales with the count: 3 freed gives 150. A count above 1 also switches to
                    // the plural label that StartAnim shows.
                    myPoints = 50 * extraNum;
                    if (extraNum > 1)
                    {
                        pointsType = "FreedSlaves";
                    }
                    break;
                }
            case "FreedPrisoner":
                {
                    myPoints = 20 * extraNum;
                    if (extraNum > 1)
                    {
                        pointsType = "FreedPrisoners";
                    }
                    break;
                }
            case "StealPoints":
                {
                    // Only counts 1 to 3 score, at 10 points per item; any other count gives 0.
                    if (extraNum == 1)
                    {
                        myPoints = 10;
                    }
                    else if (extraNum == 2)
                    {
                        myPoints = 20;
                    }
                    else if (extraNum == 3)
                    {
                        myPoints = 30;
                    }
                    break;
                }
            case "StealPointsNegative":
                {
                    if (extraNum == 1)
                    {
                        myPoints = -10;
                    }
                    else if (extraNum == 2)
                    {
                        myPoints = -20;
                    }
                    else if (extraNum == 3)
                    {
                        myPoints = -30;
                    }
                    break;
                }

            case "PickpocketPoints":
                {
                    myPoints = 10;
                    break;
                }
            case "LockpickPoints":
                {
                    myPoints = 20;
                    break;
                }
            case "UnlockSafePoints":
                {
                    myPoints = 20;
                    break;
                }
            case "DisarmDetonatorPoints":
                {
                    myPoints = 20;
                    break;
                }
            case "HackPoints":
                {
                    myPoints = 20;
                    break;
                }
            case "RemoveWindowPoints":
                {
                    myPoints = 20;
                    break;
                }
            case "PoisonAirPoints":
                {
                    myPoints = 20;
                    break;
                }
            case "TamperGeneratorPoints":
                {
                    myPoints = 20;
                    break;
                }
            case "RemoveSlaveHelmetPoints":
                {
                    myPoints = 20;
                    break;
                }
            case "NotAlertedBonus":
                {
                    myPoints = 100;
                    break;
                }
            case "NoKillBonus":
                {
                    myPoints = 100;
                    break;
                }
            case "CompleteMission":
                {
                    // Counts 1 to 5 all give 300; any other count gives 0.
                    if (extraNum == 1)
                    {
                        myPoints = 300;
                    }
                    else if (extraNum == 2)
                    {
                        myPoints = 300;
                    }
                    else if (extraNum == 3)
                    {
                        myPoints = 300;
                    }
                    else if (extraNum == 4)
                    {
                        myPoints = 300;
                    }
                    else if (extraNum == 5)
                    {
                        myPoints = 300;
                    }
                    break;
                }
            case "CompleteMissionReduced":
                {
                    // Counts 1 to 5 all give 150; any other count gives 0.
                    if (extraNum == 1)
                    {
                        myPoints = 150;
                    }
                    else if (extraNum == 2)
                    {
                        myPoints = 150;
                    }
                    else if (extraNum == 3)
                    {
                        myPoints = 150;
                    }
                    else if (extraNum == 4)
                    {
                        myPoints = 150;
                    }
                    else if (extraNum == 5)
                    {
                        myPoints = 150;
                    }
                    break;
                }
            case "TwoPlayerWinner1":
                {
                    myPoints = 200;
                    break;
                }
            case "TwoPlayerWinner2":
                {
                    myPoints = 200;
                    break;
                }
            case "Destruction":
                {
                    myPoints = 200;
                    break;
                }
            case "NoDestruction":
                {
                    myPoints = 200;
                    break;
                }
            case "StoleLots":
                {
                    myPoints = 200;
                    break;
                }
            case "OnlyFists":
                {
                    myPoints = 200;
                    break;
                }
            case "NoGuns":
                {
                    myPoints = 200;
                    break;
                }
            case "NoAngerLevel":
                {
                    myPoints = 100;
                    break;
                }
            case "NoKillLevel":
                {
                    myPoints = 100;
                    break;
                }
            case "Massacre":
                {
                    myPoints = 100;
                    break;
                }
            case "ManySleeping":
                {
                    myPoints = 100;
                    break;
                }
            case "TimeBonus":
                {
                    myPoints = 100;
                    break;
                }
            case "NoDamageTaken":
                {
                    myPoints = 100;
                    break;
                }
            case "KilledRobot":
                {
                    myPoints = 1000;
                    break;
                }
        }

        // Both multipliers can apply in turn, each result truncated toward zero. With both traits
        // a value grows about 2.08 times, and losses grow the same way.
        if (agent.statusEffects.hasTrait("MoreSkillPoints"))
        {
            myPoints = (int)(myPoints * 1.3f);
        }
        if (agent.statusEffects.hasTrait("MoreSkillPoints2"))
        {
            myPoints = (int)(myPoints * 1.6f);
        }


        // Points are cumulative across levels and stored per player slot in sessionData.
        gc.sessionData.skillPoints[agent.isPlayer] += myPoints;
        Color32 myColor;
        // Losses are shown in red and gains in yellow.
        if (myPoints < 0)
        {
            myColor = new Color32(255, 0, 0, 255);
            // A loss can't push the total below the current level's starting threshold, so levels
            // are never lost. At level 2 the floor is 1000, so 1020 points minus 40 gives 980,
            // which is raised back to 1000.
            if (gc.sessionData.skillPoints[agent.isPlayer] < findLevelThreshold(gc.sessionData.skillLevel[agent.isPlayer] - 1))
            {
                gc.sessionData.skillPoints[agent.isPlayer] = findLevelThreshold(gc.sessionData.skillLevel[agent.isPlayer] - 1);
            }
        }
        else
        {
            myColor = new Color32(255, 216, 0, 255);
        }

        // This is checked once per award, so one call raises the level by at most one, even if the
        // total passes several thresholds.
        if (gc.sessionData.skillPoints[agent.isPlayer] >= findLevelThreshold(gc.sessionData.skillLevel[agent.isPlayer]))
        {
            gc.audioHandler.Play(agent, "LevelUp");

            gc.sessionData.skillLevel[agent.isPlayer]++;
            levelsGained++;
            // Each level-up adds 3 diamonds to this player's slot.
            gc.sessionDataBig.diamonds[agent.isPlayer] += 3;

            //reset skillbar to 0
            if (agent.localPlayer)
            {
                // The fill is zeroed for the new level. StartChange(true) below then holds it at
                // zero during the flash, after which it eases up to the new ratio.
                agent.skillBar.dTr.localScale = new Vector3(0, agent.skillBar.dTr.localScale.y, agent.skillBar.dTr.localScale.z);
            }

            // No level-up status text is spawned once the agent has finished the level.
            if (!agent.finishedLevel)
            {
                gc.spawnerMain.SpawnStatusText(agent, "LevelUp", gc.nameDB.GetName("LevelUp", "Interface"));
            }

            if (agent.statusEffects.hasTrait("IncreaseStatEvery2Levels"))
            {
                // Applies only on the even levels 2 through 12.
                if (gc.sessionData.skillLevel[agent.isPlayer] == 2 || gc.sessionData.skillLevel[agent.isPlayer] == 4 || gc.sessionData.skillLevel[agent.isPlayer] == 6 || gc.sessionData.skillLevel[agent.isPlayer] == 8 || gc.sessionData.skillLevel[agent.isPlayer] == 10 || gc.sessionData.skillLevel[agent.isPlayer] == 12)
                {
                    // The block runs only if at least one of the four stat mods differs from 3.
                    // That guarantees the retry loop below can find a choice and end.
                    if (agent.strengthStatMod != 3 || agent.enduranceStatMod != 3 || agent.accuracyStatMod != 3 || agent.speedStatMod != 3)
                    {
                        bool foundStatChoice = false;
                        string statChoice = "";
                        // Picks one of the four stats through gc.Choose and picks again while that
                        // stat is already at 3.
                        while (!foundStatChoice)
                        {
                            statChoice = gc.Choose("Strength", "Endurance", "Accuracy", "Speed");
                            foundStatChoice = true;
                            if (statChoice == "Strength" && agent.strengthStatMod == 3)
                            {
                                foundStatChoice = false;
                            }
                            else if (statChoice == "Endurance" && agent.enduranceStatMod == 3)
                            {
                                foundStatChoice = false;
                            }
                            else if (statChoice == "Accuracy" && agent.accuracyStatMod == 3)
                            {
                                foundStatChoice = false;
                            }
                            else if (statChoice == "Speed" && agent.speedStatMod == 3)
                            {
                                foundStatChoice = false;
                            }
                        }

                        switch (statChoice)
                        {
                            case "Strength":
                                {
                                    agent.SetStrength(agent.strengthStatMod + 1);
                                    gc.spawnerMain.SpawnStatusText(agent, "Buff", gc.nameDB.GetName("Strength", "Interface") + " +1");
                                    break;
                                }
                            case "Endurance":
                                {
                                    agent.SetEndurance(agent.enduranceStatMod + 1);
                                    gc.spawnerMain.SpawnStatusText(agent, "Buff", gc.nameDB.GetName("Endurance", "Interface") + " +1");
                                    break;
                                }
                            case "Accuracy":
                                {
                                    agent.SetAccuracy(agent.accuracyStatMod + 1);
                                    gc.spawnerMain.SpawnStatusText(agent, "Buff", gc.nameDB.GetName("Accuracy", "Interface") + " +1");
                                    break;
                                }
                            case "Speed":
                                {
                                    agent.SetSpeed(agent.speedStatMod + 1);
                                    gc.spawnerMain.SpawnStatusText(agent, "Buff", gc.nameDB.GetName("Speed", "Interface") + " +1");
                                    break;
                                }
                        }
                    }
                }
            }

            // healthMax is passed to ChangeHealth only while the agent's health is above 0.
            if (agent.health > 0)
            {
                agent.statusEffects.ChangeHealth(agent.healthMax);
            }


            if (agent.localPlayer)
            {
                // On a level-up the bar flashes repeatedly and holds; otherwise it flashes once
                // and keeps easing.
                agent.skillBar.StartChange(true);
                agent.skillBar.StartAnim(myPoints, pointsType, myColor);
            }
        }
        else
        {
            if (agent.localPlayer)
            {
                agent.skillBar.StartChange(false);
                agent.skillBar.StartAnim(myPoints, pointsType, myColor);

            }
        }

        if (agent.localPlayer)
        {
            agent.skillBar.UpdateSkillText();
        }
    }

    /// <summary>
    /// Cumulative points needed to finish level n: 1000 times the triangular number n(n+1)/2, so
    /// level 1 needs 1000, level 2 needs 3000 and level 3 needs 6000. n(n+1) is always even, so the
    /// integer division is exact, and both 0 and -1 give 0.
    /// </summary>
    public int findLevelThreshold(int skillLevel)
    {
        return 1000 * ((skillLevel * (skillLevel + 1)) / 2);
    }

    /// <summary>
    /// Sets treasureVal to 1 on every item in gc.itemList and every chest inventory item whose
    /// treasureVal equals the given value; all other items are left as they are.
    /// </summary>
    public void RemoveTreasureVal(int treasureVal)
    {
        for (int i = 0; i < gc.itemList.Count; i++)
        {
            if (gc.itemList[i].invItem.treasureVal == treasureVal)
            {
                gc.itemList[i].invItem.treasureVal = 1;
            }
        }
        for (int i = 0; i < gc.chestList.Count; i++)
        {
            for (int j = 0; j < gc.chestList[i].objectInvDatabase.InvItemList.Count; j++)
            {
                if (gc.chestList[i].objectInvDatabase.InvItemList[j].treasureVal == treasureVal)
                {
                    gc.chestList[i].objectInvDatabase.InvItemList[j].treasureVal = 1;
                }
            }
        }
    }

}
