/*
 * Bundles what DatabaseManager.UpdateDatabase reads: the current state file, the executor that
 * runs scripts, and the table of committed tasks. It also holds the file of prepared tasks and the
 * variables for ${name} expansion. CreateDefault sets each value once and stores it without
 * checks.
 */
using System.Collections.Generic;
using ValteMex.Packaging.Contract.PostActions.Database;

namespace ValteMex.Packaging.Core.PostActions.Database
{
    /// <summary>
    /// What an update of the database post actions works from.
    /// </summary>
    public class UpdateDatabaseContext
    {
        public string CurrentStateFile { get; private set; }

        public IDatabaseExecutor DatabaseExecutor { get; private set; }

        /// <summary>
        /// Its scripts are compared with those of installed packages to decide which tasks run
        /// again.
        /// </summary>
        public DatabaseCommittedTaskDAL CommittedTasks { get; private set; }

        public PreparedTaskManager PreparedTasks { get; private set; }

        public IDictionary<string, string> Variables { get; private set; }

        public static UpdateDatabaseContext CreateDefault(string currentStateFile, IDatabaseExecutor databaseExecutor,
            DatabaseCommittedTaskDAL committedTasks, PreparedTaskManager preparedTasks, IDictionary<string, string> variables)
        {
            return new UpdateDatabaseContext
            {
                CurrentStateFile = currentStateFile,
                DatabaseExecutor = databaseExecutor,
                CommittedTasks = committedTasks,
                PreparedTasks = preparedTasks,
                Variables = variables
            };
        }
    }
}
