/*
 * Static helpers that run SqlCommand objects. GetTextCommand and GetStoredProcCommand only set
 * CommandType. The Execute methods that take no connection create one through
 * DatabaseFunctions.CreateConnection and hand it to the overloads that take a connection and
 * transaction, which attach both to the command before running it. Callers create and dispose the
 * commands, except ExecuteStoredProc, which builds and disposes its own. GetFieldOrDefault turns
 * one reader column into a typed value.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace ValteMex.Orion.Common
{
    /// <summary>
    /// Runs commands against the product's database. The forms without a connection open their own
    /// (DatabaseFunctions.CreateConnection) and close it when done; a reader closes it when it is
    /// disposed.
    /// </summary>
    public static class SqlHelper
    {
        public static SqlCommand GetTextCommand(string commandText)
        {
            return new SqlCommand(commandText) { CommandType = CommandType.Text };
        }

        public static SqlCommand GetStoredProcCommand(string procedureName)
        {
            return new SqlCommand(procedureName) { CommandType = CommandType.StoredProcedure };
        }

        public static IDataReader ExecuteReader(SqlCommand command)
        {
            SqlConnection connection = DatabaseFunctions.CreateConnection();
            try
            {
                // CloseConnection hands the connection to the reader, so it stays open until the
                // reader is disposed; the catch disposes it only when no reader came back, then
                // rethrows.
                return ExecuteReader(command, connection, null, CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public static IDataReader ExecuteReader(SqlCommand command, SqlConnection connection)
        {
            return ExecuteReader(command, connection, null);
        }

        public static IDataReader ExecuteReader(SqlCommand command, SqlConnection connection, SqlTransaction transaction)
        {
            return ExecuteReader(command, connection, transaction, CommandBehavior.Default);
        }

        public static IDataReader ExecuteReader(SqlCommand command, SqlConnection connection, SqlTransaction transaction, CommandBehavior behavior)
        {
            // These assignments overwrite whatever the command held before, so a command can be
            // reused on another connection; a null transaction clears the old one.
            command.Connection = connection;
            command.Transaction = transaction;
            return command.ExecuteReader(behavior);
        }

        public static int ExecuteNonQuery(SqlCommand command)
        {
            // The connection is disposed as soon as the statement returns; only the affected-row
            // count leaves.
            using (SqlConnection connection = DatabaseFunctions.CreateConnection())
            {
                return ExecuteNonQuery(command, connection, null);
            }
        }

        public static int ExecuteNonQuery(SqlCommand command, SqlConnection connection, SqlTransaction transaction)
        {
            command.Connection = connection;
            command.Transaction = transaction;
            return command.ExecuteNonQuery();
        }

        public static object ExecuteScalar(SqlCommand command)
        {
            using (SqlConnection connection = DatabaseFunctions.CreateConnection())
            {
                command.Connection = connection;
                return command.ExecuteScalar();
            }
        }

        public static DataTable ExecuteDataTable(SqlCommand command)
        {
            var table = new DataTable();
            using (IDataReader reader = ExecuteReader(command))
            {
                // Load reads every row before the reader, and with it the connection, is disposed;
                // an empty result gives a table with its columns but no rows.
                table.Load(reader);
            }
            return table;
        }

        public static int ExecuteStoredProc(string procedureName, params SqlParameter[] parameters)
        {
            using (SqlCommand command = GetStoredProcCommand(procedureName))
            {
                command.Parameters.AddRange(parameters);
                return ExecuteNonQuery(command);
            }
        }

        public static void ExecuteBulkCopy(string tableName, DataTable table)
        {
            using (SqlConnection connection = DatabaseFunctions.CreateConnection())
            using (var bulkCopy = new SqlBulkCopy(connection))
            {
                bulkCopy.DestinationTableName = tableName;
                foreach (DataColumn column in table.Columns)
                {
                    // Columns are mapped by name, so the table's column order need not match the
                    // destination's, but each column name must exist there.
                    bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                }
                bulkCopy.WriteToServer(table);
            }
        }

        public static T GetFieldOrDefault<T>(IDataReader reader, int ordinal)
        {
            // default(T) is null for reference and nullable types and zero for numeric ones.
            return GetFieldOrDefault(reader, ordinal, default(T));
        }

        /// <summary>
        /// DBNull gives the default; any other value is converted to T.
        /// </summary>
        public static T GetFieldOrDefault<T>(IDataReader reader, int ordinal, T defaultValue)
        {
            if (reader.IsDBNull(ordinal))
                return defaultValue;

            object value = reader.GetValue(ordinal);
            // This is the fast path when the provider already returned T; a boxed int also matches
            // int?.
            if (value is T)
                return (T)value;

            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // Converts through the underlying type of a nullable T: a long column holding 42 read
            // as int? becomes an int 42, which unboxes to int? 42. Convert.ChangeType throws when
            // the value is out of range or has no conversion.
            return (T)Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
