/*
 * Reads a column by name and returns the given default when the value is DBNull, otherwise
 * SqlHelper's typed read at that ordinal.
 */
using System.Data;
using ValteMex.Orion.Common;

namespace ValteMex.VIM.Common.Extensions
{
	/// <summary>
	/// Extension methods related to Db calls
	/// </summary>
	public static class DbExtensions
	{
		public static T GetDbValueOrDefault<T>(this IDataReader reader, string column, T defaultValue)
		{
			var ordinal = reader.GetOrdinal(column);
			return reader.IsDBNull(ordinal) ? defaultValue : SqlHelper.GetFieldOrDefault<T>(reader, ordinal);
		}
	}
}
