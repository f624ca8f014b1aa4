namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledTopologyLayer2 : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Each alternative carries its own ^ anchor, so none can match in the middle of a
            // type.
            get { return @"^N\.Topology_Layer2\..*|^N\.Topology_CDP\..*|^N\.Topology_LLDP\..*|^N\.Topology_STP\..*|^N\.Topology_PortsMap\..*"; }
        }
    }
}
