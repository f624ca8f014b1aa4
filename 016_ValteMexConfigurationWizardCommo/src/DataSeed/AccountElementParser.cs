/*
 * Turns one account XML element into an Account row, resolving view names to numeric view ids
 * through two lookup tables supplied by the caller. Parse copies string attributes as they are and
 * maps boolean attributes to "Y"/"N" flags. It fills defaults for a missing expiry and account
 * type. Every view-valued attribute goes through GetViewId, which tries the key table before the
 * title table.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using ValteMex.Orion.Core.Common;

namespace ValteMex.ConfigurationWizard.Common.DataSeed
{
  internal class AccountElementParser
  {
    /// <summary>
    /// View key to view id. It is consulted first, so a match here wins over a view whose title is
    /// the same text.
    /// </summary>
    private readonly IDictionary<string, int> viewKeyDictionary;
    /// <summary>
    /// View title to view id, used only when the name is not found as a key. Both tables are kept
    /// as the caller's own objects, so later changes made by the caller are seen by Parse.
    /// </summary>
    private readonly IDictionary<string, int> viewTitleDictionary;

    public AccountElementParser(IDictionary<string, int> viewKeyDictionary, IDictionary<string, int> viewTitleDictionary)
    {
      if (viewKeyDictionary == null)
      {
        throw new ArgumentNullException("viewKeyDictionary");
      }

      if (viewTitleDictionary == null)
      {
        throw new ArgumentNullException("viewTitleDictionary");
      }

      this.viewKeyDictionary = viewKeyDictionary;
      this.viewTitleDictionary = viewTitleDictionary;
    }

    public Account Parse(XElement element)
    {
      if (element == null)
      {
        throw new ArgumentNullException("element");
      }

      var account = new Account();

      account.AccountId = (string)element.Attribute("AccountID");
      // AccountId must be assigned before this line because it is passed to HashPassword together
      // with the Password attribute.
      account.PasswordHash = EncryptionHelper.HashPassword((string)element.Attribute("Password"), account.AccountId);
      // A missing attribute casts to null and becomes "N". Text that is not a valid xs:boolean,
      // such as "yes", makes the cast throw FormatException. The other Y/N flags below follow the
      // same rule.
      account.AccountEnabled = ((bool?)element.Attribute("Enabled") ?? false) ? "Y" : "N";
      account.MenuName = (string)element.Attribute("MenuName");

      var expires = (string)element.Attribute("Expires");
      // An absent or empty value, or one starting with "NEV" in any case (e.g. "Never"), means no
      // expiry and maps to the last day of year 9999. Anything else goes through DateTime.Parse
      // with the current culture and throws on unreadable text.
      account.Expires = string.IsNullOrEmpty(expires) || expires.ToUpperInvariant().StartsWith("NEV")
                          ? new DateTime(9999, 12, 31)
                          : DateTime.Parse(expires);

      account.HomePageViewId = GetViewId((string)element.Attribute("HomePageView"));
      account.DefaultNetObjectId = (string)element.Attribute("DefaultNetObjectID");
      account.DefaultNetObject = (string)element.Attribute("DefaultNetObject");
      account.SummaryViewId = GetViewId((string)element.Attribute("SummaryView"));
      account.NodeDetailsViewId = GetViewId((string)element.Attribute("NodeDetailsView"));
      account.InterfaceDetailsViewId = GetViewId((string)element.Attribute("InterfaceDetailsView"));
      // Unlike the other view ids, this one is stored as text, so an unresolved view becomes the
      // string "0".
      account.VolumeDetailsViewId = GetViewId((string)element.Attribute("VolumeDetailsView")).ToString();
      account.ContainerDetailsViewId = GetViewId((string)element.Attribute("ContainerDetailsView"));
      account.AllowAdmin = ((bool?)element.Attribute("AllowAdmin") ?? false) ? "Y" : "N";
      account.AllowNodeManagement = ((bool?)element.Attribute("AllowNodeManagement") ?? false) ? "Y" : "N";
      account.AllowMapManagement = ((bool?)element.Attribute("AllowMapManagement") ?? false) ? "Y" : "N";
      account.AllowEventClear = ((bool?)element.Attribute("AllowEventClear") ?? false) ? "Y" : "N";
      account.AllowCustomize = ((bool?)element.Attribute("AllowCustomize") ?? false) ? "Y" : "N";
      account.AllowReportManagement = ((bool?)element.Attribute("AllowReportManagement") ?? false) ? "Y" : "N";
      account.AllowAlertManagement = ((bool?)element.Attribute("AllowAlertManagement") ?? false) ? "Y" : "N";
      account.AllowUnmanage = ((bool?)element.Attribute("AllowUnmanage") ?? false) ? "Y" : "N";
      account.AllowDisableAlert = ((bool?)element.Attribute("AllowDisableAlert") ?? false) ? "Y" : "N";
      account.AllowDisableAction = ((bool?)element.Attribute("AllowDisableAction") ?? false) ? "Y" : "N";
      account.AllowDisableAllActions = ((bool?)element.Attribute("AllowDisableAllActions") ?? false) ? "Y" : "N";
      account.BBSummaryViewId = GetViewId((string)element.Attribute("BBSummaryView"));
      account.ModemDetailsViewId = GetViewId((string)element.Attribute("ModemDetailsView"));
      account.WirelessClientViewId = GetViewId((string)element.Attribute("WirelessClientView"));
      account.WirelessSessionViewId = GetViewId((string)element.Attribute("WirelessSessionView"));
      account.NetworkServiceViewId = GetViewId((string)element.Attribute("NetworkServiceView"));
      account.ApplicationViewId = GetViewId((string)element.Attribute("ApplicationView"));
      account.ReportFolder = (string)element.Attribute("ReportFolder");
      account.ToolsetIntegration = ((bool?)element.Attribute("ToolsetIntegration") ?? false) ? "Y" : "N";
      // A missing AccountType defaults to 1. The attribute is read as int and then narrowed to
      // short.
      account.AccountType = ((short?)(int?)element.Attribute("AccountType")) ?? 1;
      account.AccountSId  = (string)element.Attribute("AccountSID");
      account.GroupInfo   = (string)element.Attribute("GroupInfo");
      account.GroupPriority = (short?)((int?)element.Attribute("GroupPriority"));
      // LastLogin is set to the OLE Automation zero date and is not taken from the element.
      account.LastLogin = DateTime.FromOADate(0);
      account.ActiveAlertDetailsViewId = GetViewId((string)element.Attribute("ActiveAlertDetailsView"));

      return account;
    }

    /// <summary>
    /// Returns 0 for an empty or unknown name and -1 for the :ByDeviceType: marker, so callers
    /// cannot tell a blank attribute from a name that matched no view. Key lookup runs before title
    /// lookup, and case matching follows each dictionary's own comparer. For example, "Summary"
    /// present only as a title resolves through the second table.
    /// </summary>
    private int GetViewId(string viewTitle)
    {
      if (String.IsNullOrEmpty(viewTitle))
      {
        return 0;
      }

      if (viewTitle.Equals(":ByDeviceType:", StringComparison.OrdinalIgnoreCase))
      {
        return -1;
      }

      if (this.viewKeyDictionary.ContainsKey(viewTitle))
      {
        return this.viewKeyDictionary[viewTitle];
      }

      if (this.viewTitleDictionary.ContainsKey(viewTitle))
      {
        return this.viewTitleDictionary[viewTitle];
      }

      return 0;
    }
  }
}
