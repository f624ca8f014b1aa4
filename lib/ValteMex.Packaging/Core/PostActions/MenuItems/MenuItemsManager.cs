/*
 * Syncs product menu items with the installed packages using two task files. The committed file
 * records the items last written per package, and the prepared file holds the plan still to run.
 * When no plan is left, one is built: deletes for committed packages no longer installed, then a
 * create for each installed package with items. Each finished task is moved into the committed
 * file and dropped from the plan. A rerun after a failure therefore resumes with the unfinished
 * tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Logging;

namespace ValteMex.Packaging.Core.PostActions.MenuItems
{
    /// <summary>
    /// Brings the menu items in line with the installed packages: creates or updates the items of
    /// installed packages, deletes those of removed packages and those a package no longer has.
    /// </summary>
    public class MenuItemsManager
    {
        private static readonly Log log = new Log();

        public void UpdateMenuItems(UpdateMenuItemsContext context)
        {
            List<MenuItemsTask> committed = context.CommittedTasks.Load<MenuItemsTask>();
            List<MenuItemsTask> tasks = context.PreparedTasks.Load<MenuItemsTask>();
            if (tasks.Count == 0)
            {
                List<MenuItemsTask> installed = CurrentState.LoadPackages(context.CurrentStateFile, context.Variables)
                    .Where(p => p.MenuItems.Count > 0)
                    .Select(p => new MenuItemsTask { PackageId = p.Id, MenuItems = p.MenuItems })
                    .ToList();

                // Installed packages are recreated on every new plan, even unchanged ones;
                // committed {A, B} and installed {B, C} give delete A, create B, create C.
                tasks = committed
                    .Where(c => !installed.Any(t => SamePackage(t, c)))
                    .Select(c => new MenuItemsTask { PackageId = c.PackageId, MenuItems = c.MenuItems, Uninstall = true })
                    .Concat(installed)
                    .ToList();
                context.PreparedTasks.Save(tasks);
            }

            foreach (MenuItemsTask task in tasks.ToList())
            {
                // Found before this task changes committed; null when the package has no committed
                // entry.
                MenuItemsTask previous = committed.FirstOrDefault(c => SamePackage(c, task));
                if (task.Uninstall)
                {
                    log.InfoFormat("Deleting menu items of package {0}.", task.PackageId);
                    Delete(context, task.PackageId, task.MenuItems.Select(i => i.Id));
                }
                else
                {
                    log.InfoFormat("Creating menu items of package {0}.", task.PackageId);
                    if (!context.MenuItemsExecutor.CreateMenuItems(task.MenuItems))
                    {
                        throw new InvalidOperationException(string.Format("Menu items of package {0} could not be created.", task.PackageId));
                    }

                    if (previous != null)
                    {
                        // Items the package had before but not now go after the new ones are
                        // created; old {x, y} and new {y, z} deletes x only.
                        Delete(context, task.PackageId, previous.MenuItems.Select(i => i.Id).Except(task.MenuItems.Select(i => i.Id)));
                    }
                    committed.Add(new MenuItemsTask { PackageId = task.PackageId, MenuItems = task.MenuItems });
                }

                // Removing previous after adding the new entry keeps one entry per package; a null
                // previous removes nothing.
                committed.Remove(previous);
                // The committed file is saved before the plan shrinks, so a crash between the two
                // repeats this task rather than losing it.
                context.CommittedTasks.Save(committed);
                tasks.Remove(task);
                context.PreparedTasks.Save(tasks);
            }
        }

        private static void Delete(UpdateMenuItemsContext context, string packageId, IEnumerable<Guid> ids)
        {
            List<Guid> list = ids.ToList();
            // An empty list skips the call; a false result stops the update with the plan still
            // saved, so the task runs again next time.
            if (list.Count > 0 && !context.MenuItemsExecutor.DeleteMenuItems(list))
            {
                throw new InvalidOperationException(string.Format("Menu items of package {0} could not be deleted.", packageId));
            }
        }

        private static bool SamePackage(MenuItemsTask first, MenuItemsTask second)
        {
            return string.Equals(first.PackageId, second.PackageId, StringComparison.OrdinalIgnoreCase);
        }
    }
}
