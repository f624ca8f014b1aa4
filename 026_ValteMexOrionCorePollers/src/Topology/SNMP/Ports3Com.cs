/*
 * Builds a VLAN-aware port map from the vendor VLAN tables queried here, on top of the
 * port-to-interface map from PortsDot1dBaseNoVLANs. DoPoll runs that base poller first and stops
 * with its error if it fails. It then reads a per-VLAN port bitmap column and a per-interface
 * port-type column, and fetches four more bitmap columns only when some interface reports the
 * hybrid type. VLAN ports are matched to base entries by port ID, giving one entry per port and
 * VLAN, and base entries whose port or interface never matched are appended unchanged.
 */
using ValteMex.Net.SNMP;

using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.Orion.Core.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public class Ports3Com : PortsPollerBase
    {
        public const string PollerType = "N.Topology_PortsMap.SNMP.3Com";
        /// <summary>
        /// Values match the raw integers read from the port-type column, which DoPoll casts
        /// straight to this enum; other integers still cast and end up as Undefined.
        /// </summary>
        enum VlanPortType3ComEnum
        {
            Trunk = 1,
            Access = 2,
            Hybrid = 3,
            Fabric = 4
        }

        public Ports3Com() :
            base(PollerType)
        { }

        protected override NodePortsMapResult DoPoll()
        {
            NodePortsMapResult result = new NodePortsMapResult() { Outcome = ResultState.Failed };
            // Runs the base poller with this poller's own globals, settings and credentials; its
            // entries are the only source of IfIndex values below.
            NodePortsMapResult dot1dResult = (NodePortsMapResult)new PortsDot1dBaseNoVLANs().DoPoll(Globals, Settings, PollerSettings, Credentials);
            if (dot1dResult.Outcome != ResultState.Success)
            {
                result.Error = dot1dResult.Error;
                return result;
            }

            PortInterfaceMapItem[] baseMappings = dot1dResult.Map;
            List<PortInterfaceMapItem> finalMappings = new List<PortInterfaceMapItem>();

            string vlanAccessPortsOid = "1.3.6.1.4.1.43.45.1.2.23.1.1.3.1.2";
            string vlanTrunkPortsOid = "1.3.6.1.4.1.43.45.1.2.23.1.1.3.1.3";
            string vlanHybridTaggedOid = "1.3.6.1.4.1.43.45.1.2.23.1.1.3.1.4";
            string vlanHybridUntaggedOid = "1.3.6.1.4.1.43.45.1.2.23.1.1.3.1.5";

            // Keys are the last index of each row's OID and are used below as the VLAN ID; values
            // are port IDs decoded from the row's hex bitmap. ToDictionary throws if two rows give
            // the same index.
            Dictionary<int, List<int>> accessPortsVlanIdDictionary = GetSubTree(SnmpHelper.CorrectMissingDotInOID("1.3.6.1.4.1.43.45.1.2.23.1.2.1.1.1.3")).ToDictionary(SnmpHelper.GetIndexFromOid, p => GetPortIDsStandard(p.HexValue));
            // Keys are looked up below by IfIndex; the raw number is cast directly to the enum.
            Dictionary<int, VlanPortType3ComEnum> portTypeDictionary = GetSubTree(SnmpHelper.CorrectMissingDotInOID("1.3.6.1.4.1.43.45.1.2.23.1.1.1.1.5")).
                ToDictionary(SnmpHelper.GetIndexFromOid, p => (VlanPortType3ComEnum)p.NumberValue);
            var hybridTotalMapping = new Dictionary<int, Dictionary<int, bool>>(); // The schema is: [IfIndex] = [VlanID] = true = Tagged, [IfIndex] = [VlanID] = false = Untagged.

            // Only hybrid ports consult hybridTotalMapping, so the four extra columns are fetched
            // only when at least one interface is hybrid.
            if (portTypeDictionary.ContainsValue(VlanPortType3ComEnum.Hybrid))
            {
                string[] oids = new[] { vlanAccessPortsOid, vlanTrunkPortsOid, vlanHybridTaggedOid, vlanHybridUntaggedOid };
                var table = GetTable(oids);
                // Five columns are expected: column 0 supplies the interface index through its
                // OID, and columns 1 to 4 follow the order of oids.
                if (table != null && table.Length == 5)
                {
                    for (int i = 0; i < table[0].Length; i++)
                    {
                        int interfaceIndex = SnmpHelper.GetIndexFromOid(table[0][i]);

                        var networkResult = new Dictionary<int, bool>();

                        // Columns 1 and 3 store VLAN IDs as decoded, and columns 2 and 4 store
                        // them shifted up by 2048. Columns 3 and 4 are written last with false, so
                        // a VLAN found in both column 1 and column 3 ends up false.
                        foreach (int vlanId in GetPortIDs(table[1][i]?.HexValue))
                        {
                            networkResult[vlanId] = true;
                        }
                        foreach (int vlanId in GetPortIDs(table[2][i]?.HexValue))
                        {
                            networkResult[vlanId + 2048] = true;
                        }
                        foreach (int vlanId in GetPortIDs(table[3][i]?.HexValue))
                        {
                            networkResult[vlanId] = false;
                        }
                        foreach (int vlanId in GetPortIDs(table[4][i]?.HexValue))
                        {
                            networkResult[vlanId + 2048] = false;
                        }

                        hybridTotalMapping.Add(interfaceIndex, networkResult);
                    }
                }
            }

            foreach (KeyValuePair<int, List<int>> kvp in accessPortsVlanIdDictionary)
            {
                foreach (int portId in kvp.Value)
                {
                    // Ports missing from the base map are dropped, since they have no IfIndex to
                    // pair with.
                    PortInterfaceMapItem item = baseMappings.FirstOrDefault(p => p.PortID == portId); // every mapping is unique
                    if (item != null)
                    {
                        // Stays Undefined when the interface has no port-type row, or when a
                        // hybrid interface has no entry under this VLAN ID, which is looked up
                        // without the 2048 shift.
                        VlanPortType portType = VlanPortType.Undefined;

                        if (portTypeDictionary.ContainsKey(item.IfIndex))
                        {
                            VlanPortType3ComEnum p3 = portTypeDictionary[item.IfIndex];
                            if (p3 == VlanPortType3ComEnum.Hybrid)
                            {
                                if (hybridTotalMapping.ContainsKey(item.IfIndex))
                                {
                                    if (hybridTotalMapping[item.IfIndex].ContainsKey(kvp.Key))
                                    {
                                        // Example: VLAN 10 decoded only from column 1 holds true
                                        // and becomes Tagged; if column 3 also held 10, it was
                                        // overwritten with false and becomes Untagged.
                                        portType = hybridTotalMapping[item.IfIndex][kvp.Key] ? VlanPortType.Tagged : VlanPortType.Untagged;
                                    }
                                }
                            }

                            else
                            {
                                portType = ConvertPortType(p3);
                            }
                        }

                        finalMappings.Add(new PortInterfaceMapItem
                        {
                            PortID = portId,
                            VlanID = kvp.Key,
                            IfIndex = item.IfIndex,
                            PortType = portType
                        });
                    }
                }
            }

            //add remaining baseMappings that were not contained in the 3Com mappings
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
        /// One get-next per table, covering base ports, port types and VLAN bitmaps. A returned OID
        /// outside its requested prefix means that table has no rows.
        /// </summary>
        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                string baseOid = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.2.1.17.1.4.1.2");
                string vlanOid = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.4.1.43.45.1.2.23.1.1.1.1.5");
                string access = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.4.1.43.45.1.2.23.1.2.1.1.1.3");
                List<COID> results = GetNextOids(new List<string> { baseOid, vlanOid, access });

                if (results.Count == 3
                    && results[0].OID.StartsWith(baseOid, StringComparison.OrdinalIgnoreCase)
                    && results[1].OID.StartsWith(vlanOid, StringComparison.OrdinalIgnoreCase)
                    && results[2].OID.StartsWith(access, StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.SupportedResult;
                }
                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException se)
            {
                // Error 31002 is read as not supported; any other SNMP error propagates.
                if (se.ErrorNumber == 31002)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                throw;
            }
        }



        /// <summary>
        /// Calls the inherited GetPortIDs overload with a start of 5, a step function returning -4
        /// at odd positions and 12 at even ones, and a callback that orders each nibble in reverse:
        /// bit 8 gives portId + 3 and bit 1 gives portId.
        /// </summary>
        private IEnumerable<int> GetPortIDs(string allPorts)
        {
            return GetPortIDs(
                allPorts,
                5,
                index => index % 2 == 1 ? -4 : 12,
                delegate(List<int> list, int portId, int value)
                {
                    if ((value & 8) != 0) list.Add(portId + 3);
                    if ((value & 4) != 0) list.Add(portId + 2);
                    if ((value & 2) != 0) list.Add(portId + 1);
                    if ((value & 1) != 0) list.Add(portId);
                });
        }

        /// <summary>
        /// Start 1, constant step 4 and high-bit-first order, the same layout the Dot1q poller's
        /// GetPortIDs uses inline: bit 8 gives portId and bit 1 gives portId + 3.
        /// </summary>
        private List<int> GetPortIDsStandard(string allPorts)
        {
            return GetPortIDs(
                allPorts,
                1,
                index => 4,
                delegate(List<int> list, int portId, int value)
                {
                    if ((value & 8) != 0) list.Add(portId);
                    if ((value & 4) != 0) list.Add(portId + 1);
                    if ((value & 2) != 0) list.Add(portId + 2);
                    if ((value & 1) != 0) list.Add(portId + 3);
                });
        }

        /// <summary>
        /// DoPoll resolves hybrid ports from the hybrid columns and never calls this for them;
        /// Fabric and any unlisted value give Undefined.
        /// </summary>
        VlanPortType ConvertPortType(VlanPortType3ComEnum portType3Com)
        {
            switch (portType3Com)
            {
                case VlanPortType3ComEnum.Access:
                    return VlanPortType.Untagged;
                case VlanPortType3ComEnum.Trunk:
                case VlanPortType3ComEnum.Hybrid:
                    return VlanPortType.Tagged;
                default:
                    return VlanPortType.Undefined;
            }
        }
    }
}
