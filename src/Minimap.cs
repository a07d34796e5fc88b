/*
 * Draws a 160 by 160 pixel wall map of the level and moves the player and chunk markers over it,
 * for both the small corner minimap and the big map. Each instance learns in Start whether it is
 * the big map and removes the markers for modes that are off. UpdateMiniMap redraws the whole
 * texture and places the start and end chunk markers on both maps. UpdateMiniMapTile repaints one
 * pixel. Both give the same new sprite to this map and to the big one, so the big map's Start must
 * already have run. Update moves the player markers each frame once game events have started.
 */
using UnityEngine.UI;
using UnityEngine;

public class Minimap : MonoBehaviour
{
    //MANAGERS
    GameController gc;
    //INTERNAL VAR
    public GameObject go;
    TileInfo tileInfo;
    public LoadLevel loadLevel;
    public Image image;
    RectTransform playerMarker;
    RectTransform playerMarker2; //coop
    RectTransform playerMarker3; //multiplayer
    RectTransform playerMarker4; //multiplayer
    RectTransform playerMarker5; //multiplayer
    Image startingChunk;
    Image endingChunk;
    Minimap minimapBig;
    public bool isMinimapBig;
    Texture2D texture;



    private void Awake()
    {
        //set managers
        gc = GameController.gameController;
        //set internal variables
        go = gameObject;
        tileInfo = gc.GetComponent<TileInfo>();
        loadLevel = gc.GetComponent<LoadLevel>();
    }
    private void Start()
    {
        //set managers
        minimapBig = gc.minimapBig;
        // The big map is the instance the GameController names as minimapBig. Every other instance
        // stays small and takes its image from a child named MinimapImage.
        if (minimapBig == this)
        {
            isMinimapBig = true;
        }
        //set internal variables
        if (!isMinimapBig)
        {
            image = transform.FindChild("MinimapImage").GetComponent<Image>();
        }
        else
        {
            image = GetComponent<Image>();
        }
        // One pixel per tile covers a 160 by 160 tile area, and point filtering keeps each tile a
        // sharp square when the texture is scaled up.
        texture = new Texture2D(160, 160);
        texture.filterMode = FilterMode.Point;
        playerMarker = transform.FindChild("PlayerMarker").GetComponent<RectTransform>();
        if (gc.coopMode)
        {
            playerMarker2 = transform.FindChild("PlayerMarker2").GetComponent<RectTransform>();
        }
        else
        {
            Destroy(transform.FindChild("PlayerMarker2").gameObject);
        }
        if (gc.multiplayerMode)
        {
            playerMarker3 = transform.FindChild("PlayerMarker3").GetComponent<RectTransform>();
            // The three extra multiplayer markers start hidden, and Update here does not position
            // them.
            playerMarker3.gameObject.SetActive(false);
            playerMarker4 = transform.FindChild("PlayerMarker4").GetComponent<RectTransform>();
            playerMarker4.gameObject.SetActive(false);
            playerMarker5 = transform.FindChild("PlayerMarker5").GetComponent<RectTransform>();
            playerMarker5.gameObject.SetActive(false);
        }
        else
        {
            Destroy(transform.FindChild("PlayerMarker3").gameObject);
            Destroy(transform.FindChild("PlayerMarker4").gameObject);
            Destroy(transform.FindChild("PlayerMarker5").gameObject);
        }
        startingChunk = transform.FindChild("StartingChunk").GetComponent<Image>();
        endingChunk = transform.FindChild("EndingChunk").GetComponent<Image>();
        if (isMinimapBig)
        {
            //do your changes for the big map
            float markerSize = 1.5f;
            playerMarker.localScale = new Vector3(markerSize, markerSize, 1);
            startingChunk.transform.localScale = new Vector3(markerSize, markerSize, 1);
            endingChunk.transform.localScale = new Vector3(markerSize, markerSize, 1);
            if (gc.coopMode)
            {
                playerMarker2.localScale = new Vector3(markerSize, markerSize, 1);
            }
        }
        else if (gc.coopMode)
        {
            // In coop the small map moves to the horizontal centre of its parent and keeps its
            // height and depth.
            transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
        }
    }
    public void UpdateMiniMap()
    {
        for (int xx = 0; xx < 160; xx++)
        {
            for (int yy = 0; yy < 160; yy++)
            {
                // Any wall tile (an index other than -1) is drawn black, and an empty cell is
                // drawn gray.
                if (tileInfo.tilemapWalls.GetTile(xx, yy, 0) != -1)
                {
                    Color color = Color.black;
                    texture.SetPixel(xx, yy, color);
                }
                else
                {
                    Color color = Color.gray;
                    texture.SetPixel(xx, yy, color);
                }
            }
        }
        texture.Apply();
        // The pivot at (0,0) is the bottom-left corner, which matches the texture's origin at tile
        // (0,0).
        Sprite tempSprite = Sprite.Create(texture, new Rect(0, 0, 160, 160), new Vector2(0, 0), 0.1f);
        image.sprite = tempSprite;
        minimapBig.image.sprite = tempSprite;

        //special chunks
        for (int xx = 0; xx < 10; xx++)
        {
            for (int yy = 0; yy < 10; yy++)
            {
                if (gc.levelType == "Tutorial" || gc.levelType == "HomeBase")
                {
                    startingChunk.gameObject.SetActive(false);
                    minimapBig.startingChunk.gameObject.SetActive(false);
                    endingChunk.gameObject.SetActive(false);
                    minimapBig.endingChunk.gameObject.SetActive(false);
                }
                else
                {
                    if (loadLevel.mapChunkArray[xx, yy].special == "LevelStart")
                    {
                        // The map is split into 10 by 10 chunks of 16 tiles each. A chunk is 24
                        // units wide on the small map (16 × 1.5) and 80 on the big one (16 × 5).
                        // The marker goes to the chunk centre, with y flipped so that row 0 sits
                        // at the top. Chunk (2,3) gives (60,156) on the small map and (200,520) on
                        // the big one.
                        startingChunk.rectTransform.anchoredPosition = new Vector2(xx * 24 + 12, 240 - yy * 24 - 12);
                        minimapBig.startingChunk.rectTransform.anchoredPosition = new Vector2(xx * 80 + 40, 800 - yy * 80 - 40);
                    }
                    if (loadLevel.mapChunkArray[xx, yy].special == "LevelEnd")
                    {
                        endingChunk.rectTransform.anchoredPosition = new Vector2(xx * 24 + 12, 240 - yy * 24 - 12);
                        minimapBig.endingChunk.rectTransform.anchoredPosition = new Vector2(xx * 80 + 40, 800 - yy * 80 - 40);
                    }
                }
            }
        }
    }
    public void UpdateMiniMapTile(int x, int y)
    {
        Color color = Color.gray;
        // This only ever paints gray, the empty-cell colour. It then re-applies the texture and
        // builds a new sprite for both maps, the same way UpdateMiniMap does.
        texture.SetPixel(x, y, color);
        texture.Apply();
        Sprite tempSprite = Sprite.Create(texture, new Rect(0, 0, 160, 160), new Vector2(0, 0), 0.1f);
        image.sprite = tempSprite;
        minimapBig.image.sprite = tempSprite;
    }
    private void Update()
    {
        if (!gc.gameEventsStarted)
        {
            return;
        }
        float size = 1.5f;
        if (isMinimapBig)
        {
            size = 5;
        }
        // Dividing world units by 0.64 gives tiles, which are then scaled by 1.5 (small) or 5
        // (big) units per tile, the same scale as the chunk spacing. A player at x 6.4 is at tile
        // 10, so 15 units on the small map and 50 on the big one.
        playerMarker.anchoredPosition = new Vector2(gc.playerAgent.tr.position.x / .64f * size, gc.playerAgent.tr.position.y / .64f * size);
        if (gc.coopMode)
        {
            playerMarker2.anchoredPosition = new Vector2(gc.playerAgent2.tr.position.x / .64f * size, gc.playerAgent2.tr.position.y / .64f * size);
        }
    }
}
