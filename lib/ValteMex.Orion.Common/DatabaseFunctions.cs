using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ValteMex.Orion.Common
{
    /// <summary>
    /// Typed column reads that turn DBNull into the type's default (strings into the given default,
    /// String.Empty when none is given).
    /// </summary>
    public static class DatabaseFunctions
    {
        /// <summary>
        /// An open connection to the product's database (the connection string of SWNetPerfMon.DB).
        /// </summary>
        public static SqlConnection CreateConnection()
        {
            return CreateConnection(OrionConfiguration.ConnectionString, null, false);
        }

        /// <summary>
        /// An open connection. A credential names the Windows account the connection is made for;
        /// useCurrentIdentity says the string itself asks for the current Windows identity.
        /// </summary>
        public static SqlConnection CreateConnection(string connectionString, Models.Credential credential, bool useCurrentIdentity)
        {
            var connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        /// <summary>
        /// Makes the next connection read the connection string again.
        /// </summary>
        public static void ResetConnectionString()
        {
            OrionConfiguration.ClearConnectionString();
        }

        public static string GetString(this IDataReader reader, string columnName)
        {
            return GetString(reader, columnName, string.Empty);
        }

        public static string GetString(IDataReader reader, string columnName, string defaultValue)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? defaultValue : Convert.ToString(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public static string GetString(IDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? string.Empty : Convert.ToString(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public static int GetInt32(this IDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? 0 : Convert.ToInt32(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public static long GetLong(IDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? 0L : Convert.ToInt64(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public static bool GetBoolean(IDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return !reader.IsDBNull(ordinal) && Convert.ToBoolean(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        public static Guid GetGuid(IDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            if (reader.IsDBNull(ordinal))
                return Guid.Empty;

            object value = reader.GetValue(ordinal);
            return value is Guid ? (Guid)value : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public static DateTime GetDateTime(IDataReader reader, string columnName)
        {
            int ordinal = reader.GetOrdinal(columnName);
            return reader.IsDBNull(ordinal) ? DateTime.MinValue : Convert.ToDateTime(reader.GetValue(ordinal), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The stored value is taken as being of the given kind; it is not converted.
        /// </summary>
        public static DateTime GetDateTime(IDataReader reader, string columnName, DateTimeKind kind)
        {
            return DateTime.SpecifyKind(GetDateTime(reader, columnName), kind);
        }

        public static string ToISO860DateTimeString(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes a header line of column names, then one line per row; values holding a comma,
        /// quote or line break are quoted with inner quotes doubled.
        /// </summary>
        public static void DataTableToCSV(DataTable table, TextWriter writer)
        {
            writer.WriteLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(column => EscapeCsv(column.ColumnName))));
            foreach (DataRow row in table.Rows)
            {
                writer.WriteLine(string.Join(",", row.ItemArray.Select(value => EscapeCsv(Convert.ToString(value, CultureInfo.InvariantCulture)))));
            }
        }

        private static string EscapeCsv(string value)
        {
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return value;

            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
