/*
 * Writes navigation tabs, menu items and menu bars to the database through SqlHelper, using stored
 * procedures and two inline SQL statements. DefineNavigation builds one tab: it defines the tab,
 * adds each item, links the items into the "<name>_TabMenu" bar at positions counting from 1, and
 * then assigns that bar to users. DefineCoreNavigation creates the core tab and first stamps GUIDs
 * onto existing rows that match known links and original titles. It then inserts the built-in
 * items and fills the Admin, Default and Guest bars, skipping any bar that already exists. The
 * only shared state is the read-only ViewToUrlMap.
 */
namespace ValteMex.ConfigurationWizard.Plugin.Common
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.SqlClient;
  using System.Web;
  using ValteMex.ConfigurationWizard.Common;
  using ValteMex.Orion.Common;
  using ValteMex.Orion.Core.Common;
  using ValteMex.Orion.Core.Common.i18n;
  using ValteMex.Orion.Core.Common.Models;
  using ValteMex.Orion.Core.Strings;

  /// <summary>
  /// Handles navigation
  /// </summary>
  internal class NavigationHelper
  {

    /// <summary>
    /// Maps an item GUID to a view link written with raw spaces. DefineCoreNavigation uses these
    /// links only as match values for UpdateMenuItemsGuid. The links GetCoreMenuItems actually
    /// inserts are built with HttpUtility.UrlEncode, which turns spaces into '+'.
    /// </summary>
    private readonly static Dictionary<Guid, string> ViewToUrlMap = new Dictionary<Guid, string>
    {
      { new Guid("15F8601F-82C8-479E-8165-43E346EDE97E"), "/Orion/SummaryView.aspx?ViewName=Groups Summary" },
      { new Guid("A079F033-8CC0-44E9-8926-F8E7129C60DC"), "/Orion/View.aspx?ViewName=Current Top 10 Lists" },
      { new Guid("0E17F56F-7CC5-45AD-B179-B0ED91048181"), "/Orion/SummaryView.aspx?ViewName=Custom Summary" },
      { new Guid("CA8DCA63-7550-4AF9-A3D0-0EE8EA34A6B5"), "/Orion/View.aspx?ViewName=Problem Areas" },
      { new Guid("7DC30EDD-9FDB-43F2-8D03-87B7751AD7E7"), "/Orion/View.aspx?ViewName=Network Trends" },
      { new Guid("59D9DA0F-34F0-4A0E-AFD4-4CE96AED377B"), "/Orion/Training.aspx" },
      { new Guid("A9BD70DA-80F3-4BE7-A395-7315B23D6DEC"), "/Orion/SummaryView.aspx" }
    };

    /// <summary>
    /// Insert new MenuItem row to MenuItems table
    /// </summary>
    /// <param name="menuItem">Menu item to add</param>
    /// <param name="updateLink">Whether automatic update of Link on update</param>
    /// <returns></returns>
    internal static int AddMenuItem(MenuItem menuItem, bool updateLink)
    {
      // Runs swsp_AddMenuItem with the item's fields and returns the new row id read from the
      // @MenuItemID output parameter.
      using (SqlCommand cmd = SqlHelper.GetStoredProcCommand("swsp_AddMenuItem"))
      {
        cmd.Parameters.AddWithValue("@Title", menuItem.Title);
        cmd.Parameters.AddWithValue("@Link", menuItem.Link);
        cmd.Parameters.AddWithValue("@System", (menuItem.System) ? 'Y' : 'N');
        cmd.Parameters.AddWithValue("@NewWindow", (menuItem.NewWindow) ? 'Y' : 'N');
        cmd.Parameters.AddWithValue("@Description", menuItem.Description);
        // An empty GUID is sent as DBNull, which leaves the row's GUID NULL. That is exactly the
        // state UpdateMenuItemsGuid looks for when stamping GUIDs onto rows.
        cmd.Parameters.AddWithValue("@GUID", (menuItem.Guid.Equals(Guid.Empty)) ? (object)DBNull.Value : menuItem.Guid);

        // @UpdateLink is sent only when its value is false. When updateLink is true, the parameter
        // is left out of the call entirely.
        if (!updateLink)
        {
          cmd.Parameters.AddWithValue("@UpdateLink", false);
        }
        
        SqlParameter param = new SqlParameter("@MenuItemID", SqlDbType.Int);
        param.Direction = ParameterDirection.Output;
        cmd.Parameters.Add(param);

        SqlHelper.ExecuteNonQuery(cmd);
        // The unboxing cast needs the procedure to set the output to an integer. A DBNull output
        // throws InvalidCastException.
        return (int)param.Value;
      }
    }

    internal static int AddMenuItem(MenuItem menuItem)
    {
      // Link updating is turned off for view links. For example, "/x/View.aspx?ViewName=Problem
      // Areas" contains "View.aspx?ViewName=" (matched case-insensitively), so updateLink is
      // false, while "/x/Settings.aspx" gives true. A null or empty link gives false, and
      // ForceLinkUpdate set to true overrides all of these cases.
      bool updateLink = menuItem.ForceLinkUpdate ||
        (!string.IsNullOrEmpty(menuItem.Link) && 
        menuItem.Link.IndexOf(@"SummaryView.aspx?ViewName=", StringComparison.InvariantCultureIgnoreCase) == -1 &&
        menuItem.Link.IndexOf(@"View.aspx?ViewName=", StringComparison.InvariantCultureIgnoreCase) == -1);

      return AddMenuItem(menuItem, updateLink);
    }

    /// <summary>
    /// Links an already inserted item id into the named bar at the given position. Callers in this
    /// class number positions from 1.
    /// </summary>
    internal static void AddMenuItemToMenuBar(string menuBarName, int menuItemId, int position)
    {
      using (SqlCommand cmd = SqlHelper.GetStoredProcCommand("swsp_AddMenuItemtoMenuBar"))
      {
        cmd.Parameters.AddWithValue("@menuBarName", menuBarName);
        cmd.Parameters.AddWithValue("@menuItemId", menuItemId);
        cmd.Parameters.AddWithValue("@position", position);

        SqlHelper.ExecuteNonQuery(cmd);
      }
    }

    internal static int DefineNaviTab(string tabName)
    {
      using (SqlCommand cmd = SqlHelper.GetStoredProcCommand("swsp_DefineTab"))
      {
        cmd.Parameters.AddWithValue("@tabName", tabName);
        SqlParameter param = new SqlParameter("@tabId", SqlDbType.Int);
        param.Direction = ParameterDirection.Output;
        cmd.Parameters.Add(param);

        SqlHelper.ExecuteNonQuery(cmd);
        return (int)param.Value;
      }
    }

    /// <summary>
    /// Configure navigation with default values and given tab name
    /// </summary>
    public static void DefineNavigation(string name, IList<MenuItem> items, byte defaultPosition, ConfigurationLogDelegate @delegate)
    {
      // The tab id is only needed by the final AssignMenuBarToUsers call, but the tab is created
      // before any item is added.
      int tabId = DefineNaviTab(name);
      // Example: the name "Reports" gives the bar "Reports_TabMenu", and three items land at
      // positions 1, 2 and 3 in list order. An empty list still assigns the empty bar.
      string barname = name + "_TabMenu";

      int pos = 1;
      foreach (MenuItem item in items)
      {
        // Each item must be inserted first, because the bar link needs the row id that AddMenuItem
        // returns.
        int id = AddMenuItem(item);
        AddMenuItemToMenuBar(barname, id, pos++);
      }

      // assign
      AssignMenuBarToUsers(barname, tabId, defaultPosition);
    }

    public static void DefineCoreNavigation(string name, byte defaultPosition, ConfigurationLogDelegate @delegate)
    {
      // The module info supplies the product tag, version and tab name passed to
      // swsp_CreateCoreTab.
      ModuleInfo moduleInfo = ModulesCollector.GetModuleInfo(name);

      SqlParameter[] navigationParameters = new SqlParameter[3]
        {
          new SqlParameter("@moduleName", moduleInfo.ProductTag),
          new SqlParameter("@moduleVersion", moduleInfo.Version),
          new SqlParameter("@tabName", moduleInfo.NavigationTabName)
        };

      SqlHelper.ExecuteStoredProc("swsp_CreateCoreTab", navigationParameters);
      // The built-in list is built once. A modified copy feeds the GUID update, and the unmodified
      // list feeds the inserts below.
      var coreOrionNav = GetCoreMenuItems();

      // this is a temporary hack for not breaking up Orion web. but in scope of this task we only call it to insert missing guids and links
      List<MenuItem> coreOrionNavUpdate = new List<MenuItem>(coreOrionNav);
      // This update-only entry carries the same GUID and original title as the trends item, but
      // its link uses %20 for the space, so that link form is matched as well. It is added to the
      // update list only and never inserted.
      MenuItem orionNavTrend = new MenuItem(string.Empty, "/Orion/View.aspx?ViewName=Network%20Trends", string.Empty, "Network Trends", new Guid("7DC30EDD-9FDB-43F2-8D03-87B7751AD7E7"));
      
      // The loop works on a copy, so replacing entries leaves coreOrionNav's own links intact for
      // the inserts. Each entry whose GUID is in ViewToUrlMap is swapped for one with the map's
      // raw-space link and the same OriginalTitle and GUID. Its empty Title does not matter,
      // because UpdateMenuItemsGuid reads only Guid, Link and OriginalTitle.
      for (int i = 0; i < coreOrionNavUpdate.Count; i++)
      {
        MenuItem item = coreOrionNavUpdate[i];
        if (ViewToUrlMap.ContainsKey(item.Guid))
        {
          coreOrionNavUpdate[i] = new MenuItem(string.Empty, ViewToUrlMap[item.Guid], string.Empty, item.OriginalTitle, item.Guid);
        }
      }

      coreOrionNavUpdate.Add(orionNavTrend);
      // This runs before the inserts, so existing rows with a NULL GUID whose link and title match
      // receive their GUID before AddMenuItem is called with the same GUIDs.
      UpdateMenuItemsGuid(coreOrionNavUpdate);

      Dictionary<Guid, int> orionNav = new Dictionary<Guid, int>();
      // orionNav maps each GUID to its new row id. Dictionary.Add throws ArgumentException if two
      // built-in items share a GUID.
      foreach (MenuItem item in coreOrionNav)
      {
        int id = AddMenuItem(item);
        orionNav.Add(item.Guid, id);
      }

      // assign, this menu item guids are defined in PM.
      Guid[] orionDefaultItems = new Guid[] { 
        new Guid("A9BD70DA-80F3-4BE7-A395-7315B23D6DEC"),
        new Guid("15F8601F-82C8-479E-8165-43E346EDE97E"), 
        new Guid("A079F033-8CC0-44E9-8926-F8E7129C60DC"),
        new Guid("BAEAE2D6-67B2-448A-A8E2-BD5511E91470"),
        new Guid("0E17F56F-7CC5-45AD-B179-B0ED91048181"),
        new Guid("59D9DA0F-34F0-4A0E-AFD4-4CE96AED377B") };

        // Each bar is filled only when no bar of that name exists yet, so a rerun leaves existing
        // Admin, Default and Guest bars untouched. Every GUID in these arrays must be a key of
        // orionNav, or the lookup throws KeyNotFoundException.
        ImportMenuItemsToMenuBar("Admin", orionNav, orionDefaultItems);

      // move advanced wizard items to no-admin navigation bar
      Guid[] orionAlertItems = new Guid[]
     {
        new Guid("A9BD70DA-80F3-4BE7-A395-7315B23D6DEC"),
        new Guid("15F8601F-82C8-479E-8165-43E346EDE97E"), 
        new Guid("A079F033-8CC0-44E9-8926-F8E7129C60DC"),
        new Guid("119FA9D9-0FA0-4B27-8514-2864D9D9FFDC"),
        new Guid("BAEAE2D6-67B2-448A-A8E2-BD5511E91470"),
        new Guid("0E17F56F-7CC5-45AD-B179-B0ED91048181"),
        new Guid("59D9DA0F-34F0-4A0E-AFD4-4CE96AED377B")
     };
      // The Default list is the Admin list with one extra GUID at position 4. The items after it
      // shift down by one, giving 7 positions instead of 6.
      ImportMenuItemsToMenuBar("Default", orionNav, orionAlertItems);

      // Guest
      Guid[] orionGuestItems = new Guid[] { new Guid("A9BD70DA-80F3-4BE7-A395-7315B23D6DEC") };
      // The Guest bar gets a single item, at position 1.
      ImportMenuItemsToMenuBar("Guest", orionNav, orionGuestItems);
    }

    private static List<MenuItem> GetCoreMenuItems()
    {
      // Resource strings for titles, descriptions and view names are read while the scope returned
      // by EnsurePrimaryLocale is open. The scope is disposed once the list has been built.
      using (LocaleThreadState.EnsurePrimaryLocale())
      {
        // Items built with the flagless constructors get System true and NewWindow false, while
        // the others pass both flags explicitly. View links append the URL-encoded resource view
        // title, so their exact text depends on the resource strings.
        return new List<MenuItem>
      {
        //Summary
        new MenuItem(Resources.CFGDATA_PCC_6, "/Orion/SummaryView.aspx", Resources.CFGDATA_PCC_43, "Summary", new Guid("A9BD70DA-80F3-4BE7-A395-7315B23D6DEC")),
        new MenuItem(Resources.CFGDATA_PCC_11, "/Orion/Resource.aspx?Resource=/Orion/NetPerfMon/Resources/NodeSummary/AllNodes.ascx", Resources.CFGDATA_PCC_48, "All Nodes", new Guid("66ACA347-37F7-4825-B621-0BDADCF88529")),
        new MenuItem(Resources.CFGDATA_PCC_12, "/Orion/Resource.aspx?Resource=/Orion/NetPerfMon/Resources/Summary/AllVolumes.ascx", Resources.CFGDATA_PCC_49, "All Volumes", new Guid("123E2E74-B12A-4BCB-91DE-078AE3EEB153")),
        new MenuItem(Resources.CFGDATA_PCC_13, "/Orion/View.aspx?ViewName=" + HttpUtility.UrlEncode(Resources.ViewTitle_current_top_10_lists), false, false, Resources.CFGDATA_PCC_50, "Top 10", new Guid("A079F033-8CC0-44E9-8926-F8E7129C60DC")),
        new MenuItem(Resources.CFGDATA_PCC_14, "/Orion/Resource.aspx?Resource=/Orion/NetPerfMon/Resources/TopXX/CPULoadTopXX.ascx", Resources.CFGDATA_PCC_51, "Top 10 CPU", new Guid("FAC7BFF2-711A-4389-B758-0387ED0D2143")),
        new MenuItem(Resources.CFGDATA_PCC_15, "/Orion/Resource.aspx?Resource=/Orion/NetPerfMon/Resources/TopXX/DiskSpaceTopXX.ascx", Resources.CFGDATA_PCC_52, "Top 10 Disk Space", new Guid("E1F5FD81-69E6-4751-BE31-512EB88376E4")),
        new MenuItem(Resources.CFGDATA_PCC_16, "/Orion/View.aspx?ViewName=" + HttpUtility.UrlEncode(Resources.ViewTitle_problem_areas), false, false, Resources.CFGDATA_PCC_53, "Problems", new Guid("CA8DCA63-7550-4AF9-A3D0-0EE8EA34A6B5")),
        new MenuItem(Resources.CFGDATA_PCC_17, "/Orion/Resource.aspx?Resource=/Orion/NetPerfMon/Resources/Summary/ProblemNodes.ascx", Resources.CFGDATA_PCC_54, "Problem Nodes", new Guid("90F40646-498B-411E-8B49-6B4FA1FAE896")),
        new MenuItem(Resources.CFGDATA_PCC_18, "/Orion/Resource.aspx?Resource=/Orion/NetPerfMon/Resources/NodeSummary/DownNodes.ascx", Resources.CFGDATA_PCC_55, "Down Nodes", new Guid("33CE0890-EF67-4E6D-8049-92986286D68F")),
        new MenuItem(Resources.CFGDATA_PCC_19, "/Orion/Resource.aspx?Resource=/Orion/NetPerfMon/Resources/Events/EventSummary.ascx", true, true, Resources.CFGDATA_PCC_56, "Event Summary", new Guid("119FA9D9-0FA0-4B27-8514-2864D9D9FFDC")),
        new MenuItem(Resources.CFGDATA_PCC_21, "/Orion/NetPerfMon/Events.aspx?MaxEvents=25&Printable=True", Resources.CFGDATA_PCC_58, "Last 25 Events", new Guid("E0B056A1-4889-4520-8F6B-C13C66F9C444")),
        new MenuItem(Resources.CFGDATA_PCC_22, "/Orion/NetPerfMon/Events.aspx?Period=Past Hour&Printable=True", Resources.CFGDATA_PCC_59, "Past Hour's Events", new Guid("48171794-9F77-4845-A4B4-4F149A764A56")),
        new MenuItem(Resources.CFGDATA_PCC_23, "/Orion/Logout.aspx", Resources.CFGDATA_PCC_60, "Logout", new Guid("BF5F3B6C-8CA1-4577-858D-39D4EB2C3B5D")),

        //Options
        new MenuItem(Resources.CFGDATA_PCC_24, "/Orion/Admin/ListViews.aspx", Resources.CFGDATA_PCC_61, "Customize", new Guid("E04482E4-2A0E-4671-8325-123BEA3BC7CF")),
        new MenuItem(Resources.CFGDATA_PCC_25, "/Orion/Admin/Settings.aspx", Resources.CFGDATA_PCC_62, "Settings", new Guid("176CD355-BDA2-4319-B51B-B85BB3338B65")),
        new MenuItem(Resources.CFGDATA_PCC_26, "/Orion/NetPerfMon/Admin/NetPerfMonSettings.aspx", Resources.CFGDATA_PCC_63, "Orion Thresholds", new Guid("B2233104-60CF-4EC2-BFA4-652BBFC55C70")),
        new MenuItem(Resources.CFGDATA_PCC_27, "/Orion/Admin/Accounts/Accounts.aspx", Resources.CFGDATA_PCC_64, "Accounts", new Guid("C1FEC2BA-C531-47F8-A38A-E1425C709518")),
        new MenuItem(Resources.CFGDATA_PCC_28, "/Orion/Admin", Resources.CFGDATA_PCC_65, "Admin", new Guid("4773515B-7932-4377-957D-FDB09094077A")),
        new MenuItem(Resources.CFGDATA_PCC_29, "http://www.vendor.example", true, true, Resources.CFGDATA_PCC_66, "ValteMex", new Guid("EB3E83C4-2FF4-428D-928A-FBC794574975")),
        new MenuItem(Resources.CFGDATA_PCC_30, "http://demo.vendor.example", true, true, Resources.CFGDATA_PCC_67, "Orion Demo", new Guid("00C33B39-FCF4-4620-800C-CCCBB7F99159")),
        new MenuItem(Resources.CFGDATA_PCC_31, "/Orion/Help.aspx", true, true, Resources.CFGDATA_PCC_68, "Help", new Guid("46F2067F-CE8A-4187-9567-9B1A69A19752")),

        //Hidden
        new MenuItem(Resources.CFGDATA_PCC_33, "/Orion/NetPerfMon/AllMaps.aspx", false, false, Resources.CFGDATA_PCC_70, "All Maps", new Guid("3849A79F-F28F-4351-B0F9-8C29F6A80076")),
        new MenuItem(Resources.CFGDATA_PCC_34, "/Orion/Admin/ResetPassword.aspx", false, false, Resources.CFGDATA_PCC_71, "Reset Password", new Guid("BCFA9488-9847-4ED0-A301-A8914864B6D9")),
        new MenuItem(Resources.CFGDATA_PCC_35, "/Orion/View.aspx?ViewName=" + HttpUtility.UrlEncode(Resources.ViewTitle_network_trends), false, false, Resources.CFGDATA_PCC_72, "Network Trends", new Guid("7DC30EDD-9FDB-43F2-8D03-87B7751AD7E7")),
        new MenuItem(Resources.CFGDATA_PCC_36, "/Orion/Nodes/Default.aspx", false, false, Resources.CFGDATA_PCC_73, "Manage Nodes", new Guid("158C3728-1921-4CE4-9484-9F2AA4174BD5")),
        new MenuItem(Resources.CFGDATA_PCC_37, "/Orion/Discovery/Default.aspx", Resources.CFGDATA_PCC_74, "Network Discovery", new Guid("DB287678-63C9-44C9-865B-92545DC572A7")),

        //External links -- not part of a menu by default
        new MenuItem(Resources.CFGDATA_PCC_38, "/Orion/External.aspx?Title=thwack&URL=http://community.vendor.example/orion/default.aspx", Resources.CFGDATA_PCC_38, "thwack", new Guid("BAEAE2D6-67B2-448A-A8E2-BD5511E91470")),

        new MenuItem(Resources.CFGDATA_PCC_40, "/Orion/SummaryView.aspx?ViewName=" + HttpUtility.UrlEncode(Resources.ViewTitle_groups_summary), Resources.CFGDATA_PCC_77, "Groups", new Guid("15F8601F-82C8-479E-8165-43E346EDE97E")),
        new MenuItem(Resources.CFGDATA_PCC_41, "/Orion/SummaryView.aspx?ViewName=" + HttpUtility.UrlEncode(Resources.ViewTitle_custom_summary), Resources.CFGDATA_PCC_41, "Custom Summary", new Guid("0E17F56F-7CC5-45AD-B179-B0ED91048181")),
        new MenuItem(Resources.CFGDATA_PCC_42, "/Orion/Training.aspx", Resources.CFGDATA_PCC_79, "Training", new Guid("59D9DA0F-34F0-4A0E-AFD4-4CE96AED377B")),
      };
      }
    }

    /// <summary>
    /// Imports menu items with given guids into existing menu bar
    /// </summary>
    /// <param name="menuBarName">Name of the menu bar we want to add this menu items</param>
    /// <param name="menuItemsId">Guids/Ids dictionary of all existing menu items in DB</param>
    /// <param name="menuItemsGuids">Guids collection of menu items we want to copy</param>
    internal static void ImportMenuItemsToMenuBar(string menuBarName, Dictionary<Guid, int> menuItemsId, IEnumerable<Guid> menuItemsGuids)
    {
      // Checks whether the target bar already exists before linking anything into it.
      using (SqlCommand cmd = SqlHelper.GetTextCommand(@"SELECT TOP 1 MenuName
                              FROM [dbo].[MenuBars] 
                              WHERE [MenuName] = @menuBarName"))
      {
        cmd.Parameters.Add("@menuBarName", SqlDbType.NVarChar).Value = menuBarName;
        object result = SqlHelper.ExecuteScalar(cmd);

        // ExecuteScalar returns null when there is no row, and the "as string" cast keeps it null.
        // A null never compares equal to a non-null name, so the import continues. The
        // case-insensitive ordinal match stops the import for an existing bar whose name differs
        // only in case.
        if (string.Compare(result as string, menuBarName, StringComparison.OrdinalIgnoreCase) == 0)
        {
          return; // if it exist we quit and do nothing
        }
      }

      // Positions follow the order of menuItemsGuids, starting at 1. A GUID missing from
      // menuItemsId throws KeyNotFoundException after the earlier items have already been linked.
      int pos = 1;
      foreach (var itemGuid in menuItemsGuids)
      {
        AddMenuItemToMenuBar(menuBarName, menuItemsId[itemGuid], pos++);
      }
    }

    /// <summary>
    /// Runs swsp_AssignMenuBarToUsers with the bar name, tab id and default position.
    /// DefineNavigation calls it once, after all items are linked.
    /// </summary>
    internal static void AssignMenuBarToUsers(string name, int tabId, byte defPosition)
    {
      using (SqlCommand cmd = SqlHelper.GetStoredProcCommand("swsp_AssignMenuBarToUsers"))
      {
        cmd.Parameters.AddWithValue("@menuBarName", name);
        cmd.Parameters.AddWithValue("@tabId", tabId);
        cmd.Parameters.AddWithValue("@position", defPosition);
        SqlHelper.ExecuteNonQuery(cmd);
      }
    }

    internal static void UpdateMenuItemsGuid(IEnumerable<MenuItem> menuItems)
    {
      // One command is reused for every item, and only its parameter values change per iteration.
      // Only rows whose GUID is still NULL are touched, so rows stamped earlier keep their GUID on
      // a rerun. A row matches only when both Link equals the item's Link and Title equals its
      // OriginalTitle.
      using (SqlCommand cmd = SqlHelper.GetTextCommand(@"UPDATE [dbo].[MenuItems] SET [GUID]=@Guid
                              WHERE [GUID] IS NULL AND [Link]=@Link AND [Title]=@OriginalTitle"))
      {
        cmd.Parameters.Add("@Guid", SqlDbType.UniqueIdentifier);
        cmd.Parameters.Add("@Link", SqlDbType.NVarChar);
        cmd.Parameters.Add("@OriginalTitle", SqlDbType.NVarChar);

        foreach (MenuItem item in menuItems)
        {
          // Items without a GUID have nothing to stamp and are skipped.
          if (!Guid.Empty.Equals(item.Guid))
          {
            cmd.Parameters["@Guid"].Value = item.Guid;
            cmd.Parameters["@Link"].Value = item.Link;
            cmd.Parameters["@OriginalTitle"].Value = item.OriginalTitle;

            SqlHelper.ExecuteNonQuery(cmd);
          } 
        }
      }
    }
  }
}
