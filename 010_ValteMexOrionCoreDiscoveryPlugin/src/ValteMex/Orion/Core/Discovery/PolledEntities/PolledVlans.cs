namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledVlans : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Only poller types starting with "N.Topology_Vlans." match here.
            get { return @"^N\.Topology_Vlans\..*"; }
        }
    }
}
