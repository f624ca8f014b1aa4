using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Transactions;
using ValteMex.JobEngine.Data;
using ValteMex.Logging;

namespace ValteMex.JobEngine.Versioning
{
    /// <summary>
    /// Brings the local SQL Server Compact database up to EXPECTED_VERSION one step at a time; each
    /// step runs only when the previous one left the matching version.
    /// </summary>
    public class DBVersion
    {
        private Log log = new Log();
        private const int EXPECTED_VERSION = 3;

        public int GetExpectedDBVersion()
        {
            return EXPECTED_VERSION;
        }

        /// <summary>
        /// Steps fall through, so a version 0 database goes 0 to 1 to 2 to 3 in one call.
        /// </summary>
        public void UpgradeDatabase()
        {
            int currentVersion = GetDatabaseVersion();

            // Match the current version, ship it
            if (currentVersion == EXPECTED_VERSION)
            {
                log.InfoFormat(CultureInfo.InvariantCulture, "Database versions match: {0}", EXPECTED_VERSION);
                return;
            }

            // Throws rather than running against a schema newer than this code knows.
            if (currentVersion > EXPECTED_VERSION)
            {
                log.ErrorFormat(CultureInfo.InvariantCulture, "Database version({0}) is greater than expected version({1})", currentVersion, EXPECTED_VERSION);
                throw new DBVersionException("The database version if greater than the expected version");
            }

            log.InfoFormat(CultureInfo.InvariantCulture, "Upgrading the database.  Database version: {0}.  Expected version: {1}.", currentVersion, EXPECTED_VERSION);

            // if database is version 0, there is no version table.
            // need to create the version table, initial version is 1
            if (currentVersion == 0)
            {
                log.Info("Creating Version table, initial version is 1");

                // start update transaction
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                {
                    string query = "CREATE TABLE Version ( Version integer )";
                    SqlCeCommand cmd = SqlCeHelper.GetTextCommand(query);
                    SqlCeHelper.ExecuteNonQuery(cmd);

                    query = "INSERT INTO Version VALUES (1)";
                    cmd = SqlCeHelper.GetTextCommand(query);
                    SqlCeHelper.ExecuteNonQuery(cmd);

                    // at this time the database is at version 1
                    currentVersion = 1;

                    // everything was okay, commit changes
                    ts.Complete();
                }

                log.InfoFormat(CultureInfo.InvariantCulture, "Database upgraded to version: {0}", currentVersion);
            }

            if (currentVersion == 1)
            {
                log.Info("Updating database to version 2");

                // start update transaction
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                {
                    // Add a new column to ScheduledJob
                    string textCommand = "ALTER TABLE ScheduledJob ADD CronExpression NVARCHAR(50) NULL";
                    SqlCeHelper.ExecuteNonQuery(SqlCeHelper.GetTextCommand(textCommand));
                    
                    // at this point we are complete with a major migration so update the version number
                    // so that if the next step fails we still have a chance at migration when the
                    // problem is resolved.
                    SetNewDatabaseVersion(2);
                    currentVersion = 2;

                    // everything was okay, commit changes
                    ts.Complete();
                }

                log.InfoFormat(CultureInfo.InvariantCulture, "Database upgraded to version: {0}", currentVersion);

                // Runs after the version 2 transaction has committed, so a failure here leaves the
                // version at 2 and this delete is not retried.
                object o = SqlCeHelper.ExecuteScalar(SqlCeHelper.GetTextCommand("SELECT RouterID FROM RegisteredRouter WHERE RouterUri='net.pipe://localhost/valtemex/jobengine/router'"));
                //delete the jobengine router
                if (o != null)
                {
                    SqlCeCommand deleteCommand = SqlCeHelper.GetTextCommand("DELETE FROM RoutedJob WHERE RouterID=@routerId");
                    deleteCommand.Parameters.AddWithValue("@routerId", o);
                    SqlCeHelper.ExecuteNonQuery(deleteCommand);
                }
            }

            // Increasing EXPECTED_VERSION requires adding a block here, otherwise the upgrade
            // stops short without error.
            if(currentVersion==2)
            {
                log.Info("Updating database to version 3");

                // start update transaction
                using (TransactionScope ts = new TransactionScope(TransactionScopeOption.Required))
                {
                    // we need to add the columns we are using for scheduling
                    string textCommand = 
@"ALTER TABLE [ScheduledJob] 
    ADD 
    [TimeZone] NVARCHAR(32) NULL,
    [Start] DATETIME NULL,
    [End] DATETIME NULL
";

                    SqlCeHelper.ExecuteNonQuery(SqlCeHelper.GetTextCommand(textCommand));
                    
                    // at this point we are complete with a major migration so update the version number
                    // so that if the next step fails we still have a chance at migration when the
                    // problem is resolved.
                    SetNewDatabaseVersion(3);
                    currentVersion = 3;

                    // everything was okay, commit changes
                    ts.Complete();
                }

                log.InfoFormat(CultureInfo.InvariantCulture, "Database upgraded to version: {0}", currentVersion);
            }
        }

        private void SetNewDatabaseVersion(int newVersion)
        {
            // Has no WHERE clause, so it relies on the Version table holding a single row.
            string command = "UPDATE Version SET Version = @version";
            SqlCeCommand cmd = SqlCeHelper.GetTextCommand(command);
            cmd.Parameters.AddWithValue("@version", newVersion);
            SqlCeHelper.ExecuteNonQuery(cmd);
        }

        private int GetDatabaseVersion()
        {
            // A missing Version table means version 0, which is how a database created before
            // versioning is recognised.
            string verqry = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Version'";
            bool tableExists = false;
            SqlCeCommand cmd = SqlCeHelper.GetTextCommand(verqry);

            using (IDataReader dr = SqlCeHelper.ExecuteReader(cmd))
            {
                if (dr.Read())
                {
                    tableExists = true;
                }
            }

            if (!tableExists)
            {
                return 0;
            }

            // else we have a Version table, get the version
            verqry = "SELECT [Version].[Version] FROM [Version]";
            cmd = SqlCeHelper.GetTextCommand(verqry);

            // The cast throws if the table has no row, because ExecuteScalar then returns null.
            int version = (int)SqlCeHelper.ExecuteScalar(cmd);

            return version;
        }
    }
}
