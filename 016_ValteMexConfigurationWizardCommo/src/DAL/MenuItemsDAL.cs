/*
 * Reads and writes menu items and their placement on named menu bars through the injected SQL
 * helper, which supplies every command, reader and execution. Bulk methods build one text command
 * and rerun it for each element, clearing parameters before rebinding so each run carries only
 * that element's values. The single insert and the placement call run multi-statement batches, so
 * dependent steps such as fetching the new identity or shifting positions happen in one round
 * trip. Bars refer to items by MenuItemID while callers mostly pass GUIDs, so bar lookups join the
 * two tables on that column.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using ValteMex.ConfigurationWizard.Common.Interfaces;
using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.DAL
{
    /// <summary>
    /// Menu Items Data Access Layer 
    /// </summary>
    public class MenuItemsDAL : IMenuItemsDAL
    {
        /// <summary>
        /// Database connection
        /// </summary>
        private readonly ISqlHelper sqlHelper;

        /// <summary>
        /// Construct a MenuItems Data Access Layer
        /// </summary>
        /// <param name="sqlHelper">Database connection</param>
        public MenuItemsDAL(ISqlHelper sqlHelper)
        {
            // The helper is required up front, so a null fails at construction rather than at the
            // first query.
            if (sqlHelper == null)
            {
                throw new ArgumentNullException("sqlHelper");
            }

            this.sqlHelper = sqlHelper;
        }

        /// <summary>
        /// Get Menu Items from database
        /// </summary>
        /// <returns>Menu Items as List</returns>
        public IList<MenuItem> GetMenuItems()
        {
            // An empty table yields an empty list, not null.
            var menuItems = new List<MenuItem>();
            using (SqlCommand cmd = this.sqlHelper.GetTextCommand("SELECT [MenuItemID],[Title],[Link],[System],[NewWindow],[Description],[GUID] FROM [dbo].[MenuItems]"))
            {
                using (var reader = this.sqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        // MenuItemID is read with GetInt32 and so must be non-null. The text
                        // columns use "as string", which turns a database NULL into null. The GUID
                        // column is checked against DBNull first because GetGuid cannot read NULL.
                        var menuItem = new MenuItem
                        {
                            MenuItemId = reader.GetInt32(0),
                            Title = reader[1] as string,
                            Link = reader[2] as string,
                            System = reader[3] as string,
                            NewWindow = reader[4] as string,
                            Description = reader[5] as string,
                            Guid = reader[6] == DBNull.Value ? (Guid?) null: reader.GetGuid(6)
                        };

                        menuItems.Add(menuItem);
                    }
                }
            }

            return menuItems;
        }

        /// <summary>
        /// Insert Menu Items to database
        /// </summary>
        /// <param name="values">Collection of Menu Items to insert</param>
        public void InsertMenuItem(IEnumerable<MenuItem> values)
        {
            string cmdText = @"INSERT INTO [dbo].[MenuItems] ([Title],[Link],[System],[NewWindow],[Description],[GUID]) VALUES(@Title,@Link,@System,@NewWindow,@Description,@Guid)";
            using (SqlCommand cmd = this.sqlHelper.GetTextCommand(cmdText))
            {
                // Each element runs as its own statement with no transaction here, so rows
                // inserted before a failing one stay in the table. An empty sequence executes
                // nothing. Unlike the single-item overload, new identities are not written back to
                // the items.
                foreach (MenuItem menuItem in values)
                {
                    // The command object is reused on every pass; without clearing, the second
                    // pass would add another set of parameters with the same names.
                    cmd.Parameters.Clear();
					cmd.Parameters.AddWithValueEx("@Title", menuItem.Title);
					cmd.Parameters.AddWithValueEx("@Link", menuItem.Link);
					cmd.Parameters.AddWithValueEx("@System", menuItem.System);
                    cmd.Parameters.AddWithValueEx("@NewWindow", menuItem.NewWindow);
					cmd.Parameters.AddWithValueEx("@Description", menuItem.Description);
                    cmd.Parameters.AddWithValueEx("@Guid", menuItem.Guid);
                    this.sqlHelper.ExecuteNonQuery(cmd);
                }
            }
        }

        /// <summary>
        /// Update Menu Items in database
        /// </summary>
        /// <param name="values">Collection of Menu Items to update</param>
        public void UpdateMenuItem(IEnumerable<MenuItem> values)
        {
            // The row is matched by MenuItemID, so an item whose id is not in the table updates
            // nothing and raises no error. The GUID column is overwritten along with the other
            // fields.
            const string cmdText =
                "UPDATE [dbo].[MenuItems] SET [Title] = @Title, [Link] = @Link, [System] = @System, [NewWindow] = @NewWindow,"
                + " [Description] = @Description, [GUID] = @Guid WHERE [MenuItemID] = @MenuItemId";

            using (SqlCommand cmd = sqlHelper.GetTextCommand(cmdText))
            {
                foreach (MenuItem menuItem in values)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@MenuItemId", menuItem.MenuItemId);
                    // As in the inserts, AddWithValueEx is used here, so a null property is
                    // converted rather than passed as a null parameter value.
                    cmd.Parameters.AddWithValueEx("@Title", menuItem.Title); //Null items are converted
                    cmd.Parameters.AddWithValueEx("@Link", menuItem.Link);
                    cmd.Parameters.AddWithValueEx("@System", menuItem.System);
                    cmd.Parameters.AddWithValueEx("@NewWindow", menuItem.NewWindow);
                    cmd.Parameters.AddWithValueEx("@Description", menuItem.Description);
                    cmd.Parameters.AddWithValueEx("@Guid", menuItem.Guid);

                    sqlHelper.ExecuteNonQuery(cmd);
                }
            }
        }

        /// <summary>
        /// Delete Menu Items from database
        /// </summary>
        /// <param name="menuItemGuids">Collection of Menu Items to delete</param>
        public void DeleteMenuItems(IEnumerable<Guid> menuItemGuids)
        {
            // The second statement removes every MenuBars row whose MenuItemID no longer exists in
            // MenuItems. Each run therefore also clears bar entries left by earlier deletions, not
            // only those of the GUID just deleted. It runs once per GUID, even when the first
            // statement matched nothing.
            string cmdText = @"DELETE FROM [dbo].[MenuItems] WHERE [GUID] = @guid
DELETE FROM[dbo].[MenuBars]  WHERE [MenuItemID] NOT IN(SELECT [MenuItemID] FROM [dbo].[MenuItems])";

            using (SqlCommand cmd = sqlHelper.GetTextCommand(cmdText))
            {
                foreach (Guid guid in menuItemGuids)
                {
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValueEx("@guid", guid);
                    this.sqlHelper.ExecuteNonQuery(cmd);
                }
            }
        }

        /// <summary>
        /// Inserts a menu item
        /// </summary>
        /// <param name="menuItem">The Menu item.</param>
        public void InsertMenuItem(MenuItem menuItem)
        {
            // The appended SELECT returns SCOPE_IDENTITY, the identity generated by this batch's
            // INSERT, cast to INT.
            string cmdText = string.Concat(
                @"INSERT INTO [dbo].[MenuItems] ([Title],[Link],[System],[NewWindow],[Description],[GUID]) VALUES(@Title,@Link,@System,@NewWindow,@Description,@Guid)",
                @"
SELECT CAST(SCOPE_IDENTITY() AS INT)");

            using (SqlCommand cmd = this.sqlHelper.GetTextCommand(cmdText))
            {
                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValueEx("@Title", menuItem.Title);
                cmd.Parameters.AddWithValueEx("@Link", menuItem.Link);
                cmd.Parameters.AddWithValueEx("@System", menuItem.System);
                cmd.Parameters.AddWithValueEx("@NewWindow", menuItem.NewWindow);
                cmd.Parameters.AddWithValueEx("@Description", menuItem.Description);
                cmd.Parameters.AddWithValueEx("@Guid", menuItem.Guid);
                // The new MenuItemID is written back into the caller's object, so it then carries
                // the id that the MenuBars table and AssignMenuItem use.
                menuItem.MenuItemId = Convert.ToInt32(this.sqlHelper.ExecuteScalar(cmd));
            }
        }

        /// <summary>
        /// Gets menu bars by referenced menu item
        /// </summary>
        /// <param name="menuItemGuid">GUID of Menu Item</param>
        /// <returns>List of Menu Bars</returns>
        public IEnumerable<string> GetMenuBarsByReferencedMenuItem(Guid menuItemGuid)
        {
            var menuBars = new List<string>();
            // DISTINCT returns each bar name once, even when the item is placed on the same bar
            // more than once.
            const string cmdText = @"SELECT DISTINCT b.[MenuName] FROM [dbo].[MenuBars] b
  INNER JOIN [dbo].[MenuItems] i ON i.MenuItemID= b.MenuItemID
  WHERE i.[GUID] = @Guid";

            using (SqlCommand cmd = sqlHelper.GetTextCommand(cmdText))
            {
                cmd.Parameters.AddWithValueEx("@Guid", menuItemGuid);
                using (var reader = sqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        menuBars.Add(reader[0] as string);
                    }
                }
            }

            return menuBars;
        }

        /// <summary>
        /// Gets the menu items assignments.
        /// </summary>
        /// <param name="menuBarName">Name of the menu bar.</param>
        /// <returns>The Menu Items</returns>
        public Dictionary<Guid, int> GetMenuItemsAssignments(string menuBarName)
        {
            var menuItems = new Dictionary<Guid, int>();
            // The GUID IS NOT NULL filter matters because the loop below builds a Guid from each
            // value's text, and a NULL could not supply one.
            const string cmdText = @"SELECT i.[GUID], b.[Position] FROM [dbo].[MenuBars] b
  INNER JOIN [dbo].[MenuItems] i ON i.MenuItemID= b.MenuItemID
  WHERE MenuName = @MenuBar AND [GUID] IS NOT NULL";

            using (SqlCommand cmd = sqlHelper.GetTextCommand(cmdText))
            {
                cmd.Parameters.AddWithValueEx("@MenuBar", menuBarName);
                using (var reader = sqlHelper.ExecuteReader(cmd))
                {
                    while (reader.Read())
                    {
                        var guid = new Guid(reader[0].ToString());
                        // The indexer overwrites rather than throws. If one GUID sits on the bar
                        // twice, the position from the last row read wins. Both values are parsed
                        // from their text forms rather than read with typed getters.
                        menuItems[guid] = int.Parse(reader[1].ToString());
                    }
                }
            }

            return menuItems;
        }

        /// <summary>
        /// Assigns the menu item.
        /// </summary>
        /// <param name="menuBar">The menu bar.</param>
        /// <param name="menuItemId">The menu item id.</param>
        /// <param name="position">The position.</param>
        public void AssignMenuItem(string menuBar, int menuItemId, int position)
        {
            // The UPDATE moves every entry at or after the requested position down one place,
            // which frees that slot before the stored procedure runs with the bar, item and
            // position. Example: entries at 1, 2 and 3 with a request for 2 become 1, 3 and 4.
            string cmdText = @"
UPDATE [MenuBars] SET [Position] = [Position] + 1 WHERE [MenuName] = @menuBar AND [Position] >= @position
exec swsp_AddMenuItemtoMenuBar @menuBar, @menuItemId, @position";
            if (position == -1)
            {
                // A position of -1 means append. The prepended SELECT sets @position within the
                // batch to one past the current maximum, or to 1 for an empty bar, so the UPDATE
                // matches no rows. Example: positions 1 to 3 give @position = 4.
                cmdText = string.Format("SELECT @position = ISNULL(MAX(Position), 0) + 1 FROM MenuBars WHERE MenuName = @menuBar {0}", cmdText);
            }

            using (SqlCommand cmd = this.sqlHelper.GetTextCommand(cmdText))
            {
                cmd.Parameters.AddWithValue("@menuBar", menuBar);
                cmd.Parameters.AddWithValue("@menuItemId", menuItemId);
                cmd.Parameters.AddWithValue("@position", position);
                this.sqlHelper.ExecuteNonQuery(cmd);
            }
        }
    }
}
