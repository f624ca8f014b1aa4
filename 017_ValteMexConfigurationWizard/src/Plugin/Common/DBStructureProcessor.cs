using System.Data;
using ValteMex.ConfigurationWizard.Common;
using ValteMex.Logging;

namespace ValteMex.ConfigurationWizard.Plugin.Common
{
    /// <summary>
    /// Runs a module's database structure script (its tables, views and procedures, written to
    /// create only what is missing) on a connection of its own.
    /// </summary>
    internal static class DBStructureProcessor
    {
        private static readonly Log log = new Log();

        public static void CheckDatabaseStructure(string server, string database, string user, string password, bool useSQLSecurity, string structureFile, ConfigurationLogDelegate logger)
        {
            log.InfoFormat("Checking structure of database {0} on {1} with {2}.", database, server, structureFile);
            using (IDbConnection connection = DatabaseHelper.CreateConnection(server, database, user, password, useSQLSecurity))
            {
                DBConfigProcessor.Process(connection, (description, progress, total) => { }, structureFile, logger);
            }
        }
    }
}
