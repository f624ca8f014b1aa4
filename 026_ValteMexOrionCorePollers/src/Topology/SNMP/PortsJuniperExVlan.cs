/*
 * Builds a port-to-interface map with per-VLAN tagging. It first runs PortsDot1dBaseNoVLANs to get
 * PortID to IfIndex pairs. It then reads a two-column table into a lookup between VLAN indexes,
 * and walks a membership subtree whose OIDs end in a VLAN index and a port ID. Each membership row
 * for a known port becomes a tagged or untagged mapping, and base mappings left unmatched are
 * appended unchanged. Inventory requires all three probed OIDs to answer get-next inside their own
 * subtrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValteMex.Net.SNMP;
using ValteMex.Orion.Core.Common;
using ValteMex.Orion.Core.Models;
using ValteMex.Orion.Core.Models.Enums;
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public class PortsJuniperExVlan : PortsPollerBase
    {
        public const string PollerType = "N.Topology_PortsMap.SNMP.JuniperExVlan";

        public PortsJuniperExVlan()
            : base(PollerType)
        {
        }

        protected override NodePortsMapResult DoPoll()
        {
            var result = new NodePortsMapResult { Outcome = ResultState.Failed};
            // The inner poller receives this poller's globals, settings, poller settings and
            // credentials. If it fails, its error is passed straight through.
            var map = (NodePortsMapResult) new PortsDot1dBaseNoVLANs().DoPoll(Globals, Settings, PollerSettings, Credentials);
            if (map.Outcome != ResultState.Success)
            {
                result.Error = map.Error;
                return result;
            }

            PortInterfaceMapItem[] portMappings = map.Map;
            var finalMappings = new List<PortInterfaceMapItem>();
            
            string[] oids = { "1.3.6.1.4.1.2636.3.40.1.5.1.5.1.5", "1.3.6.1.4.1.2636.3.40.1.5.1.5.1.4" };
            var vlanMap = new Dictionary<int, int>();
            COID[][] table = GetTable(oids);
            // Length 3 means the two requested columns plus the leading one. vlanMap is keyed by
            // the second requested column's value and holds the first's; rows with either cell
            // missing are skipped. If the table is absent, vlanMap stays empty and every VlanID
            // below becomes null.
            if (table != null && table.Length == 3)
            {
                for (var i = 0; i < table[0].Length; i++)
                {
                    if (table[1][i] != null && table[2][i] != null)
                        vlanMap[(int) table[2][i].NumberValue] = (int) table[1][i].NumberValue;
                }
            }

            foreach (var coid in GetSubTree(SnmpHelper.CorrectMissingDotInOID("1.3.6.1.4.1.2636.3.40.1.5.1.7.1.5")))
            {
                // The last OID component is the port ID and the one before it the VLAN index
                // looked up in vlanMap. For example, an OID ending 12.513 gives VLAN index 12 and
                // port 513. int.Parse throws if either part is not numeric.
                var split = coid.OID.Split('.');
                var portId = int.Parse(split[split.Length - 1]);
                var vlanId = int.Parse(split[split.Length - 2]);

                // Membership rows for ports absent from the base map are dropped. A port in
                // several VLANs yields one item per VLAN.
                var portMapping = portMappings.FirstOrDefault(p => p.PortID == portId);

                if (portMapping != null)
                {
                    // A value of 1 marks the port tagged; any other value counts as untagged.
                    finalMappings.Add(new PortInterfaceMapItem
                    {
                        IfIndex = portMapping.IfIndex,
                        PortID = portId,
                        PortType =
                            coid.NumberValue == 1
                                ? VlanPortType.Tagged
                                : VlanPortType.Untagged,
                        VlanID = vlanMap.ContainsKey(vlanId) ? vlanMap[vlanId] : (int?) null,
                    });
                }
            }

            // A base mapping is appended only if no item already has the same PortID or IfIndex.
            // Ports with no membership rows therefore keep their plain mapping without a VLAN.
            finalMappings.AddRange(portMappings.Where(p => !finalMappings.Exists(q => q.PortID == p.PortID || q.IfIndex == p.IfIndex)));

            result.Map = finalMappings.ToArray();

            if (result.Map.Length > 0)
            {
                result.Outcome = ResultState.Success;
            }
            else
            {
                result.Error = new ResultError(0x0FA0, "No PortID to IfIndex mappings were collected from device");
            }

            return result;
        }

        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                var getNextOid = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.2.1.17.1.4.1.1");
                var juniperPortId = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.4.1.2636.3.40.1.5.1.5.1.4");
                var juniperVlanForwarding = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.4.1.2636.3.40.1.5.1.7.1.5");
                var ret = GetNextOids(new List<string> { getNextOid, juniperPortId, juniperVlanForwarding });
                // Get-next past the end of a subtree returns an OID outside it, so each of the
                // three answers must start with its own requested OID.
                if (ret.Count == 3 && ret[0].OID.StartsWith(getNextOid, StringComparison.OrdinalIgnoreCase) &&
                    ret[1].OID.StartsWith(juniperPortId, StringComparison.OrdinalIgnoreCase) &&
                    ret[2].OID.StartsWith(juniperVlanForwarding, StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.SupportedResult;
                }

                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException ex)
            {
                // NoSuchName maps to not supported. Any other SNMP error is rethrown to the
                // caller.
                if (ex.ErrorNumber == ValteMex.Common.Snmp.ErrorCode.ERROR_CODE_NO_SUCH_NAME)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }

                throw;
            }
        }
    }
}
