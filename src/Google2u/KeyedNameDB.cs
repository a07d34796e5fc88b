using System.Collections.Generic;

namespace Google2u
{
    /// <summary>
    /// A name database whose rows are found by their string ID rather than by an enum: rowNames[n]
    /// is the ID of Rows[n]. The databases whose IDs are made up at run time (dialogue, interface,
    /// descriptions, unlocks, agents) use it.
    /// </summary>
    public abstract class KeyedNameDB<TRow> : Google2uComponentBase, IGoogle2uDB where TRow : class, IGoogle2uRow
    {
        public List<string> rowNames = new List<string>();
        public List<TRow> Rows = new List<TRow>();

        protected abstract TRow MakeRow(string id, string english);

        // Function is used by the Google2u import to fill this database.
        public override void AddRowGeneric(List<string> input) {
            rowNames.Add(input[0]);
            Rows.Add(MakeRow(input[0], input[1]));
        }

        public override void Clear() {
            rowNames.Clear();
            Rows.Clear();
        }

        /// <summary>
        /// The row with this ID, or null when the database has none.
        /// </summary>
        public TRow GetRow(string in_RowString) {
            int index = rowNames.IndexOf(in_RowString);
            return index < 0 ? null : Rows[index];
        }

        public IGoogle2uRow GetGenRow(string in_RowString) {
            return GetRow(in_RowString);
        }
    }
}
