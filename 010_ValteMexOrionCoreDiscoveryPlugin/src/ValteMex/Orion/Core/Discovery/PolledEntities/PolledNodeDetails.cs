namespace ValteMex.Orion.Core.Discovery.PolledEntities
{
    public class PolledNodeDetails : PolledEntityBase
    {
        protected override string PollerTypeIdentifier
        {
            // Only poller types starting with "N.Details." match here.
            get { return @"^N\.Details\..*"; }
        }
    }
}
