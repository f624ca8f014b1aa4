using System.Collections.Generic;
using System.Linq;

namespace ValteMex.VIM.Common.Helpers
{
	public static class StringListHelper
	{
		//Separator is here only since CompareOp.Action expects host name to be delimited this way.
		//Otherwise a simple comma or a comma with space would be sufficient.
		private const string MembersSeparator = ",";

		/// <summary>
		/// Creates list's string representation, without duplicates.
		/// </summary>
		/// <param name="items">Input list</param>
		/// <returns>List of strings, delimited with members separator</returns>
		public static string ListToString(List<string> items)
		{
			if (items == null || items.Count == 0)
				return string.Empty;

			// Sorts the caller's list in place, with the default culture-aware comparer.
			// Duplicates and empty entries are then dropped, so ["b", "a", "b", ""] gives "a,b".
			items.Sort();
			return string.Join(MembersSeparator, items.Distinct().Where(s => !string.IsNullOrEmpty(s)));
		}

		/// <summary>
		/// Creates list's string representation, without duplicates.
		/// </summary>
		/// <param name="items">Input list</param>
		/// <returns>List of integers, delimited with members separator</returns>
		public static string ListToString(List<int> items)
		{
			if (items == null || items.Count == 0)
				return string.Empty;

			// Ints are sorted as strings, so [10, 9, 2] gives "10,2,9".
			return ListToString(items.Select(x => x.ToString()).ToList());
		}

		/// <summary>
		/// Creates list from list's string representation.
		/// </summary>
		/// <param name="value">Input list's string representation</param>
		/// <returns>Empty list if input is null</returns>
		public static List<string> StringToList(string value)
		{
			if (value == null || string.IsNullOrEmpty(value.Trim()))
				return new List<string>();

			// RemoveEmptyEntries runs before Trim, so a whitespace-only entry, as in "a, ,b",
			// comes back as an empty string.
			return value.Split(new[] { MembersSeparator }, System.StringSplitOptions.RemoveEmptyEntries)
				.Select(s => s.Trim()).ToList();
		}

		/// <summary>
		/// Creates list of integers from list's string representation.
		/// </summary>
		/// <param name="value">Input list's string representation</param>
		/// <returns>Empty list if input is null</returns>
		public static List<int> StringToIntList(string value)
		{
			if (value == null || string.IsNullOrEmpty(value.Trim()))
				return new List<int>();

			var lst = StringToList(value);
			return lst.Select(x => 
			{
				int result;
				// Entries that don't parse become 0: "1,x,3" gives [1, 0, 3].
				int.TryParse(x, out result);
				return result;
			}).ToList();
		}
	}
}
