/*
 * Holds the state of one quest as public fields with no methods, so any code that sets up, tracks
 * or shows a quest reads and writes these fields directly.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Serializable attribute lets Unity serialize these public fields when a Quest is held by a
/// serialized object.
/// </summary>
[System.Serializable]
public class Quest
{
    public string questType;
    public string questFlavor;
    public string questText;
    public Agent questGiver;
    public Agent questEnder;
    public Agent player;
    public PlayfieldObject questTarget1;
    public PlayfieldObject questTarget2;
    public PlayfieldObject questTarget3;
    public InvItem targetItem;
    public string questTargetName1;
    public string questTargetName2;
    public string questTargetName3;
    public InvItem reward1;
    public InvItem reward2;
    public InvItem startingItem1;
    public InvItem startingItem2;
    public int chunkQuestGiver;
    public int chunkQuestEnder;
    public int chunkTarget;
    public int totalTargets;
    public string targetIDName;
    /// <summary>
    /// The flags with an initializer start false, and wasAccepted also starts false as the default
    /// for bool.
    /// </summary>
    public bool tookRetrieveTarget = false;
    public bool wasAccepted;
    public string failureReason;
    public int triggerPoint;
    public int triggerPoint2;
    public int triggerPoint3;
    public string questStatus = "NotAccepted"; // The default value for a quest is NotAccepted.
    public QuestSlot questSlot;

    /// <summary>
    /// These arrays, like killedOnQuest and angeredOnQuest below, have no initializer, so they stay
    /// null until some other code assigns them.
    /// </summary>
    public int[] playerTally;
    public int[] itemsDestroyed;

    public Chunk chosenChunk;
    public int ownerID;

    public bool discovered = false;
    public bool setTeleportOnce = false;
    public Sprite targetAgentSprite;
    public Sprite targetAgent2Sprite;
    public Sprite targetObjectSprite;
    public Sprite targetItemSprite;
    public Sprite startingItem1Sprite;
    public Sprite startingItem2Sprite;
    public Sprite reward1Sprite;
    public Sprite reward2Sprite;
    public bool[] killedOnQuest;
    public bool[] angeredOnQuest;

    public bool boughtItem = false;

    /// <summary>
    /// Starts as an empty list, never null, so it can be iterated or added to right away.
    /// </summary>
    public List<QuestMarker> lineQuestMarkers = new List<QuestMarker>(); // The list of all map markers associated with this quest.

    public ChooseQuestButton chooseQuestButton;
    public ChooseQuestButton chooseQuestButton2;
}
