/*
 * Seeds or updates a database from an XML defaults document, section by section, through
 * data-access objects that share one SQL helper. For each section, Seed reads the elements with
 * GetSettings and a parser. A Merge method then compares them with rows read once from the
 * database and inserts only what is missing, with a few targeted updates. Views are merged before
 * accounts and view-by-device-type rows because those parsers resolve view names against the view
 * list read back after merging. On a new database, a last step points every account's home page at
 * the seed's preferred default view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using ValteMex.ConfigurationWizard.Common.DAL;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.i18n;

namespace ValteMex.ConfigurationWizard.Common.DataSeed
{
  public class DatabaseSeeder
  {
    /// <summary>
    /// Gates only the final default-home-page step; every merge runs regardless of this value.
    /// </summary>
    public bool IsNewDatabase { get; private set; }

    public DatabaseSeeder(bool isNewDatabase)
    {
      IsNewDatabase = isNewDatabase;
    }

    private static readonly Log log = new Log();
    /// <summary>
    /// One instance shared by every DAL that this seeder creates.
    /// </summary>
    private readonly ISqlHelper sqlHelper = new SqlHelperAdapter();

    public void Seed(string path)
    {
      if (path == null)
      {
        throw new ArgumentNullException("path");
      }

      log.InfoFormat("Initializing database with default settings from '{0}'.", path);
      // SetLineInfo keeps XML line positions on the loaded elements.
      XDocument document = TokenSubstitution.LoadXDoc(path, LoadOptions.SetLineInfo);
      Seed(document);
      log.InfoFormat("Finished initializing database with default settings from '{0}'.", path);
    }

    public void Seed(XDocument document)
    {
      if (document == null)
      {
        throw new ArgumentNullException("document");
      }

      var defaultSettings = document.Root;

      log.Debug("Merging WebSettings.");
      var webSettings = GetSettings(defaultSettings, "WebSettings", "WebSetting", WebSettingElementParser.Parse);
      MergeWebSettings(webSettings);

      log.Debug("Merging LimitationTypes.");
      var limitationTypes = GetSettings(defaultSettings, "LimitationTypes", "LimitationType", LimitationTypeElementParser.Parse);
      MergeLimitationTypes(limitationTypes);

      log.Debug("Merging Views.");
      var views = GetSettings(defaultSettings, "Views", "View", ViewElementParser.Parse);
      MergeViews(views);

      log.Debug("Merging MenuItems.");
      var menuItems = GetSettings(defaultSettings, "MenuItems", "MenuItem", MenuItemElementParser.Parse);
      MergeMenuItems(menuItems);

      var viewsDAL = new ViewsDAL(this.sqlHelper);
      var existingViews = viewsDAL.GetViews();

      // Keeps only keys that occur exactly once (case-sensitive) among existing views, which also
      // stops ToDictionary from throwing on a duplicate. For example, two views keyed "X" drop
      // "X", so a seed reference to "X" falls through to the title table.
      var viewKeyDictionary =
        existingViews.Select(v => new { v.ViewKey, v.ViewId })
          .Where(v => !String.IsNullOrEmpty(v.ViewKey) && existingViews.Count(view => view.ViewKey == v.ViewKey) == 1)
          .ToDictionary(v => v.ViewKey, v => v.ViewId);

      // Titles may repeat, so they are grouped first. The first id GetViews returned for each
      // title is kept, instead of failing on duplicates.
      var viewTitleDictionary = existingViews
          .Select(v => new { v.ViewTitle, v.ViewId })
          .Where(v => !String.IsNullOrEmpty(v.ViewTitle))
          .ToLookup(v => v.ViewTitle, v => v.ViewId)
          .ToDictionary(l => l.Key, l => l.First());

      log.Debug("Merging Accounts.");
      var accountParser = new AccountElementParser(viewKeyDictionary, viewTitleDictionary);
      var accounts = GetSettings(defaultSettings, "Accounts", "Account", accountParser.Parse);
      MergeAccounts(accounts);

      log.Debug("Merging ViewsByDeviceType.");
      var viewByDeviceTypeParser = new ViewByDeviceTypeElementParser(viewKeyDictionary, viewTitleDictionary);
      var viewsByDeviceType = GetSettings(defaultSettings, "ViewsByDeviceType", "ViewByDeviceType", viewByDeviceTypeParser.Parse);
      MergeViewsByDeviceType(viewsByDeviceType);

      // ApplyDefaultHomePageViewToExistingUsers() should be the last method (after accounts,views and their relationships have been seeded)
      log.Debug("Applying Default Home Page View.");
      // This step is skipped entirely for existing databases. The log line below is reached only
      // when accounts were actually updated.
      if (!IsNewDatabase || !ApplyDefaultHomePageViewToExistingUsers(views))
      {
        return;
      }

      log.Debug("Default Home Page View applied to existing Accounts.");
    }

    /// <summary>
    /// A missing group yields an empty list, so that section merges nothing. ToList parses every
    /// element before the merge starts, so a parse exception stops the section before any of its
    /// rows are written.
    /// </summary>
    private static List<T> GetSettings<T>(XElement root, XName groupName, XName elementName, Func<XElement, T> parse)
    {
      var group = root.Element(groupName);
      if (group == null)
      {
        return new List<T>();
      }

      return group.Elements(elementName)
        .Select(e => parse(e))
        .ToList();
    }

    /// <summary>
    /// Matches by exact AccountId against a snapshot read once before the loop. New accounts are
    /// inserted, and existing ones are left alone except the admin account.
    /// </summary>
    private void MergeAccounts(IList<Account> accounts)
    {
      var accountDal = new AccountsDAL(this.sqlHelper);
      var existingAccounts = accountDal.GetAccounts();
      foreach (var account in accounts)
      {
        if (!existingAccounts.Any(a => a.AccountId == account.AccountId ))
        {
          accountDal.InsertAccounts(new[] { account });
          log.DebugFormat("Added Account '{0}'.", account.AccountId);
        }
        else
        {
          // The seed id is upper-cased and trimmed before comparing. For admin, only those of the
          // six view ids that are still 0 on the stored row are filled from the seed, so a chosen
          // view is kept. For example, a stored BBSummaryViewId of 12 stays 12, while a stored 0
          // takes the seed value.
          if (account.AccountId.ToUpper().Trim() == "ADMIN")
          {
            var existingAdmin = existingAccounts.First(a => a.AccountId == account.AccountId);
            if (existingAdmin.BBSummaryViewId == 0) { existingAdmin.BBSummaryViewId = account.BBSummaryViewId; }
            if (existingAdmin.ModemDetailsViewId == 0) { existingAdmin.ModemDetailsViewId = account.ModemDetailsViewId; }
            if (existingAdmin.WirelessSessionViewId == 0) { existingAdmin.WirelessSessionViewId = account.WirelessSessionViewId; }
            if (existingAdmin.WirelessClientViewId == 0) { existingAdmin.WirelessClientViewId = account.WirelessClientViewId; }
            if (existingAdmin.ApplicationViewId == 0) { existingAdmin.ApplicationViewId = account.ApplicationViewId; }
            if (existingAdmin.NetworkServiceViewId == 0) { existingAdmin.NetworkServiceViewId = account.NetworkServiceViewId; }
            accountDal.UpdateAccounts(new[] { existingAdmin });
          }
          else
          {
            log.DebugFormat("Found existing Account '{0}'.", account.AccountId);
          }
        }
      }
    }

    /// <summary>
    /// A limitation type is identified by table, field and method, compared case-insensitively. The
    /// name is not part of the match, and existing rows are never changed.
    /// </summary>
    private void MergeLimitationTypes(IList<LimitationType> limitationTypes)
    {
      var limitationTypesDal = new LimitationTypesDAL(this.sqlHelper);
      var existingLimitationTypes = limitationTypesDal.GetLimitationTypes();
      foreach (var limitationType in limitationTypes)
      {
        if (!existingLimitationTypes.Any(
          lt => string.Compare(lt.LimitationTypeTable, limitationType.LimitationTypeTable, StringComparison.InvariantCultureIgnoreCase) == 0 &&
                string.Compare(lt.LimitationTypeField, limitationType.LimitationTypeField, StringComparison.InvariantCultureIgnoreCase) == 0 &&
                string.Compare(lt.Method, limitationType.Method, StringComparison.InvariantCultureIgnoreCase) == 0))
        {
          limitationTypesDal.InsertLimitationTypes(new[] { limitationType });
          log.DebugFormat("Added LimitationType '{0}'", limitationType.LimitationTypeName);
        }
        else
        {
          log.DebugFormat("Found existing LimitationType '{0}'.", limitationType.LimitationTypeName);
        }
      }
    }

    /// <summary>
    /// Menu items match by title, ignoring case, and a matched item is never inserted again.
    /// </summary>
    private void MergeMenuItems(IList<MenuItem> menuItems)
    {
      var dal = new MenuItemsDAL(this.sqlHelper);
      var existingMenuItems = dal.GetMenuItems();
      foreach (var menuItem in menuItems)
      {
        if (!existingMenuItems.Any(m => string.Compare(m.Title, menuItem.Title, StringComparison.InvariantCultureIgnoreCase) == 0))
        {
          dal.InsertMenuItem((IEnumerable<MenuItem>)new[] { menuItem });
          log.DebugFormat("Added MenuItem '{0}'.", menuItem.MenuItemId);
        }
        else
        {
          var existingMenuItem = existingMenuItems.First(m => string.Compare(m.Title, menuItem.Title, StringComparison.InvariantCultureIgnoreCase) == 0);
          // The link is refreshed only when the descriptions agree (ignoring case) and the links
          // differ. For example, a matching description with stored link "/a" and seed link "/b"
          // sets "/b", while a differing description leaves the stored item untouched.
          if (string.Compare(menuItem.Description, existingMenuItem.Description, StringComparison.OrdinalIgnoreCase) == 0
              && string.Compare(menuItem.Link, existingMenuItem.Link, StringComparison.OrdinalIgnoreCase) != 0)
          {
            existingMenuItem.Link = menuItem.Link;
            dal.UpdateMenuItem(new[] { existingMenuItem });
            log.DebugFormat("Updated the link for existing MenuItem '{0}'.", menuItem.MenuItemId);
          }
          else
          {
            log.DebugFormat("Found existing MenuItem '{0}'.", menuItem.MenuItemId);
          }
        }
      }
    }

    private void MergeViews(IList<View> views)
    {
      var viewDal = new ViewsDAL(this.sqlHelper);
      var resourcesDAL = new ResourcesDAL(this.sqlHelper);
      var resourcePropertiesDAL = new ResourcePropertiesDAL(this.sqlHelper);
      var existingViews = viewDal.GetViews();
      foreach (var view in views)
      {
        // A seed view with a key matches existing views only by key, and one without a key matches
        // by title, both ignoring case. Matched views and their resources are left as stored.
        if ((!String.IsNullOrEmpty(view.ViewKey) ? existingViews.Any(v => string.Compare(v.ViewKey, view.ViewKey, StringComparison.InvariantCultureIgnoreCase) == 0) : existingViews.Any(v => string.Compare(v.ViewTitle, view.ViewTitle, StringComparison.InvariantCultureIgnoreCase) == 0)))
        {
          log.DebugFormat("Found existing View '{0}'.", view.ViewTitle);
        }
        else
        {
          viewDal.InsertViews(new[] { view });
          log.DebugFormat("Added View '{0}'.", view.ViewTitle);
          // Resources are written only for newly inserted views. They are written after the view,
          // so view.ViewId is read after the insert. Each property likewise takes its resource's
          // ResourceId after that resource is inserted.
          foreach (Resource res in view.Resources)
          {
            log.DebugFormat("Found Resource '{0}'", res.ResourceName);
            {
              res.ViewId = view.ViewId;
              resourcesDAL.InsertResources(new[] { res });
              foreach (var property in res.Properties)
              {
                property.ResourceId = res.ResourceId;
                resourcePropertiesDAL.InsertResourceProperties(new[] { property });
              }
            }
          }
        }
      }
    }

    private void MergeViewsByDeviceType(IList<ViewsByDeviceType> viewsByDeviceType)
    {
      var viewsByDeviceTypeDal = new ViewsByDeviceTypeDAL(this.sqlHelper);
      var existingViewsByDeviceType = viewsByDeviceTypeDal.GetViewsByDeviceType();
      foreach (var viewByDeviceType in viewsByDeviceType)
      {
        // Seed rows whose ViewId is 0 are skipped, so they neither insert a row nor overwrite a
        // stored one.
        if (viewByDeviceType.ViewId == 0) continue;

        // Rows are keyed by device type plus object type, both compared ignoring case.
        if (!existingViewsByDeviceType.Any(
          v => string.Compare(v.DeviceType, viewByDeviceType.DeviceType, StringComparison.InvariantCultureIgnoreCase) == 0 &&
               string.Compare(v.ObjectType, viewByDeviceType.ObjectType, StringComparison.InvariantCultureIgnoreCase) == 0))
        {
          viewsByDeviceTypeDal.InsertViewsByDeviceType(new[] { viewByDeviceType });
          log.DebugFormat("Added ViewByDeviceType '{0}', '{1}'.", viewByDeviceType.DeviceType, viewByDeviceType.ObjectType);
        }
        else
        {
          var matchingViewByDeviceType = existingViewsByDeviceType.First(v => string.Compare(v.DeviceType, viewByDeviceType.DeviceType, StringComparison.InvariantCultureIgnoreCase) == 0 && string.Compare(v.ObjectType, viewByDeviceType.ObjectType, StringComparison.InvariantCultureIgnoreCase) == 0);
          if (matchingViewByDeviceType.ViewId != viewByDeviceType.ViewId)
          {
            matchingViewByDeviceType.ViewId = viewByDeviceType.ViewId;
            log.DebugFormat("Updated view ID for existing ViewByDeviceType '{0}', '{1}'.", viewByDeviceType.DeviceType, viewByDeviceType.ObjectType);
          }
          else
          {
            matchingViewByDeviceType.ViewId = viewByDeviceType.ViewId;
            log.DebugFormat("Found existing ViewByDeviceType '{0}', '{1}'.", viewByDeviceType.DeviceType, viewByDeviceType.ObjectType);
          }
          
          // Both branches set the seed's ViewId, so the stored row always ends up with the seed
          // value. It is written back even when nothing changed.
          viewsByDeviceTypeDal.UpdateViewsByDeviceType(new[] { matchingViewByDeviceType });
        }
      }
    }

    private void MergeWebSettings(IList<WebSetting> webSettings)
    {
      var dal = new WebSettingsDAL(this.sqlHelper);
      var existingSettings = dal.GetWebSettings();
      foreach (var webSetting in webSettings)
      {
        // Settings match by name, ignoring case, and a stored value is never overwritten by the
        // seed.
        if (!existingSettings.Any(ws => string.Compare(ws.SettingName, webSetting.SettingName, StringComparison.InvariantCultureIgnoreCase) == 0))
        {
          dal.InsertWebSettings(new[] { webSetting });
          log.DebugFormat("Added WebSetting '{0}': {1}", webSetting.SettingName, webSetting.SettingValue);
        }
        else
        {
          log.DebugFormat("Found existing WebSetting '{0}'.", webSetting.SettingName);
        }
      }
    }

    /// <summary>
    /// Returns true only when it changed accounts. The candidate is the seed view flagged
    /// DefaultHomePage with the highest priority. On a tie, the earliest in the seed wins because
    /// OrderByDescending is stable.
    /// </summary>
    private bool ApplyDefaultHomePageViewToExistingUsers(IList<View> views)
    {
      ViewsDAL viewDal = new ViewsDAL(this.sqlHelper);
      AccountsDAL accountDal = new AccountsDAL(this.sqlHelper);
      List<View> existingViews = viewDal.GetViews();

      View defaultHomePageView = views.Where(v => v.DefaultHomePage)
                                      .OrderByDescending(v => v.DefaultHomePagePriority)
                                      .FirstOrDefault();

      if (defaultHomePageView == null)
      {
        return false;
      }

      // Any other stored view flagged as default with equal or higher priority blocks the change.
      // For example, a candidate with priority 5 is blocked by another view at 5 but not by one at
      // 4.
      bool isAlreadyDefaultHomePageView = existingViews.Where(v => v.ViewId != defaultHomePageView.ViewId)
                                                       .Any(v => v.DefaultHomePage
                                                         && v.DefaultHomePagePriority >= defaultHomePageView.DefaultHomePagePriority);

      if (isAlreadyDefaultHomePageView)
      {
        return false;
      }

      var allAccounts = accountDal.GetAccounts();
      // Besides handling the nothing-to-do case, this guard keeps allAccounts.First() in the log
      // call below from throwing.
      if (!allAccounts.Any())
      {
        return false;
      }

      // Folds the ids into a comma list starting from the first, e.g. A, B, C becomes "A, B, C".
      log.DebugFormat("Applying Default Home Page View '{0}' to Accounts {1}.", defaultHomePageView.ViewKey, allAccounts.Skip(1).Aggregate(allAccounts.First().AccountId, (prev, next) => string.Join(", ", prev, next.AccountId)));
      foreach (Account account in allAccounts)
      {
        // Overwrites every account's home page, including accounts just seeded with their own
        // HomePageView.
        account.HomePageViewId = defaultHomePageView.ViewId;
      }

      accountDal.UpdateAccounts(allAccounts);
      return true;
    }
  }
}
