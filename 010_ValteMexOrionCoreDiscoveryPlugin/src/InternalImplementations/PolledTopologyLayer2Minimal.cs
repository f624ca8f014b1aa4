/*
 * Identifies this polled entity by a regular-expression pattern matching SNMP poller types with
 * the Layer2, CDP, LLDP or STP topology prefixes.
 */
using ValteMex.Orion.Core.Discovery.PolledEntities;

namespace ValteMex.Orion.Core.DiscoveryPlugin.InternalImplementations
{
    internal class PolledTopologyLayer2Minimal : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            get { return @"^N\.Topology_Layer2\.SNMP\..*|^N\.Topology_CDP\.SNMP\..*|^N\.Topology_LLDP\.SNMP\..*|^N\.Topology_STP\.SNMP\..*"; }
        }
    }
}
