/*
 * Every helper routes its command through OpenNewDatabaseConnection unless the caller passes a
 * connection. That method builds the single connection on first use from a connection string
 * supplied by a provider type named in the application settings. The scalar, non-query and data
 * set helpers dispose the command they are given once it has run. The reader and result set
 * helpers leave both the command and the returned object to the caller. Each helper logs its SQL
 * and parameters at debug level and warns when the run exceeds LongRunningQueryTime.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlServerCe;
using System.Text;
using System.Threading;
using ValteMex.Data;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Data
{
    /// <summary>
    /// Static helpers that run SQL Server Compact commands over one shared connection for the whole
    /// process; scalar, non-query and data set commands run under the connection lock.
    /// </summary>
    public static class SqlCeHelper
    {
        #region Constants

        /// <summary>
        /// The application setting under this key holds a type name, which GetConnectionProvider
        /// loads with Type.GetType.
        /// </summary>
        private const string SWConnectionStringProviderSettingKey = "SWConnectionStringProvider";

        #endregion

        #region Fields

        private static readonly Log log = new Log();

        /// <summary>
        /// Created once by GetConnectionProvider and reused for every later connection string
        /// lookup.
        /// </summary>
        private static IConnectionStringProvider connectionStringProvider;
        /// <summary>
        /// Runs longer than this, measured by wall clock around the execute call, are logged as
        /// warnings; the default is 30 seconds.
        /// </summary>
        private static TimeSpan longRunningQueryTime = TimeSpan.FromSeconds(30);
        /// <summary>
        /// Null until the first OpenNewDatabaseConnection call, which is the only place that
        /// assigns it, and only while it is still null.
        /// </summary>
        private static SqlCeConnection connection;
        #endregion

        #region Auxiliary Methods

        public static TimeSpan LongRunningQueryTime
        {
            get { return longRunningQueryTime; }
            set { longRunningQueryTime = value; }
        }

        /// <summary>
        /// The command has no connection yet; the execute helpers attach one.
        /// </summary>
        public static SqlCeCommand GetTextCommand(string sqlText)
        {
            return new SqlCeCommand
                       {
                           CommandType = CommandType.Text,
                           CommandText = sqlText,
                           CommandTimeout = 0
                       };
        }


        /// <summary>
        /// Runs on the shared connection with no transaction.
        /// </summary>
        public static object ExecuteScalar(SqlCeCommand command)
        {
            return ExecuteScalar(command, null, null);
        }

        public static object ExecuteScalar(SqlCeCommand command, SqlCeConnection connection)
        {
            return ExecuteScalar(command, connection, null);
        }

        /// <summary>
        /// A null connection falls back to the shared one. The command is disposed on return, so
        /// the caller must not reuse it. A null transaction leaves any transaction already set on
        /// the command untouched.
        /// </summary>
        public static object ExecuteScalar(SqlCeCommand command, SqlCeConnection connection,
                                           SqlCeTransaction transaction)
        {
            if (command == null) throw new ArgumentNullException("command");
            // Monitor locks are reentrant, so the nested lock taken in OpenNewDatabaseConnection
            // cannot deadlock this thread.
            lock (classLock)
            {
                if (connection == null) connection = OpenNewDatabaseConnection();

                using (command)
                {
                    command.Connection = connection;
                    if (transaction != null) command.Transaction = transaction;

                    LogSql(command);

                    DateTime start = DateTime.Now;
                    object retVal = command.ExecuteScalar();
                    LogLongRunningQuery(start, command);

                    return retVal;
                }
            }
        }

        /// <summary>
        /// The reader stays open on the shared connection and must be disposed by the caller. The
        /// timing covers only the execute call, not the reading of rows.
        /// </summary>
        public static IDataReader ExecuteReader(SqlCeCommand command)
        {
            if (command == null) throw new ArgumentNullException("command");
            SqlCeConnection conn = OpenNewDatabaseConnection();
            command.Connection = conn;

            LogSql(command);

            DateTime start = DateTime.Now;
            IDataReader reader = command.ExecuteReader();
            LogLongRunningQuery(start, command);
            return reader;
        }

        /// <summary>
        /// Fill pulls every row into memory while the lock is held. The open connection is left
        /// open, since Fill keeps the connection state it finds.
        /// </summary>
        public static DataSet ExecuteDataSet(SqlCeCommand command)
        {
            if (command == null) throw new ArgumentNullException("command");

            lock (classLock)
            {
                using (command)
                {
                    command.Connection = OpenNewDatabaseConnection();

                    LogSql(command);

                    using (SqlCeDataAdapter ad = new SqlCeDataAdapter(command))
                    {
                        DataSet ds = new DataSet();

                        DateTime start = DateTime.Now;
                        ad.Fill(ds);
                        LogLongRunningQuery(start, command);

                        return ds;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the shared connection with no transaction and returns the affected row count.
        /// </summary>
        public static int ExecuteNonQuery(SqlCeCommand command)
        {
            return ExecuteNonQuery(command, null, null);
        }

        /// <summary>
        /// Follows the same connection, transaction and disposal rules as the three-argument
        /// ExecuteScalar.
        /// </summary>
        public static int ExecuteNonQuery(SqlCeCommand command, SqlCeConnection connection,
                                          SqlCeTransaction transaction)
        {
            if (command == null) throw new ArgumentNullException("command");
            lock (classLock)
            {
                if (connection == null) connection = OpenNewDatabaseConnection();

                using (command)
                {
                    command.Connection = connection;
                    if (transaction != null) command.Transaction = transaction;

                    LogSql(command);

                    DateTime start = DateTime.Now;
                    int retVal = command.ExecuteNonQuery();
                    LogLongRunningQuery(start, command);

                    return retVal;
                }
            }
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// The log string is built only when debug logging is on, so the formatting costs nothing
        /// otherwise.
        /// </summary>
        private static void LogSql(SqlCeCommand command)
        {
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("SQL: {0}", GetQueryLogString(command));
            }
        }

        private static string GetQueryLogString(SqlCeCommand command)
        {
            string paramString = "";
            if (command.Parameters != null && command.Parameters.Count > 0)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append(" (");
                foreach (SqlCeParameter param in command.Parameters)
                {
                    if (buffer.Length > 2) buffer.Append(", ");
                    buffer.AppendFormat("{0}={1}", param.ParameterName, param.Value);
                }
                buffer.Append(")");
                paramString = buffer.ToString();
            }

            return string.Format("{0}{1}", command.CommandText,
                                 paramString);
        }

        /// <summary>
        /// The elapsed time must be strictly greater than the threshold. The int cast truncates the
        /// seconds, so 45.8 s is logged as 45.
        /// </summary>
        private static void LogLongRunningQuery(DateTime startTime, SqlCeCommand command)
        {
            if (log.IsWarnEnabled)
            {
                TimeSpan queryRunTime = DateTime.Now - startTime;
                if (queryRunTime > LongRunningQueryTime)
                {
                    string queryStatement = GetQueryLogString(command);
                    log.WarnFormat("Long Running Query took {1} seconds: {0}", queryStatement,
                                   (int) queryRunTime.TotalSeconds);
                }
            }
        }

        /// <summary>
        /// Hands out the single shared connection and reopens it if it has been closed. The lock
        /// serialises the open and the creation; the scalar, non-query and data set helpers also
        /// run their commands under it, the reader and result set helpers do not.
        /// </summary>
        public static SqlCeConnection OpenNewDatabaseConnection()
        {
            lock (classLock)
            {
                // yes we have buggy SQL CE which can't hold 2 simultanious connections
                // so we need to use the same connection
                if (connection != null)
                {
                    // Only the Closed state triggers a reopen; a connection in any other state is
                    // returned as it is.
                    if (connection.State == ConnectionState.Closed)
                        connection.Open();

                    return connection;
                }

                // only we need connection for the first time
                // however after first time we need only connection
                if (connectionString.Length == 0)
                    connectionString = GetConnectionProvider().ConnectionString;

                // If Open throws, the field still holds the unopened connection, and the next call
                // tries to open it again through the Closed branch.
                connection = new SqlCeConnection(connectionString);
                connection.Open();

                return connection;
            }
        }

        /// <summary>
        /// Checks the database file with SqlCeEngine.Verify under the class lock, without touching
        /// the shared connection. Any integrity failure throws DatabaseCorruptedException.
        /// </summary>
        public static void Verify()
        {
            try
            {
                Monitor.Enter(classLock);
                // only we need connection for the first time
                // however after first time we need only connection
                if (connectionString.Length == 0)
                    connectionString = GetConnectionProvider().ConnectionString;

                using (SqlCeEngine sce = new SqlCeEngine(connectionString))
                {
                    if (!sce.Verify())
                        throw new DatabaseCorruptedException("The job scheduler database file is corrupted");
                }
            }
            finally
            {
                Monitor.Exit(classLock);
            }
        }
        /// <summary>
        /// Cached after the first provider lookup, so the provider is asked only once.
        /// </summary>
        private static string connectionString = string.Empty;
        /// <summary>
        /// Guards the shared connection and the cached connection string; scalar, non-query and
        /// data set execution also run under it.
        /// </summary>
        private static Object classLock = new Object();

        internal static SqlCeResultSet ExecuteResultSet(SqlCeCommand command, ResultSetOptions resultSetOptions)
        {
            return ExecuteResultSet(command, resultSetOptions, null);
        }

        /// <summary>
        /// Uses the shared connection when none is given. The caller owns and must dispose both the
        /// command and the returned result set.
        /// </summary>
        internal static SqlCeResultSet ExecuteResultSet(SqlCeCommand command, ResultSetOptions resultSetOptions,
                                                        SqlCeConnection connection)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (connection == null) connection = OpenNewDatabaseConnection();
            command.Connection = connection;

            LogSql(command);

            DateTime start = DateTime.Now;
            SqlCeResultSet retVal = command.ExecuteResultSet(resultSetOptions);
            LogLongRunningQuery(start, command);

            return retVal;
        }

        /// <summary>
        /// Type.GetType with throwOnError true raises if the type cannot be found. CreateInstance
        /// needs a public parameterless constructor. Any failure is logged and then rethrown with
        /// its original stack.
        /// </summary>
        public static IConnectionStringProvider GetConnectionProvider()
        {
            if (connectionStringProvider == null)
            {
                try
                {
                    string providerName = ConfigurationManager.AppSettings.Get(SWConnectionStringProviderSettingKey);
                    if (string.IsNullOrEmpty(providerName))
                    {
                        throw new ApplicationException("No connectionstring provider specified.");
                    }
                    Type providerType = Type.GetType(providerName, true);
                    if (!typeof(IConnectionStringProvider).IsAssignableFrom(providerType))
                    {
                        throw new ApplicationException(
                            "Specified connection string provider does not implement IConnectionStringProvider interface.");
                    }
                    connectionStringProvider = (Activator.CreateInstance(providerType)) as IConnectionStringProvider;
                }
                catch (Exception ex)
                {
                    log.Error("Error getting connection string to application database.", ex);
                    throw;
                }
            }
            return connectionStringProvider;
        }
        #endregion
    }
}
