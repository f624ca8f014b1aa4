/*
 * Offers SQL Server helpers for a configuration tool: finding servers and instances on the
 * network, building connection strings and connections, reading server properties and settings,
 * checking and changing databases, and keeping "active instance" records in a Settings table.
 * Almost every database method goes through CreateConnection, which picks one of three login
 * styles and builds its connection string in InnerGetConnectionString with pooling turned off. The
 * private ExecuteScalar, ExecuteDataTable and ExecuteNonQuery each open a connection to master,
 * run one statement and close the connection in a finally block. The CWActiveInstance methods work
 * as a group: Create writes a row keyed by GetCurrentSettingId with an expiry time six minutes
 * ahead, SetToMachine rewrites it, RemoveExpired deletes rows whose time has passed, and
 * GetMachineName reads them. The class has no instance state; the only shared member is the static
 * logger.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.SqlServer.Management.Smo;
using ValteMex.Common.Utility;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Common.Models;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Strings;
using Credential = ValteMex.Orion.Common.Models.Credential;
using ProtocolType = System.Net.Sockets.ProtocolType;

namespace ValteMex.ConfigurationWizard.Common
{
    public class DatabaseHelper
    {
        /// <summary>
        /// One logger shared by all static methods; each method writes its debug and error lines
        /// here.
        /// </summary>
        private static readonly Log log = new Log();

        /// <summary>
        /// Common start of every active-instance SettingID. Both constants below begin with it, so
        /// a LIKE on this prefix plus '%' matches main and additional rows alike.
        /// </summary>
        public const string CW_ActiveInstancePrefix = "CW-ActiveInstance-";
        /// <summary>
        /// SettingID stem for a non-main machine. GetCurrentSettingId adds "-" and the machine name
        /// to it, so each such machine gets its own row.
        /// </summary>
        public const string CW_AdditionalActiveInstance = "CW-ActiveInstance-AP";
        /// <summary>
        /// SettingID used whole, with no machine suffix, when RegistrySettings.IsFullOrion() is
        /// true.
        /// </summary>
        public const string CW_MainActiveInstance = "CW-ActiveInstance-MP";

		/// <summary>
		/// Asks SMO to list SQL Servers it can see on the network and returns their names sorted.
		/// Rows whose Name is DBNull are skipped. If the enumeration throws, the error is logged
		/// and the names gathered so far (possibly none) are still sorted and returned, so callers
		/// never see an exception from here.
		/// </summary>
		public static List<string> GetServerList()
        {
            List<string> retVal = new List<string>();
            try
            {
                // Passing false asks SMO to enumerate all servers it can find, not only local
                // ones.
                DataTable dataTable = SmoApplication.EnumAvailableSqlServers(false);
                for (int index = 0; index < dataTable.Rows.Count; index++)
                {
                    DataRow row = dataTable.Rows[index];
                    if (row["Name"] != Convert.DBNull)
                    {
                        string serverName = (string) row["Name"];
                        retVal.Add(serverName);
                    }
                }
            }
            catch (Exception err)
            {
                ExceptionLogger.LogError(err);
            }

            // Sorting happens after the catch, so a partial list from a failed enumeration is
            // ordered too. List<string>.Sort uses the default culture-aware string comparer.
            retVal.Sort();
            return retVal;
        }

		/// <summary>
		/// Finds instance names on one host by sending a one-byte UDP request and parsing the text
		/// reply. Only the first resolved address is used. Any socket or parse error is logged, and
		/// whatever names were collected are returned, usually an empty list. The reply must arrive
		/// within the two-second receive timeout.
		/// </summary>
		public static List<String> GetServerInstanceList(string serverName)
		{
            // An empty or null name is rejected before any DNS work, so the resolution below
            // always has a real host string.
            if (string.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName", "ServerName contains null value!");
            }

			//WARNING!!! - DON'T CHANGE ServerName, It would not work properly
			//(we resolve to IP under the cover - causing in final ProbeForInstance name don't resolve instance names correctly)
			if (serverName.Equals("(local)"))
				serverName = "localhost";
			// Declared outside the try blocks so the outer finally can close it whatever happened
			// during send or receive.
			Socket sock;

			// Only the first address from DNS is probed. A host that resolves to several addresses
			// is queried on just one of them, and the address family of that one decides the
			// socket type below.
			IPEndPoint ep = new IPEndPoint(Dns.GetHostAddresses(serverName)[0], 1434);
			List<string> servers = new List<string>();

			// An IPv6 socket is used only when the OS supports IPv6 and the chosen address really
			// is IPv6. Otherwise an IPv4 datagram socket is used, which must match the endpoint's
			// family for SendTo to succeed.
			if (Socket.OSSupportsIPv6 && (ep.AddressFamily == AddressFamily.InterNetworkV6))
			{
				sock = new Socket(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.Udp);
			}
			else
			{
				// send request via IPv4
				sock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			}
			// There are two nested try blocks: the inner finally shuts the socket down after send
			// and receive, the outer catch logs any failure, and the outer finally always closes
			// the socket, even when Shutdown itself throws.
			try
			{
				try
				{
					// The receive buffer holds at most 1024 bytes of the reply.
					byte[] data = new byte[1024];
					byte[] probe = new byte[] { (byte)0x02 };
					// The timeout is set before sending. If no reply comes within 2000 ms, Receive
					// throws, the error is logged, and an empty list is returned.
					sock.ReceiveTimeout = 2000;
					sock.SendTo(probe, ep);
					sock.Receive(data);

					// The reply is read as a 16-bit length stored at byte offset 1, followed by
					// ASCII text starting at offset 3. For example, text
					// "ServerName;HOST;InstanceName;SQLEXPRESS;IsClustered;No;" splits on ';' and
					// the loop picks "SQLEXPRESS".
					string buf = Encoding.ASCII.GetString(data, 3, BitConverter.ToInt16(data, 1));
					string[] sData = buf.Split(';');
					for (int i = 0; i < sData.Length; i++)
					{
						// Each "InstanceName" token is followed by its value, so the next element
						// is taken. A reply that lists several instances yields one entry per
						// occurrence, in reply order.
						if (sData[i].Equals("InstanceName"))
						{
							servers.Add(sData[i + 1]);
						}
					}
				}
				finally
				{
					sock.Shutdown(SocketShutdown.Both);
				}
			}
			catch (Exception err)
			{
				ExceptionLogger.LogError(err);
			}
            finally
            {
                sock.Close();
            }

			return servers;
		}

		/// <summary>
		/// Switches the server to mixed login mode through SMO. Alter() is what writes the changed
		/// Settings back to the server; setting LoginMode alone only changes the local SMO object.
		/// The using block disposes the SmoDbServer wrapper.
		/// </summary>
		public static void ChangeAuthenticationMode(IDatabaseInfo databaseInfo)
        {
			using (var smoDbServer = new SmoDbServer(databaseInfo))
            {
                smoDbServer.SmoServer.Settings.LoginMode = ServerLoginMode.Mixed;
                smoDbServer.SmoServer.Settings.Alter();
            }
        }

        /// <summary>
        /// Checks SQL Server authentication mode
        /// </summary>
        /// <param name="serverName">SQL server Name</param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        /// <returns></returns>
        public static bool ValidateSQLSecurity(string serverName, string user, string password, bool useSQLSecurity)
        {
			// Connects through SMO with the given login style and reports whether the server
			// allows SQL logins. Only Mixed gives true; Integrated or any other mode gives false.
			// Connection failures are not caught here.
			using (var smoDbServer = new SmoDbServer(serverName, user, password, useSQLSecurity))
            {
                return smoDbServer.SmoServer.Settings.LoginMode == ServerLoginMode.Mixed;
            }
        }

        /// <summary>
        /// Sets NO_COUNT to "OFF" in current Server User context
        /// </summary>
        public static bool SetNoCountOFF(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            // Calls ToggleUserOption with bit 512, so the result depends on the bit's current
            // state. If the bit is clear it becomes set and the method returns true; if it is
            // already set it becomes clear and the method returns false.
            return ToggleUserOption(serverName, user, password, useSQLServerSecurity, 512);
        }

        /// <summary>
        /// Sets Server UserOption to value
        /// </summary>
        public static bool SetUserOption(string serverName, string user, string password, bool useSQLServerSecurity, int optionNo)
        {
            // The script copies sp_configure 'User Options' output into #tmp and takes column y,
            // which is config_value, the fourth column of that output. It ORs optionNo into that
            // value and applies it with RECONFIGURE WITH OVERRIDE. OR only ever adds bits: current
            // 0 with option 512 gives 512, and current 512 stays 512. optionNo is inserted into
            // the text with String.Format, so it must be a plain integer.
            ExecuteNonQuery(String.Format(@"
USE master;

DECLARE @CurrentValue AS INT;
CREATE TABLE #tmp (v VARCHAR(50), w INT, x INT, y INT, z INT);

INSERT INTO #tmp
      EXEC sp_configure 'User Options'

SELECT @CurrentValue = y FROM #tmp

SET @CurrentValue = @CurrentValue | {0};
EXEC sp_configure 'User Options', @CurrentValue;
RECONFIGURE WITH OVERRIDE;
DROP TABLE #tmp", optionNo), serverName, user, password, useSQLServerSecurity);

            log.DebugFormat("SQL Server on \"{0}\" reports its default user option {1} has changed to \"{2}\".", serverName, optionNo, optionNo);
            // The result comes from reading the option back from the server, not from the update
            // itself, so a change that did not take effect shows up as false.
            return CheckUserOption(serverName, user, password, useSQLServerSecurity, optionNo);
        }

        /// <summary>
        /// Toggles Server UserOption
        /// </summary>
        public static bool ToggleUserOption(string serverName, string user, string password, bool useSQLServerSecurity, int optionNo)
        {
            // Same script as SetUserOption except that it uses XOR, which flips the bits of
            // optionNo. For option 512, current 0 becomes 512 and current 512 becomes 0. Calling
            // this twice restores the original value.
            ExecuteNonQuery(String.Format(@"
USE master;

DECLARE @CurrentValue AS INT;
CREATE TABLE #tmp (v VARCHAR(50), w INT, x INT, y INT, z INT);

INSERT INTO #tmp
      EXEC sp_configure 'User Options'

SELECT @CurrentValue = y FROM #tmp

SET @CurrentValue = @CurrentValue ^ {0};
EXEC sp_configure 'User Options', @CurrentValue;
RECONFIGURE WITH OVERRIDE;
DROP TABLE #tmp", optionNo), serverName, user, password, useSQLServerSecurity);

            log.DebugFormat("SQL Server on \"{0}\" reports its default user option {1} has changed to \"{2}\".", serverName, optionNo, optionNo);
            // Reports the bit's state after the flip. True means every bit of optionNo is now set.
            return CheckUserOption(serverName, user, password, useSQLServerSecurity, optionNo);
        }

	    /// <summary>
	    /// Checks if NO_COUNT is set?
	    /// </summary>
	    public static bool CheckNoCountOFF(string serverName, string user, string password, bool useSQLServerSecurity)
	    {
		    // Reads bit 512 of the server-wide User Options without changing it.
		    return CheckUserOption(serverName, user, password, useSQLServerSecurity, 512);
	    }

        /// <summary>
        /// Checks Server CurrentUserOption
        /// </summary>
        public static bool CheckUserOption(string serverName, string user, string password, bool useSQLServerSecurity, int optionNo)
        {
            // Reads config_value through the same #tmp pattern and returns it ANDed with optionNo.
            // The temporary table is dropped before the final SELECT, so that SELECT is the single
            // scalar that ExecuteScalar picks up.
            string sqlCheckUserOption = string.Format(@"
USE master;

DECLARE @CurrentValue AS INT;
CREATE TABLE #tmp (v VARCHAR(50), w INT, x INT, y INT, z INT);

INSERT INTO #tmp
      EXEC sp_configure 'User Options'

SELECT @CurrentValue = y FROM #tmp
DROP TABLE #tmp

SELECT @CurrentValue & {0}
", optionNo);

            // Starts at 0, so a failed query (logged below) leaves the result as if no bits were
            // set.
            int intOption = 0;
            try
            {
                intOption = Convert.ToInt32(ExecuteScalar(sqlCheckUserOption, serverName, user, password, useSQLServerSecurity));
                log.DebugFormat("SQL Server on \"{0}\" reports its default user option {1} as \"{2}\".", serverName, optionNo, intOption);
            }
            catch (Exception e)
            {
                log.Error(string.Format("Error during retrieving user option {0}: {1}", optionNo, e.Message), e);
            }

            // Requires every bit of optionNo to be set. With optionNo 3 and only bit 1 set, the
            // AND gives 1, which is not 3, so the result is false.
            return intOption == optionNo;
        }

        // This method makes attempt to login database using supplied credentials
        // returns true - if  login successful
        public static bool TestUserIDAndPassword(string serverName, string userName, string password)
        {
            // Always uses SQL Server authentication against master; Windows logins cannot be
            // tested through this method. Any exception at all, not only a login failure, makes it
            // return false.
            try
            {
                // CreateConnection(serverName, userName, password, true) throws exception if invalid password
                ((SqlConnection)CreateConnection(serverName, userName, password, true)).Close();

                return true;
            }
                // ReSharper disable EmptyGeneralCatchClause
            catch
            {
            }
            // ReSharper restore EmptyGeneralCatchClause


            // If we're here, it's because we've got some kind of exception.
            // Login unsuccessful
            return false;

        }

        /// <summary>
        /// Opens and closes a connection to master with no encryption. Success is shown only by the
        /// absence of an exception; callers must catch failures themselves.
        /// </summary>
        public static void ValidateConnection(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            ValidateConnection(serverName, user, password, useSQLServerSecurity, false);
        }

        /// <summary>
        /// Same as the overload above but lets the caller ask for an encrypted connection; the
        /// database is fixed to master.
        /// </summary>
        public static void ValidateConnection(string serverName, string user, string password, bool useSQLServerSecurity, bool encrypt)
        {
            ValidateConnection(serverName, "master", user, password, useSQLServerSecurity, encrypt);
        }

        /// <summary>
        /// Checks a named database rather than master, without encryption.
        /// </summary>
        public static void ValidateConnection(string serverName, string databaseName, string user, string password, bool useSQLServerSecurity)
        {
            ValidateConnection(serverName, databaseName, user, password, useSQLServerSecurity, false);
        }

        /// <summary>
        /// Every other ValidateConnection overload ends up here. If CreateConnection returns
        /// without throwing, the connection is closed at once, and the using block disposes it even
        /// if Close throws.
        /// </summary>
        public static void ValidateConnection(string serverName, string databaseName, string user, string password, bool useSQLServerSecurity, bool encrypt)
        {
            using (SqlConnection connection = (SqlConnection) CreateConnection(serverName, databaseName, user, password, useSQLServerSecurity, encrypt))
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Compares the server's edition text with "Desktop Engine", ignoring case.
        /// GetSqlServerEdition returns an empty string on failure, so an unreachable server gives
        /// false rather than an exception.
        /// </summary>
        public static bool IsSqlServerMSDE(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            return GetSqlServerEdition(serverName, user, password, useSQLServerSecurity).Equals("Desktop Engine", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// The query returns one row per IP address that appears more than once in NodeIPAddresses.
        /// ExecuteScalar takes the first row's count, which is at least 2 whenever a row exists.
        /// With no duplicates there is no row, the scalar becomes an empty string, TryParse fails,
        /// and the result is false.
        /// </summary>
        public static bool IsDatabaseContainsIPsDuplicates(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            const string sqlValidateDuplicates =
                    @"SELECT Count(IPAddress) as RecordsCount FROM NodeIPAddresses GROUP BY IPAddress HAVING Count(IPAddress) > 1";

            int recordCount;            
            return Int32.TryParse(ExecuteScalar(sqlValidateDuplicates, serverName, user, password, useSQLServerSecurity),
                                  out recordCount) && recordCount > 0;
        }

        /// <summary>
        /// Same check as IsDatabaseContainsIPsDuplicates, but on the MAC column of
        /// NodeMACAddresses. It runs against master through ExecuteScalar, so it only finds the
        /// table if the login's context makes that name resolve.
        /// </summary>
        public static bool IsDatabaseContainsMACsDuplicates(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            const string sqlValidateDuplicates =
                    @"SELECT Count(MAC) as RecordsCount FROM NodeMACAddresses GROUP BY MAC HAVING Count(MAC) > 1";
            
            int recordCount;
            return Int32.TryParse(ExecuteScalar(sqlValidateDuplicates, serverName, user, password, useSQLServerSecurity),
                                  out recordCount) && recordCount > 0;
        }

        /// <summary>
        /// Runs one query against master and returns the first column of the first row as a string.
        /// A missing row or a NULL value becomes an empty string through Convert.ToString. Optional
        /// parameters are attached before execution. Exceptions propagate to the caller once the
        /// finally block has closed the connection.
        /// </summary>
        private static string ExecuteScalar(string sql, string serverName, string user, string password, bool useSQLServerSecurity, SqlParameter[] parameters = null)
        {
            using (SqlConnection conn = (SqlConnection)CreateConnection(serverName, user, password, useSQLServerSecurity))
            {
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    try
                    {
                        if (parameters != null)
                        {
                            cmd.Parameters.AddRange(parameters);
                        }
                        return Convert.ToString(cmd.ExecuteScalar());
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        
        /// <summary>
        /// Fills a DataTable from one query against master. The adapter uses the connection the
        /// command already carries, and the finally block closes it whether Fill succeeds or
        /// throws.
        /// </summary>
        private static DataTable ExecuteDataTable(string sql, string serverName, string user, string password, bool useSQLServerSecurity, SqlParameter[] parameters = null)
        {
            using (SqlConnection conn = (SqlConnection)CreateConnection(serverName, user, password, useSQLServerSecurity))
            {
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    try
                    {
                        if (parameters != null)
                        {
                            cmd.Parameters.AddRange(parameters);
                        }

                        var dataAdapter = new SqlDataAdapter(cmd);
                        var dataTable = new DataTable();
                        dataAdapter.Fill(dataTable);
                        return dataTable;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs a statement against master with no parameters and discards the row count. Callers
        /// that build the SQL with String.Format pass only values they produce themselves.
        /// </summary>
        private static void ExecuteNonQuery(string sql, string serverName, string user, string password, bool useSQLServerSecurity)
        {
            using (SqlConnection conn = (SqlConnection)CreateConnection(serverName, user, password, useSQLServerSecurity))
            {
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        
        /// <summary>
        /// Reads one SERVERPROPERTY value as text. The property name is placed inside the quoted
        /// literal with String.Format, so callers pass fixed names. On failure it logs a connection
        /// string whose password is replaced by "*****" and returns an empty string instead of
        /// throwing.
        /// </summary>
        private static string GetSqlServerProperty(string propertyName, string serverName, string user, string password, bool useSQLServerSecurity)
        {
            string sqlServerEdition =
                string.Format("SELECT SERVERPROPERTY('{0}') AS PROP", propertyName);
            string result = string.Empty;
            try
            {
                result = ExecuteScalar(sqlServerEdition, serverName, user, password, useSQLServerSecurity);
                log.DebugFormat("SQL Server on \"{0}\" reports its {1} as \"{2}\".", serverName, propertyName, result);
            }
            catch (Exception e)
            {
                // The logged connection string is rebuilt for master without encryption, whatever
                // the failed call would otherwise have used, and the real password is never passed
                // to it.
                string connectionStringFotLogging = InnerGetConnectionString(serverName, user, "*****", useSQLServerSecurity, false);
                log.DebugFormat("Connection string used for retrieving {0}: {1}", propertyName, connectionStringFotLogging);
                log.Error(string.Format("Error during retrieving {0}: {1}", propertyName, e.Message), e);
            }

            return result;
        }


        /// <summary>
        /// Returns the edition text, or an empty string if the query failed.
        /// </summary>
        public static string GetSqlServerEdition(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            return GetSqlServerProperty("edition", serverName, user, password, useSQLServerSecurity);
        }

        /// <summary>
        /// Returns the server-level default collation name. GetCISqlServerCollation builds on this
        /// value.
        /// </summary>
        public static string GetSqlServerCollation(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            return GetSqlServerProperty("collation", serverName, user, password, useSQLServerSecurity);
        }

        /// <summary>
        /// Returns the ProductVersion text, or an empty string on failure.
        /// </summary>
        public static string GetSqlServerVersion(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            return GetSqlServerProperty("ProductVersion", serverName, user, password, useSQLServerSecurity);
        }

        /// <summary>
        /// Checks whether serverName is one of the IP addresses registered for the listener of the
        /// given availability group. Both values are passed as SQL parameters. The IF EXISTS
        /// wrapper always yields exactly one row, 1 or 0, so comparing the string with "1" is
        /// enough.
        /// </summary>
        private static bool IsServerNameContainedInListOfIPAddressesInAGListener(string serverName, string user, string password, bool useSqlServerSecurity, string groupId)
        {                  
            var query = @"IF EXISTS(SELECT [aglia].[ip_address], [agl].[group_id]
                                FROM [sys].[availability_group_listeners] as agl
                                INNER JOIN [sys].[availability_group_listener_ip_addresses] as aglia
                                on [agl].[listener_id] = [aglia].[listener_id]
                                WHERE [agl].[group_id]=@groupId AND [aglia].[ip_address]=@serverName) SELECT 1 ELSE SELECT 0";
            var aglQuery = ExecuteScalar(query, serverName, user, password, useSqlServerSecurity, new[] {new SqlParameter("groupId", groupId), new SqlParameter("serverName", serverName)});
            return "1" == aglQuery;
        }

        /// <summary>
        /// Decides whether serverName refers to an availability group listener for the database.
        /// The query returns one row per local replica's group that holds databaseName, together
        /// with the group's listener DNS name (NULL when the group has no listener). No rows means
        /// the database is not in any group on this server, so the answer is false.
        /// </summary>
        public static bool IsSqlServerNameHighAvailabilityGroupListener(string serverName, string user, string password, string databaseName, bool useSqlServerSecurity)
        {
            var sqlQuery = @"SELECT
                                    [agl].[dns_name], AG.group_id
                                    FROM [sys].[availability_groups] AS AG
                                    LEFT OUTER JOIN [sys].[dm_hadr_availability_group_states] as agstates
                                       ON [AG].[group_id] = [agstates].[group_id]
                                    INNER JOIN [sys].[availability_replicas] AS AR
                                       ON [AG].[group_id] = [AR].[group_id]
                                    INNER JOIN [sys].[dm_hadr_availability_replica_states] AS arstates
                                       ON [AR].[replica_id] = [arstates].[replica_id] AND [arstates].[is_local] = 1
                                    INNER JOIN [sys].[dm_hadr_database_replica_cluster_states] AS dbcs
                                       ON arstates.replica_id = dbcs.replica_id
                                    LEFT OUTER JOIN [sys].[dm_hadr_database_replica_states] AS dbrs
                                       ON [dbcs].[replica_id] = [dbrs].[replica_id] AND [dbcs].[group_database_id] = [dbrs].[group_database_id]
                                    LEFT OUTER JOIN [sys].[availability_group_listeners] AS agl ON AG.group_id=agl.group_id
                                    WHERE [dbcs].[database_name]=@databaseName";

            // Runs against master because the query reads only server-level sys views;
            // databaseName is used only as a filter.
            var dataTable = ExecuteDataTable(sqlQuery, serverName, user, password, useSqlServerSecurity,
                new[] {new SqlParameter("databaseName", databaseName)});

            if (dataTable.Rows.Count == 0)
            {
                return false;
            }

            foreach (DataRow row in dataTable.Rows)
            {
                // A NULL listener DNS name becomes an empty string here, which the check below
                // treats as "group has no listener".
                var dnsName = row["dns_name"] != Convert.DBNull ? Convert.ToString(row["dns_name"]) : string.Empty;
                var groupId = row["group_id"] != Convert.DBNull ? Convert.ToString(row["group_id"]) : string.Empty;

                // A match on the listener's DNS name ends the search with true; the comparison
                // ignores case, so "AGL1" matches "agl1".
                if (dnsName.Equals(serverName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }

                // A row without a listener stops the whole search with false, even if rows further
                // on might have matched.
                if (string.IsNullOrEmpty(dnsName))
                {
                    return false;
                }

                // When the DNS name differs, serverName may still be one of the listener's IP
                // addresses, so each group is checked once more with a separate query.
                if (IsServerNameContainedInListOfIPAddressesInAGListener(serverName, user, password, useSqlServerSecurity, groupId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the InstanceName server property. For a default instance SERVERPROPERTY gives
        /// NULL, which ExecuteScalar turns into an empty string.
        /// </summary>
        public static string GetSqlServerInstance(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            return GetSqlServerProperty("InstanceName", serverName, user, password, useSQLServerSecurity);
        }

        /// <summary>
        /// Verifies whether the specified SQL Server collation is supported.
        /// </summary>
        /// <param name="collation">SQL Server collation</param>
        /// <param name="serverName">SQL server Name</param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLServerSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
		public static bool ValidateSqlServerCollation(string collation, string serverName, string user, string password, bool useSQLServerSecurity)
		{
			// Stays false when the query fails, so connection errors and unknown collations both
			// report "unsupported".
			bool ret = false;
            string sqlServerCollation = "IF EXISTS(SELECT * FROM ::fn_helpcollations() WHERE name = @collation) SELECT 1 ELSE SELECT 0";
			try
			{
                // A null collation is sent as DBNull. Since name = NULL never matches, the result
                // is 0 and the method returns false.
                ret = "1" == ExecuteScalar(sqlServerCollation, serverName, user, password, useSQLServerSecurity,
                    new[] { new SqlParameter("collation", (object)collation ?? DBNull.Value) });
			}
			catch (Exception e)
			{
                // As in GetSqlServerProperty, the password is masked and the string is built for
                // master without encryption.
                string connectionStringFotLogging = InnerGetConnectionString(serverName, user, "*****", useSQLServerSecurity, false);
                log.DebugFormat("Connection string used for validating collation: {0}", connectionStringFotLogging);
                log.ErrorFormat("Error during validating collation: {0}", e.Message);
			}

			return ret;
		}

        /// <summary>
        /// Gets CI (Case Insensitive) SQL server collation. 
        /// If collation not specified or not found,  possible values _BIN,_BIN2,_CS_AS,_CS_AI.
        /// </summary>
        /// <param name="serverName">SQL Server name</param>
        /// <param name="user">login name</param>
        /// <param name="password">login password</param>
        /// <param name="useSQLServerSecurity"></param>
        /// <returns></returns>
        public static string GetCISqlServerCollation(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            // Starts from the server's default collation. If that lookup failed it is an empty
            // string, which matches none of the cases below and is returned unchanged.
            var sqlServerCollation = GetSqlServerCollation(serverName, user, password, useSQLServerSecurity);

            var ciSqlServerCollation = sqlServerCollation;

            // Collations that already contain "_CI_" are returned as they are, with no validation
            // query.
            if (!sqlServerCollation.Contains("_CI_"))
            {
                // Case-sensitive names swap _CS_ for _CI_ and keep the accent part. For example,
                // SQL_Latin1_General_CP1_CS_AS becomes SQL_Latin1_General_CP1_CI_AS.
                if (sqlServerCollation.Contains("_CS_"))
                    ciSqlServerCollation = sqlServerCollation.Replace("_CS_", "_CI_");
                else if (sqlServerCollation.Contains("_BIN")) // covers _BIN and _BIN2 cases
                    ciSqlServerCollation = sqlServerCollation.Replace("_BIN2", "_CI_AI").Replace("_BIN", "_CI_AI");
                else
                    log.DebugFormat("Collation '{0}' was not changed.", sqlServerCollation);

                // We should check if collation is supported after change it on "CI"
                if ((sqlServerCollation != ciSqlServerCollation) &&
                    !ValidateSqlServerCollation(ciSqlServerCollation, serverName, user, password, useSQLServerSecurity))
                {
                    // Only a collation this method actually changed is validated. If the derived
                    // name is not listed by fn_helpcollations, or validation itself failed, a
                    // ConfigurationException carrying that name stops the caller.
                    throw new ConfigurationException(() => string.Format(ValteMex.Orion.Core.Strings.Resources.CWLIBCODE_TM0_259, ciSqlServerCollation));
                }
            }
            return ciSqlServerCollation;
        }

        /// <summary>
        /// Creates db connection.
        /// </summary>
        /// <param name="serverName">SQL server Name </param>
        /// <param name="databaseName">Database name </param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLServerSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        /// <returns></returns>
        public static IDbConnection CreateConnection(string serverName, string databaseName, string user, string password, bool useSQLServerSecurity)
        {
            // Delegates with encryption off.
            return CreateConnection(serverName, databaseName, user, password, useSQLServerSecurity, false);
        }

        /// <summary>
        /// Creates db connection.
        /// </summary>
        /// <param name="serverName">SQL server Name </param>
        /// <param name="databaseName">Database name </param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLServerSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        /// <param name="encrypt">Set Encrypt option for connection</param>
        /// <returns></returns>
        public static IDbConnection CreateConnection(string serverName, string databaseName, string user, string password, bool useSQLServerSecurity, bool encrypt)
        {
            // SQL logins carry the user and password inside the connection string and pass no
            // Credential object.
            if (useSQLServerSecurity)
            {
                return DatabaseFunctions.CreateConnection(InnerGetConnectionString(serverName, databaseName, user, password, true, encrypt), null, false);
            }
            // Windows authentication with no user name connects with integrated security and
            // passes null for the credential.
            if (string.IsNullOrEmpty(user))
            {
                return DatabaseFunctions.CreateConnection(InnerGetConnectionString(serverName, databaseName, null, null, false, encrypt), null, true);
            }

            // Windows authentication with an explicit user wraps the password in a secure string
            // and passes it as a Credential, while the connection string itself holds no user or
            // password.
            var credential = new Credential { UserName = user, Password = SecureStringHelper.SetClearTextPassword(password) };
            return DatabaseFunctions.CreateConnection(InnerGetConnectionString(serverName, databaseName, null, null, false, encrypt), credential, false);
        }

        /// <summary>
        /// Creates db connection to master database
        /// </summary>
        /// <param name="serverName">SQL server Name </param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLServerSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        /// <returns></returns>
        public static IDbConnection CreateConnection(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            // All master-database helpers in this class open their connections through this
            // overload, with encryption off.
            return CreateConnection(serverName, "master", user, password, useSQLServerSecurity);
        }

        /// <summary>
        /// Gets databases/catalogs list from SQL Server.
        /// Attempts to create connection database Master. 
        /// </summary>
        /// <param name="serverName">SQL server Name </param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLServerSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        public static List<string> GetDatabaseList(string serverName, string user, string password, bool useSQLServerSecurity)
        {
            // The list holds user databases only, in server name order; system databases are
            // filtered out below.
            List<string> result = new List<string>();

            // CreateConnection runs outside the try block, so connection failures reach the
            // caller. Only errors while querying or reading are logged and swallowed, which leaves
            // a partial or empty list.
            using (SqlConnection conn = (SqlConnection) CreateConnection(serverName, user, password, useSQLServerSecurity))
            {
                try
                {
                    using (SqlCommand cmd = new SqlCommand("SELECT name FROM sysdatabases ORDER BY name"))
                    {
                        cmd.Connection = conn;
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                string val = reader.GetValue(0).ToString();
                                string lowerVal = val.ToLowerInvariant();

                                // The four system databases are dropped whatever their case,
                                // because the name is lowered with the invariant culture first.
                                // The original casing of user database names is kept.
                                if (lowerVal != "master" && lowerVal != "model" && lowerVal != "msdb" && lowerVal != "tempdb")
                                    result.Add(val);
                            }
                        }
                    }
                }
                catch (Exception err)
                {
                    ExceptionLogger.LogError(err);
                }
                finally
                {
                    conn.Close();
                }
            }

            return result;
        }

        public static string GetLoginNameFromCurrentSqlSession(string serverName, string login, string password, bool useSqlAuthentication)
        {
            // Returns the login name of the session that runs this query. With Windows
            // authentication and an explicit user, that shows which account the server actually
            // saw.
            var userNameQuery = "SELECT login_name FROM sys.dm_exec_sessions WHERE session_id = @@SPID";
            return ExecuteScalar(userNameQuery, serverName, login, password, useSqlAuthentication);
        }

        /// <summary>
        /// Gets connection string from supplied parameters
        /// </summary>
        /// <param name="serverName">SQL server Name </param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLServerSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        [Obsolete("Use DatabaseFunctions.CreateConnection() to create connection to the database")]
        public static String GetConnectionString(String serverName,
				       String user,
				       String password,
				       Boolean useSQLServerSecurity)
		{
			// Builds a string for master without encryption.
			return InnerGetConnectionString(serverName, user, password, useSQLServerSecurity, false);
		}

        /// <summary>
        /// Gets connection string from supplied parameters
        /// </summary>
        /// <param name="serverName">SQL server Name </param>
        /// <param name="databaseName">Database name </param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLServerSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        [Obsolete("Use DatabaseFunctions.CreateConnection() to create connection to the database")]
        public static String GetConnectionString(String serverName,
				       String databaseName,
				       String user,
				       String password,
				       Boolean useSQLServerSecurity)
		{
			// Builds a string for the named database without encryption. The password appears in
			// the returned text when SQL security is chosen.
			return InnerGetConnectionString(serverName, databaseName, user, password, useSQLServerSecurity, false);
		}

        /// <summary>
        /// Gets connection string from supplied parameters
        /// </summary>
        /// <param name="serverName">SQL server Name </param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLServerSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        /// <param name="encrypt">Set encrypt attribute for connection</param>
		private static String InnerGetConnectionString(String serverName,
                                    String user,
                                    String password,
                                    Boolean useSQLServerSecurity,
                                    Boolean encrypt)
		{
			// Fixes the database to master for every caller that does not name one.
			return InnerGetConnectionString(serverName, "master", user, password, useSQLServerSecurity, encrypt);
		}
		
        /// <summary>
        /// Gets connection string from supplied parameters			
        /// </summary>
        /// <param name="serverName">SQL server Name </param>
        /// <param name="databaseName">Database name </param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLServerSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        /// <param name="encrypt">Set encrypt attribute for connection</param>
        private static string InnerGetConnectionString(string serverName,
                                    string databaseName,
                                    string user,
                                    string password,
                                    bool useSQLServerSecurity,
                                    bool encrypt)
        {
            // The builder escapes server, database, user and password values, so characters such
            // as ';' inside a password cannot break the connection string.
            var builder = new SqlConnectionStringBuilder();
            builder.DataSource = serverName;
            builder.InitialCatalog = databaseName;
            // With SQL security the given user and password are stored; otherwise only
            // IntegratedSecurity is set, and any user or password is left out of the string.
            if (useSQLServerSecurity)
            {
                // Use SQL Login
                builder.UserID = user;
                builder.Password = password;
            }
            else
            {
                builder.IntegratedSecurity = true;
            }

            if (encrypt)
            {
                // Encrypt with TrustServerCertificate makes the client encrypt the channel without
                // validating the server certificate chain, so servers with self-signed
                // certificates can still be reached.
                builder.Encrypt = true;
                builder.TrustServerCertificate = true; 
            }

            // Pooling is off, so closing a connection ends the physical session. Each helper call
            // therefore logs in again; the retry loop and credential tests depend on this to see
            // the server's current state.
            builder.Pooling = false;

            return builder.ToString();
        }

        /// <summary>
        /// Doubles every ']' so the name can sit inside square brackets: "a]b" becomes "a]]b" and
        /// is written as [a]]b]. Null passes through as null.
        /// </summary>
        private static string EscapeIdentifier(string name)
        {
            return name == null ? null : name.Replace("]", "]]");
        }

        /// <summary>
        /// Verifies if the database is blank (does not have any existing tables).
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="databaseName"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="useSQLServerSecurity"></param>
        /// <returns></returns>
        public static bool IsBlankDatabase(string serverName, string databaseName, string user, string password,
                                    bool useSQLServerSecurity)
        {
            // Any failure, including not being able to connect, is logged and reported as "not
            // blank", never as an exception.
            try
            {
                // Counts only base tables, so a database that holds only views or procedures still
                // counts as blank.
                const string sqlBlankDB = "SELECT COUNT(1) FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'";

                using (SqlConnection conn = (SqlConnection)CreateConnection(serverName, databaseName, user, password, useSQLServerSecurity))
                {
                    try
                    {
                        using (SqlCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandType = CommandType.Text;
                            cmd.CommandText = sqlBlankDB;
                            // A CommandTimeout of 0 means the command never times out.
                            cmd.CommandTimeout = 0;

                            // COUNT returns an int, so the direct cast holds; a result of 0 means
                            // blank.
                            int i = (int)cmd.ExecuteScalar();
                            log.DebugFormat("Database is {0}.", i == 0 ? "blank" : "not blank");
                            return i == 0;
                        }
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            catch (Exception err)
            {
                ExceptionLogger.LogError(err);
            }

            return false;

        }

        /// <summary>
        /// Verifies the current Database version
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="databaseName"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="useSQLServerSecurity"></param>
        /// <returns></returns>
        public static bool VerifyDBSchemaVersion(string serverName, string databaseName, string user, string password,
                                                        bool useSQLServerSecurity)
        {
            // There is no catch here, so connection errors and a missing GetCoreDbVersion function
            // reach the caller. The command is disposed and the connection closed in finally.
            var conn = (SqlConnection)CreateConnection(serverName, databaseName, user, password, useSQLServerSecurity);
            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandTimeout = 0;
            cmd.CommandType = CommandType.Text;

            int fndDbVer;
            try
            {
                cmd.CommandText = "select dbo.GetCoreDbVersion()";

                fndDbVer = Convert.ToInt32(cmd.ExecuteScalar());

                log.DebugFormat("Validating DB version: Expected \"{0}\", is \"{1}\".",
                    OrionDatabaseMetadataProvider.SupportedCoreDatabaseVersion(), fndDbVer);

                // Requires the stored version to equal the supported version exactly; both older
                // and newer databases fail. GetCoreDbVersion below is the variant that returns -1
                // instead of throwing.
                return OrionDatabaseMetadataProvider.SupportedCoreDatabaseVersion() == fndDbVer;
            }
            finally
            {
                cmd.Dispose();
                conn.Close();
            }
        }

        /// <summary>
        /// A blank database is always repairable. Otherwise the database's version must not be
        /// newer than the supported one: with supported 100, a stored 95 gives true and a stored
        /// 101 gives false. The blank check opens its own connection before this method opens a
        /// second one.
        /// </summary>
        public static bool AllowDBRepair(string serverName, string databaseName, string user, string password, bool useSQLServerSecurity)
        {
            if (IsBlankDatabase(serverName, databaseName, user, password, useSQLServerSecurity))
            {
                return true;
            }

            // As in VerifyDBSchemaVersion, errors from here on propagate to the caller.
            var conn = (SqlConnection)CreateConnection(serverName, databaseName, user, password, useSQLServerSecurity);
            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandTimeout = 0;
            cmd.CommandType = CommandType.Text;

            int fndDbVer;

            try
            {
                cmd.CommandText = "select dbo.GetCoreDbVersion()";

                fndDbVer = Convert.ToInt32(cmd.ExecuteScalar());

                log.DebugFormat("Validating DB version: Expected \"{0}\", is \"{1}\".",
                    OrionDatabaseMetadataProvider.SupportedCoreDatabaseVersion(), fndDbVer);

                return OrionDatabaseMetadataProvider.SupportedCoreDatabaseVersion() >= fndDbVer;
            }
            finally
            {
                cmd.Dispose();
                conn.Close();
            }
        }

        /// <summary>
        /// Sets the default database of login db.Account, working from master with the credentials
        /// in db. Only SqlException is caught and turned into false; other exceptions, such as
        /// connection-string errors, propagate.
        /// </summary>
        public static bool UpdateUserDefaultDatabase(IDatabaseInfo db, string databaseName)
        {
            if (db==null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName", "DatabaseName contains null value!");
            }

            bool result = false;
            
            try
            {
                using (IDbConnection conn = CreateConnection(db.ServerName, "master", db.User, db.UserPassword, db.UseSQLSecurity))
                {
                    using (SqlCommand cmd = (SqlCommand)conn.CreateCommand())
                    {
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        // Both names are escaped for their bracketed positions, so a ']' inside an
                        // account or database name cannot end the identifier early.
                        cmd.CommandText = string.Format("ALTER LOGIN [{0}] WITH DEFAULT_DATABASE = [{1}]", EscapeIdentifier(db.Account), EscapeIdentifier(databaseName));
                        cmd.ExecuteNonQuery();
                        result = true;
                    }
                }
            }
            catch (SqlException)
            {
                result = false;
                // The message names db.User, while the statement above changes db.Account; the two
                // can differ.
                string msg = string.Format("Unable to set up default database {0} for user {1}!", databaseName, db.User);
                log.Error(msg);
            }

            return result;
        }

        /// <summary>
        /// Treats the database as valid only if Nodes, ViewsByDeviceType, Engines and Settings can
        /// all be queried. The first missing table raises a SqlException, which is logged at Info
        /// level and returns false. Other exception types are not caught.
        /// </summary>
        public static bool VerifyDatabase(IDatabaseInfo db, string databaseName)
        {
            if (db == null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName", "DatabaseName contains null value!");
            }

            bool result = false;

            try
            {
                using (IDbConnection conn = CreateConnection(db.ServerName, databaseName, db.User, db.UserPassword, db.UseSQLSecurity))
                {
                    using (SqlCommand cmd = (SqlCommand)conn.CreateCommand())
                    {
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        // ExecuteNonQuery runs each SELECT without reading its result; the aim is
                        // only to make the server resolve the table, which throws when it is
                        // missing.
                        cmd.CommandText = "SELECT COUNT(*) FROM dbo.[Nodes]";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "SELECT COUNT(*) FROM dbo.[ViewsByDeviceType]";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "SELECT COUNT(*) FROM dbo.[Engines]";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "SELECT COUNT(*) FROM dbo.[Settings]";
                        cmd.ExecuteNonQuery();
                        result = true;
                    }
                }
            }
            catch (SqlException)
            {
                result = false;
                var msg = string.Format("Missing Orion tables in database {0}! The database is not an Orion database or configuration is not finished.", databaseName);
                log.Info(msg);
            }

            return result;
        }

        /// <summary>
        /// Matches the name against GetDatabaseList, ignoring case. Because that list excludes
        /// master, model, msdb and tempdb, asking for one of them returns false. If listing fails
        /// after the connection opens, the list is empty and the answer is false.
        /// </summary>
        public static bool DatabaseExists(string serverName, string databaseName, string user, string password, bool useSQLServerSecurity)
        {
            List<String> db_list = GetDatabaseList(serverName, user, password, useSQLServerSecurity);
            foreach (String db_name in db_list)
            {
                // ToUpper uses the current culture; a null databaseName would throw here.
                if (db_name.ToUpper() == databaseName.ToUpper())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the number of rows in dbo.Engines of the given database. A SqlException while
        /// querying is logged and gives 0, which looks the same as an empty table. Connection
        /// failures are not caught.
        /// </summary>
        public static int CheckEngineCount (IDatabaseInfo db, string databaseName)
        {
            if (db == null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName", "DatabaseName contains null value!");
            }

            var engineCount = 0;
            using (var conn = CreateConnection(db.ServerName, databaseName, db.User, db.UserPassword, db.UseSQLSecurity))
            {
                using (var cmd = (SqlCommand)conn.CreateCommand())
                {
                    try
                    {
                        var sqlCount = "SELECT COUNT(*) AS Total FROM dbo.[Engines]";
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sqlCount;
                        engineCount = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                    catch (SqlException ex)
                    {
                        var msg = string.Format("Unable to get count of engines from database {0}! Reason: {1}", 
                            databaseName, ex.Message);
                        log.Error(msg, ex);
                    }
                }
            }

            return engineCount;
        }

        /// <summary>
        /// Reports whether any Engines row has ServerName equal to machineName; the name is passed
        /// as an NVarChar parameter. A SqlException is logged and gives false.
        /// </summary>
        public static bool ExistsMachineInEngines(IDatabaseInfo db, string databaseName, string machineName)
        {
            if (db == null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName", "DatabaseName contains null value!");
            }

            if (string.IsNullOrEmpty(machineName))
            {
                throw new ArgumentNullException("machineName", "MachineName contains null value!");
            }

            var ret = false;
            using (var conn = CreateConnection(db.ServerName, databaseName, db.User, db.UserPassword, db.UseSQLSecurity))
            {
                using (var cmd = (SqlCommand)conn.CreateCommand())
                {
                    try
                    {
                        var sqlCount = "SELECT COUNT(*) AS Total FROM dbo.[Engines] WHERE ServerName = @serverName";
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sqlCount;
                        var prm = cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
                        prm.Value = machineName;
                        // COUNT(*) is converted with Convert.ToBoolean, so any count above zero
                        // means true and zero means false.
                        ret = Convert.ToBoolean(cmd.ExecuteScalar());
                    }
                    catch (SqlException ex)
                    {
                        var msg = string.Format("Unable to check the presence of machine name {0} in table Engines for database {1}! Reason: {2}",
                            machineName, databaseName, ex.Message);
                        log.Error(msg, ex);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Lists every engine, with no filter on server type.
        /// </summary>
        public static List<string> GetEngineList(IDatabaseInfo db, string databaseName)
        {
            return GetEngineList(db, databaseName, null);
        }

        /// <summary>
        /// Returns one "ServerName (IP)" string per Engines row, optionally only rows with the
        /// given ServerType. A SqlException is logged, and the rows read before it are still
        /// returned.
        /// </summary>
        public static List<String> GetEngineList(IDatabaseInfo db, string databaseName, string serverType)
        {
            if (db == null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            if (string.IsNullOrEmpty(databaseName))
            {
                throw new ArgumentNullException("databaseName", "DatabaseName contains null value!");
            }

            var list = new List<string>();

            using (var conn = CreateConnection(db.ServerName, databaseName, db.User, db.UserPassword, db.UseSQLSecurity))
            {
                using (var cmd = (SqlCommand)conn.CreateCommand())
                {
                    try
                    {
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        if (string.IsNullOrEmpty(serverType))
                        {
                            // COALESCE replaces NULL columns with placeholder text, so GetString
                            // below never meets DBNull. A row with no values becomes "Unknown
                            // server (Unknown address)".
                            cmd.CommandText = "SELECT COALESCE(ServerName, 'Unknown server') AS ServerName, COALESCE(IP, 'Unknown address') AS IP FROM dbo.[Engines]";
                        }
                        else
                        {
                            // A null or empty serverType uses the unfiltered query above, so there
                            // is no way to ask for rows whose ServerType is empty.
                            cmd.CommandText = "SELECT COALESCE(ServerName, 'Unknown server') AS ServerName, COALESCE(IP, 'Unknown address') AS IP FROM dbo.[Engines] WHERE ServerType = @serverType";
                            var prm = cmd.Parameters.Add("@serverType", SqlDbType.NVarChar);
                            prm.Value = serverType;
                        }
                        using (var reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                var ord = reader.GetOrdinal("ServerName");
                                var sname = reader.GetString(ord);
                                ord = reader.GetOrdinal("IP");
                                var ip = reader.GetString(ord);
                                list.Add(string.Format("{0} ({1})", sname, ip));
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        var msg = string.Format("Unable to get list of engines from database {0}! Reason: {1}", databaseName, ex.Message);
                        log.Error(msg, ex);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Looks through active-instance rows of one kind, main when isPrimary is true and
        /// additional otherwise. If a row's Name equals this machine's name as built by
        /// CWActiveInstaceBuildMachineName, that name is returned at once. Otherwise the result is
        /// the last Name read, or an empty string when no row exists or a SqlException was logged.
        /// </summary>
        public static string CWActiveInstanceGetMachineName(IDatabaseInfo db, bool isPrimary = false)
        {
            if (db == null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            string machineName = string.Empty;

            using (IDbConnection conn = CreateConnection(db.ServerName, db.DatabaseName, db.User, db.UserPassword, db.UseSQLSecurity))
            {
                using (SqlCommand cmd = (SqlCommand)conn.CreateCommand())
                {
                    try
                    {
                        string sqlSelect = "SELECT Name FROM dbo.[Settings] WHERE SettingID LIKE @settingID";
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sqlSelect;
                        SqlParameter prm = cmd.Parameters.Add("@settingID", SqlDbType.NVarChar);
                        // The LIKE pattern is the stem followed by '%'. For additional machines
                        // this matches every "CW-ActiveInstance-AP-<machine>" row; for the main
                        // one it matches the fixed MP id.
                        prm.Value = string.Format("{0}%", isPrimary ? CW_MainActiveInstance : CW_AdditionalActiveInstance);

                        // Computed once before reading, so every row is compared against the same
                        // "name (IPv4)" text.
                        String currentMachineName = CWActiveInstaceBuildMachineName();
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Overwritten on every row, so when nothing matches, the value
                                // left after the loop is the last row's Name.
                                machineName = reader.GetValue(0).ToString();
                                if(machineName == currentMachineName)
                                {
                                    return machineName;
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        string msg = string.Format("Unable to get machine name of ConfigWizard active instance! Reason: {0}", ex.Message);
                        log.Error(msg, ex);
                    }
                }
            }

            return machineName;
        }

        /// <summary>
        /// Deletes every active-instance row, main or additional, whose expiry time in Description
        /// lies in the past. The count of deleted rows is logged. Rows whose Description cannot be
        /// cast to datetime make the statement fail, and that SqlException is only logged.
        /// </summary>
        public static void CWActiveInstanceRemoveExpired(IDatabaseInfo db)
        {
            if (db == null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            using (IDbConnection conn = CreateConnection(db.ServerName, db.DatabaseName, db.User, db.UserPassword, db.UseSQLSecurity))
            {
                using (SqlCommand cmd = (SqlCommand)conn.CreateCommand())
                {
                    try
                    {
                        // The age is worked out as whole minutes times 60 plus the leftover
                        // seconds, with the minutes cast to bigint. With expiry 10:06:00 and UTC
                        // now 10:06:20 the minute difference is 0 and the seconds are 20, so 20 >
                        // 0 and the row is deleted. At 10:05:30 the minutes give -1, the leftover
                        // seconds run from 10:05:00 to 10:05:30 and give 30, so -60+30 = -30 and
                        // the row is kept.
                        string sqlDelete = "DELETE FROM dbo.[Settings] " +
                                               "WHERE SettingID LIKE @settingID " +
                                               "AND CAST(DATEDIFF(minute, CAST(Description AS datetime), GETUTCDATE()) as bigint)*60+" +
                                               "DATEDIFF(second, DATEADD(minute, DATEDIFF(minute, CAST(Description AS datetime), GETUTCDATE()), CAST(Description AS datetime)), GETUTCDATE()) > 0";
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sqlDelete;
                        SqlParameter prm = cmd.Parameters.Add("@settingID", SqlDbType.NVarChar);
                        // The prefix without MP or AP covers both kinds of active-instance rows.
                        prm.Value = CW_ActiveInstancePrefix + "%";
                        int affectedRecords = cmd.ExecuteNonQuery();
                        if (affectedRecords > 0)
                        {
                            log.InfoFormat("Removed {0} Active CW instances", affectedRecords);
                        }
                    }
                    catch (SqlException ex)
                    {
                        string msg = string.Format("Unable to remove expired ConfigWizard active instances! Reason: {0}", ex.Message);
                        log.Error(msg, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the SettingID for this machine: the fixed main id when
        /// RegistrySettings.IsFullOrion() is true, otherwise the additional stem plus the trimmed
        /// machine name, for example "CW-ActiveInstance-AP-HOST2". Create, Clear and SetToMachine
        /// all key their rows on this value.
        /// </summary>
        public static string GetCurrentSettingId()
        {
            if (!RegistrySettings.IsFullOrion())
            {
                return String.Format("{0}-{1}", CW_AdditionalActiveInstance, Environment.MachineName.Trim());
            }

            return CW_MainActiveInstance;
        }

        /// <summary>
        /// Inserts this machine's active-instance row. Description holds the UTC time six minutes
        /// ahead, cast to nvarchar, which CWActiveInstanceRemoveExpired later reads back as a
        /// datetime. A SqlException, for example a key clash with an existing row, is logged and
        /// not thrown.
        /// </summary>
        public static void CWActiveInstanceCreate(IDatabaseInfo db, string machineName)
        {
            if (db == null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            if (string.IsNullOrEmpty(machineName))
            {
                throw new ArgumentNullException("machineName", "MachineName contains null value!");
            }

            using (IDbConnection conn = CreateConnection(db.ServerName, db.DatabaseName, db.User, db.UserPassword, db.UseSQLSecurity))
            {
                using (SqlCommand cmd = (SqlCommand)conn.CreateCommand())
                {
                    try
                    {
                        string sqlCreate = "DECLARE @timestamp datetime; " +
                                               "DECLARE @currentValue nvarchar(MAX); " +
                                               "SET @timestamp = DATEADD(minute, 6, GETUTCDATE()); " +
                                               "SET @currentValue = CAST(@timestamp AS nvarchar); " +
                                               "INSERT INTO dbo.[Settings] (SettingID, Name, Description) " +
                                               "VALUES (@settingID, @name, @currentValue)";
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sqlCreate;
                        cmd.Parameters.Add("@settingID", SqlDbType.NVarChar).Value = GetCurrentSettingId();
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = machineName;
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        string msg = string.Format("Unable to create active instance for ConfigWizard on machine {0}! Reason: {1}", machineName, ex.Message);
                        log.Error(msg, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only this machine's row, selected by GetCurrentSettingId. The try block also
        /// covers connection creation, so a SqlException during connect is logged as well; other
        /// exception types still propagate.
        /// </summary>
        public static void CWActiveInstanceClear(IDatabaseInfo db)
        {
            if (db == null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            try
            {
                using (IDbConnection conn = CreateConnection(db.ServerName, db.DatabaseName, db.User, db.UserPassword, db.UseSQLSecurity))
                {
                    using (SqlCommand cmd = (SqlCommand)conn.CreateCommand())
                    {
                        string sqlCreate = "DELETE FROM dbo.[Settings] " +
                                               "WHERE SettingID = @settingID";
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sqlCreate;
                        cmd.Parameters.Add("@settingID", SqlDbType.NVarChar).Value = GetCurrentSettingId();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException ex)
            {
                string msg = string.Format("Unable to remove data from database for ConfigWizard active instance! Reason: {0}", ex.Message);
                log.Error(msg, ex);
            }
        }

        /// <summary>
        /// Rewrites the Name and the expiry of this machine's existing row, pushing the expiry six
        /// minutes past the current UTC time again. If no row has that SettingID, the UPDATE
        /// changes nothing and no error is raised.
        /// </summary>
        public static void CWActiveInstanceSetToMachine(IDatabaseInfo db, string machineName)
        {
            if (db == null)
            {
                throw new ArgumentNullException("db", "IDatabaseInfo contains null value!");
            }

            if (string.IsNullOrEmpty(machineName))
            {
                throw new ArgumentNullException("machineName", "MachineName contains null value!");
            }

            using (IDbConnection conn = CreateConnection(db.ServerName, db.DatabaseName, db.User, db.UserPassword, db.UseSQLSecurity))
            {
                using (SqlCommand cmd = (SqlCommand)conn.CreateCommand())
                {
                    try
                    {
                        string sqlCreate = "DECLARE @timestamp datetime; " +
                                               "DECLARE @currentValue nvarchar(MAX); " +
                                               "SET @timestamp = DATEADD(minute, 6, GETUTCDATE()); " +
                                               "SET @currentValue = CAST(@timestamp AS nvarchar); " +
                                               "UPDATE dbo.[Settings] SET Name = @name, Description = @currentValue WHERE SettingID = @settingID; ";
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = sqlCreate;
                        cmd.Parameters.Add("@settingID", SqlDbType.NVarChar).Value = GetCurrentSettingId();
                        cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = machineName;
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        string msg = string.Format("Unable to set active instance for ConfigWizard on machine {0}! Reason: {1}", machineName, ex.Message);
                        log.Error(msg, ex);
                    }
                }
            }
        }
        

        public static String CWActiveInstaceBuildMachineName()
        {
            String machineName = Environment.MachineName;

            var addresses = Dns.GetHostAddresses(machineName);
            if (addresses != null && addresses.Length != 0)
            {
                foreach (var address in addresses)
                {
                    var ipv4Address = address.ToString();

                    if (!ipv4Address.Equals("127.0.0.1") && !ipv4Address.Contains(":"))
                    {
                        machineName = String.Format("{0} ({1})", machineName, ipv4Address);
                        break;
                    }
                }
            }

            return machineName;

        }

        /// <summary>
        /// Checks whether database is using a case insensitive collation
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="databaseName"></param>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="useSQLServerSecurity"></param>
        /// <returns>true if the database is case sensitive</returns>
        public static bool IsDatabaseCaseSencitive(string serverName, string databaseName, string user, string password, bool useSQLServerSecurity)
        {
            // The comparison 'A'='a' uses the connected database's default collation, so
            // connecting to the named database rather than master is what makes the answer
            // describe that database. Errors are not caught. The summary line speaks of
            // insensitivity, but true here means case sensitive.
            using (IDbConnection conn = CreateConnection(serverName, databaseName, user, password, useSQLServerSecurity))
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandTimeout = 0;
                    cmd.CommandText = "SELECT CAST((CASE WHEN 'A'='a' THEN 1 ELSE 0 END) AS INT)";
                    cmd.CommandType = CommandType.Text;
                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        // The SELECT always returns exactly one row, so Read is not checked before
                        // GetInt32.
                        dr.Read();
                        return dr.GetInt32(0) == 0; // 'A'='a' returns 0 if database is case sensitive.
                    }
                }
            }
        }

        /// <summary>
        /// Gets site address in the format of serverName:port from the database. If more than one site, the primary will be returned. If no sites have
        /// been configured, an empty string is returned. If SSL has been enabled for the site and a fully qualified domain name configured for the 
        /// site, then FQDN (instead of the server name) will be returned.
        /// </summary>
        /// <returns></returns>
        public static string GetSiteAddress()
        {
            // Unlike most methods here, this one uses SqlHelper and its configured connection
            // rather than explicit server details. Any error is logged and gives an empty string.
            try
            {
                // Builds "host:port" in SQL: FQDN when SSL is on and FQDN is not empty, otherwise
                // ServerName. For example, SSLEnabled 1, FQDN "web.example", Port 443 gives
                // "web.example:443".
                const string query = @"SELECT CASE WHEN SSLEnabled = 1 AND LEN(FQDN) > 0 THEN FQDN ELSE ServerName END + ':' + CAST(Port AS nvarchar) AS SiteAddress 
                                        FROM Websites WHERE Type = 'primary'";
                using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
                {
                    // ClearConnectionString is called before the reader runs, the same call
                    // ResetCachedConfigurationString makes.
                    OrionConfiguration.ClearConnectionString();
                    using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                    {
                        // Only the first row is read. With no primary site row the method falls
                        // through and returns an empty string.
                        if (reader.Read()) // will return only one row
							return DatabaseFunctions.GetString(reader, "SiteAddress");
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Checks whether database has monitored nodes (if any nodes were added).
        /// </summary>
        /// <returns></returns>
        public static bool AreNodesPresentInDB()
        {
            // Uses the configured connection like GetSiteAddress. Any error is logged and reported
            // as "no nodes", the same answer as an empty table.
            try
            {
                const string query = @"SELECT TOP 1 NodeID FROM Nodes";
                using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
                {
                    OrionConfiguration.ClearConnectionString();
                    using (IDataReader reader = SqlHelper.ExecuteReader(cmd))
                    {
                        if (reader.Read()) // will return only one row
                            return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError(ex);
                return false;
            }
        }

        /// <summary>
        /// Exposes OrionConfiguration.ClearConnectionString so callers can clear the cached value,
        /// for example after connection settings change.
        /// </summary>
        public static void ResetCachedConfigurationString()
        {
            OrionConfiguration.ClearConnectionString();
        }

        /// <summary>
        /// Retries a connection up to five times, waiting one second after each failed attempt
        /// except the last, so it waits about four seconds before giving up. The fifth failure
        /// throws a ConfigurationException that wraps the last exception; the first success ends
        /// the loop.
        /// </summary>
        public static void CheckIfSqlServerStartedSuccessfully(IDatabaseInfo databaseInfo)
        {
            const int maxAttemptsCount = 5;

            for (int i = 1; i <= maxAttemptsCount; i++)
            {
                try
                {
                    // When a new database is to be created, only master is checked, since
                    // DatabaseName need not exist yet; otherwise the target database itself must
                    // accept the connection.
                    if (databaseInfo.CreateNewDatabase)
                    {
                        ValidateConnection(databaseInfo.ServerName, databaseInfo.User, databaseInfo.UserPassword, databaseInfo.UseSQLSecurity);
                    }
                    else
                    {
                        ValidateConnection(databaseInfo.ServerName, databaseInfo.DatabaseName, databaseInfo.User, databaseInfo.UserPassword, databaseInfo.UseSQLSecurity);
                    }
                }
                catch (Exception ex)
                {
                    // Only the final attempt turns the failure into an exception; earlier failures
                    // are logged at debug level and retried.
                    if (i == maxAttemptsCount)
                    {
                        throw new ConfigurationException(() => ValteMex.Orion.Core.Strings.Resources.CWLIBCODE_TM0_293, ex);
                    }

                    log.DebugFormat("Attempt to connect to DB after restart failed: {0}", ex.Message);
                    Thread.Sleep(1000);
                    continue;
                }

                // Reached only after a successful ValidateConnection, so the loop ends on the
                // first success.
                break;
            }

            log.Debug("Connection to SQL Server established successfully.");
        }

        /// <summary>
        /// Gets the database compatibility level.
        /// </summary>
        /// <param name="serverName">Name of the SQL server.</param>
        /// <param name="user">Login name.</param>
        /// <param name="password">Login password.</param>
        /// <param name="useSQLServerSecurity">(SQL Server Authentication) or (Windows Authentication).</param>
        /// <param name="dbName">The Database Name.</param>
        /// <returns>Database Compatibility Level</returns>
        public static int GetSQLCompatibilityLevel(string serverName, string user, string password, bool useSQLServerSecurity, string dbName)
        {
            // Reads the level from master's sys.databases, passing the name as a parameter. If no
            // database has that name, ExecuteScalar gives null and Convert.ToInt32 turns it into
            // 0. Errors are logged and rethrown, and the connection is closed in finally.
            var conn = (SqlConnection)CreateConnection(serverName, user, password, useSQLServerSecurity);
            try
            {
                using (var cmd = new SqlCommand("SELECT [compatibility_level] FROM [sys].[databases] WHERE [name] = @name"))
                {
                    cmd.Connection = conn;
                    cmd.Parameters.Add(new SqlParameter("name", dbName));
                    return System.Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError(ex);
                throw;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Sets the database compatibility level.
        /// </summary>
        /// <param name="serverName">Name of the SQL server.</param>
        /// <param name="user">Login name.</param>
        /// <param name="password">Login password.</param>
        /// <param name="useSQLServerSecurity">(SQL Server Authentication) or (Windows Authentication).</param>
        /// <param name="dbName">The Database Name.</param>
        /// <param name="level">The Compatibility Level.</param>
        public static void SetSQLCompatibilityLevel(string serverName, string user, string password, bool useSQLServerSecurity, string dbName, int level)
        {
            // Connects to the target database itself and calls sp_dbcmptlevel with the database
            // name and the new level. Errors are logged and rethrown, and the connection is always
            // closed.
            var conn = (SqlConnection)CreateConnection(serverName, dbName, user, password, useSQLServerSecurity);
            try
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_dbcmptlevel";
                    cmd.Parameters.Add(new SqlParameter("dbname", dbName));
                    cmd.Parameters.Add(new SqlParameter("new_cmptlevel", level));
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogError(ex);
                throw;
            }
            finally
            {
                conn.Close();
            }
        }



        /// <summary>
        /// Attempts to get number of rows in the specified table
        /// </summary>
        /// <param name="server">SQL server Name</param>
        /// <param name="database">Database name</param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        /// <param name="tableName">Table Name</param>
        public static int GetTableRowCount(string server, string database, string user, string password, bool useSQLSecurity, string tableName)
        {
            // Returns the row count of a user table in the given database, or -1 when the table
            // does not exist or anything fails. Failures are logged rather than thrown.
            try
            {
                using (IDbConnection connection = DatabaseHelper.CreateConnection(server, database, user, password, useSQLSecurity))
                {
                    using (IDbCommand cmd = connection.CreateCommand())
                    {
                        string escapedName = EscapeIdentifier(tableName);
                        cmd.CommandType = CommandType.Text;
                        // The name is escaped twice: ']' is doubled for the brackets, then "'" is
                        // doubled for the N'' literal given to OBJECT_ID. For "my'tab]" the
                        // literal gets "my''tab]]" and the bracketed name gets "my'tab]]". The
                        // type check N'U' limits the match to user tables.
                        cmd.CommandText = string.Format(
                           @"IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[{0}]') AND type in (N'U'))
select COUNT(*) from [{1}]
else
select -1", escapedName == null ? null : escapedName.Replace("'", "''"), escapedName);

                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("GetTableRowCount failed. {0}", ex.ToString());
                return -1;
            }
        }


        /// <summary>
        /// Attempts to get current CoreDbVersion from the DB
        /// </summary>
        /// <param name="server">SQL server Name</param>
        /// <param name="database">Database name</param>
        /// <param name="user">Login name</param>
        /// <param name="password">Login password</param>
        /// <param name="useSQLSecurity">Use SQL or Windows authentication. If false, then an SQL Login name and password are ignored.</param>
        public static int GetCoreDbVersion(string server, string database, string user, string password, bool useSQLSecurity)
        {
            // Returns the version from dbo.GetCoreDbVersion, or -1 when that function does not
            // exist or any error occurs. VerifyDBSchemaVersion and AllowDBRepair call the function
            // directly and throw instead.
            try
            {
                using (IDbConnection connection = DatabaseHelper.CreateConnection(server, database, user, password, useSQLSecurity))
                {
                    using (IDbCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        // The type list admits the scalar, inline and table-valued function kinds,
                        // so only a function object, not a table or procedure of that name, is
                        // called.
                        cmd.CommandText = @"IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[GetCoreDbVersion]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
select dbo.GetCoreDbVersion()
else
select -1";

                        return Convert.ToInt32(cmd.ExecuteScalar());
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("GetCoreDbVersion failed. {0}", ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Returns true and port value of web server when it's able to get it. False othewise.
        /// </summary>
        /// <param name="db"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public static bool TryGetMainWebPort(IDatabaseInfo db, out int port)
        {
            // port is set to 0 before any check, so every false result leaves it at 0.
            port = 0;
            // A database that is still to be created has no Websites table yet, so the method
            // returns false without connecting.
            if (db == null || db.CreateNewDatabase)
            {
                return false;
            }

            try
            {
                using (var conn = CreateConnection(db.ServerName, db.DatabaseName, db.User, db.UserPassword, db.UseSQLSecurity))
                using (SqlCommand cmd = GetSqlCommand(conn, @"SELECT [Port] FROM [dbo].[Websites] WHERE [Type] = 'primary'"))
                {
                    // If no primary row exists, ExecuteScalar gives null, which Convert.ToInt32
                    // turns into 0, so the method still returns true with port 0.
                    port = Convert.ToInt32(cmd.ExecuteScalar());
                    log.DebugFormat("Primary website port is {0}", port);
                    return true;
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to get primary website port:\r\n{0}", ex);
            }

            return false;
        }

        /// <summary>
        /// Returns true and port value of web server when it's able to get it. False othewise.
        /// </summary>
        /// <param name="dbInfo"></param>
        /// <param name="sslEnabled"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public static bool TryGetMainWebSettings(IDatabaseInfo dbInfo, out bool sslEnabled, out int port)
        {
            // Both outputs are reset first, so every false result leaves them at false and 0.
            sslEnabled = false;
            port = 0;
            if (dbInfo == null || dbInfo.CreateNewDatabase)
            {
                return false;
            }

            try
            {
                // The command is made by SqlHelper without a connection and then run by
                // SqlHelper.ExecuteReader on the connection opened here, so the query goes to the
                // database in dbInfo rather than the configured one.
                using (var conn = CreateConnection(dbInfo.ServerName, dbInfo.DatabaseName, dbInfo.User, dbInfo.UserPassword, dbInfo.UseSQLSecurity))
                using (SqlCommand cmd = SqlHelper.GetTextCommand("SELECT [SSLEnabled], [Port] FROM [dbo].[Websites] WITH (NOLOCK) WHERE [Type] = 'primary'"))
                using (IDataReader reader = SqlHelper.ExecuteReader(cmd, (SqlConnection)conn))
                {
                    // Unlike TryGetMainWebPort, a missing primary row gives false here. SSLEnabled
                    // is read as an integer, and any nonzero value means enabled.
                    if (reader.Read())
                    {
                        port = DatabaseFunctions.GetInt32(reader, "Port");
                        sslEnabled = DatabaseFunctions.GetInt32(reader, "SSLEnabled") != 0;
                        log.DebugFormat("Primary SSLEnabled is {0}, website port is {1}", sslEnabled, port);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to get primary website settings :\r\n{0}", ex);
            }

            return false;
        }

        /// <summary>
        /// Creates a text command on the given connection with no timeout; TryGetMainWebPort uses
        /// it. The caller owns and disposes the command.
        /// </summary>
        private static SqlCommand GetSqlCommand(IDbConnection connection, string sql)
        {
            SqlCommand cmd = (SqlCommand)connection.CreateCommand();
            cmd.CommandTimeout = 0;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = sql;
            return cmd;
        }
    }
}
