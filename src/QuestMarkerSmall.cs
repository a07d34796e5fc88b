/*
 * Runs a minimap marker icon that follows a quest marker's world position, shows a name label when
 * hovered, and teleports the quest sheet's last opener to the marked object when left-clicked on
 * the big minimap. Hover and click both call TeleportToMarker with testing set to true first,
 * which returns "Yes" or a reason string; only the click repeats the call with testing false to
 * actually move the agent. For quest markers on the big minimap, Update creates a VectorLine from
 * the quest slot's colour indicator to the icon, redraws it while it is shown, and clears it when
 * the sheet fades or interface animations run. Simple markers (player, starting chunk and ending
 * chunk) skip the per-frame positioning and line work, and find their target by name at teleport
 * time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using Vectrosity;

public class QuestMarkerSmall : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IEventSystemHandler, IPointerEnterHandler
{
    public GameController gc;

    public Quest quest;

    public QuestMarker questMarker;

    public Image myImage;

    public Image myImageH;

    public InvInterface invInterface;

    public string markerName;

    /// <summary>
    /// Awake sets this only for simple markers parented under "MinimapBig". It selects the larger
    /// position scale and turns on the teleport, line and label logic.
    /// </summary>
    public bool minimapBig;

    public Transform tr;

    /// <summary>
    /// True while a VectorLine is built and registered with the slot. RemoveLine clears it, so
    /// Update then calls SetupLine again.
    /// </summary>
    public bool lineExists;

    /// <summary>
    /// Set one frame before ModifyLine first runs, so a new line is only coloured and drawn from
    /// the following frame on.
    /// </summary>
    public bool showingLine;

    public VectorLine myLine;

    public Transform questColorIndicatorTr;

    public QuestSlot questSlot;

    public Text myText;

    public GameObject myTextGo;

    public QuestSheet questSheet;

    public bool simpleMarker;

    public PlayfieldObject simpleMarkerObject;

    public CircleCollider2D circleCollider2D;

    /// <summary>
    /// On the big minimap this is reset to false at the end of every Update.
    /// </summary>
    public bool highlighted;

    private void Awake()
    {
        gc = GameController.gameController;
        invInterface = GameObject.FindGameObjectWithTag("Inventory").GetComponent<InvInterface>();
        myImage = GetComponent<Image>();
        tr = transform;
        circleCollider2D = GetComponent<CircleCollider2D>();
        myText = tr.GetChild(0).GetComponent<Text>();
        myTextGo = myText.gameObject;
        questSheet = gc.mainGUI.questSheetScript;
        // Awake and Start both test these same name fragments, so the simple-marker flag is
        // already set before Start or Update run.
        if (name.Contains("PlayerMarker") || name.Contains("StartingChunk") || name.Contains("EndingChunk"))
        {
            simpleMarker = true;
            if (tr.parent.name == "MinimapBig")
            {
                minimapBig = true;
            }
        }
    }

    private void Start()
    {
        if (name.Contains("PlayerMarker") || name.Contains("StartingChunk") || name.Contains("EndingChunk"))
        {
            simpleMarker = true;
            // In coop, player one's marker uses the "PlayerMarker1" name key, so it can be told
            // apart from the second player's marker.
            if (gc.coopMode && name == "PlayerMarker")
            {
                markerName = gc.nameDB.GetName("PlayerMarker1", "Interface");
            }
            else
            {
                markerName = gc.nameDB.GetName(name, "Interface");
            }
        }
        if (minimapBig)
        {
            // Only big-minimap markers have the "ImageH" child.
            myImageH = base.transform.FindChild("ImageH").GetComponent<Image>();
        }
    }

    public void OnPointerEnter(PointerEventData data)
    {
        // Big-minimap markers ignore hover while the interface animation plays. Small-minimap
        // markers always show their name.
        if (!gc.mainGUI.interfaceAnimPlaying || !minimapBig)
        {
            if (!minimapBig)
            {
                invInterface.ShowCursorText(markerName);
            }
            else if (gc.mainGUI.questSheetScript.lastOpenedByPlayer != null && gc.mainGUI.questSheetScript.lastOpenedByPlayer.controllerType == "Keyboard")
            {
                invInterface.ShowCursorText(markerName);
                // When teleporting is enabled, a dry run is made and any refusal reason is shown
                // as a second line under the marker name.
                if (gc.mainGUI.questSheetScript.teleportMessage == "Yes")
                {
                    string text = TeleportToMarker(gc.mainGUI.questSheetScript.lastOpenedByPlayer, true);
                    if (!(text == "Yes"))
                    {
                        invInterface.ShowCursorText(markerName, text);
                    }
                }
            }
        }
    }

    public void OnPointerExit(PointerEventData data)
    {
        invInterface.HideCursorText();
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Only a left click on the big minimap by a keyboard-controlled opener does anything.
        if (data.button != PointerEventData.InputButton.Left || !minimapBig || !(gc.mainGUI.questSheetScript.lastOpenedByPlayer.controllerType == "Keyboard"))
        {
            return;
        }
        // A dry run checks first, so a refused teleport only plays the "CantDo" sound and never
        // hides the sheet.
        if (gc.mainGUI.questSheetScript.teleportMessage == "Yes")
        {
            string text = TeleportToMarker(gc.mainGUI.questSheetScript.lastOpenedByPlayer, true);
            if (text == "Yes")
            {
                TeleportToMarker(gc.mainGUI.questSheetScript.lastOpenedByPlayer, false);
            }
            else
            {
                gc.audioHandler.Play(gc.playerAgent, "CantDo");
            }
        }
        else
        {
            // Teleporting is not enabled, so the sheet's teleport message is flashed instead.
            gc.mainGUI.questSheetScript.FlashTeleportMessage();
            gc.audioHandler.Play(gc.playerAgent, "CantDo");
        }
    }

    /// <summary>
    /// With testing true it returns "Yes" or the refusal string and changes nothing. With testing
    /// false it acts, and it returns "Yes" on every path.
    /// </summary>
    public string TeleportToMarker(Agent myAgent, bool testing)
    {
        // The quest sheet is hidden only on a real run, before the agent moves or speaks.
        if (!testing)
        {
            myAgent.mainGUI.HideQuestSheet();
        }
        // For a quest marker that does not use a reserved name, the quest must be discovered;
        // otherwise the agent says the refusal line instead of teleporting.
        if (quest != null && name != "StartingChunk" && name != "EndingChunk" && name != "PlayerMarker" && name != "PlayerMarker2")
        {
            if (quest.discovered)
            {
                if (testing)
                {
                    return myAgent.CanTeleportToObject(questMarker.myObject, false);
                }
                myAgent.TeleportToObject(questMarker.myObject);
            }
            else
            {
                if (testing)
                {
                    return "CantTeleportNoDiscoveries";
                }
                myAgent.SayDialogue("CantTeleportNoDiscoveries");
            }
        }
        else if (questMarker != null)
        {
            if (testing)
            {
                return myAgent.CanTeleportToObject(questMarker.myObject, false);
            }
            myAgent.TeleportToObject(questMarker.myObject);
        }
        else
        {
            // Otherwise the target comes from the name. Any other name keeps whatever
            // simpleMarkerObject already held.
            switch (name)
            {
                case "PlayerMarker":
                    simpleMarkerObject = gc.playerAgent;
                    break;
                case "PlayerMarker2":
                    simpleMarkerObject = gc.playerAgent2;
                    break;
                case "StartingChunk":
                    simpleMarkerObject = gc.startingPoint;
                    break;
                case "EndingChunk":
                    simpleMarkerObject = gc.exitPoint;
                    break;
            }
            if (testing)
            {
                return myAgent.CanTeleportToObject(simpleMarkerObject, false);
            }
            myAgent.TeleportToObject(simpleMarkerObject);
        }
        return "Yes";
    }

    /// <summary>
    /// Quest must be set. The line starts with no points; ModifyLine supplies the two endpoints
    /// each frame.
    /// </summary>
    public void SetupLine()
    {
        List<Vector2> list = new List<Vector2>();
        questSlot = quest.questSlot;
        // A quest with no slot falls back to slot index 3.
        if (questSlot == null)
        {
            questSlot = questSheet.questSlot[3];
        }
        // While the sheet shows another agent, only lines for slot 3 are created.
        if (questSheet.otherAgent != null && questSlot != questSheet.questSlot[3])
        {
            return;
        }
        questColorIndicatorTr = questSlot.questColorIndicatorTr;
        myLine = new VectorLine("Test", list, questSlot.lineTexture, 5f);
        myLine.SetCanvas(questSheet.canvas);
        myLine.material = questSlot.lineMaterial;
        // Registering the line with the slot lets the slot reach it through questLines.
        questSlot.questLines.Add(myLine);
        lineExists = true;
    }

    public void ModifyLine()
    {
        // The line colour comes from the slot's colour name, and "Blue" maps to cyan. An
        // unrecognised colour keeps the previous colour.
        switch (questSlot.slotColor)
        {
            case "Red":
                myLine.color = Color.red;
                break;
            case "Blue":
                myLine.color = Color.cyan;
                break;
            case "Magenta":
                myLine.color = Color.magenta;
                break;
            case "Yellow":
                myLine.color = Color.yellow;
                // Yellow slots also move their colour indicator to a local x of -205.
                questSlot.questColorIndicatorTr.localPosition = new Vector3(-205f, questSlot.questColorIndicatorTr.localPosition.y, questSlot.questColorIndicatorTr.localPosition.z);
                break;
        }
        // The two points are rebuilt on every call: the indicator's world position first, then
        // this icon's world position.
        myLine.points2.Clear();
        myLine.points2.Add(new Vector2(questColorIndicatorTr.position.x, questColorIndicatorTr.position.y));
        myLine.points2.Add(new Vector2(tr.position.x, tr.position.y));
        myLine.Draw();
    }

    public void RemoveLine()
    {
        // Does nothing unless a slot, a line and the lineExists flag are all present.
        if (!(questSlot != null) || myLine == null || !lineExists)
        {
            return;
        }
        try
        {
            // Clearing the points and redrawing hides the line but keeps the VectorLine object.
            // The lineExists flag is reset only when there were points to clear.
            if (myLine.points2.Count != 0)
            {
                myLine.points2.Clear();
                myLine.Draw();
                lineExists = false;
            }
        }
        catch
        {
        }
    }

    private void OnDestroy()
    {
        RemoveLine();
    }

    private void Update()
    {
        if (!simpleMarker)
        {
            // World-to-minimap scale is 1.5 on the small map and 5 on the big one. For example, a
            // world x of 6.4 gives 6.4 / 0.64 = 10, so 15 on the small map or 50 on the big one.
            float num = 1.5f;
            if (minimapBig)
            {
                num = 5f;
            }
            // An invisible marker is parked at (9000, 9000) to move it out of view.
            if (myImage.color == questMarker.invis)
            {
                myImage.rectTransform.anchoredPosition = new Vector2(9000f, 9000f);
            }
            else
            {
                myImage.rectTransform.anchoredPosition = new Vector2(questMarker.transform.position.x / 0.64f * num, questMarker.transform.position.y / 0.64f * num);
            }
            // In coop, animations on the second player's GUI also block line drawing.
            bool flag = false;
            if (gc.coopMode && gc.mainGUI2.interfaceAnimsPlaying > 0)
            {
                flag = true;
            }
            // Lines are managed only on the big minimap, for a targeted quest marker, after
            // loading, with no interface animation running on either GUI.
            if (minimapBig && questMarker.target && quest != null && gc.loadComplete && gc.mainGUI.interfaceAnimsPlaying == 0 && !flag)
            {
                if (!lineExists)
                {
                    SetupLine();
                }
                if (lineExists)
                {
                    // Redraws only while the slot still has a quest and its background is enabled.
                    if (showingLine && questSlot.quest != null && questSlot.questBackground.enabled)
                    {
                        ModifyLine();
                    }
                    // A sheet that is not fully opaque, or an invisible small image on the quest
                    // marker, hides the line until both conditions clear.
                    if (questSlot.questSheet.canvasGroup.alpha != 1f || questMarker.smallImage2.color == questMarker.invis)
                    {
                        if (showingLine)
                        {
                            RemoveLine();
                            showingLine = false;
                        }
                    }
                    else
                    {
                        showingLine = true;
                    }
                }
            }
            else if (gc.mainGUI.interfaceAnimsPlaying > 0)
            {
                RemoveLine();
            }
            else if (gc.coopMode && gc.mainGUI2.interfaceAnimsPlaying > 0)
            {
                RemoveLine();
            }
            if (minimapBig)
            {
                // The icon text shows only when it is non-empty, icon text is turned on, and the
                // sheet was opened by a non-keyboard player. Keyboard players get the hover label
                // instead.
                if (myText.text != string.Empty && gc.mainGUI.questSheetScript.showIconText && gc.mainGUI.questSheetScript.openedByPlayer != null)
                {
                    if (gc.mainGUI.questSheetScript.openedByPlayer.controllerType != "Keyboard")
                    {
                        myTextGo.SetActive(true);
                    }
                    else
                    {
                        myTextGo.SetActive(false);
                    }
                }
                else
                {
                    myTextGo.SetActive(false);
                }
            }
        }
        if (minimapBig)
        {
            highlighted = false;
        }
    }
}
