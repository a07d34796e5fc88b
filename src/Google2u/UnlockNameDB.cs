namespace Google2u
{
    /// <summary>
    /// Lookup table for unlock titles and their descriptions, by ID.
    /// </summary>
    public class UnlockNameDB : KeyedNameDB<UnlockNameDBRow>
    {
        protected override UnlockNameDBRow MakeRow(string id, string english) { return new UnlockNameDBRow(id, english); }
    }
}
