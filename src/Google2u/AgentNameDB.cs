namespace Google2u
{
    /// <summary>
    /// Lookup table for agent names, by ID.
    /// </summary>
    public class AgentNameDB : KeyedNameDB<AgentNameDBRow>
    {
        protected override AgentNameDBRow MakeRow(string id, string english) { return new AgentNameDBRow(id, english); }
    }
}
