namespace Google2u
{
    /// <summary>
    /// Lookup table for descriptions of objects, items and traits, by ID.
    /// </summary>
    public class DescriptionNameDB : KeyedNameDB<DescriptionNameDBRow>
    {
        protected override DescriptionNameDBRow MakeRow(string id, string english) { return new DescriptionNameDBRow(id, english); }
    }
}
