/*
 * Uses SQL Server Management Objects, through SmoDbServer, to check the connected principal's
 * server rights and to inspect logins. It also sets up an application login and database user with
 * db_owner membership and server-wide view permissions. Each public method opens its own
 * SmoDbServer in a using block, so no connection is shared between calls. UpdateUserAccount drives
 * setup in this order: optional login creation, then the database user and role, then best-effort
 * grants. The class also builds an OLE DB connection string, writes it into a SWNetPerfMon.DB
 * file, and moves stored account passwords into a PasswordHash column inside one SQL transaction.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using ValteMex.Orion.Core.Strings;
using Database = Microsoft.SqlServer.Management.Smo.Database;
using Login = Microsoft.SqlServer.Management.Smo.Login;
using ServerPermission = Microsoft.SqlServer.Management.Smo.ServerPermission;
using User = Microsoft.SqlServer.Management.Smo.User;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
	public static class UserAccountProcessor
	{
		private static readonly Log log = new Log();

		/// <summary>
		/// Asks the open connection context whether the connected principal belongs to the given
		/// fixed server role, and logs the answer at debug level.
		/// </summary>
		private static bool CheckIsInFixedServerRole(SmoDbServer dbServer, FixedServerRoles enumRole)
		{
			var result = dbServer.SmoServer.ConnectionContext.IsInFixedServerRole(enumRole);
			log.Debug(string.Format("Checking if user has role {0} - {1}.", enumRole, result));

			return result;
		}

		private static bool CheckIsInServerPermissions(SmoDbServer dbServer, ServerPermission permissionInfo)
		{
			// Adding the requested permission to a row's permission set leaves the set unchanged
			// only when the set already holds it, so Any is true as soon as one enumerated row
			// contains the permission.
			bool result = dbServer.SmoServer.EnumServerPermissions().Any(r => (r.PermissionType + permissionInfo) == r.PermissionType);
			log.Debug(string.Format("Checking if user has permission {0} - {1}.", permissionInfo, result));

			return result;
		}

		/// <summary>
		/// Never throws: any exception from DatabaseHelper.ValidateConnection becomes IsValid
		/// false, with the exception's message as ErrorMessage.
		/// </summary>
		public static ValidationModel.DbConnectionValidationResult CanUserConnectToDatabase(string serverName, string sqlLogin, string sqlPassword, bool useSqlAuthentication)
		{
			try
			{
				DatabaseHelper.ValidateConnection(serverName, sqlLogin, sqlPassword, useSqlAuthentication);

				return new ValidationModel.DbConnectionValidationResult()
				{
					IsValid = true
				};
			}
			catch (Exception ex)
			{
				return new ValidationModel.DbConnectionValidationResult()
				{
					IsValid = false,
					ErrorMessage = ex.Message
				};
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
		public static bool CanUserCreateDatabase(IDatabaseInfo databaseInfo)
		{
			log.Debug("Checking if user can create database.");

			// The role check runs first and the permission check only when it fails, so true means
			// either dbcreator membership or CREATE ANY DATABASE.
			using (var dbServer = new SmoDbServer(databaseInfo))
			{
				// Check for dbcreator role membership
				var result = CheckIsInFixedServerRole(dbServer, FixedServerRoles.DBCreator);
				if (!result)
				{
					// Check for create any database permission
					result = CheckIsInServerPermissions(dbServer, ServerPermission.CreateAnyDatabase);
				}

				return result;
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
		public static bool CanUserCreateLogin(IDatabaseInfo databaseInfo)
		{
			log.Debug("Checking if user can create login.");

			// Same two-step test as CanUserCreateDatabase: securityadmin membership, or else ALTER
			// ANY LOGIN.
			using (var dbServer = new SmoDbServer(databaseInfo))
			{
				// Check for security admin role membership
				var result = CheckIsInFixedServerRole(dbServer, FixedServerRoles.SecurityAdmin);
				if (!result)
				{
					// Check for alter any login permission
					result = CheckIsInServerPermissions(dbServer, ServerPermission.AlterAnyLogin);
				}

				return result;
			}
		}

		public static bool DoesLoginExist(IDatabaseInfo databaseInfo, string loginName)
		{
			using (var dbServer = new SmoDbServer(databaseInfo))
			{
				return dbServer.SmoServer.Logins.Contains(loginName);
			}
		}

		public static bool HasLoginValidDefaultDatabase(IDatabaseInfo databaseInfo, string loginName)
		{
			using (var dbServer = new SmoDbServer(databaseInfo))
			{
				// False when the login is absent, has no default database, or names a database
				// that no longer exists on this server.
				var login = dbServer.SmoServer.Logins[loginName];
				if (login != null && !string.IsNullOrEmpty(login.DefaultDatabase))
				{
					return dbServer.SmoServer.Databases.Contains(login.DefaultDatabase);
				}

				return false;
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
		public static List<string> GetExistingLogins(IDatabaseInfo databaseInfo)
		{
			var result = new List<string>();
			using (var dbServer = new SmoDbServer(databaseInfo))
			{
				// Keeps only SQL Server authentication logins, so Windows logins and groups are
				// left out; the names are copied into the list before the server object is
				// disposed.
				result.AddRange(dbServer.SmoServer.Logins.Cast<Login>().Where(login => login.LoginType == LoginType.SqlLogin).Select(login => login.Name));
			}

			return result;
		}

		public static void UpdateUserAccount(IDatabaseInfo databaseInfo, ConfigurationLogDelegate logger)
		{
			using (var dbServer = new SmoDbServer(databaseInfo))
			{
				// A statement timeout of 0 lets SMO statements during setup run without a time
				// limit.
				dbServer.SmoServer.ConnectionContext.StatementTimeout = 0;

				var databaseInfo2 = databaseInfo as IDatabaseInfo2;
				// Callers implementing IDatabaseInfo2 decide by AccountType, creating a login only
				// for NewSql; plain IDatabaseInfo callers create one when UseExistingSqlAccount is
				// false.
				if (databaseInfo2 != null
					? databaseInfo2.AccountType == DatabaseAccountType.NewSql
					: !databaseInfo.UseExistingSqlAccount)
				{
					CreateUserLogon(databaseInfo, dbServer);
				}
				
				AddUserToDatabase(databaseInfo, dbServer, logger);
				// Both grants pass throwException false, so a refused permission is only logged
				// and setup still completes.
				GrantViewServerState(dbServer.SmoServer, databaseInfo.Account, false);
				GrantViewAnyDefinition(dbServer.SmoServer, databaseInfo.Account, false);
			}
		}

		public static void UpdateGlobalGuestUserPermisions(string serverName, string user, string password,
			bool useSQLSecurity, ConfigurationLogDelegate logger)
		{
			using (var dbServer = new SmoDbServer(serverName, user, password, useSQLSecurity))
			{
				//top level db guest select..
				GrantConnectTo(dbServer.SmoServer.Databases["model"], "guest", logger);
			}
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
			Justification = "Not supported by Smo2005 framework")]
		public static bool IsUserDbOwner(string serverName, string databaseName, string user, string password, bool useSqlSecurity)
		{
			using (var dbServer = new SmoDbServer(serverName, user, password, useSqlSecurity))
			{
				dbServer.SmoServer.ConnectionContext.StatementTimeout = 0;
				var database = dbServer.SmoServer.Databases[databaseName];
				if (database != null)
				{
					// Looks at users mapped to a login named like the connecting user; only the
					// first such user decides, and FirstOrDefault yields false when none is
					// mapped.
					return (from User dbUser in database.Users where dbUser.Login == user select database.Users[dbUser.Name].IsMember("db_owner")).FirstOrDefault();
				}

				return false;
			}
		}

		private static void CreateUserLogon(IDatabaseInfo databaseInfo, SmoDbServer dbServer)
		{
			// An existing login is left as it is, including its password, and no error is raised.
			if (dbServer.SmoServer.Logins.Contains(databaseInfo.Account))
			{
				log.DebugFormat("A SQL Server login already exists for the login account \"{0}\".  Nothing to create.",
					databaseInfo.Account);
				return;
			}

			log.DebugFormat("Creating user login account \"{0}\" on \"{1}\" for database \"{2}\"",
					databaseInfo.Account, databaseInfo.ServerName, databaseInfo.DatabaseName);
			// The new SQL login has password policy and expiration turned off, and its default
			// database is the target database.
			var login = new Login(dbServer.SmoServer, databaseInfo.Account)
			{
				LoginType = LoginType.SqlLogin,
				DefaultDatabase = databaseInfo.DatabaseName,
				PasswordPolicyEnforced = false,
				PasswordExpirationEnabled = false
			};

			try
			{
				login.Create(databaseInfo.AccountPassword);
			}
			catch (FailedOperationException ex)
			{
				// The SqlException found inside the SMO failure decides the outcome: error number
				// 15247 becomes a ConfigurationException with a resource message naming
				// databaseInfo.User, and every other failure is rethrown unchanged.
				var sqlException = ex.GetInnerException<SqlException>();
				if (sqlException != null)
				{
					switch (sqlException.Number)
					{
						case 15247:
						{
							throw new ConfigurationException(() =>string.Format(Resources.CWLIBCODE_TM0_276, databaseInfo.User, ex.Message));
						}
					}
				}

				throw;
			}
		}

		private static void AddUserToDatabase(IDatabaseInfo databaseInfo, SmoDbServer dbServer,
											  ConfigurationLogDelegate logger)
		{
			//Create the database user for the login
			var database = dbServer.SmoServer.Databases[databaseInfo.DatabaseName];
			if (database == null)
			{
				throw new ConfigurationException(() => 
					string.Format(Resources.CWLIBCODE_TM0_277, databaseInfo.DatabaseName, databaseInfo.ServerName));
			}
			// When some user already maps to the account, only db_owner membership is added;
			// otherwise the user is created first, because AddRoleToUser looks the user up by the
			// account name.
			if (ExistsLoginInDatabase(databaseInfo.Account, database, logger))
			{
				//find the account's user that is not yet db_owner
				string dboOwner = GetUserDbOwner(databaseInfo, database, logger);
				// An empty name means every mapped user is already db_owner, or the user list
				// could not be read, so nothing more is done.
				if (!string.IsNullOrEmpty(dboOwner))
				{
					AddRoleToUser(database, "db_owner", dboOwner);
				}
			}
			else
			{
				AddDatabaseUser(database, databaseInfo.Account, logger);
				AddRoleToUser(database, "db_owner", databaseInfo.Account);
			}
		}

		private static void GrantPermissionToUser(Server server, string loginName, ServerPermission permission, string permissionDisplayValue, bool throwException)
		{
			try
			{
				log.DebugFormat(@"Setting permission {0} for login {1}", permissionDisplayValue, loginName);
				
				// The single permission is wrapped in a set, and the true argument grants it WITH
				// GRANT OPTION.
				var permissionSet = new ServerPermissionSet(permission);
				server.Grant(permissionSet, loginName, true);
				
				log.DebugFormat(@"Setting permission {0} for login {1} finished", permissionDisplayValue, loginName);
			}
			catch (Exception ex)
			{
				// Callers choose between rethrowing, with the original stack kept, and a debug log
				// entry that lets setup go on.
				if (throwException)
				{
					throw;
				}

				log.DebugFormat(@"Cannot grant {0} permission to login. {1}", permissionDisplayValue, ex);
			}
		}

		private static void GrantViewServerState(Server server, string loginName, bool throwException)
		{
			GrantPermissionToUser(server, loginName, ServerPermission.ViewServerState, "VIEW SERVER STATE", throwException);
		}

		private static void GrantViewAnyDefinition(Server server, string loginName, bool throwException)
		{
			GrantPermissionToUser(server, loginName, ServerPermission.ViewAnyDefinition, "VIEW ANY DEFINITION", throwException);
		}

		private static void GrantConnectTo(Database database, string userName, ConfigurationLogDelegate logger)
		{
			try
			{
				// Runs the grant only when the database exists, is accessible, and the caller may
				// manage database access; otherwise the method does nothing.
				if (database != null && database.IsAccessible && database.IsDbAccessAdmin)
				{
					try
					{
						// Closing brackets are doubled so the names stay inside their
						// bracket-quoted identifiers.
						string sqlCommand = string.Format(" USE [{0}] GRANT CONNECT TO [{1}] ", database.Name?.Replace("]", "]]"), userName?.Replace("]", "]]"));

						database.ExecuteNonQuery(sqlCommand);
					}
					catch (Exception e)
					{
						// A failed GRANT is logged as an error and swallowed, so the calling
						// update still succeeds.
						log.ErrorFormat("Grant permission for user '{0}' on '{1}' DB failed. Some functions work with 'master', 'model', 'msdb' and other system DBs may not work properly. Error - {2}", userName, database.Name, e);
					}
				}
			}
			catch (ExecutionFailureException)
			{
				// ignore exceptions; the database is probably offline, restoring, or otherwised inaccessible
				return;
			}
		}

		private static bool ExistsLoginInDatabase(string loginName, Database database, ConfigurationLogDelegate logger)
		{
			try
			{
				foreach (User user in database.Users)
				{
					// Match is case-insensitive and stops at the first user; any error while
					// enumerating users is logged and reported as false.
					if (user.Login.Equals(loginName, StringComparison.InvariantCultureIgnoreCase))
					{
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return false;
			}
			return false;
		}

		private static string GetUserDbOwner(IDatabaseInfo databaseInfo, Database database, ConfigurationLogDelegate logger)
		{
			try
			{
				foreach (User user in database.Users)
				{
					// Compares logins with ==, so case must match exactly. Returns the first
					// mapped user that is not yet in db_owner, or an empty string when there is
					// none or the users can't be read.
					if (user.Login == databaseInfo.Account && !user.IsMember("db_owner"))
					{
						return user.Name;
					}
				}
			}
			catch (Exception ex)
			{
				log.Error(ex);
				return string.Empty;
			}
			return string.Empty;
		}

		private static void AddRoleToUser(Database database, string databaseRole, string userName)
		{
			log.DebugFormat("Adding user \"{0}\" to role \"{1}\"", userName, databaseRole);
			// The user is looked up by name, so it must already exist in the database before this
			// call.
			database.Users[userName].AddToRole(databaseRole);
		}

		private static void AddDatabaseUser(Database database, string userName, ConfigurationLogDelegate logger)
		{
			// Handles a user already named like the account. If it is bound to the login of the
			// same name, nothing changes. If it is bound to another login, a
			// ConfigurationException is thrown. If it has no login, it is dropped and recreated
			// bound to the login.
			if (database.Users[userName] != null)
			{
				User user = database.Users[userName];
				if (user.Login == userName)
				{
					log.DebugFormat(@"User ""{0}"" already exists in database.  No need to create the user.", userName);
					// user already exists in DB nothing to do
					return;
				}

				if (!string.IsNullOrEmpty(user.Login))
				{
					throw new ConfigurationException(() =>
						string.Format(Resources.CWLIBCODE_TM0_278, userName));
				}

				log.WarnFormat(@"User ""{0}"" already exists in database, but is not bound to database login. Dropping user to create one with binding to db login.", userName);

				try
				{
					user.Drop();
				}
				catch (Exception ex)
				{
					log.Error(ex);
					throw new ConfigurationException(() =>
						string.Format(Resources.CWLIBCODE_TM0_279, userName));
				}
			}

			log.DebugFormat(@"Adding user ""{0}"" to database.", userName);
			try
			{
				// Creates the user with the same name as the login it is bound to; any failure is
				// logged and rethrown as a ConfigurationException naming the user and database.
				var databaseUser = new User(database, userName);
				databaseUser.Login = userName;
				databaseUser.Create();
			}
			catch (Exception ex)
			{
				log.Error(ex);
				throw new ConfigurationException(() =>
					string.Format(Resources.CWLIBCODE_TM0_280, userName, database.Name));
			}

			try
			{
				// Sets dbo as the user's default schema, doubling closing brackets to keep the
				// identifier quoted; a failure here does not undo the user just created.
				string alterUserCommand = string.Format("ALTER USER [{0}] WITH DEFAULT_SCHEMA=[dbo]", userName?.Replace("]", "]]"));
				database.ExecuteNonQuery(alterUserCommand);
			}
			catch (Exception)
			{
				// This happens on SQL 2000, but SQL 2000 is not supported by our products. So - ignoring it.
			}
		}

		/// <summary>
		/// Rewrites the file with new connection entries first and the earlier contents after them.
		/// For example, a file with ten lines ends up as the new entry blocks followed by those ten
		/// lines. A missing file yields only the new entries.
		/// </summary>
		public static void UpdateNetPerfMonDBFile(IDatabaseInfo databaseInfo, string path, string moduleName)
		{
			string contents = string.Empty;
			var connectionString = BuildConnectionString(databaseInfo);
			var fileName = path + @"\SWNetPerfMon.DB";

			if (File.Exists(fileName))
			{
				var readFile = File.OpenText(fileName);

				try
				{
					readFile.BaseStream.Position = 0;
					contents = readFile.ReadToEnd();
				}
				finally
				{
					readFile.Close();
				}

				// The cached connection string is cleared only when an earlier file was found and
				// read.
				OrionConfiguration.ClearConnectionString();
			}

			var connectionStr = new EncryptedConnectionString();
			connectionStr.Parse(connectionString);
			// Max Pool Size 1000 goes into the parsed copy only; the legacy Connection= line below
			// uses the unmodified string.
			connectionStr.SetValue("Max Pool Size", 1000);

			// All over an empty module list is true, so with no installed modules only the
			// encrypted entry is written.
			var allModulesSupportEncryptedConnectionString = ModulesCollector.GetInstalledModules()
				.All(n => n.EncryptedConnectionString);
			log.InfoFormat("EncryptedConnectionString only option is {0}", allModulesSupportEncryptedConnectionString);
			// Opening with append false truncates the file; its earlier contents survive only
			// through the contents variable read above.
			var updatedFile = new StreamWriter(fileName, false);

			try
			{
				if (allModulesSupportEncryptedConnectionString == false)
				{
					//BACKWARD COMPATIBILITY:
					//Old connection string
					//only write this connection string if some module doesn't support encrypted connection string
					//NetPerfMon DB continues to support connection strings created by all the previous installed modules.
					updatedFile.WriteLine(@"#");
					updatedFile.WriteLine(@"#Old Connection String for SQL Server added by " + moduleName);
					updatedFile.WriteLine(@"# " + DateTime.Now);
					updatedFile.WriteLine(@"Connection=" + connectionString);
					updatedFile.WriteLine(@" ");


					//New plain connection string
					updatedFile.WriteLine(@"#");
					updatedFile.WriteLine(@"# Plain Connection String for SQL Server added by " + moduleName);
					updatedFile.WriteLine(@"# " + DateTime.Now);
					updatedFile.WriteLine(@"ConnectionString=" + connectionStr.BuildConnectionString(false));
					updatedFile.WriteLine(@" ");
				}

				//New encrypted connection string
				updatedFile.WriteLine(@"#");
				updatedFile.WriteLine(@"# Encrypted Connection String for SQL Server added by " + moduleName);
				updatedFile.WriteLine(@"# " + DateTime.Now);
				updatedFile.WriteLine(@"ConnectionString=" + connectionStr.BuildConnectionString(true));
				updatedFile.WriteLine(@" ");
				updatedFile.WriteLine(@" ");

				updatedFile.WriteLine(contents);
			}
			finally
			{
				updatedFile.Close();
			}

			// Runs after the writer is closed, so the reset happens once the new entries are on
			// disk.
			DatabaseFunctions.ResetConnectionString();
		}

		public static string BuildConnectionString(IDatabaseInfo databaseInfo)
		{
			var serverName = databaseInfo.ServerName;
			var database = databaseInfo.DatabaseName;

			// Appends the instance only when WmiHelper finds no instance for the server and one is
			// configured, e.g. server DBHOST with instance SQLEXPRESS gives DBHOST\SQLEXPRESS.
			if (string.IsNullOrEmpty(WmiHelper.GetSqlServerInstanceName(serverName)) && !string.IsNullOrEmpty(databaseInfo.InstanceName))
			{
				serverName = serverName + @"\" + databaseInfo.InstanceName;
			}

			bool multiSubnetFailover = false;
			try
			{
				// For an availability group listener the data source becomes the host name
				// WmiHelper returns for the configured ServerName, without any instance, and
				// MultiSubnetFailover is added later. If the check throws, the name stays as it
				// was.
				if (DatabaseHelper.IsSqlServerNameHighAvailabilityGroupListener(serverName, databaseInfo.User, databaseInfo.UserPassword, databaseInfo.DatabaseName, databaseInfo.UseSQLSecurity))
				{
					// when Database belongs to Always On Availability Groups, producer name should be actual serverName instead of Listener name
					serverName = WmiHelper.GetServerHostname(databaseInfo.ServerName);
					multiSubnetFailover = true;
				}
			}
			catch (Exception ex)
			{
				//this will fail if SQLServer doesn't have Availability Groups enabled. Ignoring the exception
				log.DebugFormat("Getting informations about if database is under High Availability failed. Exception: {0}", ex);
			}

			string partialConnection =
				$"Provider=SQLNCLI11;Persist Security Info=False;Initial Catalog={database};Data Source={serverName};Use Procedure for Prepare=1;Auto Translate=True;Packet Size=4096;Workstation ID={Environment.MachineName};Tag with column collation when possible=False;";
			
			var connectionString = new StringBuilder();
			connectionString.Append(partialConnection);
			// Only IDatabaseInfo2 callers can ask for encryption; for a plain IDatabaseInfo the
			// null-conditional result is not true, so nothing is added.
			if ((databaseInfo as IDatabaseInfo2)?.EncryptConnection == true)
			{
				connectionString.Append("Encrypt=True;");
			}
			// Windows accounts use integrated security with no credentials; every other case
			// embeds a user name and password.
			if (databaseInfo is IDatabaseInfo2 && ((IDatabaseInfo2)databaseInfo).AccountType == DatabaseAccountType.ExistingWindows)
			{
				connectionString.Append("Integrated Security = SSPI;");
			}
			else
			{
				//case use existing db account or create SQL new account 
				if (databaseInfo.Account != "" && databaseInfo.AccountPassword != "")
				{
					connectionString.Append(string.Format(@"User ID={0};Password=""{1}"";", databaseInfo.Account.Replace("\"", "\"\""), databaseInfo.AccountPassword.Replace("\"", "\"\"")));
				}
				else
				{
					connectionString.Append(string.Format(@"User ID={0};Password=""{1}"";", databaseInfo.User.Replace("\"", "\"\""), databaseInfo.UserPassword.Replace("\"", "\"\"")));
				}
			}

			if (multiSubnetFailover)
			{
				connectionString.Append("MultiSubnetFailover=True;");
			}

			return connectionString.ToString();
		}
		
		/// <summary>
		/// Returns false instead of throwing on any failure, including a login that does not exist,
		/// and logs the exception.
		/// </summary>
		public static bool ChangeUserPassword(IDatabaseInfo databaseInfo, string loginName, string password,
			ConfigurationLogDelegate logger)
		{
			try
			{
				using (SmoDbServer dbServer = new SmoDbServer(databaseInfo))
				{
					Login login = dbServer.SmoServer.Logins[loginName];
					if (login == null)
					{
						throw new ConfigurationException(() =>
							string.Format(Resources.CWLIBCODE_TM0_281, loginName));
					}

					login.ChangePassword(password);
				}
			}
			catch (Exception ex)
			{
				log.ErrorFormat("Can not change SA password - {0}",
					ex);
				return false;
			}

			return true;
		}

		public static bool NeedToLoginAsSqlAdminAfterUpgrade(IDatabaseInfo databaseInfo)
		{
			// True when any of the four connection fields is null or empty, since a connection
			// can't be rebuilt from them.
			if (string.IsNullOrEmpty(databaseInfo.ServerName)
				|| string.IsNullOrEmpty(databaseInfo.DatabaseName)
				|| string.IsNullOrEmpty(databaseInfo.User)
				|| string.IsNullOrEmpty(databaseInfo.UserPassword))
			{
				return true;
			}

			return false;
		}

		public static void ChangeUsersPasswordsToHashedForm(IDatabaseInfo databaseInfo,
			ConfigurationLogDelegate logger)
		{
			using (var dbServer = new SmoDbServer(databaseInfo))
			{
				Database database = dbServer.SmoServer.Databases[databaseInfo.DatabaseName];
				if (database == null)
				{
					throw new ConfigurationException(() => 
						string.Format(Resources.CWLIBCODE_TM0_277, databaseInfo.DatabaseName, databaseInfo.ServerName));
				}

				// Nothing to migrate when the application account has no user in the target
				// database.
				if (!ExistsLoginInDatabase(databaseInfo.Account, database, logger))
				{
					return;
				}

				// The migration uses the connection from DatabaseFunctions.CreateConnection,
				// separate from the SMO connection above.
				using (var connection = DatabaseFunctions.CreateConnection())
				{
					SqlTransaction transaction = null;
					try
					{
						#region Check if columns exist

						string checkIfColumnExistsQuery = @"SELECT COUNT(*) columnCount
FROM [sys].[tables] st
JOIN [sys].[columns] sc ON st.object_id = sc.object_id WHERE st.[name] = 'Accounts' AND (sc.[name] = 'Password' OR sc.[name] = 'PasswordHash')";

						using (var command = SqlHelper.GetTextCommand(checkIfColumnExistsQuery))
						{
							using (var reader = SqlHelper.ExecuteReader(command, connection))
							{
								while (reader.Read())
								{
									var columnCount = reader.GetInt32(0);
									// The count is 2 only when Accounts has both Password and
									// PasswordHash, e.g. 1 means the Password column was already
									// dropped, so the method returns.
									if (columnCount != 2)
									{
										log.Info("Password or PasswordHash columns in Accounts don't exists, skipping calculation of hash");
										return;
									}
								}
							}
						}

						log.Info("Password and PasswordHash columns in Accounts exist, continue in calculation of hash");

						#endregion

						var accounts = new Dictionary<string, string>();

						#region Read accounts passwords to variable

						var readQuery = @"SELECT [AccountID], [Password] FROM [dbo].[Accounts] WHERE [Password] IS NOT NULL";

						using (var command = SqlHelper.GetTextCommand(readQuery))
						{
							using (var reader = SqlHelper.ExecuteReader(command, connection))
							{
								while (reader.Read())
								{
									// Every password is read before the transaction starts. A
									// duplicate AccountID makes Add throw, which the catch below
									// logs with nothing to roll back.
									accounts.Add(reader["AccountID"].ToString(), reader["Password"].ToString());
								}
							}
						}

						log.DebugFormat("{0} Accounts will be updated", accounts.Count);

						#endregion

						#region Decrypt, create hash and add to the new collection

						// Decrypting and hashing run in parallel, so results go into a concurrent
						// dictionary keyed by AccountID.
						ConcurrentDictionary<string, string> hashedAccounts = new ConcurrentDictionary<string, string>();

						Parallel.ForEach(accounts, account =>
						{
							var pass = EncryptionHelper.DecryptPassword(account.Value);
							var passHash = EncryptionHelper.HashPassword(pass, account.Key, false);
							
							hashedAccounts.TryAdd(account.Key, passHash);
						});
						
						#endregion

						#region Add hashes to db

						// Only the writes run in the transaction: the hash updates and the column
						// drop commit together or roll back together.
						transaction = connection.BeginTransaction();

						var addHashQuery = @"UPDATE [dbo].[Accounts] SET [PasswordHash] = @PasswordHash WHERE [AccountID] = @AccountID";

						using (var command = SqlHelper.GetTextCommand(addHashQuery))
						{
							command.Parameters.Add("@AccountID", System.Data.SqlDbType.NVarChar);
							command.Parameters.Add("@PasswordHash", System.Data.SqlDbType.NVarChar);

							foreach (var account in hashedAccounts)
							{
								log.DebugFormat("Updating Account: {0}", account.Key);
								command.Parameters["@AccountID"].Value = account.Key;
								command.Parameters["@PasswordHash"].Value = account.Value;

								// A row count other than 1 is logged but does not stop the loop or
								// the column drop.
								if (SqlHelper.ExecuteNonQuery(command, connection, transaction) != 1)
								{
									log.ErrorFormat("Account: {0}, hasn't been updated", account.Key);
								}
							}
						}
						#endregion

						#region drop password columns

						var dropPasswordColumn = @"ALTER TABLE [dbo].[Accounts] DROP COLUMN [Password]";

						using (var command = SqlHelper.GetTextCommand(dropPasswordColumn))
						{
							SqlHelper.ExecuteNonQuery(command, connection, transaction);
						}

						#endregion

						// commit transaction
						transaction.Commit();
					}
					catch (Exception ex)
					{
						// Failures are logged and rolled back but not rethrown, so callers see a
						// normal return even when the migration did not happen.
						log.ErrorFormat("Caught exception in updating accounts passwords to hashed form: \"{0}\". Exception details: {1}", ex.Message, ex);
						try
						{
							if (transaction != null)
								transaction.Rollback();
						}
						catch (Exception)
						{
							log.Error("Caught exception in during transaction revert", ex);
						}
					}
					finally
					{
						if (transaction != null)
							transaction.Dispose();
					}
				}
			}
		}
	}

	/// <summary>
	/// Exception type with only a default constructor and a message constructor; it carries no
	/// extra data.
	/// </summary>
	public class ObsoleteSqlServerException : Exception
	{
		public ObsoleteSqlServerException() { }
		public ObsoleteSqlServerException(string message) : base(message) { }
	}
	
	/// <summary>
	/// Same shape as ObsoleteSqlServerException: default and message constructors only.
	/// </summary>
	public class NotSupportedSqlServerException : Exception
	{
		public NotSupportedSqlServerException() { }
		public NotSupportedSqlServerException(string message) : base(message) { }
	}
}
