namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledNodeUptime : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Only poller types starting with "N.Uptime." match here.
            get { return @"^N\.Uptime\..*"; }
        }
    }
}
