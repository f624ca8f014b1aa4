namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledTopologyLayer3 : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // The first alternative needs a dot after Layer3, so the IpRouting type needs its own
            // alternative.
            get { return @"^N\.Topology_Layer3\..*|^N\.Topology_Layer3_IpRouting\..*"; }
        }
    }
}
