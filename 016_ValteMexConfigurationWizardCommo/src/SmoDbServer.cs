/*
 * Owns a SQL connection and an SMO Server built from its connection string, and connects the SMO
 * server during construction. Disposing disconnects SMO and then releases the SQL connection.
 */
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using ValteMex.Common;

namespace ValteMex.ConfigurationWizard.Common
{
    public class SmoDbServer : DisposableBase
    {
        private Server smoServer;
        private readonly SqlConnection sqlConnection;

        public SmoDbServer(string serverName, string user, string password, bool useSqlSecurity)
        {
            sqlConnection = (SqlConnection) DatabaseHelper.CreateConnection(serverName, user, password, useSqlSecurity);
            smoServer = SmoHelper.GetSmoServer(sqlConnection);
            // Connecting here means bad credentials or an unreachable server throw from the
            // constructor rather than on first use.
            smoServer.ConnectionContext.Connect();
        }

        public SmoDbServer(IDatabaseInfo databaseInfo) :
            this(databaseInfo.ServerName, databaseInfo.User, databaseInfo.UserPassword, databaseInfo.UseSQLSecurity)
        {}

        public Server SmoServer
        {
            get { return smoServer; }
            set { smoServer = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (smoServer != null)
            {
                smoServer.ConnectionContext.Disconnect();
                // Nulling smoServer makes a second Dispose skip this block.
                smoServer = null;
                if (sqlConnection != null) sqlConnection.Dispose();
            }
            
            base.Dispose(disposing);
        }
    }
}
