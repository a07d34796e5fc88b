/*
 * Serializable per-tile record holding chunk and prison membership, owner, wall and floor material
 * names with tile offsets, door and window proximity, and grid position.
 */
using System;

[Serializable]
public class TileData
{
    public int chunkID;
    public int privateProperty;
    public int prison;
    public bool prisonOpened;
    public bool hole;
    public int owner;
    public int wallTileBeforeOffset;
    public int wallMaterialOffset;
    public int wallMaterialOffsetTop;
    /// <summary>
    /// The string fields start empty rather than null.
    /// </summary>
    public string wallMaterial = String.Empty;
    /// <summary>
    /// Starts at -1, unlike the other int fields, which default to 0.
    /// </summary>
    public int wallTileBeforeOffsetTop = -1;
    public int floorTileBeforeOffset;
    public int floorTileBeforeOffset3;
    public int floorTileBeforeOffset4;
    public string wallSide = String.Empty;
    public int floorMaterialOffset;
    public int floorMaterialOffset3;
    public int floorMaterialOffset4;
    public bool wallFrontVariation;
    public int isNearDoor;
    public bool isNearDoorGeneral;
    public int isNearWindowS;
    public string floorMaterial = String.Empty;
    public string floorMaterial3 = String.Empty;
    public string floorMaterial4 = String.Empty;
    public int posX;
    public int posY;
}
