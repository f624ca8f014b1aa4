/*
 * Provides an IDbConnection that runs nothing: each command it creates appends its CommandText to
 * Executed on every execute call and returns an empty result, so a test can check which statements
 * were issued and in what order. The connection always reports itself open, and its open, close
 * and transaction members do no work.
 */
using System.Collections.Generic;
using System.Data;

namespace ValteMex.ConfigurationWizard.Tests
{
    /// <summary>
    /// Stands where the database connection would: records the text of every command it is asked to run.
    /// </summary>
    internal class RecordingConnection : IDbConnection
    {
        /// <summary>
        /// Shared by all commands this connection creates, in execution order, and never cleared.
        /// </summary>
        public readonly List<string> Executed = new List<string>();

        public string ConnectionString { get; set; }
        public int ConnectionTimeout { get { return 0; } }
        public string Database { get { return "Orion"; } }
        public ConnectionState State { get { return ConnectionState.Open; } }
        /// <summary>
        /// Both overloads hand back null instead of a transaction.
        /// </summary>
        public IDbTransaction BeginTransaction() { return null; }
        public IDbTransaction BeginTransaction(IsolationLevel il) { return null; }
        public void ChangeDatabase(string databaseName) { }
        public void Close() { }
        public void Open() { }
        public void Dispose() { }

        public IDbCommand CreateCommand()
        {
            return new Command(this);
        }

        private class Command : IDbCommand
        {
            private readonly RecordingConnection connection;

            public Command(RecordingConnection connection) { this.connection = connection; }

            public string CommandText { get; set; }
            public int CommandTimeout { get; set; }
            public CommandType CommandType { get; set; }
            public IDbConnection Connection { get; set; }
            /// <summary>
            /// Parameters and CreateParameter return null, so only code that builds commands from
            /// text alone can run against this connection.
            /// </summary>
            public IDataParameterCollection Parameters { get { return null; } }
            public IDbTransaction Transaction { get; set; }
            public UpdateRowSource UpdatedRowSource { get; set; }
            public void Cancel() { }
            public IDbDataParameter CreateParameter() { return null; }
            public void Dispose() { }
            public int ExecuteNonQuery() { connection.Executed.Add(CommandText); return 0; }
            /// <summary>
            /// Returns a reader over an empty table, so reading code sees zero rows.
            /// </summary>
            public IDataReader ExecuteReader() { connection.Executed.Add(CommandText); return new DataTable().CreateDataReader(); }
            /// <summary>
            /// The behavior flag is ignored, and the command is recorded as in the plain overload.
            /// </summary>
            public IDataReader ExecuteReader(CommandBehavior behavior) { return ExecuteReader(); }
            /// <summary>
            /// Scalar queries always yield null.
            /// </summary>
            public object ExecuteScalar() { connection.Executed.Add(CommandText); return null; }
            public void Prepare() { }
        }
    }
}
