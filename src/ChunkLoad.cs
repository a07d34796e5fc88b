using UnityEngine;

/// <summary>
/// Component of the GameController object that GameController only fetches; the chunks are laid
/// out by LoadLevel.
/// </summary>
public class ChunkLoad : MonoBehaviour
{
}
