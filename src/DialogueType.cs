/// <summary>
/// A kind of dialogue the session keeps a list of (SessionDataBig.dialogueTypes).
/// </summary>
[System.Serializable]
public class DialogueType
{
}
