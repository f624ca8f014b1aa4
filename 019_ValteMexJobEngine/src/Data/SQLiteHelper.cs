/*
 * Runs SQLite commands against one shared connection that is opened on first use from a connection
 * string. The string comes from a provider type whose name is set in appSettings. ExecuteScalar,
 * ExecuteDataSet and ExecuteNonQuery run under classLock and dispose the command they are given.
 * Each execute method logs the SQL at debug level and warns when a query runs longer than
 * LongRunningQueryTime. Other helpers work out the database file path from the connection string,
 * replace the database with an empty copy, and copy that empty file between directories.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Text;
using ValteMex.Data;
using ValteMex.JobEngine.Configuration;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Data
{
	public static class SQLiteHelper
	{
		/// <summary>
		/// The appSettings value under this key must be a type name that Type.GetType can load.
		/// </summary>
		private const string SWConnectionStringProviderSettingKey = "SWConnectionStringProvider";
		private static readonly Log log = new Log();
		/// <summary>
		/// Guards the shared connection and runs locked commands one at a time.
		/// </summary>
		private static readonly object classLock = new object();

		/// <summary>
		/// Queries that take longer than this (30 seconds unless changed) are logged as warnings.
		/// </summary>
		public static TimeSpan LongRunningQueryTime { get; set; } = TimeSpan.FromSeconds(30);

		private static IConnectionStringProvider connectionStringProvider;
		private static string sharedConnectionString;
		private static string sharedDbFilePath;
		private static SQLiteConnection sharedConnection;

		/// <summary>
		/// Loads the string from the provider only when the cache is null or empty. It also clears
		/// the cached file path so GetPathToDbFile works it out again from the new string.
		/// </summary>
		private static string ConnectionString
		{
			get
			{
				var connectionString = sharedConnectionString;
				if (string.IsNullOrEmpty(connectionString))
				{
					connectionString = GetConnectionProvider().ConnectionString;
					sharedConnectionString = connectionString;
					sharedDbFilePath = null;
				}
				return connectionString;
			}
		}

		
		/// <summary>
		/// A CommandTimeout of 0 means no time limit under the ADO.NET convention.
		/// </summary>
		public static SQLiteCommand GetTextCommand(string sqlText)
		{
			var command = new SQLiteCommand();
			command.CommandType = CommandType.Text;
			command.CommandText = sqlText;
			command.CommandTimeout = 0;
			return command;
		}		

		public static object ExecuteScalar(SQLiteCommand command)
		{
			return ExecuteScalar(command, null, null);
		}

		public static object ExecuteScalar(SQLiteCommand command, SQLiteConnection connection)
		{
			return ExecuteScalar(command, connection, null);
		}

		/// <summary>
		/// A null connection means the shared one is used. The command is disposed on return, but
		/// the connection is not, because it may be the shared one.
		/// </summary>
		public static object ExecuteScalar(SQLiteCommand command, SQLiteConnection connection, SQLiteTransaction transaction)
		{
			if( command == null ) throw new ArgumentNullException("command");

			lock (classLock)
			{
				if( connection == null )
					connection = OpenNewDatabaseConnection();

				using (command)
				{
					command.Connection = connection;
					if( transaction != null ) command.Transaction = transaction;
					LogSql(command);
					var stopwatch = Stopwatch.StartNew();
					object result = command.ExecuteScalar();
					LogLongRunningQuery(stopwatch, command);
					return result;
				}
			}
		}

		public static IDataReader ExecuteReader(SQLiteCommand command)
		{
			if( command == null ) throw new ArgumentNullException("command");

			var connection = OpenNewDatabaseConnection();
			command.Connection = connection;
			LogSql(command);
			var stopwatch = Stopwatch.StartNew();
			// Runs without classLock and does not dispose the command. The returned reader stays
			// open on the shared connection until the caller closes it.
			var reader = command.ExecuteReader(/*DONT WANT TO SPECIFY CommandBehavior.CloseConnection SINCE WE OWN THE connection*/);
			LogLongRunningQuery(stopwatch, command);
			return reader;
		}

		/// <summary>
		/// The adapter fills one table per result set, then both the adapter and the command are
		/// disposed before the DataSet is returned.
		/// </summary>
		public static DataSet ExecuteDataSet(SQLiteCommand command)
		{
			if (command == null) throw new ArgumentNullException("command");

			lock (classLock)
			{
				using (command)
				{
					command.Connection = OpenNewDatabaseConnection();
					LogSql(command);
					using (var dataAdapter = new SQLiteDataAdapter(command))
					{
						var dataSet = new DataSet();
						var stopwatch = Stopwatch.StartNew();
						dataAdapter.Fill(dataSet);
						LogLongRunningQuery(stopwatch, command);
						return dataSet;
					}
				}
			}
		}

		public static int ExecuteNonQuery(SQLiteCommand command)
		{
			return ExecuteNonQuery(command, null, null);
		}

		/// <summary>
		/// Returns the row count reported by ExecuteNonQuery and disposes the command, as
		/// ExecuteScalar does.
		/// </summary>
		public static int ExecuteNonQuery(SQLiteCommand command, SQLiteConnection connection, SQLiteTransaction transaction)
		{
			if (command == null) throw new ArgumentNullException("command");

			lock (classLock)
			{
				if( connection == null )
					connection = OpenNewDatabaseConnection();

				using (command)
				{
					command.Connection = connection;
					if (transaction != null) command.Transaction = transaction;
					LogSql(command);
					var stopwatch = Stopwatch.StartNew();
					int result = command.ExecuteNonQuery();
					LogLongRunningQuery(stopwatch, command);
					return result;
				}
			}
		}

		private static void LogSql(SQLiteCommand command)
		{
			if (log.IsDebugEnabled)
			{
				log.DebugFormat("SQL: {0}", GetQueryLogString(command));
			}
		}

		private static string GetQueryLogString(SQLiteCommand command)
		{
			string parms = "";
			if ((command.Parameters != null) && (command.Parameters.Count > 0))
			{
				var sb = new StringBuilder();
				sb.Append(" (");
				foreach (SQLiteParameter parameter in command.Parameters)
				{
					if (sb.Length > 2) sb.Append(", ");
					sb.AppendFormat("{0}={1}", parameter.ParameterName, parameter.Value);
				}
				sb.Append(")");
				parms = sb.ToString();
			}
			return string.Format("{0}{1}", command.CommandText, parms);
		}

		/// <summary>
		/// Elapsed time is read only when warnings are enabled. The seconds are truncated, so 45.7
		/// s is logged as 45.
		/// </summary>
		private static void LogLongRunningQuery(Stopwatch stopwatch, SQLiteCommand command)
		{
			if (log.IsWarnEnabled)
			{
				TimeSpan totalTime = stopwatch.Elapsed;
				if (totalTime > LongRunningQueryTime)
				{
					string queryLog = GetQueryLogString(command);
					log.WarnFormat("Long Running Query took {1} seconds: {0}", queryLog, (int)totalTime.TotalSeconds);
				}
			}
		}

		/// <summary>
		/// Returns the one shared connection, opening it again if it was closed, and creates it
		/// only on the first call or after it has been released.
		/// </summary>
		public static SQLiteConnection OpenNewDatabaseConnection()
		{
			lock (classLock)
			{
				if (sharedConnection != null)
				{
					if (sharedConnection.State == ConnectionState.Closed) sharedConnection.Open();
					return sharedConnection;
				}

				//This must be local variable because sharedConnection for the first call is created but not opened
				//It must be destroyed in this case otherwise it will cause ConnectionBusy exceptions
				bool isConnectionOpened = false;
				try
				{
					sharedConnection = new SQLiteConnection(ConnectionString);
					sharedConnection.Open();
					isConnectionOpened = true;
					return sharedConnection;
				}
				finally
				{
					if (!isConnectionOpened)
					{
						log.Debug("Disposing not opened connection");
						using (sharedConnection) { sharedConnection = null; }
					}
				}

			}
		}

		/// <summary>
		/// Uses the empty database file name from JobEngineSettings.
		/// </summary>
		public static void RestoreEmptyDatabase()
		{
			RestoreEmptyDatabase(JobEngineSettings.GetSection().EmptyDatabaseFileName);
		}

		/// <summary>
		/// Looks for the empty copy in the same directory as the current database file. Every
		/// failure is logged rather than thrown.
		/// </summary>
		public static void RestoreEmptyDatabase(string emptyDbFileName)
		{
			log.InfoFormat("Attempting to restore local DB from empty copy '{0}'.", emptyDbFileName);
			try
			{
				string dbPath = GetPathToDbFile();
				if (string.IsNullOrEmpty(dbPath))
				{
					log.Error("Unable to get current DB file name from connection string.");
					return;
				}
				// If GetDirectoryName returns null, the current directory "." is used.
				string origDir = Path.GetDirectoryName(dbPath) ?? ".";
				var copyPath = Path.Combine(origDir,emptyDbFileName);
				if (string.IsNullOrEmpty(copyPath))
				{
					log.Error("Unable to get empty DB file path for DB restoration.");
					return;
				}
				if (!File.Exists(copyPath))
				{
					log.ErrorFormat("Empty DB file '{0}' for DB restoration does not exist.", copyPath);
					return;
				}
				lock (classLock)
				{
					// The shared connection is released first so the file is not held open while
					// it is deleted. The next OpenNewDatabaseConnection call then opens a new
					// connection to the restored file.
					ReleaseConnection();
					File.Delete(dbPath);
					File.Copy(copyPath, dbPath);
					// Clears the read-only flag, which the copied file may carry from the empty
					// template, so the restored database can be written.
					RemoveReadonlyFlag(dbPath);
				}
				log.InfoFormat("Local DB was restored from empty copy.");
			}
			catch (Exception ex)
			{
				log.Error("Error restoring local DB from empty copy.", ex);
			}
		}

		/// <summary>
		/// Clears only the ReadOnly bit and keeps every other attribute.
		/// </summary>
		private static void RemoveReadonlyFlag(string filePath)
		{
			var prev = File.GetAttributes(filePath);
			var attributes = prev & ~FileAttributes.ReadOnly; //remove ReadOnly
			File.SetAttributes(filePath, attributes);
		}

		public static void CopyEmptyDatabaseFile(string fromDirectory, string toDirectory)
		{
			CopyEmptyDatabaseFile(fromDirectory, toDirectory, JobEngineSettings.GetSection().EmptyDatabaseFileName);
		}

		/// <summary>
		/// Argument errors are thrown before the try block, while IO errors are only logged. The
		/// directories are compared as plain strings, so the same folder written two different ways
		/// passes the check.
		/// </summary>
		public static void CopyEmptyDatabaseFile(string fromDirectory, string toDirectory, string emptyDbFileName)
		{
			if (fromDirectory == null) throw new ArgumentNullException("fromDirectory");
			if (toDirectory == null) throw new ArgumentNullException("toDirectory");
			if (string.IsNullOrEmpty(emptyDbFileName)) throw new ArgumentException("Empty DB file name can't be null or empty", "emptyDbFileName");
			if (fromDirectory == toDirectory) throw new ArgumentException("toDirectory can't be the same as fromDirectory", "toDirectory");
			try
			{
				var sourcePath = Path.Combine(fromDirectory, emptyDbFileName);
				var destPath = Path.Combine(toDirectory, emptyDbFileName);
				if (!Directory.Exists(toDirectory))
				{
					Directory.CreateDirectory(toDirectory);
				}
				// File.Copy with overwrite fails on a read-only destination, so the flag is
				// cleared first.
				if (File.Exists(destPath))
				{
					RemoveReadonlyFlag(destPath);
				}
				File.Copy(sourcePath, destPath, true);
			}
			catch (Exception ex)
			{
				log.ErrorFormat("Error copying empty DB file from '{0}' to '{1}'. {2}", fromDirectory, toDirectory, ex);
			}
		}

		/// <summary>
		/// Caches the result. "|DataDirectory|" is replaced with the AppDomain "DataDirectory"
		/// value, or an empty string if none is set, so "|DataDirectory|\jobs.db" with
		/// DataDirectory "data" gives "data\jobs.db". Returns null when the data source is empty or
		/// cannot be parsed.
		/// </summary>
		public static string GetPathToDbFile()
		{
			if (!string.IsNullOrEmpty(sharedDbFilePath))
			{
				return sharedDbFilePath;
			}

			string connectionString = ConnectionString;
			try
			{
				var connBuilder = new SQLiteConnectionStringBuilder(connectionString);
				string dataSource = connBuilder.DataSource;
				if (!string.IsNullOrEmpty(dataSource))
				{
					string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? string.Empty;
					dataSource = dataSource.Replace("|DataDirectory|", dataDirectory);
					sharedDbFilePath = dataSource;
					log.DebugFormat("DB File path: {0}", dataSource);
					return dataSource;
				}
			}
			catch (Exception ex)
			{
				log.Error("Failed to parse path to DB file from connection string: '" + connectionString + "'", ex);
			}
			return null;
		}

		/// <summary>
		/// Creates the provider by reflection only once it succeeds. A failure is logged and
		/// rethrown, nothing is cached, and the next call tries again.
		/// </summary>
		public static IConnectionStringProvider GetConnectionProvider()
		{
			if (connectionStringProvider == null)
			{
				try
				{
					string providerTypeName = ConfigurationManager.AppSettings.Get(SWConnectionStringProviderSettingKey);
					if (string.IsNullOrEmpty(providerTypeName))
						throw new ApplicationException("No connectionstring provider specified.");
					var objectType = Type.GetType(providerTypeName, true);
					if (typeof(IConnectionStringProvider).IsAssignableFrom(objectType))
						connectionStringProvider = Activator.CreateInstance(objectType) as IConnectionStringProvider;
					else
						throw new ApplicationException("Specified connection string provider does not implement IConnectionStringProvider interface.");
				}
				catch (Exception ex)
				{
					log.Error("Error getting connection string to application database.", ex);
					throw;
				}
			}
			return connectionStringProvider;
		}

		/// <summary>
		/// Disposes the shared connection and sets it to null, but takes no lock of its own.
		/// RestoreEmptyDatabase calls it while holding classLock.
		/// </summary>
		internal static void ReleaseConnection()
		{
			using (sharedConnection)
				sharedConnection = null;
		}

		private static void LogDatabaseSize()
		{
			try
			{
				string dbPath = GetPathToDbFile();
				if (string.IsNullOrEmpty(dbPath))
				{
					log.Error("Unable to get current DB file name from connection string.");
					return;
				}
				if (!File.Exists(dbPath))
				{
					log.ErrorFormat("DB file '{0}' does not exist.", dbPath);
					return;
				}
				var info = new FileInfo(GetPathToDbFile());
				// Integer division rounds down to whole megabytes, so 5,500,000 bytes is logged as
				// 5 MB.
				log.InfoFormat("DB File size: {0} MB", info.Length / (1024 * 1024));
			}
			catch (Exception ex)
			{
				log.Error("Failed to log database file size", ex);
			}
		}
	}
}
