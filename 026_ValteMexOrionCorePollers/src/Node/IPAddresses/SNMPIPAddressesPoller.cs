using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Pollers.Node.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using System.Net;
using System.ComponentModel;

namespace ValteMex.Orion.Core.Pollers.Node.IPAddresses
{
    /// <summary>
    /// SNMP poller for IP addresses.
    /// </summary>
    public class SNMPIPAddressesPoller : IPAddressesPollerBase
    {
        /// <summary>
        /// Each poll builds a fresh address list, keyed by the address string.
        /// </summary>
        public const string PollerType = "N.IPAddress.SNMP.Generic";

        // list of known addresses with network and interface info
        private Dictionary<string, NodeIPAddress> addrList = new Dictionary<string, NodeIPAddress>();

        /// <summary>
        /// Overridden to return poller description.
        /// </summary>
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

        /// <summary>
        /// Do the IP addresses inventory.
        /// </summary>
        /// <returns>
        /// Inventory result.
        /// </returns>
        protected override InventoryPollerResult DoInventory()
        {
            return InventoryPollerResult.SupportedResult;
        }

        /// <summary>
        /// Do the node Ip addresses poll.
        /// </summary>
        /// <returns>Poller result.</returns>
        protected override PollerResultBase DoPoll()
        {
            LogPoll();

            addrList = new Dictionary<string, NodeIPAddress>();

            IPAddressesResults result = new IPAddressesResults
            {
                Outcome = ResultState.Failed
            };

            IPAddress ip = null;

            // Addresses the helper resolves for the configured target come first with interface
            // index -1, so SNMP rows found later can supply the real index.
            if(IPAddress.TryParse(this.IpAddress, out ip))
            {
                IPAddress[] ipv6s = Helper.GetAddresses(ip);
                if (ipv6s != null)
                    AddUniqueIp(ipv6s.Select(addr => new NodeIPAddress { IPAddress = addr.ToString(), InterfaceIndex = -1 }).ToList());
            }

            // Only rows whose value is an integer interface index are kept; the address itself is
            // read from the last four numbers of the OID.
            COID[] interfaceIpsIfIdxs = GetSubTree(OIDs.IpAddresses.ipAdEntIfIndex).Where(oid =>
            {
                int ifIdx;
                return int.TryParse(oid.Value, out ifIdx);
            }).ToArray();

            Regex ipv4regex = new Regex(@"\d+\.\d+\.\d+\.\d+$");
            foreach (var row in interfaceIpsIfIdxs)
            {
                if (IPAddress.TryParse(ipv4regex.Match(row.OID).Value, out ip))
                {
                    int ifIdx;
                    if (int.TryParse(row.Value, out ifIdx))
                    {
                        if (!(IPAddress.IsLoopback(ip) || IPAddress.Any.Equals(ip)))
                            AddUniqueIp(new NodeIPAddress { IPAddress = ip.ToString(), InterfaceIndex = ifIdx });
                    }
                }
            }

            // query for ipv6 addresses
            Regex ipv6regex = new Regex(@"\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+\.\d+$");
            // The sixteen trailing OID numbers are turned into an IPv6 address. The captured
            // variable ip is reused, so Select only works because Where and Select run together
            // for each element.
            IPAddress[] ipv6Coids = GetSubTree(OIDs.IpAddresses.ipv6AddrStatus).Where(oid =>
            {
                ip = IPAddressHelper.EncodeIPv6DecimalDotFormatToHex(ipv6regex.Match(oid.OID).Value);

                if (ip == IPAddress.IPv6None || IPAddress.IsLoopback(ip) || IPAddress.IPv6Any.Equals(ip)) return false;

                int status;
                // Only rows with status 1 or 2 are kept.
                return int.TryParse(oid.Value, out status) && (status.Equals(1)
                                                            || status.Equals(2));
            }).Select(oid => ip).ToArray();

            // add ipv6 addresses if any
            if (ipv6Coids.Count() > 0)
                AddUniqueIp(ipv6Coids.Select(addr => new NodeIPAddress { IPAddress = addr.ToString(), InterfaceIndex = -1 }).ToList());

            result.NodeIPAddresses = addrList.Values.ToArray();

            // try to fill subnet masks
            foreach (var addrEntry in result.NodeIPAddresses.Where(entry => IPAddress.Parse(entry.IPAddress).AddressFamily == AddressFamily.InterNetwork))
            {
                try
                {
                    var coids = GetOids(new List<string> 
                    {
                        String.Format("{0}.{1}", "1.3.6.1.2.1.4.20.1.3", addrEntry.IPAddress),
                        String.Format("{0}.{1}", OIDs.Topology.Addresses.IpAdEntIfIndex, addrEntry.IPAddress),
                    });

                    addrEntry.SubnetMask = coids[0].Value;
                    // The ipAdEntIfIndex value overwrites any index recorded earlier, including
                    // -1.
                    addrEntry.InterfaceIndex = (int)coids[1].NumberValue;
                }
                catch (SnmpResponseException ex)
                {
                    log.WarnFormat("Error occurred during mask polling for {0}: {1}", addrEntry.IPAddress, ex);
                }
            }

            result.Outcome = ResultState.Success;

            return result;
        }

        /// <summary>
        /// Adds the unique ip to the unique list with network and interfaces info
        /// </summary>
        /// <param name="ips">List of ip addresses</param>
        private void AddUniqueIp(List<NodeIPAddress> ips)
        {
            // Passing null throws ArgumentNullException; an empty list adds nothing.
            if (ips == null)
                throw new ArgumentNullException("ips");

            foreach (NodeIPAddress ip in ips)
            {
                AddUniqueIp(ip);
            }
        }

        /// <summary>
        /// Adds the unique ip to the unique list with netowrk and interfaces info
        /// </summary>
        /// <param name="ip">The ip.</param>
        private void AddUniqueIp(NodeIPAddress ip)
        {
            // check whether this address is already loaded
            NodeIPAddress existingEntry;
            // For a duplicate, the first entry is kept and only its interface index is updated,
            // and only when the new value is a real index rather than -1.
            if (addrList.TryGetValue(ip.IPAddress, out existingEntry))
            {   // if has no interface index
                if (ip.InterfaceIndex != -1)
                    existingEntry.InterfaceIndex = ip.InterfaceIndex;

                return;
            }

            // not loaded
            addrList.Add(ip.IPAddress, ip);
        }
    }
}
