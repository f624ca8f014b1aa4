using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Common
{
    /// <summary>
    /// Vendor, vendor icon and machine type of a node, taken from the private enterprise number in
    /// its sysObjectID (1.3.6.1.4.1.&lt;enterprise&gt;...).
    /// </summary>
    public static class NodeDetailHelper
    {
        private const string EnterprisesPrefix = "1.3.6.1.4.1.";
        private const string UnknownVendor = "Unknown";

        private static readonly Dictionary<string, string> vendors = new Dictionary<string, string>
        {
            {"2", "IBM"},
            {"9", "Cisco"},
            {"11", "Hewlett-Packard"},
            {"43", "3Com"},
            {"311", "Microsoft"},
            {"674", "Dell"},
            {"1916", "Extreme Networks"},
            {"1991", "Foundry Networks"},
            {"2021", "net-snmp"},
            {"2636", "Juniper Networks"},
            {"3375", "F5 Networks"},
            {"6876", "VMware"},
            {"8072", "net-snmp"},
            {"25506", "H3C"}
        };

        /// <summary>
        /// The machine type of an SNMP node: the vendor and the first word of its description, for
        /// example "net-snmp Linux". oid gets the enterprise prefix of the sysObjectID, for example
        /// "1.3.6.1.4.1.8072.".
        /// </summary>
        public static string GetDeviceType(string sysObjectId, string sysDescription, out string oid)
        {
            oid = GetEnterpriseOid(sysObjectId);
            string vendor = GetSWDiscoveryVendor(oid);
            string system = string.IsNullOrEmpty(sysDescription) ? string.Empty : sysDescription.Trim().Split(' ')[0];
            return string.IsNullOrEmpty(system) ? vendor : string.Format("{0} {1}", vendor, system);
        }

        public static string GetSWDiscoveryVendor(string oid)
        {
            string vendor;
            return vendors.TryGetValue(GetEnterpriseNumber(oid), out vendor) ? vendor : UnknownVendor;
        }

        /// <summary>
        /// Vendor icons are named after the enterprise number, "311.gif".
        /// </summary>
        public static string GetVendorIconByOID(string oid)
        {
            string enterprise = GetEnterpriseNumber(oid);
            return string.IsNullOrEmpty(enterprise) ? CoreConstants.UnknownStatusIcon : enterprise + ".gif";
        }

        /// <summary>
        /// The operating system caption without the maker's name, "Windows Server 2019 Standard";
        /// without a caption the version is named, "Windows 10.0".
        /// </summary>
        public static string GetWindowsMachineType(string caption, Version version)
        {
            if (!string.IsNullOrEmpty(caption))
            {
                return caption.StartsWith("Microsoft ", StringComparison.OrdinalIgnoreCase) ? caption.Substring("Microsoft ".Length).Trim() : caption.Trim();
            }

            return version == null ? "Windows" : string.Format("Windows {0}.{1}", version.Major, version.Minor);
        }

        private static string GetEnterpriseOid(string sysObjectId)
        {
            string enterprise = GetEnterpriseNumber(sysObjectId);
            return string.IsNullOrEmpty(enterprise) ? string.Empty : EnterprisesPrefix + enterprise + ".";
        }

        private static string GetEnterpriseNumber(string oid)
        {
            if (string.IsNullOrEmpty(oid))
            {
                return string.Empty;
            }

            string trimmed = oid.TrimStart('.');
            if (!trimmed.StartsWith(EnterprisesPrefix, StringComparison.Ordinal))
            {
                return string.Empty;
            }

            return trimmed.Substring(EnterprisesPrefix.Length).Split('.')[0];
        }
    }
}
