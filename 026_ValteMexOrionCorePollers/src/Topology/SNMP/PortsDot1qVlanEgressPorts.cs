/*
 * Adds per-VLAN tagging to the base port-to-interface map, using the dot1q current egress and
 * untagged port bitmaps. DoPoll runs PortsDot1dBaseNoVLANs first and returns its error if that
 * fails. It then reads both bitmap columns and groups the rows by the VLAN ID in the last OID arc.
 * For each VLAN with a non-zero egress bitmap, every set port found in the base map becomes an
 * entry, marked Untagged or Tagged from the untagged bitmap. Base entries whose port or interface
 * never matched are appended afterwards.
 */
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public class PortsDot1qVlanEgressPorts : PortsPollerBase
    {
        public const string PollerType = "N.Topology_PortsMap.SNMP.Dot1qVlanEgressPorts";

        public PortsDot1qVlanEgressPorts() :
            base(PollerType)
        { }

        protected override NodePortsMapResult DoPoll()
        {
            NodePortsMapResult result = new NodePortsMapResult {Outcome = ResultState.Failed};
            NodePortsMapResult dot1dResult = (NodePortsMapResult)new PortsDot1dBaseNoVLANs().DoPoll(Globals, Settings, PollerSettings, Credentials);
            if (dot1dResult.Outcome != ResultState.Success)
            {
                result.Error = dot1dResult.Error;
                return result;
            }

            PortInterfaceMapItem[] baseMappings = dot1dResult.Map;
            List<PortInterfaceMapItem> finalMappings = new List<PortInterfaceMapItem>();

            // Keyed by the OID of each row's column 0, holding the egress and untagged values as a
            // pair.
            var egressPortsTable = new Dictionary<string, COID[]>();
            string[] oids = new[] 
            { 
                "1.3.6.1.2.1.17.7.1.4.2.1.4" // dot1qVlanCurrentEgressPorts, see more on http://www.oid-info.com/get/1.3.6.1.2.1.17.7.1.4.2.1.4 - seems to be reliably implemented
                ,"1.3.6.1.2.1.17.7.1.4.2.1.5" // dot1qVlanCurrentUntaggedPorts, see more on http://www.oid-info.com/get/1.3.6.1.2.1.17.7.1.4.2.1.5 - seems to be unreliably implemented
            };
            var table = GetTable(oids);
            // Three columns are expected: column 0 gives the row OID, and columns 1 and 2 follow
            // the order of oids.
            if (table != null && table.Length == 3)
            {
                for (int i = 0; i < table[0].Length; i++)
                {
                    // Add throws on a repeated row OID.
                    egressPortsTable.Add(table[0][i].OID, new[] { table[1][i], table[2][i] });
                }
            }

            // int.Parse reads the digits after the final dot as the VLAN ID and throws if they are
            // not numeric; several rows can share that arc.
            foreach (var grp in egressPortsTable.GroupBy(p => int.Parse(p.Key.Substring(p.Key.LastIndexOf('.') + 1)), p => p.Value))
            {
                // When rows share a VLAN ID, only the last one in enumeration order is used.
                COID[] coids = grp.Last();

                // Requiring both bitmaps also keeps GetPortIDs from indexing a null untagged
                // string.
                if (coids[0] != null && coids[1] != null && coids[0].HexValue != null && coids[1].HexValue != null)
                {
                    // VLANs with no egress ports at all are skipped.
                    if (!coids[0].HexValue.All(ch => ch == '0')) 
                    {
                        foreach (var portId in GetPortIDs(coids[0].HexValue, coids[1].HexValue))
                        {
                            PortInterfaceMapItem item = baseMappings.FirstOrDefault(p => p.PortID == portId.Key); // every mapping and portId is unique
                            if (item != null)
                            {
                                // A set untagged bit gives Untagged; anything else gives Tagged.
                                finalMappings.Add(new PortInterfaceMapItem
                                {
                                    IfIndex = item.IfIndex,
                                    PortID = item.PortID,
                                    VlanID = grp.Key,
                                    PortType = portId.Value ? VlanPortType.Untagged : VlanPortType.Tagged
                                });
                            }
                        }
                    }
                }
            }

            //add remaining baseMappings that were not contained in the Dot1q mappings
            finalMappings.AddRange(baseMappings.Where(p => !finalMappings.Exists(q => q.PortID == p.PortID || q.IfIndex == p.IfIndex)));

            result.Map = finalMappings.ToArray();
            if (result.Map.Length > 0)
            {
                result.Outcome = ResultState.Success;
            }
            else
            {
                result.Error = new ResultError(4000, "No PortID to IfIndex mappings were collected from device");
            }
            return result;
        }

        /// <summary>
        /// Supported only when get-next on both the base-port column and the egress column returns
        /// an OID inside each.
        /// </summary>
        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                string baseOid = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.2.1.17.1.4.1.2");
                string tableOid = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.2.1.17.7.1.4.2.1.4");
                List<COID> results = GetNextOids(new List<string> { baseOid, tableOid });
                if (results.Count == 2
                    && results[0].OID.StartsWith(baseOid, StringComparison.OrdinalIgnoreCase)
                    && results[1].OID.StartsWith(tableOid, StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.SupportedResult;
                }
                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException se)
            {
                if (se.ErrorNumber == 31002)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                throw;
            }
        }

        /// <summary>
        /// Reads one hex character per step, each covering four ports with the high bit first, and
        /// checks the same position of the untagged string for each set bit. Example: allPorts
        /// "A0", untaggedPorts "80". 'A' is 10, with bits 8 and 2 set, giving ports 1 and 3. The
        /// untagged '8' sets only bit 8, so the result is {1: true, 3: false}, and '0' is skipped
        /// while portId moves on to 9.
        /// </summary>
        internal virtual Dictionary<int, bool> GetPortIDs(string allPorts, string untaggedPorts)
        {
            var result = new Dictionary<int, bool>();
            if (log.IsDebugEnabled)
            {
                log.DebugFormat("GetPortIDs({0},{1})", allPorts, untaggedPorts);
            }
            if (string.IsNullOrEmpty(allPorts))
            {
                return result;
            }
            try
            {
                int index = 0;
                int portId = 1;
                while (index < allPorts.Length)
                {
                    // Zero characters skip the untagged lookup, but portId still advances by four.
                    if (allPorts[index] != '0')
                    {
                        int value = "0123456789ABCDEF".IndexOf(char.ToUpper(allPorts[index]));

                        // untaggedPorts must reach every non-zero position of allPorts; otherwise
                        // the indexer throws, and the catch logs and rethrows.
                        int unTaggedValue = "0123456789ABCDEF".IndexOf(char.ToUpper(untaggedPorts[index]));
                        // portId grows strictly across positions, so Add never meets a duplicate
                        // key.
                        if ((value & 8) != 0) result.Add(portId, (unTaggedValue & 8) != 0);
                        if ((value & 4) != 0) result.Add(portId + 1, (unTaggedValue & 4) != 0);
                        if ((value & 2) != 0) result.Add(portId + 2, (unTaggedValue & 2) != 0);
                        if ((value & 1) != 0) result.Add(portId + 3, (unTaggedValue & 1) != 0);
                    }

                    ++index;
                    portId += 4;
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("GetPortIDs({0}) failed. Details: {1}", allPorts, ex.Message);
                throw;
            }

            return result;
        }
    }
}
