/*
 * Picks the system mouse cursor each frame from the player's GUI state. Start waits a frame at a
 * time until game events have started. RealStart then caches the player's GUIs and loads the four
 * cursor textures from Resources, and LateUpdate does nothing before that. LateUpdate picks a
 * cursor name, and SetCursor switches the system cursor only when that name changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseCursorSet : MonoBehaviour
{
    public GameController gc;
    public bool showingInterface;
    public bool overInterface;
    public bool itemTargeting;
    public MainGUI mainGUI;
    public WorldSpaceGUI worldSpaceGUI;
    Texture2D cursorNormal;
    Texture2D cursorTarget;
    Texture2D cursorTarget2;
    Texture2D cursorTargetHighlight;
    public string curCursor;
    bool realStarted;



    void Start()
    {
        gc = GameController.gameController;
        StartCoroutine(YieldUntilMultStart());
    }
    IEnumerator YieldUntilMultStart()
    {
        while (gc.gameEventsStarted == false)
        {
            yield return null;
        }
        RealStart();
    }
    public void RealStart()
    {
        realStarted = true;
        mainGUI = gc.playerAgent.mainGUI;
        worldSpaceGUI = gc.playerAgent.worldSpaceGUI;

        cursorNormal = Resources.Load<Texture2D>("NormalCursor");
        cursorTarget = Resources.Load<Texture2D>("Target");
        cursorTarget2 = Resources.Load<Texture2D>("Target2");
        cursorTargetHighlight = Resources.Load<Texture2D>("TargetHighlight");
    }
    public void SetCursor(string cursorType)
    {
        // Checking against curCursor avoids calling Cursor.SetCursor every frame. An unknown name
        // is still stored but does not change the cursor.
        if (curCursor != cursorType)
        {
            curCursor = cursorType;
            switch (cursorType)
            {
                case "Normal":
                    Cursor.SetCursor(cursorNormal, Vector2.zero, CursorMode.Auto);
                    break;
                case "Target":
                    // The target cursors put the hotspot 32 pixels right of and 32 pixels down
                    // from the top-left corner, while Normal keeps it at the top-left corner.
                    Cursor.SetCursor(cursorTarget, new Vector2(1 * 32, 1 * 32), CursorMode.Auto);
                    break;
                case "Target2":
                    Cursor.SetCursor(cursorTarget2, new Vector2(1 * 32, 1 * 32), CursorMode.Auto);
                    break;
                case "TargetHighlight":
                    Cursor.SetCursor(cursorTargetHighlight, new Vector2(1 * 32, 1 * 32), CursorMode.Auto);
                    break;
            }
        }
    }
    void LateUpdate()
    {
        if (!gc.gameEventsStarted || realStarted == false)
        {
            return;
        }
        // The order of checks sets the priority. A cinematic always shows Normal. While targeting,
        // the cursor and the cursor text background turn red or green depending on
        // cursorHighlight. Otherwise Target shows only when no interface is showing, the pointer
        // is over neither GUI, and neither control mapper is open.
        if (gc.cinematic)
        {
            SetCursor("Normal");
        }
        else if (mainGUI.showingTarget)
        {
            if (mainGUI.invInterface.cursorHighlight == false)
            {
                SetCursor("Target2");
                mainGUI.invInterface.cursorTextBackgroundImage2.color = mainGUI.invInterface.backgroundColorRed;
            }
            else
            {
                SetCursor("TargetHighlight");
                mainGUI.invInterface.cursorTextBackgroundImage2.color = mainGUI.invInterface.backgroundColorGreen;
            }
        }
        else if (mainGUI.showingInterface == false)
        {
            if (mainGUI.overInterface == false && worldSpaceGUI.overInterface == false && mainGUI.menuGUI.controlMapper.isOpen == false && mainGUI.menuGUI.controlMapper2.isOpen == false)
            {
                SetCursor("Target");
            }
            else
            {
                SetCursor("Normal");
            }
        }
        else
        {
            SetCursor("Normal");
        }
        // These flags are cleared at the end of every LateUpdate, so any value set on them lasts
        // only until this runs.
        showingInterface = false;
        overInterface = false;
        itemTargeting = false;
    }
}
