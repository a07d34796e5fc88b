using UnityEngine;

/// <summary>
/// Fetched by GameController with GetComponent and never called: it offers nothing here.
/// </summary>
public class Movie : MonoBehaviour
{
}
