// Stand-in for Google2u's row and database interfaces, with the members every row and database of src/Google2u has.
namespace Google2u
{
	public interface IGoogle2uRow
	{
		int Length { get; }
		string this[int i] { get; }
		string GetStringDataByIndex(int index);
		string GetStringData(string colID);
	}

	public interface IGoogle2uDB
	{
		IGoogle2uRow GetGenRow(string in_RowString);
	}
}
