/*
 * Extension methods on IDataReader read one column by name or by ordinal and map a database null
 * to a fixed value, with Guid.Empty as the value for Guid columns. Each name overload looks the
 * ordinal up once and passes it to the ordinal overload. The long and int readers exist only with
 * a name. Every conversion uses the invariant culture, so results do not depend on the thread's
 * culture settings.
 */
using System;
using System.Data;
using System.Globalization;

namespace ValteMex.Data.SQL
{
    /// <summary>
    /// Typed column reads that turn database nulls into null, DateTime.MinValue or zero.
    /// </summary>
    public static class DatabaseFunctions
    {
        public static string GetString(this IDataReader reader, string name)
        {
            // A column name the reader does not have fails in GetOrdinal rather than reading as
            // null.
            return GetString(reader, reader.GetOrdinal(name));
        }

        public static string GetString(this IDataReader reader, int ordinal)
        {
            // Any non-null value is turned into text, so a numeric column reads as its
            // invariant-culture digits.
            return reader.IsDBNull(ordinal) ? null : Convert.ToString(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public static DateTime GetDateTime(this IDataReader reader, string name)
        {
            return GetDateTime(reader, reader.GetOrdinal(name));
        }

        public static DateTime GetDateTime(this IDataReader reader, int ordinal)
        {
            if (reader.IsDBNull(ordinal))
                return DateTime.MinValue;

            object value = reader.GetValue(ordinal);
            // RoundtripKind keeps a trailing "Z" or offset in the DateTime's kind. Values that are
            // not strings, such as a native datetime column, go through Convert.ToDateTime
            // instead.
            return value is string
                ? DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
                : Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        }

        public static Guid GetGuid(this IDataReader reader, string name)
        {
            return GetGuid(reader, reader.GetOrdinal(name));
        }

        public static Guid GetGuid(this IDataReader reader, int ordinal)
        {
            if (reader.IsDBNull(ordinal))
                return Guid.Empty;

            object value = reader.GetValue(ordinal);
            if (value is Guid)
                return (Guid)value;
            // A byte array must hold exactly 16 bytes for the Guid constructor. Any other value
            // type is parsed as Guid text below.
            if (value is byte[])
                return new Guid((byte[])value);
            return new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public static long GetLong(this IDataReader reader, string name)
        {
            int ordinal = reader.GetOrdinal(name);
            // A null and a stored zero both read as 0, so callers cannot tell them apart.
            return reader.IsDBNull(ordinal) ? 0 : Convert.ToInt64(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public static int GetInt32(this IDataReader reader, string name)
        {
            int ordinal = reader.GetOrdinal(name);
            // Convert.ToInt32 throws OverflowException for a value outside Int32, for example a
            // bigint above int.MaxValue.
            return reader.IsDBNull(ordinal) ? 0 : Convert.ToInt32(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
        }
    }
}
