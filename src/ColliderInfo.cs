using UnityEngine;

/// <summary>
/// A wall collider the level keeps in GameController.collidersList: its object, where it stood when
/// it was made, and its collider. TileInfo adds one for each wall it builds and drops it again when
/// the wall is destroyed.
/// </summary>
public class ColliderInfo
{
	public GameObject go;
	public Vector3 pos;
	public BoxCollider2D collider;
}
