/*
 * Collects a Windows node's IP addresses over WMI, with subnet masks for IPv4. Addresses the
 * helper derives from the target IP are added first without masks. They are then overlaid by rows
 * from enabled network adapters, keyed by address string so a later entry replaces an earlier one.
 * Inventory only validates the settings into base properties and always reports the poller as
 * supported without contacting the node.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using ValteMex.Net.WMI;
using ValteMex.Orion.Common;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.WMI;
using WmiGlobalSettings = ValteMex.Orion.Pollers.Framework.WMI.WmiGlobalSettings;
using WmiPollerBase = ValteMex.Orion.Pollers.Framework.WMI.WmiPollerBase;

namespace ValteMex.Orion.Core.Pollers.Node.IPAddresses
{
    /// <summary>
    /// Poller for IP addresses.
    /// </summary>
    public class WmiIPAddressesPoller : WmiPollerBase, IInventory
    {
        public const string PollerType = "N.IPAddress.WMI.Generic";
        /// <summary>
        /// Settable so a different helper instance can be supplied before polling.
        /// </summary>
        private IPAddressesHelper helper = new IPAddressesHelper();
        public IPAddressesHelper Helper
        {
            get { return helper; }
            set { helper = value; }
        }

        /// <summary>
        /// Gets the poller description - definition of what the poller supports.
        /// </summary>
        /// <returns>
        /// Poller description.
        /// </returns>
        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType,
                    ResultType = typeof (IPAddressesResults).Name
                };
            }
        }

        protected override PollerResultBase CreateResultInstance()
        {
            return new IPAddressesResults();
        }

        public InventoryResultBase DoInventory(GlobalSettingsBase globalSettings, SettingsBase nodeSettings, InventorySettingsBase inventorySettings, ValteMex.Orion.Core.SharedCredentials.Credential credentials)
        {
            // Settings are validated and stored on the base properties even though inventory
            // itself makes no WMI call.
            Globals = SettingsHelper.ValidateGlobalSettings<WmiGlobalSettings>(globalSettings);
            this.Settings = SettingsHelper.ValidateSettings<global::ValteMex.Orion.Pollers.Framework.WMI.WmiSettings>(nodeSettings);
            Credentials = SettingsHelper.ValidateCredentials<ValteMex.Orion.Core.SharedCredentials.Credentials.UsernamePasswordCredential>(credentials);
            

            return DoInventory(inventorySettings);
        }

        /// <summary>
        /// Always returns supported, whatever the inventory settings hold.
        /// </summary>
        protected InventoryPollerResult DoInventory(InventorySettingsBase inventorySettings)
        {
            return InventoryPollerResult.SupportedResult;
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            LogPoll();

            IPAddressesResults result = new IPAddressesResults
            {
                Outcome = ResultState.Failed,
            };

            IPAddress targetIp = null;
            // to make sure the dictionary entry has a subnet mask, the comparer can't be used (a single entry wouldn't contain subnet mask)
            // hence we need our own dictionary entry replacement logic
            var ips = new Dictionary<string, NodeIPAddress>();

            // The configured target is converted to text and parsed back. If it does not parse, no
            // helper-derived addresses are seeded.
            if (IPAddress.TryParse(Settings.TargetIP.ToString(), out targetIp))
            {
                IPAddress[] ipv6s = Helper.GetAddresses(targetIp);
                if (ipv6s != null)
                {
                    foreach (var ipv6 in ipv6s)
                    {
                        // Seeded entries have no mask. A WMI row for the same address string later
                        // replaces the entry, so the masked version wins.
                        ips[ipv6.ToString()] = new NodeIPAddress { IPAddress = ipv6.ToString() };
                    }
                }
            }

            SelectQuery query = WmiQueryBuilder.GetSelectQuery(
                "Win32_NetworkAdapterConfiguration",
                new[] { "IPAddress", "IPSubnet" }
            );
            // Restricts rows to adapters with IP enabled, so disabled adapters contribute nothing.
            WmiQueryBuilder.AddCondition(query, "IPEnabled = 'TRUE'", WmiQueryBuilder.WQLConditionType.And);
            
            WmiRequest request = CreateWmiRequest(query);

            // Disposing the reader at the end of the block releases the query results even if
            // reading throws.
            using (IDataReader reader = Manager.Query(request))
            {
                while (reader.Read())
                {
                    var ipAddresses = reader["IPAddress"] as string[];
                    var subnetMasks = reader["IPSubnet"] as string[];

                    if (ipAddresses != null && subnetMasks != null)
                    {
                        for (int i = 0; i < ipAddresses.Length; i++)
                        {
                            IPAddress ip;
                            if (IPAddress.TryParse(ipAddresses[i], out ip))
                            {
                                ips[ipAddresses[i]] = ip.AddressFamily != AddressFamily.InterNetwork
                                    ? new NodeIPAddress { IPAddress = ipAddresses[i] }
                                    : new NodeIPAddress { IPAddress = ipAddresses[i], SubnetMask = subnetMasks[i] };
                            }
                        }
                    }
                    else
                    {
                        // Handles rows where the columns come back as single strings rather than
                        // arrays. The pair is used only if both strings are present and the
                        // address parses.
                        string ipAddress = reader["IPAddress"] as string;
                        string subnetMask = reader["IPSubnet"] as string;
                        IPAddress ip;
                        if (ipAddress != null && subnetMask != null && IPAddress.TryParse(ipAddress, out ip))
                        {
                            ips[ipAddress] = ip.AddressFamily != AddressFamily.InterNetwork
                                ? new NodeIPAddress { IPAddress = ipAddress }
                                : new NodeIPAddress { IPAddress = ipAddress, SubnetMask = subnetMask };
                        }
                    }
                }
            }
            

            result.NodeIPAddresses = ips.Values.Distinct(new NodeIPAddress.Comparer()).ToArray();
            // Outcome starts as Failed and becomes Success only after every row has been read. An
            // exception from the query propagates instead of returning a result.
            result.Outcome = ResultState.Success;

            return result;
        }
    }
}
