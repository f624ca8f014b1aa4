/*
 * Reads ADO.NET values with defaults for DBNull, null, absent columns or empty tables, and runs
 * caller work inside a SqlTransaction that is committed or rolled back. It also matches one
 * SqlException number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.VIM.Common.Helpers
{
    public static class DBHelper
    {
        private static readonly Log log = new Log();

        public static T GetDbValueOrDefault<T>(object value, T defaultValue)
        {
            // The cast is an unbox, so T must match the stored type exactly; a boxed Int32 read as
            // long throws InvalidCastException.
            return (value is DBNull || value == null) ? defaultValue : (T)value;
        }

        public static T GetDbValueOrDefault<T>(DataRow row, string column, T defaultValue)
        {
            if (!row.Table.Columns.Contains(column))
                return defaultValue;

            var value = row[column];
            if (value is DBNull)
                return defaultValue;

            return (T)value;
        }

        public static T GetDbValueOrDefault<T>(DataTable table, string column, T defaultValue)
        {
            if (table == null || table.Rows.Count == 0)
                return defaultValue;

            if (table.Columns.Contains(column))
            {
                // Only the first row is read; any further rows are ignored.
                return GetDbValueOrDefault<T>(table.Rows[0][column], defaultValue);
            }

            return defaultValue;
        }

        public static void ExecuteWithinTransaction(Action<SqlConnection, SqlTransaction> action)
        {
            using(var connection = DatabaseFunctions.CreateConnection())
            {
                using(var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // Commit runs only after the action returns. Any exception rolls back, is
                        // logged and is rethrown with its stack intact.
                        action(connection, transaction);

                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        log.Error(ex);
                        throw;
                    }
                }
            }
        }

        public static bool IsSqlExceptionConstraintViolation(SqlException ex)
        {
            // Only error number 2627 is matched; any other SqlException number returns false.
            return ex.Number == 2627;
        }
    }
}
