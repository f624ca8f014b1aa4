namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledNodeStatus : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Only poller types starting with "N.Status." match here.
            get { return @"^N\.Status\..*"; }
        }
    }
}
