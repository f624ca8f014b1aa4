/*
 * Produces the plain port-to-interface map, without VLAN data, that Ports3Com and
 * PortsDot1qVlanEgressPorts request first and build on. DoPoll hands two table OIDs to the
 * inherited GetPortMappings and succeeds only if at least one mapping comes back. DoInventory
 * reports support when a get-next on the first OID stays inside that table.
 */
using ValteMex.Orion.Core.Pollers.Topology.Results;
using ValteMex.Orion.Pollers.Framework;
using ValteMex.Orion.Pollers.Framework.SNMP;
using ValteMex.Net.SNMP;
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.Core.Pollers.Topology.SNMP
{
    public class PortsDot1dBaseNoVLANs : PortsPollerBase
    {
        public const string PollerType = "N.Topology_PortsMap.SNMP.Dot1dBaseNoVLANs";

        public PortsDot1dBaseNoVLANs() :
            base(PollerType)
        { }


        protected override NodePortsMapResult DoPoll()
        {
            NodePortsMapResult result = new NodePortsMapResult { Outcome = ResultState.Failed };
            List<PortInterfaceMapItem> mappings = new List<PortInterfaceMapItem>();
            // Passes null as the second argument; the ref list is filled by the inherited method.
            GetPortMappings(ref mappings, null, "1.3.6.1.2.1.17.1.4.1.2", "1.3.6.1.2.1.17.1.4.1.1");
            result.Map = mappings.ToArray();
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

        protected override InventoryPollerResult DoInventory()
        {
            try
            {
                string baseOid = SnmpHelper.CorrectMissingDotInOID("1.3.6.1.2.1.17.1.4.1.2");

                List<COID> results = GetNextOids(new List<string> { baseOid });
                if (results.Count == 1 
                    && results[0].OID.StartsWith(baseOid, StringComparison.OrdinalIgnoreCase))
                {
                    return InventoryPollerResult.SupportedResult;
                }
                
                return InventoryPollerResult.NotSupportedResult;
            }
            catch (SnmpResponseException se)
            {
                // Error 31002 means not supported; other SNMP errors are rethrown.
                if (se.ErrorNumber == 31002)
                {
                    return InventoryPollerResult.NotSupportedResult;
                }
                throw;
            }
        }
    }
}
