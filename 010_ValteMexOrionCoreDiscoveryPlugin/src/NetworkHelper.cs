/*
 * Converts a discovery configuration into one flat list of targets. Each address range becomes a
 * range target, each selected subnet becomes a subnet target, and each bulk-list entry becomes a
 * single-IP target, either parsed directly or resolved from a host name. Targets are added in a
 * fixed order: ranges first, then subnets, then bulk entries. Host names are resolved with a
 * preferred address family taken from a stored setting, and IPv4 is used when that setting cannot
 * be read. Names that fail to resolve are logged and skipped, so the result can be shorter than
 * the input.
 */
using System;
using System.Collections.Generic;
using ValteMex.Orion.Discovery.Contract.Models;
using System.Net;
using ValteMex.Orion.Core.Models.Discovery;
using System.Linq;
using ValteMex.Logging;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Common.Models;
using System.Net.Sockets;
using IPAddressRange = ValteMex.Orion.Core.Models.Discovery.IPAddressRange;

namespace ValteMex.Orion.Core.DiscoveryPlugin
{
    public static class NetworkHelper
    {
        private static readonly Log log = new Log();

        /// <summary>
        /// Enumerates discovery targets (IP Ranges and Subnets)
        /// </summary>
        /// <param name="configuration">Discovery configuration that holds the targets to enumerate</param>
        public static List<DiscoveryTargetBase> EnumerateNetworkTargets(CoreDiscoveryPluginConfiguration configuration)
        {
            // A null configuration throws ArgumentNullException. Each of the three lists must also
            // be non-null, although it may be empty, or an exception is thrown before any target
            // is built.
            if (configuration == null)
                throw new ArgumentNullException("configuration");
            if (configuration.AddressRange == null)
                throw new NullReferenceException("configuration.AddressRange");
            if (configuration.BulkList == null)
                throw new NullReferenceException("configuration.BulkList");
            if (configuration.SubnetList == null)
                throw new NullReferenceException("configuration.SubnetList");

            List<DiscoveryTargetBase> networkTargets = new List<DiscoveryTargetBase>();

            if (configuration.AddressRange.Count > 0)
            {
                foreach (IPAddressRange ipaRange in configuration.AddressRange)
                {
                    networkTargets.Add(new IpRangeTarget(ipaRange.RangeBegin, ipaRange.RangeEnd));
                }
            }

            if (configuration.SubnetList.Count > 0)
            {
                // Only subnets with Selected set to true become targets; unselected entries are
                // dropped without logging.
                foreach (Subnet sub in configuration.SubnetList.Where(s => s.Selected))
                {
                    networkTargets.Add(new SubnetTarget(sub.SubnetIP, sub.SubnetMask));
                }
            }

            if (configuration.BulkList.Count > 0)
            {
                // The preferred family is read once for the whole bulk list, not once per host. It
                // changes to IPv6 only when the setting converts to 6. A setting that fails to
                // read or convert is logged, and IPv4 is kept.
                AddressFamily preferedAF = AddressFamily.InterNetwork;
                try
                {
                    string settingValue = SettingsDAL.Get("SWNetPerfMon-Settings-Default Preferred AddressFamily DHCP"); // default is ipv4
                    if (Convert.ToInt32(settingValue) == 6)
                        preferedAF = AddressFamily.InterNetworkV6;
                }
                catch (Exception ex)
                {
                    log.Error("Unable to recieve prefered ip resolution setting", ex);
                }


                foreach (string host in configuration.BulkList)
                {
                    IPAddress ip;

                    // check if host is string is ip address
                    if (IPAddress.TryParse(host, out ip))
                    {
                        // Entries that parse as an IPv4 or IPv6 literal are used as they are,
                        // whatever the preferred family.
                        networkTargets.Add(new SingleIpTarget() { IP = ip });
                    }
                    else
                    {
                        try
                        {
                            // Any exception while resolving a name is logged with that name and
                            // the entry is skipped, so one bad name does not stop the remaining
                            // hosts.
                            IPAddress ipa = CommonHelper.GetHostAddress(host, preferedAF);
                            networkTargets.Add(new SingleIpTarget() { IP = ipa });
                        }
                        catch (Exception ex)
                        {
                            log.Error(string.Format("Unable resolve [{0}]", host), ex);
                        }
                    }
                }
            }

            return networkTargets;
        }
    }

}
