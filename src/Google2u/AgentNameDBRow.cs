/*
 * Holds one agent-name row with a single English column, readable by position, by column name or
 * as text.
 */
using UnityEngine;
namespace Google2u
{
		[System.Serializable]
		public class AgentNameDBRow : IGoogle2uRow
		{
			public string _English;			
			public AgentNameDBRow(
				string __STRING_ID,
				string
				 __English
			) {
				// Trimming drops surrounding whitespace; a null argument throws here.
				_English =__English.Trim();
			}
			#region IGoogle2uRow implementation
			public int Length {
				get {
					return 1;
				}
			}
			public string this[int i]
			{
				get{
					return GetStringDataByIndex(i);
				}			
			}
			public string GetStringDataByIndex(int index) {
				string ret = string.Empty;
				// Only index 0 maps to a column; any other index returns an empty string.
				switch(index)
				{
				case 0: ret = _English.ToString(); break;

				}							
				return ret;
			}
			public string GetStringData(string colID) {
				string ret = string.Empty;
				// Matching is exact and case-sensitive, so "English" without the underscore
				// returns an empty string.
				switch(colID)
				{
				case "_English": ret = _English.ToString(); break;
				}			
				return ret;
			}
			#endregion
			public override string ToString() {
				string ret = string.Empty;
					ret += "{_English : " + _English.ToString() + "} "; 
				return ret;
			}
		}
}
