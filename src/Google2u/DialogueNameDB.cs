namespace Google2u
{
    /// <summary>
    /// Lookup table for lines that agents say, by ID.
    /// </summary>
    public class DialogueNameDB : KeyedNameDB<DialogueNameDBRow>
    {
        protected override DialogueNameDBRow MakeRow(string id, string english) { return new DialogueNameDBRow(id, english); }
    }
}
