/*
 * Answers whether the local machine belongs to a high-availability pool and whether that pool is
 * enabled, and sets the enabled flag, all through SQL against the database described by the host's
 * settings. Each method identifies the machine by its upper-cased name, binds that name to
 * @serverName, and opens its own connection. The two read methods first check that the database
 * exists; if it does not, they log the fact and return false. Every statement is wrapped in an IF
 * EXISTS table check, so a database without the pool tables yields no row or no update instead of
 * an error.
 */
using System;
using System.Data;
using ValteMex.Logging;

namespace ValteMex.ConfigurationWizard.Common.HighAvailability
{
    public class PoolDal
    {
        /// <summary>
        /// Shared by all instances and used only to record that the configured database was not
        /// found.
        /// </summary>
        private static readonly Log log = new Log(); 

        /// <summary>
        /// Holds the server, database, credentials and security mode, which are read on every call
        /// and never cached, so changed settings apply on the next call.
        /// </summary>
        private IOrionConfigHost _host;

        public PoolDal(IOrionConfigHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Returns true only when a membership row exists for this machine and the joined pool's
        /// Enabled value is non-null and converts to true. A missing database, a missing table, no
        /// matching row or a NULL value all give false.
        /// </summary>
        public bool IsLocalMachineInEnabledPool()
        {
            // we are interested in the local computers name
            string computerName = Environment.MachineName.ToUpperInvariant();

            // The existence check comes before any connection to the catalog, so a database that
            // has not been created yet is only logged.
            if (DatabaseHelper.DatabaseExists(_host.Info.Database.ServerName, _host.Info.Database.DatabaseName,
                _host.Info.Database.User, _host.Info.Database.UserPassword, _host.Info.Database.UseSQLSecurity))
            {
                using (IDbConnection orionCon = DatabaseHelper.CreateConnection(
                    _host.Info.Database.ServerName, _host.Info.Database.DatabaseName,
                    _host.Info.Database.User, _host.Info.Database.UserPassword, _host.Info.Database.UseSQLSecurity))
                {

                    using (var cmd = orionCon.CreateCommand())
                    {

                        // The host name goes in as a bound parameter and is never concatenated
                        // into the SQL text.
                        IDbDataParameter paramServerName = cmd.CreateParameter();
                        paramServerName.ParameterName = "serverName";
                        paramServerName.Value = computerName;
                        cmd.Parameters.Add(paramServerName);
                        
                        // check to see if we have the tables
                        cmd.CommandText = @"IF EXISTS(SELECT * FROM [dbo].[sysobjects] WHERE id = OBJECT_ID(N'[dbo].[HA_PoolMembers]') AND type in (N'U')) BEGIN
                                                SELECT P.[Enabled] FROM [dbo].[HA_PoolMembers] AS PM INNER JOIN [dbo].[HA_Pools] AS P ON P.[PoolId]=PM.[PoolId] WHERE PM.[HostName]=@serverName
                                            END";
                        // When HA_PoolMembers is absent, the IF block produces no rows, so Read
                        // below returns false and control reaches the final return false.
                        var reader = cmd.ExecuteReader();

                        // Only the first row returned is used; any further rows for the same host
                        // are ignored.
                        if (reader.Read())
                            return reader["Enabled"] != DBNull.Value ? Convert.ToBoolean(reader["Enabled"]) : false;
                    }
                }
            }
            else
            {
                string message = string.Format(
                    "Orion database {0} on server {1} does not exist when performing IsLocalMachineInEnabledPool check",
                    _host.Info.Database.DatabaseName, _host.Info.Database.ServerName);
                log.Info(message);
            }

            return false;
        }

        /// <summary>
        /// Follows the same flow as IsLocalMachineInEnabledPool but selects PoolId and treats any
        /// positive id as membership, whatever the pool's Enabled value. Example: PoolId 7 gives 7
        /// &gt; 0, so true; a NULL PoolId maps to 0 and gives false.
        /// </summary>
        public bool IsLocalMachineInPool()
        {

            // we are interested in the local computers name
            string computerName = Environment.MachineName.ToUpperInvariant();

            if (DatabaseHelper.DatabaseExists(_host.Info.Database.ServerName, _host.Info.Database.DatabaseName,
                _host.Info.Database.User, _host.Info.Database.UserPassword, _host.Info.Database.UseSQLSecurity))
            {
                using (IDbConnection orionCon = DatabaseHelper.CreateConnection(
                    _host.Info.Database.ServerName, _host.Info.Database.DatabaseName,
                    _host.Info.Database.User, _host.Info.Database.UserPassword, _host.Info.Database.UseSQLSecurity))
                {

                    using (var cmd = orionCon.CreateCommand())
                    {

                        IDbDataParameter paramServerName = cmd.CreateParameter();
                        paramServerName.ParameterName = "serverName";
                        paramServerName.Value = computerName;
                        cmd.Parameters.Add(paramServerName);

                        // check to see if we have the tables
                        cmd.CommandText = @"IF EXISTS(SELECT * FROM [dbo].[sysobjects] WHERE id = OBJECT_ID(N'[dbo].[HA_PoolMembers]') AND type in (N'U')) BEGIN
                                                SELECT P.[PoolId] FROM [dbo].[HA_PoolMembers] AS PM INNER JOIN [dbo].[HA_Pools] AS P ON P.[PoolId]=PM.[PoolId] WHERE PM.[HostName]=@serverName
                                            END";
                        var reader = cmd.ExecuteReader();

                        if (reader.Read())
                            return (reader["PoolId"] != DBNull.Value ? Convert.ToInt32(reader["PoolId"]) : 0) > 0;
                    }
                }
            }
            else
            {
                string message = string.Format(
                    "Orion database {0} on server {1} does not exist when performing IsLocalMachineInPool check",
                    _host.Info.Database.DatabaseName, _host.Info.Database.ServerName);
                log.Info(message);
            }

            return false;
        }

        public void SetLocalMachinePoolEnabled(bool enabled)
        {
            // we are interested in the local computers name
            string computerName = Environment.MachineName.ToUpperInvariant();
            // The UPDATE sets Enabled on every pool that lists this host as a member, so a host in
            // two pools changes both. With no membership row, or without an HA_Pools table,
            // nothing is updated.
            const string sCommand = @"IF EXISTS(SELECT * FROM [dbo].[sysobjects] WHERE id = OBJECT_ID(N'[dbo].[HA_Pools]') AND type in (N'U')) BEGIN
                                        UPDATE [dbo].[HA_Pools] SET [Enabled] = @isEnabled WHERE [PoolId] IN (SELECT PM.[PoolId] FROM [dbo].[HA_PoolMembers] AS PM
                                        WHERE PM.[HostName] = @serverName)
                                    END";
            // Unlike the two read methods, no DatabaseExists check runs before this connection.
            using ( IDbConnection orionCon = DatabaseHelper.CreateConnection(
                        _host.Info.Database.ServerName, _host.Info.Database.DatabaseName,
                        _host.Info.Database.User, _host.Info.Database.UserPassword, _host.Info.Database.UseSQLSecurity))
            {

                using (var cmd = orionCon.CreateCommand())
                {

                    cmd.CommandText = sCommand;

                    // One local variable is reused for both parameters: @isEnabled gets the bool
                    // and @serverName gets the upper-cased machine name.
                    IDbDataParameter paramServerName = cmd.CreateParameter();
                    paramServerName.ParameterName = "isEnabled";
                    paramServerName.Value = enabled;
                    cmd.Parameters.Add(paramServerName);

                    paramServerName = cmd.CreateParameter();
                    paramServerName.ParameterName = "serverName";
                    paramServerName.Value = computerName;
                    cmd.Parameters.Add(paramServerName);

                    // The affected-row count is discarded, so the caller cannot tell whether any
                    // pool matched.
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
