namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledNodeResponseTime : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Only poller types starting with "N.ResponseTime." match here.
            get { return @"^N\.ResponseTime\..*"; }
        }
    }
}
