/// <summary>
/// Ties a syringe colour to the status effect it holds in this run (GameController.syringeReferences).
/// </summary>
[System.Serializable]
public class SyringeReference
{
}
