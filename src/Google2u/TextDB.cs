/*
 * Two identical row types each hold one English text, trimmed once at construction, and expose it
 * through IGoogle2uRow as a single column. Reads go by position through the indexer and
 * GetStringDataByIndex, or by the column name "_English" through GetStringData.
 */
using System.Collections.Generic;
using System;

namespace Google2u
{
	[Serializable]
	// ID, English
	public class DescriptionNameDBRow : IGoogle2uRow
	{
		public string _English;
	    static private Dictionary<string, int> msIndexLookup;
	    /// <summary>
	    /// The ID argument is not stored, and __English must be non-null because Trim is called on
	    /// it.
	    /// </summary>
	    public DescriptionNameDBRow(string __STRING_ID, string __English)
		{
			_English = __English.Trim();
		}
	    public int Length
	    {
            // One column, so 0 is the only index that returns data.
            get { return 1; }
	    }
        public string this[int i]
        {
            get { return GetStringDataByIndex(i); }
        }
	    public string GetStringDataByIndex(int index)
	    {
			string retVal = string.Empty;
	       // Any other index, such as 1 or -1, falls through and returns an empty string instead
	       // of throwing.
	       switch(index)
			{
			case 0:
				retVal = _English.ToString();
				break;
			}
		   return retVal;
	    }
	    public string GetStringData(string colID)
	    {
			string retVal = string.Empty;
			// Matching is exact and case-sensitive, so "English" without the underscore returns
			// empty.
			switch(colID)
			{
			case @"_English":
				retVal = _English.ToString();
				break;
			}
			return retVal;
	    }
		public override string ToString()
		{
			string result = string.Empty;
			result += "{_English : " + _English.ToString() + "} ";
			return result;
		}
	}
}

namespace Google2u
{
	[Serializable]
	// ID, English
	public class DialogueNameDBRow : IGoogle2uRow
	{
		public string _English;
	    static private Dictionary<string, int> msIndexLookup;
	    /// <summary>
	    /// Same as DescriptionNameDBRow: ID ignored, and null text throws on Trim.
	    /// </summary>
	    public DialogueNameDBRow(string __STRING_ID, string __English)
		{
			_English = __English.Trim();
		}
	    public int Length
	    {
            get { return 1; }
	    }
        public string this[int i]
        {
            get { return GetStringDataByIndex(i); }
        }
	    public string GetStringDataByIndex(int index)
	    {
			string retVal = string.Empty;
	       switch(index)
			{
			case 0:
				retVal = _English.ToString();
				break;
			}
		   return retVal;
	    }
	    public string GetStringData(string colID)
	    {
			string retVal = string.Empty;
			// Unknown column ids return empty, as above.
			switch(colID)
			{
			case @"_English":
				retVal = _English.ToString();
				break;
			}
			return retVal;
	    }
		public override string ToString()
		{
			string result = string.Empty;
			result += "{_English : " + _English.ToString() + "} ";
			return result;
		}
	}
}
