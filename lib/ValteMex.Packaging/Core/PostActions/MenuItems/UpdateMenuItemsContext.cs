/*
 * Bundles what MenuItemsManager.UpdateMenuItems reads. CreateDefault turns the two file paths into
 * a TaskFile for committed items and a PreparedTaskManager for the plan. It also stores the
 * current state file, the variables and the executor that writes items.
 */
using System.Collections.Generic;
using ValteMex.Packaging.Contract.PostActions.MenuItems;

namespace ValteMex.Packaging.Core.PostActions.MenuItems
{
    /// <summary>
    /// What an update of the menu item post actions works from.
    /// </summary>
    public class UpdateMenuItemsContext
    {
        public string CurrentStateFile { get; private set; }

        /// <summary>
        /// The menu items last written per package; compared with installed packages to find what
        /// to delete.
        /// </summary>
        public TaskFile CommittedTasks { get; private set; }

        public PreparedTaskManager PreparedTasks { get; private set; }

        public IDictionary<string, string> Variables { get; private set; }

        public IMenuItemsExecutor MenuItemsExecutor { get; private set; }

        public static UpdateMenuItemsContext CreateDefault(string currentStateFile, string committedTasksFile, string preparedTasksFile,
            IDictionary<string, string> variables, IMenuItemsExecutor menuItemsExecutor)
        {
            return new UpdateMenuItemsContext
            {
                CurrentStateFile = currentStateFile,
                CommittedTasks = new TaskFile(committedTasksFile),
                PreparedTasks = PreparedTaskManager.Create(preparedTasksFile),
                Variables = variables,
                MenuItemsExecutor = menuItemsExecutor
            };
        }
    }
}
