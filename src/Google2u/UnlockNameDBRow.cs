namespace Google2u
{
		/// <summary>
		/// Same columns as AgentNameDBRow (ID, English): the ID is discarded and the English text kept.
		/// </summary>
		[System.Serializable]
		public class UnlockNameDBRow : AgentNameDBRow
		{
			public UnlockNameDBRow(string __STRING_ID, string __English) : base(__STRING_ID, __English) {
			}
		}
}
