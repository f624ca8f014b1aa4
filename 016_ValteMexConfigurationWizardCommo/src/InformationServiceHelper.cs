/*
 * Checks whether the main information service can be reached. It opens a SQL connection from the
 * supplied database info and looks up the main host's server name. It then tries to open an
 * information-service connection to that host. Success returns true. Any exception on the way is
 * logged and wrapped in LastErrorInfo with the host name attached, and false is returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ValteMex.Logging;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common
{
    public class InformationServiceHelper
    {
        private static readonly Log _log = new Log();

        /// <summary>
        /// Shared static state, reset to null at the start of each check. After a failed call it
        /// holds the wrapped cause. Concurrent callers overwrite each other's value.
        /// </summary>
        public static Exception LastErrorInfo { get; private set; }

        public static bool CanReachMainInformationService(IDatabaseInfo db)
        {
            // Starts as null so the catch block records null when the failure happens before the
            // host lookup completes.
            string mainHostname = null;
            try
            {
                LastErrorInfo = null;
                using (var connection = DatabaseHelper.CreateConnection(db.ServerName, db.DatabaseName, db.User, db.UserPassword, db.UseSQLSecurity))
                {
                    GetMainHostServerName(connection, out mainHostname);
                }

                // The proxy is disposed at once. Successful creation is the whole test.
                using (var proxy = InformationServiceConnectionProvider.CreateConnectionForCertificateV3(mainHostname))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
                LastErrorInfo = new SWException("Unable to reach main information service", ex);
                LastErrorInfo.Data["MainHostName"] = mainHostname;
            }

            return false;
        }

        private static void GetMainHostServerName(IDbConnection connection, out string hostName)
        {
            // Picks the primary engine or an active hot-standby engine, preferring the row with
            // the latest KeepAlive.
            const string cmdText = "SELECT TOP 1 ServerName FROM dbo.Engines WITH (NOLOCK) WHERE ServerType = 'Primary' or ServerType like '%Hot-Standby%Active%' ORDER BY KeepAlive DESC";

            // The connection must create a SqlCommand, otherwise this cast throws. Command timeout
            // 0 lets the query wait without limit.
            using (var source = (SqlCommand)connection.CreateCommand())
            {
                source.CommandTimeout = 0;
                source.CommandType = CommandType.Text;
                source.CommandText = cmdText;
                using (var reader = source.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        hostName = reader.GetValue(0).ToString();
                        return;
                    }
                }
            }

            // Reached only when the query returns no row. The exception lands in the caller's
            // catch and is reported through LastErrorInfo.
            throw new InvalidOperationException("Unable to find a main host server.");
        }
    }
}
