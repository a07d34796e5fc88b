/*
 * Stores one trimmed text column of a table row and returns it by column index 0 or by the name
 * "_English"; any other index or name gives an empty string.
 */
using System;

namespace Google2u {
	[System.Serializable]
	public class InterfaceNameDBRow : IGoogle2uRow {
		public string _English;
		/// <summary>
		/// The ID argument is not kept, and a null English value throws on Trim.
		/// </summary>
		public InterfaceNameDBRow(string __STRING_ID, string __English) {
			
			_English = __English.Trim();
		}
		public int Length {
			get {
				return 1;
			}
		}
		public string this[int i] {
			get {
				return GetStringDataByIndex(i);
			}
		}
		public string GetStringDataByIndex(int index) {
			string value = string.Empty;
			switch (index) {

			case 0:
				value = _English.ToString();
				break;
			default:
				break;
			}

			return value;
		}
		public string GetStringData(string colID) {
			string value = string.Empty;
			switch(colID) {

			case "_English":
				value = _English.ToString();
				break;
			}
			return value;
		}
		public override string ToString () {
			string str = string.Empty;
			
 // For "Start" this yields "{_English : Start} ", trailing space included.
 str += "{_English : " + _English.ToString() + "} ";
			return str;
	}
	}
}
