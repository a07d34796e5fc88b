namespace Google2u
{
    /// <summary>
    /// Lookup table for interface texts, by ID.
    /// </summary>
    public class InterfaceNameDB : KeyedNameDB<InterfaceNameDBRow>
    {
        protected override InterfaceNameDBRow MakeRow(string id, string english) { return new InterfaceNameDBRow(id, english); }
    }
}
