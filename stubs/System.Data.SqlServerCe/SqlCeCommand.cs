// Stands in for SQL Server Compact's SqlCeCommand: runs the command text on SQLite. The one
// SQL Server Compact construct callers use that SQLite lacks, INFORMATION_SCHEMA.TABLES, is read
// from sqlite_master instead.
using System.Data;
using System.Data.SQLite;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : IDisposable
    {
        private static readonly Regex InformationSchemaTables = new Regex(@"INFORMATION_SCHEMA\.TABLES", RegexOptions.IgnoreCase);

        public SqlCeCommand()
        {
            CommandType = CommandType.Text;
            Parameters = new SqlCeParameterCollection();
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public int CommandTimeout { get; set; }

        /// <summary>
        /// Index a TableDirect result set seeks on.
        /// </summary>
        public string IndexName { get; set; }

        public SqlCeConnection Connection { get; set; }

        public SqlCeTransaction Transaction { get; set; }

        public SqlCeParameterCollection Parameters { get; private set; }

        public object ExecuteScalar()
        {
            lock (Connection.Connection)
            {
                using (SQLiteCommand command = CreateCommand())
                {
                    return command.ExecuteScalar();
                }
            }
        }

        public int ExecuteNonQuery()
        {
            lock (Connection.Connection)
            {
                using (SQLiteCommand command = CreateCommand())
                {
                    return command.ExecuteNonQuery();
                }
            }
        }

        public IDataReader ExecuteReader()
        {
            lock (Connection.Connection)
            {
                return CreateCommand().ExecuteReader();
            }
        }

        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            // The options are ignored, and a text command keeps only the table named after FROM,
            // dropping any WHERE or ORDER BY; SQL Server Compact runs the whole query and honors
            // Updatable and Scrollable.
            string table = CommandType == CommandType.TableDirect
                ? CommandText
                : Regex.Match(CommandText, @"\bFROM\s+\[?(\w+)\]?", RegexOptions.IgnoreCase).Groups[1].Value;
            return new SqlCeResultSet(Connection, table, IndexName);
        }

        internal SQLiteCommand CreateCommand()
        {
            if (Connection == null) throw new InvalidOperationException("The command has no connection.");

            var command = new SQLiteCommand(InformationSchemaTables.Replace(CommandText, "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table')"), Connection.Connection);
            if (Transaction != null)
                command.Transaction = Transaction.Transaction;
            foreach (SqlCeParameter parameter in Parameters)
            {
                command.Parameters.AddWithValue(parameter.ParameterName, ToDbValue(parameter.Value));
            }
            return command;
        }

        /// <summary>
        /// Enums are stored as their number, as SQL Server Compact stores them.
        /// </summary>
        internal static object ToDbValue(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Enum)
                return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            return value;
        }

        /// <summary>
        /// Does nothing, where SQL Server Compact's command releases its resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
