/*
 * Plain data holder for one user account, with no logic of its own. It stores the identity and
 * password hash, optional expiry and last-login times, a menu name and a set of per-object-type
 * view ids. It also holds permission flags, limitation ids, group information and an account SID.
 * Nullable types let any id, time or number be absent. Every flag-like value is kept as a string,
 * so whatever reads them decides how to interpret the text.
 */
using System;

namespace ValteMex.ConfigurationWizard.Common
{
    public class Account
    {
        public string AccountId { get; set; }
        public string PasswordHash { get; set; }
        public DateTime? Expires { get; set; }
        public string AccountEnabled { get; set; }
        public string MenuName { get; set; }
        public int? HomePageViewId { get; set; }
        public string DefaultNetObjectId { get; set; }
        public string DefaultNetObject { get; set; }
        public int? SummaryViewId { get; set; }
        public int? NodeDetailsViewId { get; set; }
        public int? ContainerDetailsViewId { get; set; }
        public int? InterfaceDetailsViewId { get; set; }
        /// <summary>
        /// This one view id is a string, while the other view ids are nullable ints.
        /// </summary>
        public string VolumeDetailsViewId { get; set; }
        public int? BBSummaryViewId { get; set; }
        public int? ModemDetailsViewId { get; set; }
        public int? WirelessClientViewId { get; set; }
        public int? WirelessSessionViewId { get; set; }
        public int? ApplicationViewId { get; set; }
        public int? NetworkServiceViewId { get; set; }
        public string AllowAdmin { get; set; }
        public string AllowNodeManagement { get; set; }
        public string AllowMapManagement { get; set; }
        public string AllowCustomize { get; set; }
        public string AllowEventClear { get; set; }
        public string AllowReportManagement { get; set; }
        public string AllowAlertManagement { get; set; }
        public string AllowUnmanage { get; set; }
        public string AllowDisableAction { get; set; }
        public string AllowDisableAlert { get; set; }
        public string AllowDisableAllActions { get; set; }
        public DateTime? LastLogin { get; set; }
        public string ReportFolder { get; set; }
        /// <summary>
        /// These are three independent nullable slots. Nothing in this class checks them against
        /// LimitationType.LimitationTypeId.
        /// </summary>
        public int? LimitationId1 { get; set; }
        public int? LimitationId2 { get; set; }
        public int? LimitationId3 { get; set; }
        public string ToolsetIntegration { get; set; }
        public string DisableSessionTimeout { get; set; }
        public string AlertSound { get; set; }
        public short? AccountType { get; set; }
        public string GroupInfo { get; set; }
        public short? GroupPriority { get; set; }
        public string AccountSId { get; set; }
        public int? ActiveAlertDetailsViewId { get; set; }
    }
}
