using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.ConfigurationWizard.Common.Interfaces;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common.i18n;
using ValteMex.Packaging.Contract;
using ValteMex.Packaging.Contract.PostActions.MenuItems;

namespace ValteMex.ConfigurationWizard.Common.Packaging
{
    /// <summary>
    /// Represents executor of post actions for the packaging system to work with menu items
    /// </summary>
    internal class MenuItemsExecutor : IMenuItemsExecutor
    {
        /// <summary>
        /// Log instance
        /// </summary>
        private static Log log = new Log();

        /// <summary>
        /// User menu items data access layer
        /// </summary>
        private readonly IMenuItemsDAL menuItemsDal;

        /// <summary>
        /// Menu items executor constructor
        /// </summary>
        public MenuItemsExecutor(IMenuItemsDAL menuItemsDal)
        {
            this.menuItemsDal = menuItemsDal;
        }
    
        /// <summary>
        /// Adds or edit menu items
        /// <para>
        ///     - if the menu item does not exist, it will be created
        /// </para>
        /// <para>
        ///     - if the menu item exist,
        ///         - prospective changes will be updated if applicable
        ///         - no changes will be done if not
        /// </para>
        /// </summary>
        /// <param name="menuItems">Menu items that need to be added or edited</param>
        /// <returns>True, when all menu items were added or edited (or nothing needed to be changed),
        /// false in other cases</returns>
        public bool CreateMenuItems(IEnumerable<ValteMex.Packaging.Contract.MenuItem> menuItems)
        {
            // The current menu items are read once; items inserted during this loop are not in
            // this list, so a duplicate Id later in the input is inserted again rather than
            // updated.
            var orionMenuItems = this.menuItemsDal.GetMenuItems();
            var menuItemsForUpdate = new List<MenuItem>();
            
            foreach (var menuItem in menuItems)
            {
                // Matching is by Guid only; title, link and other fields may all differ and the
                // item is still treated as existing.
                var selected = orionMenuItems.FirstOrDefault(x => x.Guid == menuItem.Id);
                if (selected != null)
                {
                    //update item, if needed
                    var name = menuItem.Name.ParseWithDeferrals();
                    var description = menuItem.Description.ParseWithDeferrals();

                    // Titles and descriptions compare case-sensitively, links ignore case, and the
                    // new-window flag is stored as "Y" or "N" text, so a link that differs only in
                    // case counts as unchanged.
                    if (string.Equals(selected.Title, name, StringComparison.CurrentCulture) &&
                        string.Equals(selected.Description, description, StringComparison.CurrentCulture) &&
                        string.Equals(selected.Link, menuItem.Action, StringComparison.CurrentCultureIgnoreCase) &&
                        string.Equals(selected.NewWindow, menuItem.NewWindow ? "Y" : "N",
                            StringComparison.OrdinalIgnoreCase))
                    {
                        // Nothing is written for an item that already matches, so running the same
                        // package twice causes no update.
                        continue;
                    }
                    
                    selected.Title = name;
                    selected.Description = description;
                    selected.Link = menuItem.Action;
                    selected.NewWindow = menuItem.NewWindow ? "Y" : "N";
                    
                    // Changed items are collected and written in one update call after the loop
                    // rather than one by one.
                    menuItemsForUpdate.Add(selected);
                }
                else
                {
                    //create menu item and assign it
                    var menuItemForinsert = new MenuItem
                    {
                        Title = menuItem.Name.ParseWithDeferrals(),
                        Description = menuItem.Description.ParseWithDeferrals(),
                        Guid = menuItem.Id,
                        NewWindow = menuItem.NewWindow ? "Y" : "N",
                        Link = menuItem.Action,
                        System = "Y"
                    };

                    // Insertion must come before assignment, since the assignment uses the
                    // MenuItemId of the inserted item.
                    this.menuItemsDal.InsertMenuItem(menuItemForinsert);
                    // Assignment rules apply only to newly created items; existing items keep
                    // their place in the menu bars.
                    AssignMenuItem(menuItemForinsert, menuItem.AssignmentRules);
                }
            }

            if (menuItemsForUpdate.Any())
            {
                this.menuItemsDal.UpdateMenuItem(menuItemsForUpdate);
            }
            
            // Always true: a failing insert, update or assignment throws out of this method
            // instead of returning false.
            return true;
        }

        /// <summary>
        /// Deletes menu items with given identifiers
        /// </summary>
        /// <param name="ids">Menu items identifiers that need to be deleted</param>
        /// <returns>True, when all deletion has succeeded, false otherwise</returns>
        public bool DeleteMenuItems(IEnumerable<Guid> ids)
        {
            try
            {
                this.menuItemsDal.DeleteMenuItems(ids);

                return true;
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as false, leaving it to the caller to decide
                // whether to continue.
                log.Error("Exception while deleting menu items.", e);
                return false;
            }
        }

        /// <summary>
        /// Assings <see cref="MenuItem"/> in <see cref="UserMenuBar"/> according to given rules.
        /// </summary>
        /// <param name="menuItem">User menu item which will be assigned in user menu bar according to given rules.</param>
        /// <param name="assignmentRules">Rules for assigning menu items</param>
        private void AssignMenuItem(MenuItem menuItem, IEnumerable<AssignmentRule> assignmentRules)
        {
            foreach (var rule in assignmentRules)
            {
                var menuBarNames = new List<string>();
                // An explicit menu bar name takes precedence; otherwise every bar that holds the
                // reference item is used, and a rule with neither is skipped.
                if (!string.IsNullOrEmpty(rule.MenuBarName))
                {
                    menuBarNames.Add(rule.MenuBarName);
                }
                else if (!string.IsNullOrEmpty(rule.ReferenceMenuItem))
                {
                    menuBarNames.AddRange(
                        menuItemsDal.GetMenuBarsByReferencedMenuItem(new Guid(rule.ReferenceMenuItem)));
                }
                else
                {
                    continue;
                }

                foreach (var menuBarName in menuBarNames)
                {
                    Dictionary<Guid, int> menuBarItems = menuItemsDal.GetMenuItemsAssignments(menuBarName);
                    if (menuItem.Guid == null) continue;
                    // Assigning is skipped for a bar that already holds the item, so repeated runs
                    // do not add duplicates.
                    if (menuBarItems.ContainsKey(menuItem.Guid.Value)) continue; // MenuItem already assigned

                    // -1 is passed on when no rule applies or none of the listed anchor items is
                    // in the bar.
                    int order = -1;

                    if (!string.IsNullOrEmpty(rule.InsertAfter))
                    {
                        // The comma-separated anchors are tried in order and the first one present
                        // in the bar wins; a malformed Guid throws. Example: anchor at order 4
                        // gives order 5.
                        foreach (var insertAfterGuid in rule.InsertAfter.Split(',').Select(x => new Guid(x)))
                        {
                            if (!menuBarItems.ContainsKey(insertAfterGuid)) continue;
                            order = menuBarItems[insertAfterGuid] + 1;
                            break;
                        }
                    }
                    else if (!string.IsNullOrEmpty(rule.InsertBefore))
                    {
                        foreach (var insertBeforeGuid in rule.InsertBefore.Split(',').Select(x => new Guid(x)))
                        {
                            if (!menuBarItems.ContainsKey(insertBeforeGuid)) continue;
                            order = menuBarItems[insertBeforeGuid];
                            break;
                        }
                    }

                    menuItemsDal.AssignMenuItem(menuBarName, menuItem.MenuItemId, order);
                }
            }
        }
    }
}
