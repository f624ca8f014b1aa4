/*
 * Polls LLDP neighbour data over SNMP and checks whether a device offers it. DoPoll first walks
 * the remote management-address table and turns it into a map keyed by (local port number, remote
 * index) through PortToIPAddressMapByLocalPortNumberRemIndex. It then walks the remote-systems
 * table, builds one LldpTopologyItem per row, and fills in the remote IP and interface index from
 * the map when the keys match. DoInventory reports support only when both tables answer.
 * PortToIPAddressMap offers the same map keyed by local port alone.
 */
namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    using ValteMex.Net.SNMP;
    using ValteMex.Orion.Core.Pollers.Topology.Results;
    using ValteMex.Orion.Pollers.Framework;
    using ValteMex.Orion.Pollers.Framework.SNMP;

    public class LldpTopology : TopologyPollerBase
    {
        public const string PollerType = "N.Topology_LLDP.SNMP.lldpRemoteSystemsData";

        public override PollerDescription Description
        {
            get
            {
                return new PollerDescription
                {
                    PollerType = PollerType, 
                    ResultType = typeof(NodeLldpResult).Name
                };
            }
        }

        /// <summary>
        /// Set by DoInventory from the validated settings, so it holds a value only after inventory
        /// has run.
        /// </summary>
        protected SnmpInventorySettings InventorySettings { get; set; }

        protected override PollerResultBase CreateResultInstance()
        {
            return new NodeLldpResult();
        }

        protected override PollerResultBase DoPoll(PollerSettingsBase pollerSettings)
        {
            LogPoll();

            // The outcome starts as Failed and becomes Success only when at least one item is
            // built.
            var pollerResult = new NodeLldpResult { Outcome = ResultState.Failed };

            var table = GetTable(new List<string>
                                 {
                                     // 1.0.8802.1.1.2.1.4.2.1.3.     Source Port
                                     "1.0.8802.1.1.2.1.4.2.1.3.",
                              
                                     // 1.0.8802.1.1.2.1.4.2.1.4.     Remote Managment Address
                                     "1.0.8802.1.1.2.1.4.2.1.4."
                                 });

            // The management-address map must be built before table is reused below, because the
            // next GetTable call replaces this table's contents.
            var remotePortRelations = PortToIPAddressMapByLocalPortNumberRemIndex(table);

            table = GetTable(new List<string>
                             {
                                 // 1.0.8802.1.1.2.1.4.1.1.7.     RemPortID  
                                 "1.0.8802.1.1.2.1.4.1.1.7.",

                                 // 1.0.8802.1.1.2.1.4.1.1.8.     RemPortDesc
                                 "1.0.8802.1.1.2.1.4.1.1.8.",

                                 // 1.0.8802.1.1.2.1.4.1.1.9.     RemSysName
                                 "1.0.8802.1.1.2.1.4.1.1.9.",

                                 // 1.0.8802.1.1.2.1.4.1.1.5.     RemChasId
                                 "1.0.8802.1.1.2.1.4.1.1.5."
                             });

            // The item count follows the row count of the first column of the second walk; the
            // other columns are read at the same row index.
            pollerResult.Items = new LldpTopologyItem[table[0].Length];

            if (table.Length > 0)
            {
                // Any character outside 0x00–0x7F marks a value as binary. Such values are
                // reported as HexValue instead of text.
                var nonAsciiCharacters = new Regex(@"[^\x00-\x7F]", RegexOptions.None);

                for (int i = 0; i < table[0].Length; i++)
                {
                    pollerResult.Items[i] = new LldpTopologyItem
                    {
                        LocalPortNumber = table[0][i] != null ? int.Parse(table[0][i].OID.Split(".".ToCharArray())[1]) : 0,
                        Index = table[0][i] != null ? int.Parse(table[0][i].OID.Split(".".ToCharArray())[2]) : 0,
                        RemotePortId = table[1][i] != null
                            ? (nonAsciiCharacters.IsMatch(table[1][i].Value)
                                ? table[1][i].HexValue
                                : table[1][i].Value)
                            : string.Empty,
                        RemotePortDescription = table[2][i] != null ? table[2][i].Value : string.Empty,
                        RemoteSystemName = table[3][i] != null && !string.IsNullOrEmpty(table[3][i].Value)
                            ? (nonAsciiCharacters.IsMatch(table[3][i].Value) ? table[3][i].HexValue : table[3][i].Value)
                            : (table[4][i] != null
                                ? (nonAsciiCharacters.IsMatch(table[4][i].Value)
                                    ? table[4][i].HexValue
                                    : table[4][i].Value)
                                : string.Empty),
                    };

                    LldpRemoteManAddrEntry remoteLink;
                    // Rows with no matching (port, index) key in the address map keep the default
                    // RemoteIpAddress and RemoteIfIndex.
                    if (remotePortRelations.TryGetValue(
                        Tuple.Create(pollerResult.Items[i].LocalPortNumber, pollerResult.Items[i].Index),
                        out remoteLink))
                    {
                        pollerResult.Items[i].RemoteIpAddress = remoteLink.IpAddress;
                        pollerResult.Items[i].RemoteIfIndex = remoteLink.IfIndex;
                    }
                }
            }

            // No rows gives Failed with error 4000. Any rows give Success, whether or not the
            // address lookups matched.
            if (pollerResult.Items.Length > 0)
            {
                pollerResult.Outcome = ResultState.Success;
            }
            else
            {
                pollerResult.Error = new ResultError(4000, string.Format("No LLDP entries were collected from device"));
            }

            return pollerResult;
        }

        protected override InventoryResultBase DoInventory(InventorySettingsBase inventorySettings)
        {
            // The validated settings are stored for use elsewhere in this poller.
            InventorySettings = SettingsHelper.ValidateInventorySettings<SnmpInventorySettings>(inventorySettings);

            try
            {
                // check for presence of lldpRemoteSystemsData with just MIB v1
                var resultV1 = GetNextOids(new List<string> { "1.0.8802.1.1.2.1.4.2.1.3." });
                // The trailing dot in the prefix means only OIDs inside this column match. For
                // example, an OID beginning "1.0.8802.1.1.2.1.4.2.1.30" does not start with
                // "1.0.8802.1.1.2.1.4.2.1.3.".
                if (resultV1.Any(oid => oid.OID.StartsWith("1.0.8802.1.1.2.1.4.2.1.3.")))
                {
                    // The second probe runs only after the first one matches. Both must succeed to
                    // return supported; otherwise control reaches the final NotSupportedResult.
                    var resultV2 = GetNextOids(new List<string> { "1.0.8802.1.1.2.1.4.1.1.7." });
                    if (resultV2.Any(oid => oid.OID.StartsWith("1.0.8802.1.1.2.1.4.1.1.7.")))
                    {
                        return InventoryPollerResult.SupportedResult;
                    }
                }
            }
            catch (SnmpResponseException ex)
            {
                // A general SNMP error from either probe means not supported. Any other SNMP
                // response error is rethrown.
                if (ex.ErrorNumber == ValteMex.Common.Snmp.ErrorCode.ERROR_CODE_GENERROR)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }

                throw;
            }

            return InventoryPollerResult.NotSupportedResult;
        }

        /// <summary>
        /// Fills in local port number to IP address relation table 
        /// </summary>
        public static Dictionary<int, LldpRemoteManAddrEntry> PortToIPAddressMap(COID[][] oids)
        {
            // This drops the remote index from each key. Two entries with the same local port
            // number but different remote indexes make ToDictionary throw an ArgumentException.
            return PortToIPAddressMapByLocalPortNumberRemIndex(oids).ToDictionary(it => it.Key.Item1, it => it.Value);
        }

        /// <summary>
        /// Builds one entry per non-null row of the first column, keyed by the integers in OID
        /// parts 1 and 2. When two rows share a key, the later row overwrites the earlier one. Null
        /// or empty input returns an empty map.
        /// </summary>
        private static Dictionary<Tuple<int, int>, LldpRemoteManAddrEntry> PortToIPAddressMapByLocalPortNumberRemIndex(COID[][] oids)
        {
            var relation = new Dictionary<Tuple<int, int>, LldpRemoteManAddrEntry>();

            if (oids != null && oids.Length > 0 && oids[0].Length > 0)
            {
                for (int i = 0; i < oids[0].Length; i++)
                {
                    if (oids[0][i] != null)
                    {
                        var remoteLink = new LldpRemoteManAddrEntry();
                        var oidParts = oids[0][i].OID.Split(new[] {'.'});
                        int localPortNum = int.Parse(oidParts[1]);
                        int remIndex = int.Parse(oidParts[2]);
                        // IpAddress starts as the full OID string. It keeps that value when the
                        // OID has five or fewer parts or when the subtype matches no case below.
                        remoteLink.IpAddress = oids[0][i].OID;
                        if (oidParts.Length > 5)
                        {
                            // Part 4 selects the address encoding, and parts 5 onward hold the
                            // address bytes as decimal numbers.
                            int addrSubtype = int.Parse(oidParts[4]);

                            switch (addrSubtype)
                            {
                                case 4: // ipv4
                                    remoteLink.IpAddress = string.Format("{0}.{1}.{2}.{3}", oidParts[5], oidParts[6],
                                        oidParts[7], oidParts[8]);
                                    break;
                                case 10: // string
                                case 17: // domain name
                                    var ipAddress = new StringBuilder();
                                    // Each remaining part becomes one character. For example,
                                    // parts "104","111" give "ho".
                                    for (int j = 5; j < oidParts.Length; j++)
                                    {
                                        ipAddress.Append((char) int.Parse(oidParts[j]));
                                    }

                                    remoteLink.IpAddress = ipAddress.ToString();
                                    break;
                                case 16: // ipv6
                                    var hexIpv6Address = new StringBuilder();
                                    int addrByte = 0;
                                    for (int j = 5; j < oidParts.Length; j++)
                                    {
                                        // A colon goes before every even byte except the first,
                                        // and each byte is written as two uppercase hex digits.
                                        // For example, bytes 32,1,13,184 give "20", "01", ":0D",
                                        // "B8", which makes "2001:0DB8".
                                        if (addrByte != 0 && (addrByte%2) == 0)
                                        {
                                            hexIpv6Address.Append(":");
                                        }
                                        hexIpv6Address.Append(int.Parse(oidParts[j]).ToString("X2"));
                                        addrByte++;
                                    }
                                    remoteLink.IpAddress = hexIpv6Address.ToString();

                                    break;
                            }
                            // The interface index is read from the third column at the same row.
                            // It is set only for OIDs with more than five parts, including those
                            // with an unrecognised subtype. A null cell gives 0.
                            var currIfIndex = oids[2][i];
                            remoteLink.IfIndex = currIfIndex == null ? 0 : Convert.ToInt32(currIfIndex.NumberValue);
                        }

                        relation[Tuple.Create(localPortNum, remIndex)] = remoteLink;
                    }
                }
            }

            return relation;
        }
    }
}
