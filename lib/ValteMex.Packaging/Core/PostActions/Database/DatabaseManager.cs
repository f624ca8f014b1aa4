using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.Packaging.Core.PostActions.Database
{
    /// <summary>
    /// Brings the database in line with the installed packages: runs the scripts of actions that
    /// are new or changed, and the uninstall scripts of actions whose package is gone.
    /// </summary>
    public class DatabaseManager
    {
        private static readonly Log log = new Log();

        public void UpdateDatabase(UpdateDatabaseContext context)
        {
            List<DatabaseTask> tasks = context.PreparedTasks.Load<DatabaseTask>();
            if (tasks.Count == 0)
            {
                List<DatabaseTask> committed = context.CommittedTasks.GetCommittedTasks();
                List<DatabaseTask> installed = CurrentState.LoadPackages(context.CurrentStateFile, context.Variables)
                    .SelectMany(p => p.DatabaseTasks.OrderBy(t => t.Order))
                    .ToList();

                // Actions of removed packages are undone first, in the reverse of their order.
                tasks = committed
                    .Where(c => !installed.Any(t => t.Id == c.Id))
                    .OrderByDescending(c => c.Order)
                    .Select(c => { c.Uninstall = true; return c; })
                    .Concat(installed.Where(t => !committed.Any(c => c.Id == t.Id && c.BeforeActionSqlScript == t.BeforeActionSqlScript)))
                    .ToList();
                context.PreparedTasks.Save(tasks);
            }

            foreach (DatabaseTask task in tasks.ToList())
            {
                if (task.Uninstall)
                {
                    log.InfoFormat("Running uninstall script {0} of package {1}.", task.Id, task.PackageId);
                    context.DatabaseExecutor.ExecuteSQL(task.UninstallActionSqlScript);
                    context.CommittedTasks.Remove(task.Id);
                }
                else
                {
                    log.InfoFormat("Running script {0} of package {1}.", task.Id, task.PackageId);
                    context.DatabaseExecutor.ExecuteSQL(task.BeforeActionSqlScript);
                    context.CommittedTasks.Commit(task);
                }

                tasks.Remove(task);
                context.PreparedTasks.Save(tasks);
            }
        }
    }
}
