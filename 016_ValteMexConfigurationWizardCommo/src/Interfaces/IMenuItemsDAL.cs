/*
 * Data access contract for menu items: reading, inserting, updating and deleting them, finding the
 * menu bars that reference an item, and reading or setting positions within a bar.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.ConfigurationWizard.Common.Interfaces
{
    public interface IMenuItemsDAL
    {
        IList<MenuItem> GetMenuItems();
        void InsertMenuItem(IEnumerable<MenuItem> values);
        void UpdateMenuItem(IEnumerable<MenuItem> values);
        void DeleteMenuItems(IEnumerable<Guid> menuItemGuids);
        void InsertMenuItem(MenuItem menuItem);
        IEnumerable<string> GetMenuBarsByReferencedMenuItem(Guid menuItemGuid);
        Dictionary<Guid, int> GetMenuItemsAssignments(string menuBarName);
        void AssignMenuItem(string menuBar, int menuItemId, int position);
    }
}
